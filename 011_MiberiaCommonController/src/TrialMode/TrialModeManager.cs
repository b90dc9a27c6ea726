/*
 * Reads the trial-mode JSON index found under the reports path and turns its showable entries into
 * headers or full objects, resolving each entry's source and target file against the input and
 * output roots and cutting the text to the entry's line range. GetObjectsIds and GetObject re-read
 * the index through ReadShownItems on every call, so no index data is kept between calls. The only
 * shared state is the key made in the constructor, which GetObject uses to decrypt target files
 * when encryption is on. A missing or unparsable index, an unknown id and an index with nothing
 * showable all surface as InvalidOperationException carrying a trial-mode message.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text.Json;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Utils.EncryptionUtils;

namespace Miberia.Common.Controller.TrialMode;

/// <summary>
/// Trial mode: a run writes its converted files encrypted with this session's key (handed to the
/// code processor as "OutputEncryptionKey") and lists the few objects the user may see in the
/// trial-mode index of its reports. Only those objects are ever decrypted, one at a time. The key
/// is a random AES-256 key made when the manager is created and kept only in memory, so output of
/// an earlier session can't be decrypted (the analysis must run again).
/// </summary>
public class TrialModeManager : ITrialModeManager
{
    /// <summary>
    /// FindIndex looks for this name first directly in the reports folder and then in every
    /// subfolder.
    /// </summary>
    public const string IndexFileName = ".trial-mode-index.json";

    /// <summary>
    /// Case-insensitive property matching lets the index use either camelCase or PascalCase keys
    /// for IndexItem and IndexDetails.
    /// </summary>
    private static readonly JsonSerializerOptions IndexOptions = new() { PropertyNameCaseInsensitive = true };

    private readonly byte[] privateKey;

    public TrialModeManager(bool shouldEncryptedFilesBeGenerated, string pipeName)
    {
        ShouldEncryptedFilesBeGenerated = shouldEncryptedFilesBeGenerated;
        PipeName = pipeName;
        privateKey = RandomNumberGenerator.GetBytes(32);
    }

    /// <summary>
    /// Returns the field's own array rather than a copy, so any change a caller makes to it also
    /// changes the key GetObject decrypts with.
    /// </summary>
    public byte[] TrialModePrivateKey => privateKey;

    public bool ShouldEncryptedFilesBeGenerated { get; }

    public string PipeName { get; }

    public List<TrialModeObjectHeader> GetObjectsIds(string inputPath, string outputPath, string reportsPath)
    {
        // ReadShownItems throws instead of returning an empty list, so callers never get zero
        // headers back.
        var shown = ReadShownItems(reportsPath);
        return shown.Select(item => new TrialModeObjectHeader
        {
            Id = item.Id,
            SourceFile = ResolvePath(item.Source?.File, inputPath),
            TargetFile = ResolvePath(item.Target?.File, outputPath),
        }).ToList();
    }

    public TrialModeObject GetObject(string reportsPath, string objectId, string inputPath = "", string outputPath = "")
    {
        // Ids are compared ordinally and case-sensitively; an id that is not among the showable
        // entries gets the same message as a missing index.
        var item = ReadShownItems(reportsPath).FirstOrDefault(i => i.Id == objectId)
                   ?? throw new InvalidOperationException(TrialModeConstants.ErrorObjectsDoesNotExist);

        var sourceFile = ResolvePath(item.Source?.File, inputPath);
        var targetFile = ResolvePath(item.Target?.File, outputPath);
        var result = new TrialModeObject
        {
            Id = item.Id,
            SourceFile = sourceFile,
            TargetFile = targetFile,
        };

        // The source file is read as plain text and only the target goes through decryption; a
        // missing file leaves its code empty instead of throwing.
        if (item.Source != null && File.Exists(sourceFile))
        {
            result.SourceCode = Cut(File.ReadAllText(sourceFile), item.Source.BeginsAt, item.Source.EndsAt);
        }

        if (item.Target != null && File.Exists(targetFile))
        {
            var text = File.ReadAllText(targetFile);
            // Cut runs on the decrypted text, so BeginsAt and EndsAt count lines of the plain
            // code.
            if (ShouldEncryptedFilesBeGenerated)
            {
                try
                {
                    text = TextEncryption.Decrypt(text, Convert.ToBase64String(privateKey));
                }
                catch (CryptographicException)
                {
                    // Only CryptographicException is mapped to this message; any other exception
                    // from Decrypt propagates unchanged.
                    throw new InvalidOperationException(TrialModeConstants.ErrorCannotDecrypt);
                }
            }

            result.TargetCode = Cut(text, item.Target.BeginsAt, item.Target.EndsAt);
        }

        return result;
    }

    /// <summary>The index entries marked as showable; errors use the trial-mode messages.</summary>
    private static List<IndexItem> ReadShownItems(string reportsPath)
    {
        var indexPath = FindIndex(reportsPath) ?? throw new InvalidOperationException(TrialModeConstants.ErrorObjectsDoesNotExist);
        List<IndexItem>? items;
        try
        {
            // A JSON document that is just null deserializes to null, which the next step treats
            // as an empty list.
            items = JsonSerializer.Deserialize<List<IndexItem>>(File.ReadAllText(indexPath), IndexOptions);
        }
        catch (JsonException)
        {
            throw new InvalidOperationException(TrialModeConstants.ErrorObjectsDoesNotExist);
        }

        // Null entries, entries not marked CanBeShown and entries without an id are dropped.
        var shown = (items ?? new List<IndexItem>()).Where(i => i != null && i.CanBeShown && !string.IsNullOrEmpty(i.Id)).ToList();
        if (shown.Count == 0)
        {
            throw new InvalidOperationException(TrialModeConstants.ErrorThereAreNotObjectsCanBeShown);
        }

        return shown;
    }

    private static string? FindIndex(string reportsPath)
    {
        if (string.IsNullOrEmpty(reportsPath))
        {
            return null;
        }

        // The reports path may itself be the index file, whatever its name.
        if (File.Exists(reportsPath))
        {
            return reportsPath;
        }

        if (!Directory.Exists(reportsPath))
        {
            return null;
        }

        var direct = Path.Combine(reportsPath, IndexFileName);
        if (File.Exists(direct))
        {
            return direct;
        }

        // When several nested index files exist, the first one the enumeration yields is used, and
        // inaccessible folders are skipped.
        return Directory.EnumerateFiles(reportsPath, IndexFileName, new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true })
            .FirstOrDefault();
    }

    private static string ResolvePath(string? file, string basePath)
    {
        if (string.IsNullOrEmpty(file))
        {
            return string.Empty;
        }

        if (Path.IsPathRooted(file) || string.IsNullOrEmpty(basePath))
        {
            return file;
        }

        // A file base (single-file input) uses its folder, e.g. base "in/a.sql" with file "b.sql"
        // gives "in/b.sql"; a folder base is used as is.
        var baseFolder = File.Exists(basePath) ? Path.GetDirectoryName(basePath) ?? basePath : basePath;
        return Path.Combine(baseFolder, file);
    }

    /// <summary>Lines <paramref name="beginsAt"/> to <paramref name="endsAt"/> (1-based, inclusive);
    /// the whole text when no position is known.</summary>
    private static string Cut(string text, int beginsAt, int endsAt)
    {
        if (beginsAt <= 0 && endsAt <= 0)
        {
            return text;
        }

        // CRLF is normalized so no trailing "\r" stays on a line, and the result is joined with
        // Environment.NewLine, so its line endings can differ from the file's.
        var lines = text.Replace("\r\n", "\n").Split('\n');
        var first = Math.Max(1, beginsAt);
        // For a four-line text: 2..3 gives lines two and three; 0..2 gives lines one and two; 3..0
        // gives lines three and four; 5..0 gives first 5 > last 4, so an empty string.
        var last = endsAt <= 0 ? lines.Length : Math.Min(lines.Length, endsAt);
        if (first > last)
        {
            return string.Empty;
        }

        return string.Join(Environment.NewLine, lines[(first - 1)..last]);
    }

    /// <summary>
    /// Shape of one index entry; Source and Target are optional, and an entry without them yields
    /// empty paths and code.
    /// </summary>
    private sealed class IndexItem
    {
        public string Id { get; set; } = string.Empty;

        public bool CanBeShown { get; set; }

        public IndexDetails? Source { get; set; }

        public IndexDetails? Target { get; set; }
    }

    private sealed class IndexDetails
    {
        public string File { get; set; } = string.Empty;

        public int BeginsAt { get; set; }

        public int EndsAt { get; set; }
    }
}
