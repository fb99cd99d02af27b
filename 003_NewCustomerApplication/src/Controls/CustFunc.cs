namespace NewCustomerApplication.Controls
{
	/// <summary>
	/// A parameterless function; TopButtons runs one asynchronously with BeginInvoke.
	/// </summary>
	public delegate T CustFunc<T>();
}
