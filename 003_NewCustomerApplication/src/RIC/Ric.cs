/*
 * Computes a per-sample growth index from a trip's temperatures. Each sample gets a RicStep linked
 * to the step before it and cached on its Temperature.CalcStep, and each derived value is memoized
 * on that step. An averaged temperature feeds GrowthRate, then FuncE (growth over one interval),
 * FuncF (sum over earlier intervals), FuncG (hot-start offset floored at zero), a running maximum
 * and finally the base-10 log of 2 raised to that maximum. A Ric is cached on TripInfo.RI_Calc and
 * reads either the trip's samples or a supplied SampleWithDate list.
 */
using System;

using System.Collections;

using CustomerClasses;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Temperatures;

namespace NewCustomerApplication.RIC
{
	public class RicStep
	{
		public double Temperature;
		public DateTime Time;
		/// <summary>
		/// Each cache field holds a boxed double once computed, and null means not yet computed.
		/// </summary>
		internal object _averageTemperature;
		internal object _correctedGenerationsGrowthIntervalLog;
		internal object _correctedGenerationsGrowthIntervalSum;
		internal object _growthRate;
		internal object _predictedGenerationsGrowthIntervalLog;
		internal object _predictedGenerationsGrowthIntervalSum;
		internal object _predictedGrowth;
		internal object _valueE;
		internal object _valueF;
		internal object _valueG;
		/// <summary>
		/// Null for the first step of the range, which ends every backward recursion.
		/// </summary>
		internal RicStep PreviousStep;
		public RicStep(RicStep prevStep) 
		{
			this.PreviousStep = prevStep;
		}

		public double AverageTemperature 
		{
			get 
			{
				if (_averageTemperature == null) 
				{
					if (PreviousStep == null)
						return (double)(_averageTemperature = 0.0);
					// Temperatures above 49.55 are clamped to 49.55 before averaging, so 60 and 20
					// give (49.55 + 20) / 2 = 34.775.
					double l = TemperatureLimitReached ? 49.55 : Temperature;
					double r = PreviousStep.TemperatureLimitReached ? 49.55 : PreviousStep.Temperature;

					return (double)(_averageTemperature = (r + l) / 2.0);
				} 
				else 
				{
					return (double)_averageTemperature;
				}
			}
		}

		public bool TemperatureLimitReached 
		{
			get 
			{
				return Temperature > 49.55;
			}
		}
	}

	public class Ric
	{
		private Product product;
		private TripInfo ti;
		private CustomerClasses.Domain.RI_Settings ri { get { return ti.RI; } }
		private ArrayList samples;
		private object samplesLock = new object();
		private Ric(TripInfo ti)
		{
			this.ti = ti;
			this.product = new Product(this.ri.ProductTypeId);

			// Keeps LastSample inside the sample list. An empty list leaves it at -1.
			if (ti.RI.LastSample >= ti.samples.Count)
				ti.RI.LastSample = ti.samples.Count - 1;
		}

		public Ric(TripInfo ti, ArrayList samples) : this(ti) 
		{ 
			this.samples = samples;

			if(ti.RI.LastSample >= samples.Count)
				ti.RI.LastSample = samples.Count - 1;
		}

		public static Ric GetRic(TripInfo ti) 
		{
			// A cached value that is missing or not a Ric is replaced by a new calculator built
			// from ti's own samples.
			Ric ric = ti.RI_Calc as Ric;

			if (ric == null) 
			{
				ti.RI_Calc = ric = new Ric(ti);
			}

			return ric;
		}

		private double FuncE(RicStep cs)
		{
			if (cs._valueE == null) 
			{
				if (cs.Time.Ticks <= 0L)
					return (double)(cs._valueE = 0.0);
        
				// The first step has an average of 0, so it returns here before its null
				// PreviousStep is read.
				if (cs.AverageTemperature <= 7.0)
					return (double)(cs._valueE = 0.0);

				return (double)(cs._valueE = GrowthRate(cs) * (RicTools.GetTimeInHours(cs.Time) - RicTools.GetTimeInHours(cs.PreviousStep.Time)));
			} 
			else 
			{
				return (double)cs._valueE;
			}
		}

		private double FuncF(RicStep cs)
		{
			if (cs._valueF == null) 
			{
				if (cs.PreviousStep == null)
					return (double)(cs._valueF = 0.0);
				// A step's F is the sum of E over all earlier steps, excluding its own. E values
				// of 0, 0.5 and 0.3 give F values of 0, 0, 0.5 and 0.8 across four steps.
				return (double)(cs._valueF = FuncF(cs.PreviousStep) + FuncE(cs.PreviousStep));
			} 
			else 
			{
				return (double)cs._valueF;
			}
		}

		private double FuncG(RicStep cs)
		{
			if (cs._valueG == null) 
			{
				if (cs.PreviousStep == null)
					return (double)(cs._valueG = 0.0);
				// A hot starting temperature subtracts 5, and the result is floored at zero, so F
				// = 3.2 gives 0 while F = 7 gives 2.
				double l = FuncF(cs) - (ti.RI.IsStartingTemperatureHot ? 5 : 0);
				if (l<0)
					return (double)(cs._valueG = 0.0);
				return (double)(cs._valueG = l);
			} 
			else 
			{
				return (double)cs._valueG;
			}
		}

