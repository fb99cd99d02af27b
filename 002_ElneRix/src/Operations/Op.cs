namespace ElneRix.Operations
{
	/// <summary>
	/// Commands sent without data through QCSerial.WriteCommand.
	/// </summary>
	public enum Op : byte
	{
		EndSessionOp = 0x05,
		StartTestOp = 0x0E,
		ClearHHLog = 0xC5
	}
}
