/*
 * Pairs one Temperature with the time it was taken; StdDeviation reads these to window samples and
 * measure spells.
 */
using System;

using CustomerClasses.Domain.Temperatures;

namespace CustomerClasses.Domain
{
    public class SampleWithDate
    {
        public Temperature temperature = null;
        public DateTime date = DateTime.Now;

        public SampleWithDate(Temperature temperature, DateTime date)
        {
            this.temperature = temperature;
            this.date = date;
        }
        
    }

}
