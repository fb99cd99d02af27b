namespace NewCustomerApplication.Forms
{
	/// <summary>
	/// Recorder-type specific behaviour of the SetDeviceRanges form: what the form shows on load
	/// and how the configuration written back to the device is built from its current info.
	/// </summary>
	public abstract class BaseSetDeviceRangeFormState
	{
		protected SetDeviceRanges _deviceRanges;

		protected BaseSetDeviceRangeFormState(SetDeviceRanges deviceRanges)
		{
			_deviceRanges = deviceRanges;
		}

		/// <summary>
		/// Called when the form loads; by default the range panel stays visible.
		/// </summary>
		public virtual void Load()
		{
		}

		/// <summary>
		/// Fills setData from the info just read from the device and the form's choices.
		/// </summary>
		public void EndGettingInfo(ElneRix.Operations.GetInfoOperation infoOp, ElneRix.Operations.DefaultSetDataOperation setData)
		{
			DoEndGettingInfo(infoOp, setData);
		}

		protected abstract void DoEndGettingInfo(ElneRix.Operations.GetInfoOperation infoOp, ElneRix.Operations.DefaultSetDataOperation setData);
	}
}
