using Snowflake.SnowConvert.Dsx.Parser.Cp4d;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Snowflake.SnowConvert.EtlToDbt.FileSystem;

/// <summary>
/// Header-only CP4D flow detection built on top of <see cref="IFileSystemService"/>. Used to
/// tell CP4D flow documents apart from the rest of a content package before committing to a
/// parse.
/// </summary>
/// <remarks>
/// A sniff that cannot open the file forces the caller to choose between two wrong defaults —
/// treating it as a flow and surfacing a misleading parse error for a file that was never
/// read, or treating it as not-a-flow and silently dropping a real readability problem. The
/// <paramref name="onUnreadable"/> callback leaves that choice to the caller.
/// </remarks>
public static class Cp4dFlowFileSniffing
{
    /// <summary>
    /// 64 KiB read buffer for the sequential header read.
    /// </summary>
    private const int BufferSize = 64 * 1024;

    /// <summary>
    /// Reports whether <paramref name="path"/> holds a CP4D flow document, answering
    /// <c>false</c> whenever the document cannot be read — and first reporting that
    /// failure through <paramref name="onUnreadable"/>.
    /// </summary>
    /// <param name="fileSystem">The file system the document is read through.</param>
    /// <param name="path">The CP4D package file to sniff.</param>
    /// <param name="onUnreadable">
    /// Handles an I/O or access failure before <c>false</c> is returned. A handler that does
    /// not rethrow keeps package discovery going past a single unreadable file.
    /// </param>
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public static bool IsCp4dFlowFile(this IFileSystemService fileSystem, string path, Action<Exception> onUnreadable)
    {
        // Only I/O and access failures are caught; parse errors from the sniffer still reach the
        // caller.
        try
        {
            using var stream = fileSystem.OpenRead(path, BufferSize, FileOptions.SequentialScan);
            return Cp4dDocumentSniffer.IsCp4dFlow(stream);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // The handler runs before false is returned, so an unreadable file is reported rather
            // than silently skipped as a non-flow.
            onUnreadable(exception);
            return false;
        }
    }
}
