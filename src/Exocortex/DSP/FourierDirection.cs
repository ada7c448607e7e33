/*
 * Direction flag for Fourier transforms, where forward is 1 and backward is -1.
 */
namespace Exocortex.DSP
{
    public enum FourierDirection
    {
        Forward = 1,
        Backward = -1
    }
}
