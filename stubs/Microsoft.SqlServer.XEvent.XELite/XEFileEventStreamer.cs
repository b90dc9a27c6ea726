// Replaces part of the Microsoft.SqlServer.XEvent.XELite package (not served by any registry): the
// .xel file reader. The .xel binary format has no reader in this build, so streaming a file fails
// with a NotSupportedException that says so; nothing is read or made up.
namespace Microsoft.SqlServer.XEvent.XELite;

public class XEFileEventStreamer
{
    private readonly string path;

    /// <param name="path">The .xel file to read.</param>
    /// <param name="option">The original's second constructor argument; it changes nothing here.</param>
    public XEFileEventStreamer(string path, bool option)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        this.path = path;
    }

    /// <summary>
    /// Would call <paramref name="onHeader"/> once and <paramref name="onEvent"/> for each event in
    /// the file. Always fails: with FileNotFoundException when the file is missing, else with
    /// NotSupportedException, as this build cannot decode .xel files.
    /// </summary>
    public Task ReadEventStream(Func<Task> onHeader, Func<IXEvent, Task> onEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(onHeader);
        ArgumentNullException.ThrowIfNull(onEvent);
        if (cancellationToken.IsCancellationRequested)
        {
            return Task.FromCanceled(cancellationToken);
        }

        if (!File.Exists(path))
        {
            return Task.FromException(new FileNotFoundException($"The Extended Events file '{path}' does not exist.", path));
        }

        return Task.FromException(new NotSupportedException(
            $"'{Path.GetFileName(path)}' cannot be read: this build has no reader for SQL Server Extended Events " +
            "(.xel) files, because the XELite reader package is not available to it."));
    }
}
