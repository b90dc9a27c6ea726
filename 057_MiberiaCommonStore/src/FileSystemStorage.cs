/*
 * Stores repository items as files in one folder, one file per version, whose fixed-length name
 * encodes a SHA-1 of the item name, the item's unique id, its flags and its version in hex. The
 * same encoder builds search patterns by filling unknown fields with '?', so every lookup by name,
 * id or version is a directory listing, with no separate index. A file counts only if it is
 * read-only and has exactly the encoded length. Store sets read-only only after a successful
 * write, and Init starts a background task that deletes files failing the test. Item entries and
 * versions call back into Store, Retrieve, RetrieveAsync and GetVersionInfo.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Common.Hash;
using Miberia.Common.IO;
using Miberia.Common.Tools;
using Miberia.Common.Tools.Pools;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Miberia.Common.Store
{
    using static Zenletia.Common.Store.ExceptionExtensions;
    using static Zenletia.Common.Store.Storage;

    public class FileSystemStorage : Storage
    {
        /// <summary>
        /// Namespace for the name-based SHA-1 ids, so equal item names always hash to the same name
        /// prefix.
        /// </summary>
        private static readonly Guid ns = new Guid("{4A984CCB-F76F-44A9-9FE7-F6F39514A8B5}");

        private const int BufferSize = 8 * 1024;
        private const string RepositoryFileExt = ".fss1";
        private const string RepositoryFilePattern = "*" + RepositoryFileExt;
        private const int NameIdOffset = 0;
        private const int FlagsLength = 1;
        private const int VersionLegth = 4;

        /// <summary>
        /// Filename layout: hashed name, unique id, one hex flag digit, four hex version digits,
        /// then ".fss1"; the offsets below index into that layout.
        /// </summary>
        private static readonly int NameIdLength = SHA1Value.EncodedLength;
        private static readonly int UniqueIdOffset = NameIdLength;
        private static readonly int UniqueIdLength = UniqueId.EncodedLength;
        private static readonly int FlagsOffset = UniqueIdOffset + UniqueIdLength;
        private static readonly int VersionOffset = FlagsOffset + FlagsLength;

        /// <summary>
        /// Any listed file whose name length differs from this is rejected by ValidStorageFile.
        /// </summary>
        private static readonly int EncodedFilenameLength =
            NameIdLength + UniqueIdLength + FlagsLength + VersionLegth + RepositoryFileExt.Length;

        /// <summary>
        /// Runs of '?' the same width as each field; put in place of an unknown field they turn an
        /// encoded name into a single-character wildcard pattern.
        /// </summary>
        private static readonly string NameIdPattern = new string('?', NameIdLength);
        private static readonly string UniqueIdPattern = new string('?', UniqueId.EncodedLength);
        private static readonly string FlagsPattern = "?";
        private static readonly string VersionPattern = new string('?', VersionLegth);

        private readonly string cachePath;
        private readonly NameBasedSHA1Generator fileIdGenerator = new NameBasedSHA1Generator(ns);
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        private FileSystemItemEntry unnamedEntry;
        private bool started;

        /// <summary>
        /// The path is made absolute once, so every later Path.Combine yields a full path.
        /// </summary>
        public FileSystemStorage(CompositionContainer container, string cachePath) : base(container, null)
        {
            this.cachePath = Path.GetFullPath(cachePath);
        }

        public FileSystemStorage(CompositionContainer container, Dictionary<string, string> args) : base(container, args)
        {
            // The folder comes from the "Folder" argument; without it construction fails with
            // ArgumentException.
            if (!args.TryGetValue("Folder", out cachePath))
                throw new ArgumentException($"Missing Folder argument.");

            cachePath = Path.GetFullPath(cachePath);
        }

        protected override void Init()
        {
            // The started flag makes repeated Init calls return at once instead of starting
            // another cleanup task.
            if (started)
                return;
            started = true;
            // Cleanup is needed only for a folder that already existed; a newly created one has no
            // stale files. It runs as a long-running task so Init does not wait for the listing.
            if (Directory.Exists(cachePath))
                Task.Factory.StartNew(DeleteInvalidFiles, cancellation.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            else
                Directory.CreateDirectory(cachePath);
        }

        protected override void DisposeImpl()
        {
        }

        protected override ItemEntry GetUnnamedEntry()
        {
            if (unnamedEntry is null)
                Interlocked.CompareExchange(ref unnamedEntry, new FileSystemItemEntry(this, CreateId("").ToString()), default);
            return unnamedEntry;
        }


        protected override ItemEntry CreateItemEntry() => new FileSystemItemEntry(this);

        protected override void InitImpl(ItemEntry entry, string itemName)
        {
            // The entry is locked and InitDone is checked inside the lock, so concurrent callers
            // initialise an entry only once.
            entry.Lock();
            try
            {
                if (!entry.InitDone)
                {
                    // The version count comes from the files already on disk, so a new entry
                    // carries on numbering after the highest stored version.
                    var shaName = CreateId(itemName).ToString();
                    ((FileSystemItemEntry)entry).Init(GetVersionCount(shaName), shaName, false);
                }
            }
            finally
            {
                entry.Unlock();
            }
        }

        protected override ItemVersion CreateItemVersion(VersionInfo versionInfo, ItemEntry itemEntry) => 
            new FileSystemItemVersion(versionInfo, itemEntry);

        protected override ItemVersion CreateItemVersion(Task<IRepositoryItem> task, int version, DateTime lastWriteTime, ItemEntry itemEntry) => 
            new FileSystemItemVersion(task, version, lastWriteTime, itemEntry);

        protected override ItemVersion CreateItemVersion(DateTime lastWriteTime) => new FileSystemItemVersion(lastWriteTime);

        protected override void InitItemVersion(ItemVersion itemVersion, ItemFlags flags, ItemEntry itemEntry) => 
            ((FileSystemItemVersion)itemVersion).Init(GetNextVersion(itemEntry), flags, itemEntry);

        private void DeleteInvalidFiles()
        {
            // Lists only files with the repository extension that fail ValidStorageFile, such as
            // files that are not read-only or whose name has the wrong length.
            foreach (var alternativeStreams in fileSystem.ListFiles(cachePath, RepositoryFilePattern, static (in ReadOnlySpan<char> filename, FileAttributes attributes, DateTime lastWriteTime) => filename.ToString(),
                (in ReadOnlySpan<char> filename, FileAttributes attributes) => !ValidStorageFile(filename.Length, attributes)))
            {
                // The token is checked between files, so cancelling stops the cleanup after the
                // current delete.
                if (cancellation.IsCancellationRequested)
                    return;
                try
                {
                    // Delete errors are ignored so one locked or vanished file does not end the
                    // cleanup.
                    File.Delete(Path.Combine(cachePath, alternativeStreams));
                }
                catch
                {
                }
            }
        }

        public FileSystemStorage Reset()
        {
            // Falls back to FileSystem.GetInstance when no fileSystem is set, so Reset works
            // before the storage has one.
            var fs = fileSystem ?? FileSystem.GetInstance();
            if (Directory.Exists(cachePath))
                foreach (var filename in fs.ListFiles(cachePath, RepositoryFilePattern, static (in ReadOnlySpan<char> filename, FileAttributes attributes, DateTime lastWriteTime) => filename.ToString(),
                    (in ReadOnlySpan<char> filename, FileAttributes attributes) => ValidStorageFile(filename.Length, attributes)))
                {
                    try
                    {
                        fs.ResetFileAttributes(Path.Combine(cachePath, filename));
                    }
                    catch (Exception innerException)
                    {
                        throw new InvalidOperationException($"Exception resetting FileSystemStorage at '{cachePath}'", innerException);
                    }
                }
            return this;
        }

        internal void Store(IRepositoryItem item, string nameId, ItemFlags flags, int version, DateTime lastWriteTime, CancellationToken cancellationToken)
        {
            // Version and flags are always known here, so the name has no wildcards and names
            // exactly one file.
            var objFileName = GetObjFilename(nameId, item.Id, flags, version);
            using (var fileStream = fileSystem.OpenFileStream(objFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, 
                FileShare.None, BufferSize, FileOptions.None, default))
            {
                var safeFileHandle = fileStream.SafeFileHandle;
                // Attributes are reset before the length is cut to zero, and read-only is set
                // again only after a successful serialize, so a half-written file fails
                // ValidStorageFile.
                fileSystem.ResetFileAttributes(safeFileHandle);
                fileStream.SetLength(0);
                try
                {
                    var ctx = serializer.CreateContext(fileStream, cancellationToken, true);
                    var itemName = item.Name ?? "";
                    // The item name is written first as a length-prefixed string (null becomes
                    // ""), so ReadItemName can read it back without deserializing the item.
                    ctx.Writer.Write(itemName);
                    ctx.SetSerializationIndex(itemName);
                    // If Serialize returns false the file is left without read-only, so lookups
                    // skip it and cleanup deletes it later.
                    if (serializer.Serialize(item, ctx, raiseInitContext, raiseDoneContext))
                    {
                        fileStream.Flush();
                        // The caller's lastWriteTime is stamped after the flush so a later write
                        // from the flush cannot overwrite it; GetItemInfo returns this time.
                        fileSystem.SetLastWriteTime(fileStream.SafeFileHandle, lastWriteTime);
                        fileSystem.SetReadonlyAttribute(safeFileHandle);
                    }
                    return;
                }
                catch (Exception innerException)
                {
                    // Every failure, cancellation included, leaves as an IOException naming the
                    // item and the file.
                    throw new IOException($"Exception serializing {item.Name} to {objFileName}", innerException);
                }
            }
        }


        internal IRepositoryItem Retrieve(string nameId, UniqueId id, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            try
            {
                // Only the id is known here; the other fields become wildcards and the first valid
                // match is read.
                if (GetItemInfo(nameId, id, default, default, out var fdata))
                    return Deserialize(Path.Combine(cachePath, fdata.Item1), serializer, raiseInitContext, raiseDoneContext,
                        exceptionHandler, cancellationToken);
                // No valid file for the id gives null rather than an exception.
                return null;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex) when (exceptionHandler(this, ex.SetData(nameof(RetrieveAsync), null, id, RepositoryOperation.Retrieve)))
            {
                return null;
            }
        }

        internal Task<IRepositoryItem> RetrieveAsync(string nameId, UniqueId id, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            try
            {
                if (GetItemInfo(nameId, id, default, default, out var fdata))
                    return DeserializeAsync(Path.Combine(cachePath, fdata.Item1), serializer, raiseInitContext, raiseDoneContext,
                        exceptionHandler, cancellationToken);
                // A missing file gives Repository.NullResultTask rather than a faulted task.
                return Repository.NullResultTask;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex) when (exceptionHandler(this, ex.SetData(nameof(RetrieveAsync), null, id, RepositoryOperation.Retrieve)))
            {
                return Repository.NullResultTask;
            }
        }

        private IRepositoryItem Deserialize(string objFilename, Serializer serializer, Action<SerializerContext> init, Action<SerializerContext> done, 
            ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            using (var fileStream = fileSystem.OpenFileStream(objFilename, FileMode.Open, FileAccess.Read, FileShare.Read,
                BufferSize, FileOptions.SequentialScan | (useAsyncIO ? FileOptions.Asynchronous : FileOptions.None), default))
            {
                string itemName = null;
                try
                {
                    var ctx = serializer.CreateContext(fileStream, cancellationToken, false);
                    // The header written by Store is read first; an empty name maps back to null,
                    // matching the null-to-"" step in Store.
                    ctx.SetSerializationIndex(itemName = ctx.Reader.ReadString());
                    if (itemName.Length == 0)
                        itemName = null;
                    return (IRepositoryItem)serializer.Deserialize(ctx, init, done);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // On a failed read the file's attributes are reset before the handler runs; a
                    // true result from the handler turns the failure into a null item, otherwise
                    // it is rethrown.
                    fileSystem.ResetFileAttributes(fileStream.SafeFileHandle);
                    if (exceptionHandler(this, ex.SetData(nameof(DeserializeAsync), itemName ?? objFilename, default, RepositoryOperation.Deserialize)))
                        return null;
                    throw;
                }
            }
        }

        private async Task<IRepositoryItem> DeserializeAsync(string objFilename, Serializer serializer, Action<SerializerContext> init, Action<SerializerContext> done, 
            ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            using (var fileStream = fileSystem.OpenFileStream(objFilename, FileMode.Open, FileAccess.Read, FileShare.Read,
                BufferSize, FileOptions.SequentialScan | (useAsyncIO ? FileOptions.Asynchronous : FileOptions.None), default))
            {
                string itemName = null;
                try
                {
                    // The file stream is handed to Pool.CreateReadableStreamAsync and the new
                    // stream is deserialized, unlike the synchronous path, which reads the file
                    // stream directly.
                    using (var stream = await Pool.CreateReadableStreamAsync(fileStream, cancellationToken).ConfigureAwait(false))
                    {
                        var ctx = serializer.CreateContext(stream, cancellationToken, false);
                        ctx.SetSerializationIndex(itemName = ctx.Reader.ReadString());
                        if (itemName.Length == 0)
                            itemName = null;
                        return (IRepositoryItem)serializer.Deserialize(ctx, init, done);
                    }
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    fileSystem.ResetFileAttributes(fileStream.SafeFileHandle);
                    if (exceptionHandler(this, ex.SetData(nameof(DeserializeAsync), itemName ?? objFilename, default, RepositoryOperation.Deserialize)))
                        return null;
                    throw;
                }
            }
        }

        /// <summary>
        /// Looks up by hashed name and version with id and flags as wildcards, then parses the id
        /// and flags back out of the matched filename.
        /// </summary>
        internal bool GetVersionInfo(string nameId, int version, out VersionInfo itemInfo)
        {
            if (GetItemInfo(nameId, default, default, version, out var fdata))
            {
                var name = GetName(fdata.Item1);
                // A filename whose id part does not parse gives false, as if no version were
                // found.
                if (GetUniqueId(name, out var id))
                {
                    itemInfo = new VersionInfo(id, version, fdata.Item2, GetFlags(name));
                    return true;
                }
            }
            itemInfo = default;
            return false;
        }

        protected override bool GetItemInfo(UniqueId itemId, out ItemInfo itemInfo)
        {
            if (GetItemInfo(null, itemId, default, default, out var fdata))
            {
                var name = GetName(fdata.Item1);
                // Unnamed items skip opening the file and report an empty name; others read the
                // name header written by Store.
                var itemName = (GetFlags(name) & ItemFlags.Unnamed) != 0 ? "" : ReadItemName(fdata.Item1);
                itemInfo = new ItemInfo(itemName, new VersionInfo(itemId, GetVersion(name), fdata.Item2, GetFlags(name)));
                return true;

            }
            itemInfo = default;
            return false;
        }

        protected override bool Exists(UniqueId itemId)
        {
            return GetItemInfo(null, itemId, default, default, out var _);
        }


        /// <summary>
        /// Null or default arguments become wildcards in the pattern; the first valid listed file
        /// wins, and its name and last write time are returned in fdata.
        /// </summary>
        private bool GetItemInfo(string nameId, UniqueId itemId, ItemFlags? flags, int? version, out (string, DateTime) fdata)
        {
            using (var e = fileSystem.ListFiles(cachePath, GetEncodedName(nameId, itemId, flags, version),
                static (in ReadOnlySpan<char> filename, FileAttributes attribues, DateTime lastWriteTime) => (filename.ToString(), lastWriteTime),
                    (in ReadOnlySpan<char> filename, FileAttributes attribues) => ValidStorageFile(filename.Length, attribues)).GetEnumerator())
                if (e.MoveNext())
                {
                    fdata = e.Current;
                    return true;
                }
                else
                {
                    fdata = default;
                    return false;
                }
        }

        private string ReadItemName(string filename)
        {
            var objFilename = Path.Combine(cachePath, filename);
            using (var fileStream = fileSystem.OpenFileStream(objFilename, FileMode.Open, FileAccess.Read, FileShare.Read,
                BufferSize / 16, FileOptions.None, default))
            using (var reader = new BinaryReader(fileStream))
                return reader.ReadString();
        }

        /// <summary>
        /// Returns the highest version found plus one, or 0 when no valid file exists. Example:
        /// valid versions 0, 1 and 3 give 3 + 1 = 4.
        /// </summary>
        internal int GetVersionCount(string nameId)
        {
            using (var e = fileSystem.ListFiles(cachePath, GetEncodedName(nameId, default, default, default), 
                static (in ReadOnlySpan<char> filename, FileAttributes attributes, DateTime lastWriteTime) => filename.ToString(),
                    (in ReadOnlySpan<char> filename, FileAttributes attributes) => ValidStorageFile(filename.Length, attributes)).GetEnumerator())
            {
                bool first = true;
                int lastVersion = -1;
                // Versions are compared because listing order is not relied on to be by version.
                while (e.MoveNext())
                {
                    var next = GetVersion(GetName(e.Current));
                    if (first)
                    {
                        lastVersion = next;
                        first = false;
                    }
                    else if (next > lastVersion)
                        lastVersion = next;
                }
                return lastVersion + 1;
            }
        }

        public override void Discard(UniqueId id)
        {
            // Discard leaves the file in place and only resets its attributes; an unknown id does
            // nothing.
            if (GetItemInfo(null, id, default, default, out var fdata))
                fileSystem.ResetFileAttributes(Path.Combine(cachePath, fdata.Item1));
        }


        private bool ValidStorageFile(int filenameLength, FileAttributes attributes)
        {
            // Both tests must pass: the read-only attribute and a name of exactly
            // EncodedFilenameLength characters.
            return (attributes & FileAttributes.ReadOnly) != 0 && filenameLength == EncodedFilenameLength;
        }

        private string GetObjFilename(string nameId, UniqueId id, ItemFlags? flags, int? version)
        {
            return Path.Combine(cachePath, GetEncodedName(nameId, id, flags, version));
        }

        /// <summary>
        /// Writes each field straight into a preallocated string of the final length, copying 2
        /// bytes per char; a null nameId, default id, null flags or null version becomes '?' runs,
        /// which makes the result a search pattern.
        /// </summary>
        private unsafe string GetEncodedName(string nameId, UniqueId id, ItemFlags? flags, int? version)
        {
            var result = new string('\0', EncodedFilenameLength);
            fixed (char* pResult = result)
            {
                var pChar = pResult;
                fixed (char* pNameId = (nameId ?? NameIdPattern))
                    Unsafe.CopyBlock(pChar, pNameId, (uint)NameIdLength * 2);
                pChar += NameIdLength;
                // A default UniqueId is treated as unknown and becomes wildcards, not an encoded
                // value.
                if (UniqueId.IsDefault(id))
                    fixed (char* pId = UniqueIdPattern)
                        Unsafe.CopyBlock(pChar, pId, (uint)UniqueIdLength * 2);
                else
                    id.StoreEncoded(pChar);
                pChar += UniqueIdLength;
                string itemFlags;
                if (flags.HasValue)
                    itemFlags = ((int)flags.Value).ToString("X1");
                else
                    itemFlags = FlagsPattern;
                fixed (char* pFlags = itemFlags)
                    Unsafe.CopyBlock(pChar, pFlags, FlagsLength * 2);
                pChar += FlagsLength;
                string itemVersion;
                if (version.HasValue)
                    itemVersion = version.Value.ToString("X4");
                else
                    itemVersion = VersionPattern;
                fixed (char* pVersion = itemVersion)
                    Unsafe.CopyBlock(pChar, pVersion, VersionLegth * 2);
                pChar += VersionLegth;
                fixed (char* pRepositoryFileExt = RepositoryFileExt)
                    Unsafe.CopyBlock(pChar, pRepositoryFileExt, (uint)RepositoryFileExt.Length * 2);
            }
            return result;
        }

        private ReadOnlySpan<char> GetNameId(ReadOnlySpan<char> encodedName) => encodedName.Slice(0, NameIdLength);

        private bool GetUniqueId(ReadOnlySpan<char> encodedName, out UniqueId id)
        {
            // Parses the id field, which starts right after the hashed name; it fails instead of
            // throwing on malformed text.
            return UniqueId.TryParse(encodedName.Slice(NameIdLength, UniqueId.EncodedLength), out id);
        }

        private ItemFlags GetFlags(ReadOnlySpan<char> encodedname)
        {
            return (ItemFlags)(byte)ParseHexNumber(encodedname.Slice(FlagsOffset, FlagsLength));
        }
        private int GetVersion(ReadOnlySpan<char> encodedName)
        {
            // Reads the four hex version digits back; "001A" yields 26.
            return ParseHexNumber(encodedName.Slice(VersionOffset, VersionLegth));
        }

        /// <summary>
        /// Drops the ".fss1" extension so the offsets index the encoded fields directly.
        /// </summary>
        private ReadOnlySpan<char> GetName(string filename) => filename.AsSpan(0, filename.Length - RepositoryFileExt.Length);
        private int ParseHexNumber(ReadOnlySpan<char> str)
        {
            int result = 0;
            int shift = 0;
            // Reads right to left, four bits per character. For "001A": 'A' at shift 0 gives 10,
            // '1' at shift 4 adds 16, total 26. Any other character adds nothing but still moves
            // the shift.
            for (int i = str.Length - 1; i >= 0; i--)
            {
                var c = str[i];
                if (c >= '0' && c <= '9')
                    result |= ((c - '0') << shift);
                else if (c >= 'A' && c <= 'F')
                    result |= ((c - 'A' + 10) << shift);
                else if (c >= 'a' && c <= 'f')
                    result |= ((c - 'a' + 10) << shift);
                shift += 4;
            }
            return result;
        }


        private SHA1Value CreateId(string filename)
        {
            // On a case-insensitive file system the name is lowercased first, so names that differ
            // only in case map to the same file.
            return fileIdGenerator.Create(fileSystem.IsCaseSensitive ? filename : filename.ToLowerInvariant());
        }
    }
}
