// Stand-in for the ExifLib library's ExifReader (ExifLib is not served by the package registry
// here): reads the EXIF tags through the MetadataExtractor package. Only what the client calls.
using System;
using System.Collections.Generic;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;

namespace ExifLib
{
    public class ExifReader : IDisposable
    {
        private readonly IReadOnlyList<Directory> directories;

        public ExifReader(string fileName)
        {
            directories = ImageMetadataReader.ReadMetadata(fileName);
        }

        /// <summary>
        /// The value of an EXIF tag by its id; false when the picture has no such tag.
        /// </summary>
        public bool GetTagValue<T>(ushort tagID, out T result)
        {
            foreach (Directory d in directories)
            {
                if (d is ExifDirectoryBase && d.ContainsTag(tagID))
                {
                    result = (T)d.GetObject(tagID);
                    return true;
                }
            }
            result = default(T);
            return false;
        }

        public void Dispose()
        {
        }
    }
}
