/*
 * Decodes one sample of at least three bytes: the first two become a Temperature through
 * Temperature.GetFromBytes and the third is the humidity byte.
 */
using CustomerClasses.Domain.Temperatures;

namespace CustomerClasses.Domain
{
    public class ExprSample
    {
        private Temperature _temperature;
        public Temperature Temperature
        {
			get { return _temperature; }
        }
        
        public byte Humidity { get; set; }

        public ExprSample(byte[] sampleBytes)
        {
			_temperature = Temperature.GetFromBytes(new byte[] { sampleBytes[0], sampleBytes[1] });
            Humidity = sampleBytes[2];
        }
        public bool IsValidTemperature()
        {
            return true;
        }
        public bool IsValidHumidity()
        {
            // Humidity bytes 253, 254 and 255 fail; every value from 0 to 252 passes.
            if ((Humidity == 253) || (Humidity == 254) || (Humidity == 255))
            {
                return false;
            }
            return true;
        }
        public bool IsValidSample()
        {
            return IsValidTemperature() && IsValidHumidity();
        }
    }
}
