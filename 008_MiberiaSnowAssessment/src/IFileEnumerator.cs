/*
 * Lists files as SnowFileInfo, searching the top directory or all subdirectories according to
 * SearchOption.
 */
using System.Collections.Generic;
using System.IO;

namespace Miberia.Snow.Assessment;

public interface IFileEnumerator
{
    IEnumerable<SnowFileInfo> EnumerateFiles(SearchOption searchOption);
}
