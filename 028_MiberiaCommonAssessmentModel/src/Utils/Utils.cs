/*
 * Supplies static helpers for joining two arrays and for taking the last segment of a path.
 */
using System.IO;
using System.Linq;

namespace Miberia.Common.AssessmentModel.Utils
{
    public static class Utils
    {
        /// <summary>
        /// Copies first and then second into a new array, e.g. [1,2] and [3] give [1,2,3].
        /// </summary>
        public static T?[] ConcatArrays<T>(T?[] first, T?[] second)
        {
            var result = new T?[first.Length + second.Length];
            first.CopyTo(result, 0);
            second.CopyTo(result, first.Length);
            return result;
        }

        /// <summary>
        /// An existing file goes through Path.GetFileName. Other text is split on the platform
        /// separator if it contains one, else on the alternate one, so text with neither comes back
        /// whole.
        /// </summary>
        public static string? ExtractNameFromFullPath(string? fullPath)
        {
            if(File.Exists(fullPath))
            {
                return Path.GetFileName(fullPath);
            }
            else if (fullPath.Contains(Path.DirectorySeparatorChar))
            {
                return fullPath.Split(Path.DirectorySeparatorChar).Last();
            }
            else
            {
                return fullPath.Split(Path.AltDirectorySeparatorChar).Last();
            }
        }
    }
}
