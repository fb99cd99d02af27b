/*
 * Estimates battery use from the counters of a BaseGetBatteryInfoOperation. CreateBattery picks a
 * subclass by device type, and that subclass supplies realCapacity as consumed mAh. The base class
 * compares it with the rated battCapacity read from the same operation.
 */
using ElneRix.Operations;

namespace ElneRix
{
    public class Battery
    {
        protected BaseGetBatteryInfoOperation battOp;
        public double battCapacity
        {
            get { return battOp.batteryCapacity; }
        }
        /// <summary>
        /// The base model consumes nothing; each subclass overrides this with its own weighted sum.
        /// </summary>
        public virtual double realCapacity { get { return 0; } }

        public double GetPercentage()
        {
            // A zero rated capacity returns 0 instead of dividing by zero. Example: realCapacity
            // 150 and battCapacity 600 give 25.
            if (battCapacity != 0)
            {
                return realCapacity / battCapacity * 100.0;
            }
            else
            {
                return 0.0;
            }
        }

        public bool needsToChange
        {
            // True once estimated use exceeds the rated capacity.
            get { return realCapacity > battCapacity; }
        }

        /// <summary>
        /// Any device type other than ElneRix gets the handheld battery model.
        /// </summary>
        public static Battery CreateBattery(BaseGetBatteryInfoOperation battOp)
        {
            if (battOp.deviceType == DeviceType.ElneRix)
            {
                return new BatteryElneRix(battOp);
            }
            else
            {
                return new BatteryHH(battOp);
            }
        }

        public Battery(BaseGetBatteryInfoOperation battOp)
        {
            this.battOp = battOp;
        }
    }
}
