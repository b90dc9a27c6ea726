using System;

namespace Snowflake.Assessment.GenericScanner.Common
{
  /// <summary>
  /// Holds all the necessary data of a given file required for the analysis.
  /// </summary>
  public class FileDescriptor
  {
    /// <summary>
    /// File full path.
    /// </summary>
    public readonly string FullPath;

    /// <summary>
    /// Original file extension.
    /// </summary>
    public readonly string Extension;

    /// <summary>
    /// File size in bytes.
    /// </summary>
    public readonly long Size;

    /// <summary>
    /// Path that should be show to the end user.
    /// </summary>
    public readonly string DisplayPath;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="fullFilePath">File full path.</param>
    /// <param name="extension">Original file extension.</param>
    /// <param name="size">File size in bytes.</param>
    /// <param name="displayPath">Path that should be show to the end user.</param>
    public FileDescriptor(string fullFilePath, string extension, long size, string displayPath)
    {
      // Fields are readonly, so a descriptor never changes after construction and can be shared
      // between analysers.
      FullPath = fullFilePath;
      Size = size;
      DisplayPath = displayPath;
      // Extension is lower-cased so lookups match regardless of case; a null extension throws
      // here, which GetFileDescriptor catches and turns into a skipped file.
      Extension = extension.ToLower();
    }

  }




  /// <summary>
  /// Holds all the information regarding a root folder.
  /// </summary>
  public struct RootDirectoryDescriptor
  {
    /// <summary>
    /// Full path.
    /// </summary>
    public readonly string RealPath;

    /// <summary>
    /// Path that should be to shown to the end user.
    /// </summary>
    public readonly string DisplayPath;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="realPath">Full path.</param>
    /// <param name="displayPath">Path that should be to shown to the end user.</param>
    public RootDirectoryDescriptor(string realPath, string displayPath)
    {
      // No path is checked or normalised here; DisplayPath is later matched against file paths by
      // plain text replacement.
      RealPath = realPath;
      DisplayPath = displayPath;
    }
  }
}
