/*
 * Queries the device with code 0xe0, waits 200 ms and decodes a BCD month, day and year from reply
 * bytes 4, 5 and 6. A valid date also records the controller number from data[2], and sets
 * MAMSexists when the date is not earlier than a fixed cutoff. Only a failed read returns false.
 */
using System;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class GetAllTypes : Operation
    {
        public bool dateexists;
        public bool MAMSexists;
        public byte day;
        public byte month;
        public byte year;
        public DateTime date;
        public byte controllerNum;

        public GetAllTypes()
        {
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            GetDataPacket gdp = new GetDataPacket(0xe0, 0x00);
            Packet rp = new Packet();
            sPort.WritePacket(gdp);
            System.Threading.Thread.Sleep(200);
            if (sPort.ReadPacket(ref rp))
            {
        
                // Each byte holds two BCD digits with the high nibble as tens, so 0x12 gives 1*10
                // + 2 = 12.
                byte monthTens = (byte)((((byte)rp.data[4] & (byte)0xF0) >> 4) * 10);
                byte monthUnits = (byte)((byte)rp.data[4] & (byte)0x0F);
                month = (byte)(monthTens + monthUnits);

                byte dayTens = (byte)((((byte)rp.data[5] & (byte)0xF0) >> 4) * 10);
                byte dayUnits = (byte)((byte)rp.data[5] & (byte)0x0F);
                day = (byte)(dayTens + dayUnits);

                byte yearTens = (byte)((((byte)rp.data[6] & (byte)0xF0) >> 4) * 10);
                byte yearUnits = (byte)((byte)rp.data[6] & (byte)0x0F);
                year = (byte)(yearTens + yearUnits);

                // An out-of-range month or day (31 April included) means no date is stored; that
                // still counts as success, with dateexists false.
                if (month == 0 || month > 12 || day == 0 || day > DateTime.DaysInMonth(2000 + year, month))
                {
                    dateexists = false;
                    return true;
                }
                dateexists = true;
                // controllerNum and date are filled only on this path; after an invalid date they
                // keep their earlier values.
                controllerNum = (byte)rp.data[2];
                date = new DateTime(2000 + year, month, day);
                DateTime compareTo = new DateTime(2005,12,29);
                // MAMSexists is only ever set to true here, so a reused instance keeps an earlier
                // true.
                if (date >= compareTo)
                {
                    MAMSexists = true;
                }


                return true;
            }
            return false;
        }

     
    }


}
