using System;
using System.Collections.Generic;
using System.IO;

#nullable disable
namespace Fingerprinting
{
    public class FileSizeScanner
    {
        /// <summary> Returns a list of the files matching the specified search patterns </summary>
        /// <param name="path">The directory to search</param>
        /// <param name="searchPattern">The search strings</param>
        /// <returns>List of the names of the files found with their sizes</returns>
        public IEnumerable<Tuple<string, double>> GetFileSizes(string path, string searchPattern)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            foreach (string searchPattern1 in searchPattern.Split(';', ' ', ','))
            {
                foreach (FileInfo file in directoryInfo.GetFiles(searchPattern1, SearchOption.AllDirectories))
                    yield return new Tuple<string, double>(file.Name, (double)file.Length);
            }
        }
    }
}
#nullable restore
