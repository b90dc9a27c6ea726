using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// XML_TAG filters for a nodes shred's final flatten hop: one indexed-alias
    /// XML_TAG argument per named tag (the tag's own index alias for an interior
    /// tag; <c>'f'</c> for the final tag).
    /// </summary>
    public sealed class TSqlXmlNodesShredTagFilters
    {
        public bool FiltersTextLeaf { get; set; }

        public bool IsEmpty => Tags.Count == 0 && !FiltersTextLeaf;

        /// <summary>
        /// Derives the filters a shred's final flatten hop applies, or an empty
        /// instance when none apply. An instance-filtered or outer final tag is
        /// left out.
        /// </summary>
        public static TSqlXmlNodesShredTagFilters FromShred(TSqlXmlNodesShred shred)
        {
            // A text() terminal still counts as a filter, so an instance with no tags can be
            // non-empty.
            var filters = new TSqlXmlNodesShredTagFilters { FiltersTextLeaf = shred.HasTextTerminal };
            var lastTagIndex = shred.Tags.Count - 1;
            // XML_TAG works on REPLACED node tags, so an instance-filtered final tag is
            // not filtered here.
            var leafInstanceFiltered = shred.LeafInstanceFilter.HasValue || shred.IsOuter;
            // Example: tags a, b, c with no instance filter give aliases [alias(a), alias(b), f];
            // with a filter, [alias(a), alias(b)] and c is skipped.
            for (var index = 0; index < shred.Tags.Count; index++)
            {
                var isFinalFilteredTag = index == lastTagIndex && leafInstanceFiltered;
                if (isFinalFilteredTag)
                {
                    continue;
                }

                var tag = shred.Tags[index];
                var alias = TSqlXmlNodesShred.IndexAliasFor(tag);
                if (index == lastTagIndex)
                {
                    // The final flatten hop uses the 'f' alias.
                    alias = "f";
                }

                // FlattenAliases and Tags are appended together and stay index-aligned.
                filters.FlattenAliases.Add(alias);
                filters.Tags.Add(tag);
            }

            return filters;
        }

        public List<string> FlattenAliases { get; set; } = new();

        public List<string> Tags { get; set; } = new();

        /// <summary>
        /// Serializes a <see cref="TSqlXmlNodesShredTagFilters"/>.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class TSqlXmlNodesShredTagFiltersSerializer : SerializerDelegate<TSqlXmlNodesShredTagFilters>
        {
            /// <summary>
            /// This key identifies the serialized type; changing it breaks reading previously
            /// written data.
            /// </summary>
            public override long Key => 639390212455930480L;

            protected override TSqlXmlNodesShredTagFilters CreateObject(SerializerContext ctx)
            {
                return new TSqlXmlNodesShredTagFilters();
            }

            protected override void Serialize(TSqlXmlNodesShredTagFilters node, SerializerContext ctx)
            {
                ctx.Write(node.FlattenAliases);
                ctx.Write(node.Tags);
                ctx.Write(node.FiltersTextLeaf);
            }

            protected override void Deserialize(TSqlXmlNodesShredTagFilters node, SerializerContext ctx)
            {
                // Reads must follow the write order: aliases, tags, then the text-leaf flag.
                node.FlattenAliases = (List<string>)ctx.Read();
                node.Tags = (List<string>)ctx.Read();
                node.FiltersTextLeaf = (bool)ctx.Read();
            }
        }
    }
}
