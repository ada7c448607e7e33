/*
 * Init supplies the samples and the samples-per-pixel count before GetNextPeak reads successive
 * peaks.
 */
using NAudio.Wave;

namespace calvaLio.Contrals.V2WaveForm
{
    public interface IPeakProvider
    {
        void Init(ISampleProvider reader, int samplesPerPixel);
        PeakInfo GetNextPeak();
    }
}
