/*
 * Lists the EXIF tags to read, each marked with its directory, along with the directory enum.
 */
using System;

namespace ExifLib
{
    /// <summary>
    /// The enum is backed by ushort because EXIF tag numbers are 16-bit values, and every member
    /// here carries the EXIF directory attribute.
    /// </summary>
    public enum TarExifTags : ushort
    {
        [IFD(IFD.EXIF)]
        曝光时间 = 0x829A,
        [IFD(IFD.EXIF)]
        OECF = 0x8828,
        [IFD(IFD.EXIF)]
        光圈系数 = 0x829D,
        [IFD(IFD.EXIF)]
        ISO速度 = 0x8833,
        [IFD(IFD.EXIF)]
        FocalLengthIn35mmFilm = 0xA405,
        [IFD(IFD.EXIF)]
        ExposureIndex = 0xA215,
        [IFD(IFD.EXIF)]
        ExposureMode = 0xA402,
        [IFD(IFD.EXIF)]
        ExposureProgram = 0x8822,
        [IFD(IFD.EXIF)]
        SpectralSensitivity = 0x8824,
        [IFD(IFD.EXIF)]
        [Obsolete("Renamed to PhotographicSensitivity")]
        ISOSpeedRatings = 0x8827,
        [IFD(IFD.EXIF)]
        ExposureBiasValue = 0x9204,
        [IFD(IFD.EXIF)]
        SensitivityType = 0x8830,
        [IFD(IFD.EXIF)]
        StandardOutputSensitivity = 0x8831,
        [IFD(IFD.EXIF)]
        RecommendedExposureIndex = 0x8832,
        [IFD(IFD.EXIF)]
        ISOSpeedLatitudeyyy = 0x8834,
        [IFD(IFD.EXIF)]
        ISOSpeedLatitudezzz = 0x8835,
    }

    /// <summary>
    /// These are the image file directories a tag can belong to: the main image directory, the EXIF
    /// sub-directory and the GPS sub-directory.
    /// </summary>
    public enum IFD
    {
        IFD0,
        EXIF,
        GPS
    }
}
