/*
 * Contracts for waveform rendering: a model that renders an audio file into an Image and tracks
 * times, and a view item that shows that image at a location.
 */
using System;
using System.Drawing;

namespace calvaLio.Contrals.V2WaveForm
{
    public interface IWaveFormRenderM
    {
        WaveFormRenderM waveformM { get; }

        string Totaltime { get; set; }
        string CurFrame { get; set; }
        string CurTime { get; set; }
        AudioParam audioParam { set; get; }
        Image Render(string selectedFile, WaveFormRendererSettings settings);
        /// <summary>
        /// This overload takes an explicit peak provider, while the other overload leaves peak
        /// calculation to the implementation.
        /// </summary>
        Image Render(String selectedFile, IPeakProvider peakProvider, WaveFormRendererSettings settings);
    }

    public interface IV2WaveFormItem
    {
        int ControlWidth { get; set; }
        Point WaveCanveLocation { get; set; }
        Image WaveCanve { get; set; }
        string TotalTime { get; set; }
        string CurTimeFrame { get; set; }
        WaveFormRenderP waveformP { set; }
        void RegisterEvent(Action func);
        void SetLocation(int left);
    }
}
