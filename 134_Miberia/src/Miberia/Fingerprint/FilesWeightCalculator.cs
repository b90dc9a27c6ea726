/*
 * Finds every file under a directory tree that matches any of several wildcard patterns and yields
 * each file's name with its byte length as its weight.
 */
using System.Collections.Generic;
using System.IO;

namespace Miberia.Fingerprint;

public class FilesWeightCalculator
{
    public IEnumerable<System.Tuple<string, double>> CalculateFilesWeight(string path, string filesPattern)
    {
        DirectoryInfo dirInfo = new DirectoryInfo(path);
        // "*.cs;*.txt" gives two searches; a file matching both patterns is yielded twice.
        string[] splitedPattern = filesPattern.Split([';', ' ', ',']);
        foreach (string fileExtPattern in splitedPattern)
        {
            FileInfo[] filesFilteredByExtension = dirInfo.GetFiles(fileExtPattern, SearchOption.AllDirectories);
            foreach (FileInfo fileInfo in filesFilteredByExtension)
            {
                // Only the bare name is kept, so files in different folders can yield equal names.
                yield return new System.Tuple<string, double>(fileInfo.Name, fileInfo.Length);
            }
        }
    }
}
