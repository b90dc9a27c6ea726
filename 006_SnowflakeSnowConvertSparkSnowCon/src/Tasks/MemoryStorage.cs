/*
 * In-memory Storage that keeps its data in two dictionaries. itemInfoRepo is keyed by an id's
 * string form and is read for existence, item info and version info. RepositoryItems holds the
 * items themselves, keyed by UniqueId. MemoryItemEntry and MemoryItemVersion cast their Storage to
 * this class and call the internal Retrieve, Store and GetVersionInfo methods. The Init, InitImpl
 * and DisposeImpl hooks do nothing.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class MemoryStorage : Storage
    {
        /// <summary>
        /// Keyed by UniqueId.ToString(), unlike RepositoryItems. Discard, Exists, GetItemInfo and
        /// GetVersionInfo all go through this string key.
        /// </summary>
        private readonly IDictionary<string, ItemInfo> itemInfoRepo;
        private MemoryItemEntry unnamedEntry;

        public MemoryStorage(CompositionContainer container, Dictionary<string, string> args) : base(container, args)
        {
            itemInfoRepo = new Dictionary<string, ItemInfo>();
            RepositoryItems = new Dictionary<UniqueId, IRepositoryItem>();
        }


        public IDictionary<UniqueId, IRepositoryItem> RepositoryItems { get; private set; }

        /// <summary>
        /// Removes the id from both dictionaries, and an id missing from either one is simply
        /// skipped.
        /// </summary>
        public override void Discard(UniqueId id)
        {
            if (itemInfoRepo.ContainsKey(id.ToString()))
            {
                itemInfoRepo.Remove(id.ToString());
            }
            if (RepositoryItems.ContainsKey(id))
            {
                RepositoryItems.Remove(id);
            }
        }

        internal IRepositoryItem Retrieve(string id)
        {
            // Linear scan that compares string forms, so the cost grows with the item count, and
            // the first matching key wins.
            UniqueId uniqueId = RepositoryItems.Keys.FirstOrDefault(x => x.ToString() == id);
            // FirstOrDefault returns default(UniqueId) when nothing matches, and null is returned
            // in that case.
            if (uniqueId != default(UniqueId) && RepositoryItems.ContainsKey(uniqueId))
            {
                return RepositoryItems[uniqueId];
            }
            return null;
        }

        protected override ItemVersion CreateItemVersion(Storage.VersionInfo itemInfo, ItemEntry itemEntry)
        {
            return new MemoryItemVersion(itemInfo, itemEntry);

        }

        protected override ItemVersion CreateItemVersion(Task<IRepositoryItem> task, int version, DateTime lastWriteTime, ItemEntry itemEntry)
        {
            return new MemoryItemVersion(task, version, lastWriteTime, itemEntry);
        }

        protected override bool Exists(UniqueId itemId)
        {
            return itemInfoRepo.ContainsKey(itemId.ToString());
        }

        protected override void DisposeImpl()
        {
        }

        internal bool GetVersionInfo(string id, out VersionInfo versionInfo)
        {
            versionInfo = default(VersionInfo);
            bool exists = itemInfoRepo.TryGetValue(id, out var val);
            if (exists)
            {
                versionInfo = val.VersionInfo;
            }
            return exists;
        }

        /// <summary>
        /// Inserts or overwrites, so storing the same id twice keeps only the latest item.
        /// </summary>
        internal void Store(IRepositoryItem item, UniqueId id)
        {
            if (RepositoryItems.ContainsKey(id))
            {
                RepositoryItems[id] = item;
                return;
            }
            RepositoryItems.Add(id, item);
        }

        protected override bool GetItemInfo(UniqueId itemId, out ItemInfo itemInfo)
        {
            return itemInfoRepo.TryGetValue(itemId.ToString(), out itemInfo);
        }

        /// <summary>
        /// Lazily creates one shared entry whose Id is the hash of an empty name. If two threads
        /// race, CompareExchange keeps the first instance, and the other thread's new entry is
        /// dropped.
        /// </summary>
        protected override ItemEntry GetUnnamedEntry()
        {
            if (unnamedEntry == null)
            {
                Interlocked.CompareExchange(ref unnamedEntry, new MemoryItemEntry(this, CreateId(string.Empty)), null);
            }

            return unnamedEntry;
        }

        protected override void Init()
        {
        }

        protected override ItemEntry CreateItemEntry()
        {
            return new MemoryItemEntry(this);
        }

        protected override void InitImpl(ItemEntry entry, string itemName)
        {
        }

        protected override ItemVersion CreateItemVersion(DateTime lastWriteTime)
        {
            return new MemoryItemVersion(lastWriteTime);
        }

        /// <summary>
        /// Re-initializes using the version's existing Version number, so only the flags and the
        /// entry change.
        /// </summary>
        protected override void InitItemVersion(ItemVersion itemVersion, ItemFlags flags, ItemEntry itemEntry)
        {
            ((MemoryItemVersion)itemVersion).InitVersion(itemVersion.Version, flags, itemEntry);
        }

        /// <summary>
        /// Hashes the UTF-8 bytes with SHA-256 and renders them as 64 uppercase hex characters.
        /// BitConverter emits pairs joined like 'AB-CD', so the dashes are stripped.
        /// </summary>
        private string CreateId(string id)
        {
            using(var hasher = SHA256.Create())
            {
                return BitConverter.ToString(hasher.ComputeHash(Encoding.UTF8.GetBytes(id))).Replace("-",string.Empty);
            }
        }
    }
}
