using System;
using System.Configuration;

using CustomerClasses.PELVAVIOFile;
using System.Collections.Generic;
namespace CustomerClasses.Domain
{
	//Представлений формат запису даних у журналі
	public class ExprTripRecord
	{
		public byte[] RawData{get;set;}
		[StringValidator(MaxLength = 8)]	//Назва файлу з розшириенням, але без шляху
		public string ext{get;set;}//[8]
		public ExprTrailerId trlID{get;set;}//;
		public ExprTripInfo trip{get;set;}//;							//Опис умов транспортування
		public ExprZoneName[] zoneName{get;set;}//[4];					//Назви запису
		public ExprSnsBlock[] db{get;set;}//[1];						//Масив описів записів датчиків
        public Int32 AverageTemperature { get; set; }
        public Int32 MinTemperature { get; set; }
        public Int32 MaxTemperature { get; set; }
        public List<float> AvgTemperatures { get;set;}

        /// <summary>
        /// Gives one entry per sample row after AnalizeData has run; before that AvgTemperatures is
        /// null and reading this throws.
        /// </summary>
        public int SamplesCount { get { return AvgTemperatures.Count; } } // this is a correct way to determine the number of samples.

        /// <summary>
        /// Fills the averaged list and then the whole-number average, minimum and maximum over it.
        /// </summary>
        public void AnalizeData()
        {
            AvgTemperatures = GetAvgTemperatures();
            if (AvgTemperatures.Count > 0)
            {
                float avg = 0;
                int mintemp = (int)AvgTemperatures[0];
                int maxtemp = (int)AvgTemperatures[0];
                foreach(float f in AvgTemperatures)
                {
                    avg += f;
                    if (mintemp > f) mintemp = (int)f;
                    if (maxtemp < f) maxtemp = (int)f;
                }

               
                // Only the mean is cut to an int, toward zero; for example 2.9 and 3.9 give 3.
                AverageTemperature = (int)(avg / AvgTemperatures.Count);
                MinTemperature = mintemp;
                MaxTemperature = maxtemp;

            }

        }
        
        /// <summary>
        /// One value per sample row that has a valid sensor temperature: the mean of that row's valid
        /// sensor temperatures, in Fahrenheit whatever unit is shown.
        /// </summary>
        private List<float> GetAvgTemperatures()
        {
            List<float> lst = new List<float>();
            IExprSnsDataContainer[] snsDatas;
            foreach (ExprSnsBlock block in db)
            {
                 snsDatas = block.GetSensorsData();
                 foreach (IExprSnsDataContainer snsData in snsDatas)
                 {
                     foreach(ExprSample[] samples in snsData.snsData)
                     {
                         decimal t = 0m;
                         int count = 0;
                         foreach (ExprSample sample in samples)
                         {
                             if (sample.IsValidTemperature())
                             {
                                 count++;
                                 t += sample.Temperature.Fahrenheit;
                             }
                         }
                         // A row with no valid temperature, as in a block read before any sensor
                         // list, has no mean and is left out.
                         float v = (float)t / count;
                         if (count > 0)
                             lst.Add(v);

                     }
                 }
            }
            return lst;
        }

        /// <summary>
        /// Taken from the first container of the first block only; returns 0 when there are no
        /// blocks or no containers.
        /// </summary>
        public int GetSamplesInterval()
        {
            int res=0;
            if(db.Length>0)
            {
                IExprSnsDataContainer[] snsDatas = db[0].GetSensorsData();
                if(snsDatas.Length>0)
                {
                    res = snsDatas[0].interval;
                }

            }
            return res;
        }
	}

    public class ExprZoneName
    {
        public byte zoneId { get; set; }
        public string zoneName { get; set; }

    }
    public class ExprTrailerId
    {
        public Int32 Serial { get; set; }
        [StringValidator(MaxLength = 8)]
        public String Name { get; set; }
    }
	#region Stored trip info
	public class ExprTripInfo
	{
		public UInt32 serial	{	get;	set;	}				// Серійний номер + тип
		public DateTime startStamp	{	get;	set;	}//startStamp;	// Мітка початку фіксування
		public Int32 slatitude	{	get;	set;	}//		// Координати початку подорожі
		public Int32 slongitude	{	get;	set;	}//		//
		public UInt16 sradius	{	get;	set;	}       	// дії

		public byte state	{	get;	set;	}//				// Статус запису
		public byte pad1	{	get;	set;	}//				// 

		public DateTime endStamp	{	get;	set;	}//	// Мітми
		public Int32 elatitude	{	get;	set;	}//		// та координати
		public Int32 elongitude	{	get;	set;	}//		// завершення подорожі
		public UInt16 eradius	{	get;	set;	}   	// дії

		public UInt16 tsmpl_after	{	get;	set;	}	// Період вимірювання
		public UInt16 tsmpl_sns	{	get;	set;	}		// датчиків 
		public UInt16 tsmpl_gps	{	get;	set;	}		// навігаційної системи

		public ExprTripThreshold[] threshold	{	get;	set;	}//[4];	// Умови контролю для 4-зон PC

		public UInt32 dStamp	{	get;	set;	}	//		// Мітка останньої синхронізації
		public UInt32 appTime	{	get;	set;	}	//		// Час утримання активного призначення

