using CustomerClasses.Domain.Tools.Formatters;

using System.Xml.Serialization;

namespace CustomerClasses.Domain.Temperatures
{
	public class Temperature
	{
        
		/// <summary>
		/// This is shared across the process. Changing it switches how every Temperature instance
		/// formats, compares and sets values.
		/// </summary>
		public static TemperatureState state = TemperatureState.Fahrenheit;
		private decimal _tempField = 0;

		private decimal _temperatureFahrenheit
		{
			get
			{
                // Raw values from -124 to -80 are remapped into the range 128 to 304. For example
                // -124 becomes 128 and -80 becomes 304. The stored field itself is unchanged.
                if ((_tempField >= -124)
                    && (_tempField <= -80))
                {
                    return (_tempField + 124) * 4 + 128;
                }
				return _tempField;
			}
			
			set
			{
				_tempField = value;
			}
		}

		[XmlIgnore]
		public object CalcStep = null;

		/// <summary>
		/// Changes the state.
		/// </summary>
		public static void ChangeState()
		{
			if (state == TemperatureState.Fahrenheit)
			{
				state = TemperatureState.Celsius;
			}
			else
			{
				state = TemperatureState.Fahrenheit;
			}
		}

		/// <summary>
		/// Provides a translation of the temperature from celsius to fahrenheit or viceversa 
		/// according to the state provided as parameter.
		/// </summary>
		/// <param name="pState">Temperature state.</param>
		public static void ChangeState(TemperatureState pState)
		{
			state = pState;
		}

        public override string ToString()
        {
            return GetAsString(true);
        }

		/// <summary>
		/// Returns the temperature with/without units.
		/// </summary>
		/// <param name="withUnits">True if the temperature should be returned with units.</param>
		/// <returns>The temperature as string.</returns>
		public string GetAsString(bool withUnits) 
		{
			if (state == TemperatureState.Celsius)
			{
				return GetAsCelsius(withUnits);
			}
			else
			{
				return GetAsFahrenheit(withUnits);
			}
		}

		public float GetAsFloat()
		{
			return (float)GetAsDecimal();
		}

		public decimal GetAsDecimal()
		{
			if (state == TemperatureState.Celsius)
			{
				return Celsius;
			}
			else
			{
				return Fahrenheit;
			}
		}

		public string GetAsDecimal(string format)
		{
			return DecimalFormatter.Format(GetAsDecimal(), format);
		}

		public void SetDecimal(decimal value)
		{
			if (state == TemperatureState.Celsius)
			{
				Celsius = value;
			}
			else
			{
				Fahrenheit = value;
			}
		}

		/// <summary>
		/// Returns the temperature in Celsius.
		/// </summary>
		/// <param name="withUnits">True if the value should be returned with units.</param>
		/// <returns>The temperature in Celsius.</returns>
		public string GetAsCelsius(bool withUnits) 
		{
			if (!withUnits)
				return DecimalFormatter.Format(Celsius);
			else
				return DecimalFormatter.Format(Celsius) + " °C";
		}

		/// <summary>
		/// Returns the temperature in Fahrenheit.
		/// </summary>
		/// <param name="withUnits">True if the value should be returned with units.</param>
		/// <returns>The temperature in Fahrenheit.</returns>
		public string GetAsFahrenheit(bool withUnits) 
		{
			if (!withUnits)
				return DecimalFormatter.Format(Fahrenheit);
			else
				return DecimalFormatter.Format(Fahrenheit) + " °F";
		}

		/// <summary>
		/// Celsius.
		/// </summary>
		public decimal Celsius
		{
			get
			{
				// The constant is 5/9 in decimal. For example 212 °F gives 100 °C.
				return 0.5555555555555555555555555556M * (_temperatureFahrenheit - 32);
			}
			set
			{
				// For example, setting 100 °C stores 212 °F. The value always goes through the raw
				// field, so the range remap also applies on read.
				_temperatureFahrenheit = 9M * value / 5M + 32;
			}
		}

		/// <summary>
		/// Fahrenheit.
		/// </summary>
		public decimal Fahrenheit
		{
			get
			{
				return _temperatureFahrenheit;
			}
			set
			{
				_temperatureFahrenheit = value;
			}
		}

		public Temperature()
		{
			
		}

		public Temperature(decimal temperatureFahrenheit)
		{
			_temperatureFahrenheit = temperatureFahrenheit;
		}

	    /// <summary>
	    /// Reads a two-byte little-endian signed value in sixteenths of a degree Fahrenheit. For
	    /// example bytes {0x90, 0x01} are 400, which gives 25 °F. Any other length returns null.
	    /// </summary>
	    public static Temperature GetFromBytes(byte[] bytes)
	    {
            if (bytes.Length == 2)
            {
                byte msb = bytes[1];
                byte lsb = bytes[0];

                int data = msb * 256 + lsb;
                // Sign-extends bit 15, so 0xFFF0 becomes -16, which gives -1 °F.
                if ((data & 0x8000) != 0)
                    data |= unchecked((int)0xffff0000);
                else
                    data &= 0x0000ffff;

                float temp = data;
                temp /= 16.0f;
                return new Temperature((decimal)temp);
            }

            return null;
	    }
	}
}
