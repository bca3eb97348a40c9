/*
 * Extracts a zip archive into a new folder under the system temp directory, named with a GUID, and
 * lists the files at the top level of that folder. The constructor that takes a path does this at
 * once, while the parameterless one starts with an empty list.
 */
using RevitProject.Model;
using System;
using System.IO;
using System.IO.Compression;

namespace RevitProject.Service
{
    internal class ZipService
    {
        FileDetailsList fileDetailList = null;

        public ZipService(string path)
        {            
            fileDetailList = GetFileList(path);            
        }
        public ZipService()
        {
            fileDetailList = new FileDetailsList();
        }

        public FileDetailsList GetFileList(string path)
        {
            string tempPath = CreateTempFolder();

            // Throws if the archive is missing or invalid; because the folder name comes from a
            // GUID, it is unlikely to clash with an existing folder.
            ZipFile.ExtractToDirectory(path, tempPath);

            FileDetailsList filedetail = ReadFiles(tempPath);
            filedetail.TempPath = tempPath;
            return filedetail;
        }
        string CreateTempFolder()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        }
        FileDetailsList ReadFiles(string path)
        {
            fileDetailList = new FileDetailsList();
            fileDetailList.isZip = false;
            fileDetailList.zipPath = path;
            // GetFiles without a search option returns only top-level files, so files inside the
            // archive's subfolders are not listed.
            foreach (string filePath in Directory.GetFiles(path))
            {
                fileDetailList.Add(filePath);
            }
            return fileDetailList;
        }
    }
}
