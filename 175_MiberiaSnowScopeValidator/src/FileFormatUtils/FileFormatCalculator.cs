/*
 * Accumulates counts of non-blank lines and their characters across every file passed to
 * UpdateFileFormatValues, then reports the mean characters per line over all of them.
 */
using System.Text;

namespace Miberia.Snow.ScopeValidator.FileFormatUtils
{
    public class FileFormatCalculator
    {
        public FileFormatCalculator()
        {

        }

        public FileFormatCalculator(int fileTotalLines, int fileTotalCharacters)
        {
            FileTotalLines = fileTotalLines;
            FileTotalCharacters = fileTotalCharacters;
        }

        private int FileTotalLines { get; set; }
        private int FileTotalCharacters { get; set; }

        public void UpdateFileFormatValues(string file, Encoding encoding)
        {
            var fileLines = File
                .ReadAllLines(file, encoding)
                .Where(line => !string.IsNullOrWhiteSpace(line));

            // The Where filter is lazy, so it runs once for the count and again for the sum.
            FileTotalLines += fileLines.Count();
            FileTotalCharacters += fileLines.Sum(line => line.Length);
        }

        public double GetFilesCharactersPerLineAverage()
        {
            // Zero lines returns 0 instead of dividing by zero; for example, 2 lines totalling 30
            // characters gives 15.0.
            return FileTotalLines == 0 ? 0 : (double)FileTotalCharacters / FileTotalLines;
        }
    }
}