		public UInt32 HHserial	{	get;	set;	}	//		// Серійний номер КПК, від якого отримано призначення
        [Obsolete]
        [StringValidator(MaxLength = 24)]
		public String HHname	{	get;	set;	}	//[24];	// Назва комп'ютера, який використано 
                
        public UInt32 evAFD	{	get;	set;	}			// Мітки подій
		public UInt32 evAFA	{	get;	set;	}			//
		public UInt32 evARR	{	get;	set;	}			//
		public UInt32 evSTPT	{	get;	set;	}		//
		public UInt32 evDEL	{	get;	set;	}			//

		public UInt16 serSrcStat	{	get;	set;	}	// Стан джерела серійного номера
		public UInt16 tmpSer	{	get;	set;	}		// Тимчасовий серійний номер

		
		public UInt16 startBlock	{	get;	set;	}	// Номер блоку-початку
		public UInt16 lastBlock	{	get;	set;	}		// Номер блоку-кінця

		 /// <summary>
		 /// The length is in characters, twice the 6 bytes stored.
		 /// </summary>
		 [StringValidator(MaxLength = 12)] //6 bytes * 2
		public String ShipingLocID	{	get;	set;	}//[12];
		[StringValidator(MaxLength = 24)]//12 bytes * 2
        public String POname	{	get;	set;	}//[24];
        [StringValidator(MaxLength = 24)]//12 bytes * 2
		public String Commodity	{	get;	set;	}//[24];
        [StringValidator(MaxLength = 24)]//12 bytes * 2
		public String Customer	{	get;	set;	}//[24];
        [StringValidator(MaxLength = 24)]//12 bytes * 2
		public String destDC	{	get;	set;	}//[24];
        [StringValidator(MaxLength = 24)]//12 bytes * 2
		public String Vendor	{	get;	set;	}//[24];
        [StringValidator(MaxLength = 24)]//12 bytes * 2
		public String Carrier	{	get;	set;	}//[24];

	}

	public class ExprTripThreshold
	{
		public byte zone	{	get;	set;	}		// Тип чутливої зони (0x00...0x03)
		public byte lhum	{	get;	set;	}		// Супротивність ...
		public byte hhum	{	get;	set;	}		// ... пор?г сигнал? вол?госпроб (обчисл?ться за формулою 0.5*(1-k)*100%)
		public byte pad	{	get;	set;	}		// align ?все структури представлення 
		public Int16 ltemp	{	get;	set;	}   // Супротивність...
		public Int16 htemp	{	get;	set;	}	// ...пор?г сигнал? температурних вимірювань (у Ц градусах)
	}
	#endregion
	// Блок даних запису з датчиків
	public class ExprSnsBlock
	{
		public byte type	{	get;	set;	}		// 0 - variable sample size. Другий формат з втратою точності
												// 1 - fixed sample size
		public byte nSamples	{	get;	set;	}	// Кол-во записей в блоке ИЛИ размер массива сэмпл на 1 сенсор

		public UInt16 pad	{	get;	set;	}   // Длина блока в блоках		Unused !!!

		public ExprSnsDataBlockHdr[] BF	{	get;	set;	}//[1];			// Блоки даних датчиків з диф. кодуванням
		public ExprSnsDataBlockShrt[] BS	{	get;	set;	}//[1];		// Блоки даних датчиків з сирим кодуванням
        /// <summary>
        /// Type 1 gives the fixed-size BF blocks; any other value gives the BS blocks.
        /// </summary>
        public IExprSnsDataContainer[] GetSensorsData()
        {
            if (type == 1)    // full saving type
            {
                return BF;
            }
            else                                        // short type - skipped samples
            {
                return BS;
            }
        }
	}

	public class ExprSnsDataBlockHdr:IExprSnsDataContainer
	{
		public DateTime startStamp	{	get;	set;	}	// Мітка початку першого запису в блоці
		public ExprSnsDef[] serial	{	get;	set;	}	// Серійні номера датчиків для цього блоку
		public UInt16 interval	{	get;	set;	}		// Число мілісекунд між записами в блоці

		//	     Дані записів
		//
		//	==================
		//
		//	0 - кадр з сирим 10-бітовим кодуванням
		
		//	1 - кадр з втратою точності, одночасно з додатковим збіленням для 2-го та 3-го датчиків. В результаті того,що суттєві зміни в значеннях 
		//		істотних луток спостерігаються не часто, то передається різниця поточного та попереднього значень
		//	2 - у випадку коли попереднє значення виявиться більшим за поточне, передається знак
		public ExprSample[][] snsData	{	get;	set;	}//[1][1];		// записи
	    
        // Кол-во подключенных сенсоров.
        public Int32 SensorsCount
        {
            get
            {
                // No serial list means no sensors.
                if (serial == null)
                    return 0;
                return serial.Length;
            }
        }
	}

	public class ExprSnsDef
	{
		public UInt32 serial	{	get;	set;	}		// Серійний номер датчика (0x00-	// мiсце пiд цей датчик не задiяне в блоцi запису
		public byte lnum	{	get;	set;	}			// Внутрішній номер датчика (0-15, 0хFF - дві шестиадресні лутки DXC)
		public byte zone	{	get;	set;	}			// Код зони (0-3) поточних умов контролю, які мають силу у час вимірювання датчиком
	}
}
