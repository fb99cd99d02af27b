using System;

using log4net;

using CustomerClasses.Domain.Tools.Formatters;

namespace CustomerClasses.Domain.Temperatures
{
	/// <summary>
	/// Represents rounded temperature.
	/// </summary>
	public class RoundedTemperature
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="temperatureState">Units, F or C.</param>
		/// <param name="temperature">Actual temperature.</param>
		public RoundedTemperature(TemperatureState temperatureState, string temperature)
		{
			// Text that cannot be parsed is logged and treated as 0, so a bad value gives 0
			// degrees instead of an error.
			decimal tempDecimal = 0.0m;
			try
			{
                tempDecimal = Decimal.Parse ( temperature );
			}
			catch ( Exception ex )
			{
				if ( _logger.IsErrorEnabled )
					_logger.Error ( "Error in constructor", ex );
			}

			this.Init ( temperatureState, tempDecimal );
		}

		/// <summary>
		/// Initializes rounded temperature.
		/// </summary>
		/// <param name="temperatureState">Units, F or C.</param>
		/// <param name="temperature">Actual temperature.</param>
		public void Init ( TemperatureState temperatureState, string temperature )
		{
			// Same fallback as the constructor: text that cannot be parsed gives 0.
			decimal tempDecimal = 0.0m;
			try
			{
				tempDecimal = Decimal.Parse ( temperature );
			}
			catch ( Exception ex )
			{
				if ( _logger.IsErrorEnabled )
					_logger.Error ( "Error initializing temperature", ex );
			}

			this.Init ( temperatureState, tempDecimal );
		}

		/// <summary>
		/// Initializes rounded temperature.
		/// </summary>
		/// <param name="temperatureState">Units, F or C.</param>
		/// <param name="temperature">Actual temperature.</param>
		public void Init ( TemperatureState temperatureState, decimal temperature )
		{
			// The state only decides how the value is shown; the value itself is always kept
			// through the Fahrenheit-based Temperature.
			state = temperatureState;
			if ( temperatureState == TemperatureState.Fahrenheit )
			{
				_temperature.Fahrenheit = temperature;
			}
			else
				_temperature.Celsius = temperature;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="temperatureState">Units, F or C.</param>
		/// <param name="temperature">Actual temperature.</param>
		public  RoundedTemperature(TemperatureState temperatureState, decimal temperature)
		{
			this.Init ( temperatureState, temperature );
		}

		/// <summary>
		/// Returns temperature value in Fahrenheits.
		/// </summary>
		public decimal Fahrenheit
		{
			get
			{
				return _temperature.Fahrenheit;
			}
		}

		public override string ToString()
		{
			return this.GetAsString();
		}

        /// <summary>
        /// Gets the temperature as formatted string.
        /// </summary>
		public String GetAsString( string format )
		{
			if ( state == TemperatureState.Fahrenheit )
                return DecimalFormatter.Format ( this.Fahrenheit, format );
			// Celsius output is first rounded to whole Fahrenheit and then converted, so it can
			// differ from the exact Celsius value; for example 37.4 C becomes 99.32 F, then 99 F,
			// then about 37.2 C.
			Temperature tempF = new Temperature( decimal.Round(_temperature.Fahrenheit,0));
			return DecimalFormatter.Format ( tempF.Celsius, format );
		}

		/// <summary>
		/// Gets the temperature as string.
		/// </summary>
		public String GetAsString()
		{
			// Fahrenheit output rounds to a whole degree here, but the formatted overload above
			// does not round.
			if ( state == TemperatureState.Fahrenheit )
				return DecimalFormatter.Format ( decimal.Round(_temperature.Fahrenheit,0) );
			Temperature tempF = new Temperature( decimal.Round(_temperature.Fahrenheit,0));
			return DecimalFormatter.Format ( tempF.Celsius );
		}


		private static readonly ILog _logger = LogManager.GetLogger(typeof(RoundedTemperature));

		private Temperature _temperature = new Temperature( 0 );

		public TemperatureState state = TemperatureState.Fahrenheit;
	}
}
