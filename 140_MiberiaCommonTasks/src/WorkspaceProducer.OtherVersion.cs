/*
 * Maps files to workspace relation sets by file extension when producing item references from a
 * folder. GetExtensions numbers the relations in order and gives each extension to the first
 * relation that lists it. It also returns the "*ext" search patterns. CreateItemRef and
 * GetSetIndex then look up set indexes in the resulting tables.
 */
using System;
using System.IO;
using System.IO.Compression;

using Zenletia.Common.Store;
using System.Collections.Generic;
using Zenletia.Common.Tools;

namespace Miberia.Common.Tasks
{
    public class WorkspaceProducer : FolderItemRefProducer
    {
        /// <summary>
        /// Returns the relation count. For example, [(R0, [".cs", ".txt"]), (R1, [".txt", ".md"])]
        /// gives .cs→0, .txt→0, .md→1, patterns ["*.cs", "*.txt", "*.md"], and 2.
        /// </summary>
        private static int GetExtensions(
            (WorkspaceRelation, string[])[] relations,
            StringComparer comparer,
            out string[] extensions,
            out Dictionary<string, int> ext2set,
            out Dictionary<ItemRelation, int> wr2set
        )
        {
            var outExtensions = new List<string>();
            ext2set = new Dictionary<string, int>(comparer);
            wr2set = new Dictionary<ItemRelation, int>();

            var setsCount = relations.Length;

            for (int i = 0; i < setsCount; i++)
            {
                var relation = relations[i];

                wr2set.Add(relation.Item1, i);

                foreach(var extension in relation.Item2)
                {
                    // Later duplicates are ignored, so the first relation that lists an extension
                    // owns it.
                    if(!ext2set.ContainsKey(extension))
                    {
                        ext2set.Add(extension, i);
                        outExtensions.Add($"*{extension}");
                    }
                }
            }

            extensions = outExtensions.ToArray();

            return setsCount;
        }

        private readonly Dictionary<string, int> ext2set;
        private readonly Dictionary<ItemRelation, int> wr2set;



        protected override IItemRef CreateItemRef(string filename, out int setIndex)
        {
            // Path.GetExtension includes the leading dot, so keys must be given with it. An
            // unknown extension leaves setIndex at 0, the first set.
            ext2set.TryGetValue(Path.GetExtension(filename), out setIndex);
            return new NamedItemRef(filename);
        }

        protected override bool ProduceFromCustomFile(Stream stream)
        {
            return false;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a relation that was not
        /// registered.
        /// </summary>
        public override int GetSetIndex(ItemRelation relation) => wr2set[relation];
    }
}
