/*
 * Pairs a low and a high Temperature and decides whether they form a usable range; GetAsString
 * prints "None" when they do not.
 */
using System;

using CustomerClasses.Domain.Temperatures;

namespace CustomerClasses.Domain.Ranges
{
    public class TemperaturesRange
    {
        public Temperature lowTemperature = new Temperature(0);
        public Temperature highTemperature = new Temperature(0);

        public TemperaturesRange(Temperature lowTemperature, Temperature highTemperature)
        {
            this.lowTemperature = lowTemperature;
            this.highTemperature = highTemperature;
        }

        public TemperaturesRange()
        {
        }

        public Boolean HaveRange
        {
            get
            {
                // True when low is below high and at least one bound lies inside the -20 to 120 °F
                // span. The span -20 to 120 itself, or the default pair 0 and 0, gives false.
                if ((lowTemperature.Fahrenheit > -20m || highTemperature.Fahrenheit < 120m) &&
                   lowTemperature.GetAsFloat() < highTemperature.GetAsFloat())
                    return true;
                else
                    return false;
            }

        }

        public String GetAsString()
        {
            if (!HaveRange) return "None";
            return lowTemperature + " to " + highTemperature;
        }
        public String GetAsString(bool withUnits)
        {
            if (!HaveRange) return "None";
            return lowTemperature.GetAsString(withUnits) + " to " + highTemperature.GetAsString(withUnits);
        }

    }
}
