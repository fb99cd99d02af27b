/*
 * Holds a product type id, a starting-temperature flag, a sample window and a visibility flag,
 * with a field-by-field copy constructor.
 */
using System;

namespace CustomerClasses.Domain
{
    public class RI_Settings
    {
        public int ProductTypeId = 0;
        public bool IsStartingTemperatureHot = true;
        public int FirstSample = 0;
        public int LastSample = Int32.MaxValue;
        public bool Visible = true;


        public RI_Settings()
        {

        }
        public RI_Settings(RI_Settings ri)
        {
            this.ProductTypeId = ri.ProductTypeId;
            this.IsStartingTemperatureHot = ri.IsStartingTemperatureHot;
            this.FirstSample = ri.FirstSample;
            this.LastSample = ri.LastSample;
            this.Visible = ri.Visible;
        }
        /// <summary>
        /// Equality compares ProductTypeId, IsStartingTemperatureHot, FirstSample and LastSample
        /// but ignores Visible, so a hidden copy equals a shown one. Any other object falls back to
        /// reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is RI_Settings)
            {
                RI_Settings ri =(RI_Settings) obj;
                return this.ProductTypeId == ri.ProductTypeId && this.IsStartingTemperatureHot == ri.IsStartingTemperatureHot && this.FirstSample == ri.FirstSample && this.LastSample == ri.LastSample;
            }
            return base.Equals(obj);
        }
    }
}
