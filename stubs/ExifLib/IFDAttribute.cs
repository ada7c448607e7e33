// Stand-in for the ExifLib library's IFD attribute, which marks the directory (IFD) an EXIF tag
// lives in; ExifLibTag.cs (which holds the IFD enum) tags its enum members with it.
using System;

namespace ExifLib
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class IFDAttribute : Attribute
    {
        public IFDAttribute(IFD ifd)
        {
            IFD = ifd;
        }

        public IFD IFD { get; private set; }
    }
}
