/*
 * Configures the device-range form for ELNERIX2 recorders. Load hides the range panel and shrinks
 * the form. Once device info has been read, DoEndGettingInfo writes the device's own trip and
 * temperature limits back, setting only the recorder type and button flags.
 */
using NewCustomerApplication.Forms;

namespace NewCustomerApplication
{
    public class ElneRixRangeFormState : BaseSetDeviceRangeFormState
    {
        public ElneRixRangeFormState(SetDeviceRanges deviceRanges)
            :base(deviceRanges)
        { }

        public override void Load()
        {
            _deviceRanges.pnlDeviceRanges.Visible = false;
            _deviceRanges.Height = 134;
        }

        protected override void DoEndGettingInfo(
            ElneRix.Operations.GetInfoOperation infoOp,
            ElneRix.Operations.DefaultSetDataOperation setData)
        {
            // Button flags start at 6, and a checked beeper radio button sets bit 1: the value
            // sent is 7 with the beeper on and 6 with it off.
            byte buttonsState = 6;
            if (_deviceRanges.rdbBeeperEnable.Checked)
            {
                buttonsState |= 1;
            }

            // The three limit pairs come from the device's readings cast to int, not from the
            // form's hidden range fields.
            setData.SetData(
                (byte)ElneRix.RecorderType.RecorderType.ELNERIX2,
                infoOp.tripIntermidiateInfo.TripD,
                infoOp.tripIntermidiateInfo.TripM,
                infoOp.tripIntermidiateInfo.SerialNumber,
                (int)infoOp.tripIntermidiateInfo.lowTemp1,
                (int)infoOp.tripIntermidiateInfo.highTemp1,
                (int)infoOp.tripIntermidiateInfo.lowTemp2,
                (int)infoOp.tripIntermidiateInfo.highTemp2,
                (int)infoOp.tripIntermidiateInfo.lowTemp3,
                (int)infoOp.tripIntermidiateInfo.highTemp3,
                buttonsState,
                (byte)infoOp.tripIntermidiateInfo.Tign);
        }
    }
}
