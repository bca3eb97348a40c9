using System;
using System.Collections.Generic;
using System.IO;

namespace RevitProject.Model
{
    /// <summary>
    /// Model class holding one file extracted from the zip file.
    /// </summary>
    internal class FileDetails
    {
        /// <summary>
        /// Name of the file.
        /// </summary>
        public string fileName { get; set; }

        /// <summary>
        /// Full path of the file.
        /// </summary>
        public string filePath { get; set; }

        /// <summary>
        /// True when the file name ends in .xml, in any case.
        /// </summary>
        public bool isXML
        {
            get { return filePath.EndsWith(".xml", StringComparison.OrdinalIgnoreCase); }
        }
    }

    /// <summary>
    /// List of the files extracted from a zip file, with the folder they were extracted to.
    /// </summary>
    internal class FileDetailsList : List<FileDetails>
    {
        /// <summary>
        /// Folder the zip file was extracted to.
        /// </summary>
        public string TempPath { get; set; }

        /// <summary>
        /// Whether the list stands for a zip file.
        /// </summary>
        public bool isZip { get; set; }

        /// <summary>
        /// Folder the files were read from.
        /// </summary>
        public string zipPath { get; set; }

        /// <summary>
        /// Adds the file at the given path.
        /// </summary>
        /// <param name="filePath">Full path of the file.</param>
        public void Add(string filePath)
        {
            Add(new FileDetails { fileName = Path.GetFileName(filePath), filePath = filePath });
        }
    }
}
