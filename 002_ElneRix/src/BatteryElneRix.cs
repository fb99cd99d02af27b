/*
 * Estimates the mAh drawn by an ElneRix device as a weighted sum of its usage counters. The date
 * reported by the info operation decides which counters are counted.
 */
using ElneRix.Operations;
using System;

namespace ElneRix
{
    public class BatteryElneRix : Battery
    {
        /// <summary>
        /// Each counter is scaled by its own weight and the sum is divided by 0.8, so 8 mAh of
        /// counted use is reported as 10.
        /// </summary>
        public override double realCapacity
        {
            get
            {
                int KDays = battOp.KernelDays;
                int LDays = battOp.BeepDays; //number of pressings
                int PDays = battOp.LedDays;
                int NTrip = battOp.NTrip;
                int NTrip10 = battOp.NTrip10;
                int NTrans = battOp.Trans;
                long MAMS = battOp.MAMS;
                byte HSession = battOp.HSession;
                byte LSession = battOp.LSession;
                // With no date, MAMS, NTrans and both session bytes are dropped. With a date, the
                // date chooses between MAMS and the session bytes, so at most one of them is
                // counted.
                if (!battOp.gat.dateexists)
                {
                    MAMS = 0;
                    HSession = 0;
                    LSession = 0;
                    NTrans = 0;
                }
                else
                {
                    DateTime dt = new DateTime(2005, 12, 29);
                    // On or after the cutoff in dt only MAMS counts; before it only the two
                    // session bytes count.
                    if (battOp.gat.date >= dt)
                    {
                        HSession = 0;
                        LSession = 0;
                    }
                    else
                    {
                        MAMS = 0;
                    }
                }
                // The two bytes form one count, high byte first: HSession 1 and LSession 4 give
                // 260.
                uint fluidS = (uint)(HSession * 256 + LSession);
                // MAMS / 3600000 is integer division on a long, so 5,000,000 adds 1, not 1.39.
                double partial_mAh = (KDays * 0.11 +
                                                 LDays * 0.4 +
                                                 PDays * 0.84 +
                                                 NTrans * 0.017 +
                                                 MAMS / 3600000 +
                                                 fluidS * 0.2);
                return partial_mAh / 0.8;
            }
        }

        public BatteryElneRix(BaseGetBatteryInfoOperation op) : base(op) { }
    }
}
