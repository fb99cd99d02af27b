namespace NewCustomerApplication.Tools.UniversalProgress
{
	/// <summary>
	/// Work shown by a UniversalProgress form. StartAction runs on the UI thread while the form
	/// loads, so it must start the work and return; the work closes the form with Hide when done.
	/// </summary>
	public interface IRunnable
	{
		void StartAction(UniversalProgress progress);
	}
}
