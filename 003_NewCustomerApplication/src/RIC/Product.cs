namespace NewCustomerApplication.RIC
{
	/// <summary>
	/// Product properties used by the RIC growth-rate formula. Ids 1-6 are Carcase, Boxed Trim,
	/// Primal lean, Primal fat/mixture, Offal and Recovered meat products; 0 (the RI_Settings
	/// default) and unknown ids count as Carcase.
	/// The values are placeholders for the real product table, which is not available: they are
	/// typical meat values chosen inside the formula's valid ranges (water activity above 0.9508,
	/// pH between 3.909 and 8.86, lactate below both of its pH-dependent limits).
	/// </summary>
	public class Product
	{
		// water activity, pH, lactate (mM), by product id - 1
		private static readonly double[,] _values = new double[,]
		{
			{ 0.993, 5.7, 80 },	// Carcase
			{ 0.993, 5.6, 80 },	// Boxed Trim
			{ 0.993, 5.6, 80 },	// Primal lean
			{ 0.990, 5.8, 60 },	// Primal fat/mixture
			{ 0.993, 6.4, 30 },	// Offal
			{ 0.990, 6.2, 50 }	// Recovered meat products
		};

		public double WaterActivity;
		public double PH;
		public double Lactate;

		public Product(int productTypeId)
		{
			int row = productTypeId >= 1 && productTypeId <= 6 ? productTypeId - 1 : 0;
			WaterActivity = _values[row, 0];
			PH = _values[row, 1];
			Lactate = _values[row, 2];
		}
	}
}
