/*
 * Reads WAV audio with NAudio's WaveFileReader into one fixed byte buffer, turns it into 16-bit
 * samples or smoothed, normalised floats, and finds the last full-scale sample. Both readWavByte
 * overloads fill the shared wavByteBuff, and the conversion methods read from it. readWavInt must
 * run before getSyncTime or getSyncFloatTime, because they scan wavIntBuff. getSyncFloatTime also
 * needs the reader that the two-argument readWavByte keeps open in waveSourceData. readWavFloat
 * instead uses the three-argument overload, which opens and closes its own reader.
 */
using System;
using NAudio;
using System.IO;
using System.Windows;
using NAudio.Wave;
using System.Drawing.Imaging;
using CSFunction;


namespace calvaLio.ChildFrm.V2VideoEdit
{
    class V2SyncVideo
    {
        public byte[] wavByteBuff { get; set; }
        public float[] wavFloatBuff { get; set; }
        public Int16[] wavIntBuff { get; set; }
        public float[] wavFloatBuffBlock { get; set; }

        private String AudioPath;
        private WaveFileReader waveSourceData { get; set; }
        float MaxValue = 32768f;
        int DrawFrequency = 2;
        float AverageCount = 5f;
        public static int shiftLength = 120;
        public static int shiftCount = 2400;

        public V2SyncVideo(String path)
        {
            AudioPath = path;
            // 576000 bytes hold 288000 16-bit samples, so the int and float buffers get half that
            // many slots.
            wavByteBuff = new byte[576000];
            wavIntBuff = new Int16[576000 / 2];
            wavFloatBuff = new float[576000 / 2];
            wavFloatBuffBlock = new float[2880];
        }

        /// <summary>
        /// offset is where writing starts in wavByteBuff, as in Stream.Read, not a position in the
        /// file.
        /// </summary>
        public void readWavByte(int offset, String path, int length)
        {
            // Up to five attempts; a failure is swallowed, and after five the buffer keeps its
            // earlier contents without telling the caller.
            int attemp = 0;
            while (attemp < 5)
            {
                try
                {
                    using (WaveFileReader reader = new WaveFileReader(path))
                        reader.Read(wavByteBuff, offset, length);
                    Console.WriteLine("readWavByte Success");
                    break;
                }
                catch
                {
                    attemp++;
                }
            }
        }
        /// <summary>
        /// The reader stays open so that getSyncFloatTime can use its format and total time; any
        /// earlier reader is disposed first.
        /// </summary>
        public void readWavByte(int offset, String path)
        {
            if (waveSourceData != null) waveSourceData.Dispose();
            this.waveSourceData = new WaveFileReader(path);
            waveSourceData.Read(wavByteBuff, offset, wavByteBuff.Length);
            Console.Write("the audio time is:" + waveSourceData.TotalTime.TotalMilliseconds);
            Console.Write("the audio SampleRate is:" + waveSourceData.WaveFormat.SampleRate);
            Console.Write("the audio Channels is:" + waveSourceData.WaveFormat.Channels);
            Console.Write("the audio BitsPerSample is:" + waveSourceData.WaveFormat.BitsPerSample);

        }
        /// <summary>
        /// The text file name is the WAV path with a suffix, e.g. "a.wav" and index 3 give
        /// "a.wavTestFile3.txt". All 576000 bytes are converted, however many were actually read.
        /// </summary>
        public void readWavInt(String path, int index)
        {
            readWavByte(0, path);
            using (StreamWriter outputFile = new StreamWriter(path
              + string.Format("TestFile{0}.txt", index)))
            {
                for (int i = 0; i < wavByteBuff.Length; i += 2)
                {
                    wavIntBuff[i / 2] = BitConverter.ToInt16(wavByteBuff, i);
                    outputFile.WriteLine((int)wavIntBuff[i / 2]);
                }
            }
        }

        public int getSyncTime()
        {
            int result = 0;
            // Scans backwards so the last full-scale sample (32767 or -32768) wins; index 0 is
            // never tested, so 0 also means none was found.
            for (int i = (wavIntBuff.Length - 1); i > 0; i--)
            {
                if (wavIntBuff[i].Equals(Int16.MaxValue) || wavIntBuff[i].Equals(Int16.MinValue))
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        public float getSyncFloatTime()
        {
            float result = 0;
            int markerIndex = 0;

            for (int i = (wavIntBuff.Length - 1); i > 0; i--)
            {
                if (wavIntBuff[i].Equals(Int16.MaxValue) || wavIntBuff[i].Equals(Int16.MinValue))
                {
                    markerIndex = i;
                    break;
                }
            }
            // The marker index is divided by SampleRate×6 and multiplied by the total
            // milliseconds: with index 96000, SampleRate 16000 and a 4000 ms file,
            // 96000/96000×4000 = 4000.
            result = markerIndex / (waveSourceData.WaveFormat.SampleRate * 6f) * (float)waveSourceData.TotalTime.TotalMilliseconds;
            return result;
        }
        public void readWavFloat(int offset, String path, int length)
        {
            int StepLength = DrawFrequency;
            float tempData = 0;
            // Reads length * DrawFrequency bytes, so length must stay at or under 288000 to fit
            // wavByteBuff; the averaging windows stop at the last byte read.
            readWavByte(offset, path, length * StepLength);
            for (int i = 0; i < length * StepLength; i = i + StepLength)
            {
                for (int j = 0; j < (int)AverageCount * 2 && i + j < length * StepLength; j = j + 2)
                {
                    // Each output sums AverageCount 16-bit samples, i.e. 10 bytes from i,
                    // normalised by 32768. With StepLength 2 the windows overlap; the last four
                    // are cut short at the last byte read.
                    tempData += (BitConverter.ToInt16(wavByteBuff, i + j) / MaxValue);
                }
                // Output slot is i/StepLength, e.g. length 1000 reads 2000 bytes and fills
                // wavFloatBuff[0..999].
                wavFloatBuff[(i / StepLength)] = tempData / AverageCount;
                tempData = 0;
            }
        }

        public void readWavInt()
        {

        }
        public int getLastMaxValueIndex(float[] data)
        {
            return 0;
        }
    }
}
