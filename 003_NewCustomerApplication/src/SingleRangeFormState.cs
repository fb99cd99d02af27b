/*
 * Writes the form's three from/to ranges to the recorder, keeping the device's reported type,
 * trip, serial and Tign values. It builds the button flags the same way as the SmartCheck state.
 */
using NewCustomerApplication.Forms;

namespace NewCustomerApplication
{
    /// <summary>
    /// Hides the range panel like the ElneRix state, yet sends the form's range fields.
    /// </summary>
    public class SingleRangeFormState : BaseSetDeviceRangeFormState
    {
        public SingleRangeFormState(SetDeviceRanges deviceRanges) : base(deviceRanges)
        { }

        /// <summary>
        /// Hides the range panel and sets a fixed form height of 134; the ranges sent later still
        /// come from the form's firstFrom through thirdTo fields.
        /// </summary>
        public override void Load()
        {
            _deviceRanges.pnlDeviceRanges.Visible = false;
            _deviceRanges.Height = 134;
        }

        protected override void DoEndGettingInfo(
                                    ElneRix.Operations.GetInfoOperation infoOp,
                                    ElneRix.Operations.DefaultSetDataOperation setData)
        {
            // The value 6 plus bit 64 gives 70, and a checked beeper radio button adds bit 1 for
            // 71.
            byte buttonsState = 6;
            buttonsState |= 64;
            if (_deviceRanges.rdbBeeperEnable.Checked)
            {
                buttonsState |= 1;
            }

            // Unlike the other two states, the recorder type is echoed back from the device's info
            // instead of being a fixed value.
            setData.SetData(
                (byte)infoOp.tripIntermidiateInfo.RecorderType,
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
