/*
 * Saves the references of an object reference repository into a repository item as camelCase JSON
 * rows, and reads them back. PersistAndSnapshot stores the rows only when the CommonEF folder
 * exists and has a parent. It then replaces a sibling "CommonEF-lineage" folder with a fresh
 * recursive copy and calls the symbol table's Checkpoint on that copy. TryRestore reads the JSON
 * string back, and Restore adds each row to the references with its missing flag. Row flattens a
 * Reference into string fields so that it serializes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

using Zenletia.Common.Store;

using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Persists and restores the object references of an <see cref="IObjectReferenceRepository"/>
    /// through a repository, and snapshots the reference database folder next to it.
    /// </summary>
    public static class LineageObjectReferenceCheckpoint
    {
        public const string ItemName = "Lineage/ObjectReferences";

        /// <summary>
        /// The same options serve Serialize and Restore, so property names such as isMissing and
        /// partitionKey match in both directions.
        /// </summary>
        static readonly JsonSerializerOptions JsonOptions = new()
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };

        /// <summary>
        /// Saves the references to the repository and copies the CommonEF folder to a
        /// "CommonEF-lineage" folder beside it.
        /// </summary>
        public static void PersistAndSnapshot(
            Repository repository,
            IObjectReferenceRepository references,
            ISqlSymbolTable symbolTable,
            string commonEfDirectory)
        {
            // No folder to snapshot — nothing to persist.
            if (!Directory.Exists(commonEfDirectory))
            {
                return;
            }

            // For "/data/CommonEF" the root is "/data" and the snapshot becomes
            // "/data/CommonEF-lineage"; a folder with no parent gives an empty or null root and
            // ends the call.
            var root = Path.GetDirectoryName(commonEfDirectory);

            if (string.IsNullOrEmpty(root))
            {
                return;
            }

            // The references are stored before any copying, so the item is already in the
            // repository if the copy later throws.
            repository.Store(ItemName, Serialize(references));

            var snapshot = Path.Combine(root, "CommonEF-lineage");

            if (Directory.Exists(snapshot))
            {
                // Deleting an old snapshot lets CopyRepository start from an empty folder, where
                // its CreateNew streams meet no existing files.
                Directory.Delete(snapshot, recursive: true);
            }

            CopyRepository(commonEfDirectory, snapshot);
            // Checkpoint runs only after the copy has finished and receives the snapshot path, not
            // the live folder.
            symbolTable.Checkpoint(snapshot);
        }

        public static bool TryRestore(Repository repository, IObjectReferenceRepository references)
        {
            // Returns false when the item is absent, not a string, or holds null data.
            if (repository.RetrieveStored(ItemName) is not RepositoryItem<string> { Data: { } payload })
            {
                return false;
            }

            // An empty payload holds nothing to restore.
            if (string.IsNullOrWhiteSpace(payload))
            {
                return false;
            }

            Restore(references, payload);
            return true;
        }

        public static string Serialize(IObjectReferenceRepository references)
        {
            var rows = new List<Row>();

            // Rows are tagged present or missing by which Query call returned them; present rows
            // come first and missing rows after.
            foreach (var reference in references.Query(false, false))
            {
                rows.Add(Row.From(reference, isMissing: false));
            }

            foreach (var reference in references.Query(true, false))
            {
                rows.Add(Row.From(reference, isMissing: true));
            }

            return JsonSerializer.Serialize(rows, JsonOptions);
        }

        public static void Restore(IObjectReferenceRepository references, string payload)
        {
            // A JSON null adds nothing; malformed JSON makes the deserializer throw.
            if (JsonSerializer.Deserialize<List<Row>>(payload, JsonOptions) is not { } rows)
            {
                return;
            }

            // Replay the stored rows in reverse order.
            for (var index = rows.Count - 1; index >= 0; index--)
            {
                var row = rows[index];
                // Stored rows [A, B, M], with M missing, are added as M, then B, then A, each with
                // its own missing flag.
                references.Add(row.ToReference(), row.IsMissing);
            }
        }

        public static void CopyRepository(string source, string destination)
        {
            // CreateDirectory also creates missing parent folders and does nothing when the folder
            // exists.
            Directory.CreateDirectory(destination);

            foreach (var file in Directory.GetFiles(source))
            {
                // Files ending in ".lck", matched case-insensitively such as "db.LCK", are not
                // copied.
                if (file.EndsWith(".lck", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var target = Path.Combine(destination, Path.GetFileName(file));
                // FileShare.ReadWrite lets a file be read while other handles still have it open
                // for writing.
                using var reader = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // CreateNew throws an IOException if the target file already exists.
                using var writer = new FileStream(target, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                reader.CopyTo(writer);
            }

            foreach (var folder in Directory.GetDirectories(source))
            {
                // Each subfolder is copied by recursion, so the destination mirrors the whole
                // source tree.
                CopyRepository(folder, Path.Combine(destination, Path.GetFileName(folder)));
            }
        }

        /// <summary>
        /// Every string field stores null as an empty string, so a restored Reference has "" where
        /// the source had null; only CellId keeps null.
        /// </summary>
        sealed class Row
        {
            public bool IsMissing { get; set; }

            public string PartitionKey { get; set; } = string.Empty;

            public string FileName { get; set; } = string.Empty;

            public string CallerCodeUnit { get; set; } = string.Empty;

            public string CallerCodeUnitDatabase { get; set; } = string.Empty;

            public string CallerCodeUnitSchema { get; set; } = string.Empty;

            public string CallerCodeUnitName { get; set; } = string.Empty;

            public string CallerCodeUnitFullName { get; set; } = string.Empty;

            public string ReferencedElementType { get; set; } = string.Empty;

            public string ReferencedElementDatabase { get; set; } = string.Empty;

            public string ReferencedElementSchema { get; set; } = string.Empty;

            public string ReferencedElementName { get; set; } = string.Empty;

            public string ReferencedElementFullName { get; set; } = string.Empty;

            public string Line { get; set; } = string.Empty;

            public string RelationType { get; set; } = string.Empty;

            public string? CellId { get; set; }

            public static Row From(Reference reference, bool isMissing) => new()
            {
                IsMissing = isMissing,
                PartitionKey = reference.PartitionKey ?? string.Empty,
                FileName = reference.FileName ?? string.Empty,
                CallerCodeUnit = reference.CallerCodeUnit ?? string.Empty,
                CallerCodeUnitDatabase = reference.CallerCodeUnitDatabase ?? string.Empty,
                CallerCodeUnitSchema = reference.CallerCodeUnitSchema ?? string.Empty,
                CallerCodeUnitName = reference.CallerCodeUnitName ?? string.Empty,
                CallerCodeUnitFullName = reference.CallerCodeUnitFullName ?? string.Empty,
                ReferencedElementType = reference.ReferencedElementType ?? string.Empty,
                ReferencedElementDatabase = reference.ReferencedElementDatabase ?? string.Empty,
                ReferencedElementSchema = reference.ReferencedElementSchema ?? string.Empty,
                ReferencedElementName = reference.ReferencedElementName ?? string.Empty,
                ReferencedElementFullName = reference.ReferencedElementFullName ?? string.Empty,
                Line = reference.Line ?? string.Empty,
                RelationType = reference.RelationType ?? string.Empty,
                CellId = reference.CellId
            };

            /// <summary>
            /// The Reference is rebuilt from all fields except IsMissing, which Restore passes to
            /// Add separately.
            /// </summary>
            public Reference ToReference() => new(
                PartitionKey,
                FileName,
                CallerCodeUnit,
                CallerCodeUnitDatabase,
                CallerCodeUnitSchema,
                CallerCodeUnitName,
                CallerCodeUnitFullName,
                ReferencedElementType,
                ReferencedElementDatabase,
                ReferencedElementSchema,
                ReferencedElementName,
                ReferencedElementFullName,
                Line,
                RelationType)
            {
                CellId = CellId
            };
        }
    }
}
