/*
 * Unpacks a flat list of raw bytes into float temperature samples. Convert walks the list three
 * bytes at a time and builds two samples from each group. It passes each sample through
 * MakeHighTempConvert, then cuts the result to the sample count given to the constructor.
 */
using System;
using System.Collections;
using System.Linq;
using ElneRix.Tools;

namespace ElneRix
{
    public class BytesToSamplesConverter
    {
        private ArrayList listOfBytes;
        private int _samplesCount;

        public BytesToSamplesConverter(ArrayList listOfBytes, int samplesCount)
        {
            this.listOfBytes = listOfBytes;
            _samplesCount = samplesCount;
        }

        /// <summary>
        /// Keeps the first _samplesCount entries. If fewer were decoded, the indexer throws
        /// ArgumentOutOfRangeException, and every entry must be a boxed float.
        /// </summary>
        private ArrayList TrimArray(ArrayList arrayToTrim)
        {
            ArrayList newSamples = new ArrayList();
            for (int i = 0; i < _samplesCount; i++)
            {
                newSamples.Add((float)arrayToTrim[i]);
            }
            return newSamples;
        }

        public ArrayList Convert()
        {
            var samples = new ArrayList();
            // Trailing bytes that do not make a full group of three are ignored; for example, 8
            // bytes give 2 groups and 4 samples.
            for (int i = 0; i < listOfBytes.Count - 2; i += 3)
            {
                byte X = (byte)listOfBytes[i];
                byte Y = (byte)listOfBytes[i + 1];
                byte Z = (byte)listOfBytes[i + 2];

                // First sample: the integer part is Y's low three bits times 16 plus X's high
                // nibble, and the fraction is X's low nibble over 16. For X=0x35, Y=0x02 this
                // gives 2*16 + 3 + 5/16 = 35.3125.
                float sample = (float)((Y & 0xF7) % 0x10 * 0x10);
                sample += (X / 0x10);
                sample += (float)((byte)listOfBytes[i]) % 0x10 / 0x10;
                // Bit 3 of Y is the sign flag for the first sample and shifts it down by 128.
                if ((Y & 8) / 8 == 1)
                {
                    sample = sample - 128f;
                }
                sample = MakeHighTempConvert(sample);
                samples.Add(sample);

                // Second sample: the integer part is Z's low seven bits, the fraction is Y's high
                // nibble over 16, and Z's top bit shifts it down by 128. So Z=0x81, Y=0x40 gives
                // 1.25 - 128 = -126.75, which MakeHighTempConvert leaves unchanged.
                sample = (float)(Z & 0x7F);
                sample += ((byte)(Y / 0x10)) / (float)0x10;
                if (Z > 127)
                {
                    sample = sample - 128f;
                }
                sample = MakeHighTempConvert(sample);
                samples.Add(sample);
            }
            return TrimArray(samples);
        }

        /// <summary>
        /// High temperature conversion. Values from -124 up to -80.0125 are mapped to temperatures from 128 upwards.
        /// </summary>
        /// <param name="result">Calculated temperature</param>
        /// <returns>Visible converted result temperature</returns>
        public static float MakeHighTempConvert(float result)
        {
            // Inputs in [-124, -80.0125) are spread four times wider above 128, so -124 maps to
            // 128 and -120 to 144; all other values pass through unchanged.
            if (result >= -124.0f && result < -80.0125)
            {
                return (result + 124f) * 4.0f + 128f;
            }
            else
            {
                return result;
            }
        }
    }
}
