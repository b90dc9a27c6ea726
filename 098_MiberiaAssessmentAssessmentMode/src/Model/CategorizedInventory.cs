using System.Collections.Concurrent;
using System.Text;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Represents an entry in the elements inventory.
    /// </summary>
    public class ElementsEntry
    {
        /// <summary>
        /// Gets the optional batch-local file identifier used for sample selection.
        /// </summary>
        public string FileId { get; set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementsEntry"/> class.
        /// </summary>
        public ElementsEntry(string category, string grammarElement, string topLevelObject, string fileType, int totalCount, int totalLoc, int notConvertedCount, int notConvertedCountSelf, int notConvertedLoc, string fileId = "")
        {
            Category = category;
            GrammarElement = grammarElement;
            TopLevelObject = topLevelObject;
            FileType = fileType;
            TotalCount = totalCount;
            TotalLoc = totalLoc;
            NotConvertedCount = notConvertedCount;
            NotConvertedCountSelf = notConvertedCountSelf;
            NotConvertedLoc = notConvertedLoc;
            FileId = fileId;
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the file type.
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// Gets or sets the grammar element.
        /// </summary>
        public string GrammarElement { get; set; }

        /// <summary>
        /// Gets or sets the count of elements not converted.
        /// </summary>
        public int NotConvertedCount { get; set; }

        /// <summary>
        /// Gets or sets the count of self elements not converted.
        /// </summary>
        public int NotConvertedCountSelf { get; set; }

        /// <summary>
        /// Gets or sets the lines that were not converted.
        /// </summary>
        public int NotConvertedLoc { get; set; }

        /// <summary>
        /// Gets or sets the top-level object.
        /// </summary>
        public string TopLevelObject { get; set; }

        /// <summary>
        /// Gets or sets the total count of elements.
        /// </summary>
        public int TotalCount { get; set; }

        /// <summary>
        /// Gets or sets the total lines of code.
        /// </summary>
        public int TotalLoc { get; set; }

        /// <summary>
        /// Adds lines of code and counts to the entry.
        /// </summary>
        /// <param name="totalLoc">The total lines of code.</param>
        /// <param name="notConvertedLoc">The not converted lines of code.</param>
        /// <param name="wasSuccessful">Boolean determining if the entry was successful.</param>
        /// <param name="wasSuccessfulSelf">Boolean determining if the entry was successful on its own (without attached nodes).</param>
        public void Add(int totalLoc, int notConvertedLoc, bool wasSuccessful, bool wasSuccessfulSelf)
        {
            // Each call records one more occurrence and accumulates its lines.
            TotalLoc += totalLoc;
            NotConvertedLoc += notConvertedLoc;
            TotalCount++;
            // The overall and self failure counts are tracked independently, so a node can fail
            // overall while succeeding on its own.
            if (!wasSuccessful) NotConvertedCount++;
            if (!wasSuccessfulSelf) NotConvertedCountSelf++;
        }
    }

    /// <summary>
    /// Represents an inventory of elements.
    /// </summary>
    public class ElementsInventory
    {
        #region Fields
        /// <summary>
        /// Gets the elements in the inventory.
        /// </summary>
        public ConcurrentDictionary<string, ElementsEntry> Elements { get; } = new ConcurrentDictionary<string, ElementsEntry>();

        /// <summary>
        /// The lock is static, so additions to all inventories in the process are serialized
        /// together.
        /// </summary>
        private static readonly object LockObject = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementsInventory"/> class.
        /// </summary>
        /// <param name="keyMask">The key mask used to identify elements.</param>
        public ElementsInventory(ElementsEntryKeyParts keyMask = ElementsEntryKeyParts.None)
        {
            KeyMask = keyMask;
        }

        /// <summary>
        /// Gets or sets the key mask for the inventory.
        /// </summary>
        public ElementsEntryKeyParts KeyMask { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds an entry to the inventory.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="grammarElement">The grammar element.</param>
        /// <param name="topLevelObject">The top-level object.</param>
        /// <param name="fileType">The file type.</param>
        /// <param name="totalLoc">The total lines of code.</param>
        /// <param name="notConvertedLoc">The lines of code not converted.</param>
        /// <param name="wasSuccessful">Whether the element was successfully converted.</param>
        /// <param name="wasSuccessfulSelf">Whether the element itself was successfully converted (not counting nested).</param>
        /// <param name="fileId">Optional batch-local file identifier used to keep the lexicographically first occurrence.</param>
        public void AddEntry(string category, string grammarElement, string topLevelObject, string fileType, int totalLoc, int notConvertedLoc, bool wasSuccessful, bool wasSuccessfulSelf, string fileId = "")
        {
            // An inventory must be given a key mask before use. With no mask every entry would
            // share the empty key.
            if (KeyMask == ElementsEntryKeyParts.None)
                throw new NotImplementedException("Elements inventory has not defined a KeyMask yet.");

            // The key is built outside the lock. It depends only on the arguments and the current
            // KeyMask.
            var key = GetKey(category, grammarElement, topLevelObject, fileType, fileId);

            lock (LockObject)
            {
                // The lookup and the insert happen inside one lock, so two threads cannot both
                // create the same key.
                if (Elements.TryGetValue(key, out ElementsEntry? entry))
                {
                    entry.Add(totalLoc, notConvertedLoc, wasSuccessful, wasSuccessfulSelf);
                    // The entry keeps the ordinal-smallest non-empty file id. For example, "f2"
                    // followed by "f10" keeps "f10".
                    if (!string.IsNullOrEmpty(fileId) &&
                        (string.IsNullOrEmpty(entry.FileId) || string.CompareOrdinal(fileId, entry.FileId) < 0))
                    {
                        entry.FileId = fileId;
                    }
                }
                else
                {
                    // The first occurrence starts the counts at 1, with failure counts of 0 or 1
                    // depending on the flags.
                    Elements[key] = new ElementsEntry(category, grammarElement, topLevelObject, fileType,
                        totalCount: 1, totalLoc: totalLoc, notConvertedCount: wasSuccessful ? 0 : 1,
                        notConvertedCountSelf: wasSuccessfulSelf ? 0 : 1, notConvertedLoc: notConvertedLoc, fileId: fileId);
                }
            }
        }

        /// <summary>
        /// Creates a key based on a set of strings and using the key mask.
        /// </summary>
        /// <param name="category">See <see cref="ElementsEntry.Category"/></param>
        /// <param name="grammarElement">See <see cref="ElementsEntry.GrammarElement"/></param>
        /// <param name="topLevelObject">See <see cref="ElementsEntry.TopLevelObject"/></param>
        /// <param name="fileType">See <see cref="ElementsEntry.FileType"/></param>
        public string GetKey(string category, string grammarElement, string topLevelObject, string fileType, string fileId = "")
        {
            // Only the parts selected by the mask are appended, in a fixed order, each prefixed
            // with its length. For example, Category|FileType with "Loop" and "sql" gives "4:Loop3:sql".
            var sb = new StringBuilder();

            if (KeyMask.HasFlag(ElementsEntryKeyParts.Category))
                AppendPart(sb, category);

            if (KeyMask.HasFlag(ElementsEntryKeyParts.GrammarElement))
                AppendPart(sb, grammarElement);

            if (KeyMask.HasFlag(ElementsEntryKeyParts.TopLevelObject))
                AppendPart(sb, topLevelObject);

            if (KeyMask.HasFlag(ElementsEntryKeyParts.FileType))
                AppendPart(sb, fileType);

            // The file id is part of the key only when masked in. Otherwise entries from different
            // files merge.
            if (KeyMask.HasFlag(ElementsEntryKeyParts.FileId))
                AppendPart(sb, fileId);

            return sb.ToString();
        }

        /// <summary>
        /// Appends one key part prefixed with its length.
        /// </summary>
        private static void AppendPart(StringBuilder sb, string? part)
        {
            _ = sb.Append(part?.Length ?? 0).Append(':').Append(part);
        }
        #endregion
    }
}
