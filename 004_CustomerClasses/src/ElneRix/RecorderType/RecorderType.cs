/*
 * Byte-backed recorder kinds with non-contiguous codes; each value fits in one byte.
 */
namespace ElneRix.RecorderType
{
	public enum RecorderType : byte
	{
		/// <summary>
		/// None is zero, so it is the value of an unset RecorderType field or variable.
		/// </summary>
		None = 0x00,

		ELNERIX2 = 0x01,
		SmartCheck = 0x02,
		DataLogger = 0x03,
		QualityBlue = 0x05,
        SelectDigital = 0x06,
		ChartLogger = 0x07,
		Terminal_Trip = 0x0a,

		Sensor = 0x82,
        RFSelect = 0x86,
        Boomerang2 = 0x3B,
        LCDIT = 0x35,
        Lightning = 0x45,
        LRT = 0x55,
        BLE = 0x65,
        QC10V2 = 0x16,
        BoomerangUsb = 0x3C,
        BoomerangNoOptionsDispLCM = 0x3D,
        BoomerangLowDispLCM = 0x3E,
        FennenorBoomerangLCDUSB = 0x3F,
        XX = 0x40,
        RYL_HALO = 0x75,
        PELVAVIO_QT = 0x90,
        PELVAVIO_UNDEFINIED = 0xFF
	}
}
