/*
 * Configures the device-range form for SmartCheck recorders and keeps the base Load. After device
 * info is read, it sends the three from/to ranges held on the form together with the device's
 * trip, serial and Tign values.
 */
using NewCustomerApplication.Forms;

namespace NewCustomerApplication
{
    public class SCRangeFormState : BaseSetDeviceRangeFormState
    {
        public SCRangeFormState(SetDeviceRanges deviceRanges)
            :base(deviceRanges)
        { }

        protected override void DoEndGettingInfo(
                                    ElneRix.Operations.GetInfoOperation infoOp,
                                    ElneRix.Operations.DefaultSetDataOperation setData)
        {
            // Flags start at 6 and always gain bit 64, giving 70, or 71 when the beeper radio
            // button is checked.
            byte buttonsState = 6;
            buttonsState |= 64;
            if (_deviceRanges.rdbBeeperEnable.Checked)
            {
                buttonsState |= 1;
            }

            // The recorder type is forced to SmartCheck whatever type the device reported.
            setData.SetData(
                (byte)ElneRix.RecorderType.RecorderType.SmartCheck,
                infoOp.tripIntermidiateInfo.TripD,
                infoOp.tripIntermidiateInfo.TripM,
                infoOp.tripIntermidiateInfo.SerialNumber,
                _deviceRanges.firstFrom,
                _deviceRanges.firstTo,
                _deviceRanges.secondFrom,
                _deviceRanges.secondTo,
                _deviceRanges.thirdFrom,
                _deviceRanges.thirdTo,
                buttonsState,
                (byte)infoOp.tripIntermidiateInfo.Tign);
        }
    }
}
