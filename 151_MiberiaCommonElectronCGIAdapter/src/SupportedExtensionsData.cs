/*
 * Counts one named group of file extensions: its extensions, how many files matched, and their
 * combined size.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Common.ElectronCGIAdapter;

public class SupportedExtensionsData : MarshalByRefObject
{
    public string Name { get; set; }
    public List<string> Extensions { get; set; }
    public int FilesCount { get; set; }
    public long TotalSize { get; set; }
}
