using ElneRix.Operations;

namespace ElneRix
{
    public class BatteryHH : Battery
    {
        public override double realCapacity
        {
            get
            {
                // Sessions is added at a weight of 1. The whole sum is then scaled by 1/0.8, as in
                // the ElneRix model.
                double partial_mAh = (battOp.KernelDays * 0.12 + battOp.BeepDays * 0.4 + battOp.LedDays * 0.84 + battOp.WaitHours * 0.014 + battOp.Sessions);

                return partial_mAh / 0.8;
            }
        }

        public BatteryHH(BaseGetBatteryInfoOperation op) : base(op) { }
    }
}