		private double CorrectedGenerationsGrowthIntervalSum(RicStep cs)
		{
			if (cs._correctedGenerationsGrowthIntervalSum == null) 
			{
				double l = FuncG(cs);

				if (cs.PreviousStep == null) 
				{
					cs._correctedGenerationsGrowthIntervalSum = l;
				} 
				else 
				{
					// Because each step takes the larger of its own G and the previous sum, the
					// corrected sum never decreases along the chain.
					double r = CorrectedGenerationsGrowthIntervalSum(cs.PreviousStep);
					if (r > l) 
					{
						cs._correctedGenerationsGrowthIntervalSum = r;
					} 
					else 
					{
						cs._correctedGenerationsGrowthIntervalSum = l;
					}
				}
			} 

			return (double)cs._correctedGenerationsGrowthIntervalSum;

		}

		private double GrowthRate(RicStep cs)
		{
			if (cs._growthRate == null) 
			{
				if (cs.PreviousStep == null) 
				{
					return (double)(cs._growthRate = 0.0);
				}

				if (cs.TemperatureLimitReached) 
				{
					cs._growthRate = 0.0;
				} 
				else 
				{
					// The expression reduces to the square of a product of factors, divided by
					// about 0.70625. The factors combine the average temperature with the
					// product's water activity, pH and lactate.
					cs._growthRate =
						1/
						(1 / Math.Pow(0.2344852 *
						(cs.AverageTemperature - 4.14) * (1 - Math.Exp(0.2635 * (cs.AverageTemperature - 49.55))) *
						Math.Sqrt(product.WaterActivity - 0.9508) *
						Math.Sqrt(1 - Math.Pow(10, 3.909 - product.PH)) *
						Math.Sqrt(1 - Math.Pow(10 , product.PH - 8.86)) *
						Math.Sqrt(1 - product.Lactate / (10.43 * (1 + Math.Pow(10 , product.PH - 3.86)))) *
						Math.Sqrt(1 - product.Lactate / 995.508 * (1 + Math.Pow(10, 3.86 - product.PH))), 2) * 0.7062499999999999);
				}
			}

			return (double)cs._growthRate;
		}

		public double CorrectedGenerationsGrowthIntervalLog(RicStep cs)
		{
			if (cs._correctedGenerationsGrowthIntervalLog == null)
				cs._correctedGenerationsGrowthIntervalLog = Math.Log(Math.Pow(2, CorrectedGenerationsGrowthIntervalSum(cs)), 10);

			return (double)cs._correctedGenerationsGrowthIntervalLog;
		}

		public RicStep GetRicStep(int i) 
		{
			Temperature temp;
			SampleWithDate swd = null;
			if (samples != null) 
			{
				swd = samples[i] as SampleWithDate;
				temp = swd.temperature;
			} 
			else 
			{
				temp = ti.samples[i] as Temperature;
			}

			RicStep step = temp.CalcStep as RicStep;
			if (step == null) 
			{
				RicStep previousStep = null;
				// Recursion walks back toward FirstSample, building any missing steps. A step at
				// or before FirstSample has no previous step.
				if (i > ri.FirstSample) 
				{
					previousStep = GetRicStep(i - 1);
				}
				step = new RicStep(previousStep);
				step.Temperature = (double)temp.Celsius;
				step.Time = swd == null ? ti.GetSampleDate(i) : swd.date;
				temp.CalcStep = step;
			}
			
			return step;
		}
		public string GetRicValue()
		{

			int lastSample = (ti.samples.Count - 1);

			if (samples != null) 
			{
				lastSample = samples.Count - 1;
			}

			// Starts at the last index of whichever list is in use and is capped at ri.LastSample.
			if (lastSample > ri.LastSample)
				lastSample = ri.LastSample;

			return GetRicValue(lastSample);
		}

		public string GetRicValue(int i) 
		{
			return GetRicValue(i, "-");
		}

		public string GetRicValue(int i, string na) 
		{
			if (samples != null) 
			{
                DateTime first = ti.GetSampleDate(this.ri.FirstSample);
				DateTime last =  ti.GetSampleDate(this.ri.LastSample);
				SampleWithDate swd = samples[i] as SampleWithDate;
				// The supplied list is filtered by date against the trip's first and last sample
				// dates rather than by index.
				if (swd.date < first || swd.date > last)
					return na;
			} 
			else
			{
				if (i < ri.FirstSample || i > ri.LastSample) 
				{
					return na;
				}
			}

			double length = CorrectedGenerationsGrowthIntervalLog(GetRicStep(i));

			return length.ToString("###0.00");
		}

		/// <summary>
		/// The lock covers the save, the swap, the compute and the restore. The previous list is
		/// restored before returning, also when the compute throws.
		/// </summary>
		public string GetRicValue(int i, ArrayList samples)
		{
      lock(samplesLock)
      {
        ArrayList oldSamples = this.samples;
        this.samples = samples;
        try
        {
          return GetRicValue(i);
        }
        finally
        {
          this.samples = oldSamples;
        }
      }
		}

		public void AttachCalculatorSteps()
		{
			int count = samples == null ?  ti.samples.Count : samples.Count;

			// Because steps are built in ascending order, each GetRicStep finds its previous step
			// already cached, so the recursion stays one level deep.
			for (int i = 0; i < count; i++) 
			{
				GetRicStep(i);
			}
		}
	}
}
