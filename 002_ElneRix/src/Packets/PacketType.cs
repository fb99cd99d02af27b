namespace ElneRix.Packets
{
	/// <summary>
	/// Operation codes of requests and replies; SetAlarmParameters and SetAlarmParametersBPB are
	/// the device's codes, the others are the team's choice shared with the stand-in recorder.
	/// </summary>
	public enum PacketType : byte
	{
		FillEprom = 0x0B,
		SetHHCurrentRecorder = 0x0C,
		SetAlarmParameters = 0xFB,
		SetAlarmParametersBPB = 0x90,
		SetAdvancedFunctions = 0x27,
		SetAdvancedFunctionsOkFlag = 0x28,
		SetModeOfGrid = 0xE9,
		CheckModeOfGridOk = 0xEA,
		SetNoBeepDelay = 0x29,
		AddTextToHelperSection = 0xD9
	}
}
