using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Linq;

namespace Miberia.Snow.BQToSnow.PreProcess
{
    /// <summary>
    /// Per-SELECT record of visible columns, alias reuse and aggregate-clause references; a true
    /// value in ColumnsInContext means an alias reuses that column name.
    /// </summary>
    public class SelectScopeInfo(Dictionary<string, bool> columns)
    {
        /// <summary>
        /// Dictionary of all columns in the current select scope.
        /// </summary>
        public Dictionary<string, bool> ColumnsInContext { get; } = columns;

        /// <summary>
        /// Column name mappings (alias to column name).
        /// </summary>
        public Dictionary<string, string> ColumnNameMappings { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Case-insensitive set of column names used in GROUP BY or HAVING clauses in the current select scope.
        /// </summary>
        public HashSet<string> ColumnsInAggregationClauses { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Case-insensitive set of ambiguous column names (columns that appear in both GROUP BY/HAVING and the select list).
        /// </summary>
        public HashSet<string> AmbiguousColumns { get; private set; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Used only by the serializer, which then replaces AmbiguousColumns.
        /// </summary>
        private SelectScopeInfo() : this(new(StringComparer.OrdinalIgnoreCase))
        {
        }

        public bool HasAmbiguousColumnsInAggregateClauses() => AmbiguousColumns.Any();

        /// <summary>
        /// A column counts as ambiguous only when it is both used in GROUP BY or HAVING and
        /// shadowed by a select-list alias.
        /// </summary>
        internal void UpdateAmbiguousColumns()
        {
            foreach (var columnName in ColumnsInAggregationClauses)
            {
                if (ColumnsInContext.TryGetValue(columnName, out var inContext) && inContext)
                {
                    AmbiguousColumns.Add(columnName);
                }
            }
        }

        /// <summary>
        /// Only AmbiguousColumns is written and read; the other collections start empty after
        /// deserialization.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class SelectScopeSerializer : SerializerDelegate<SelectScopeInfo>
        {
            /// <summary>
            /// Identifies this serializer, so changing the value can break reading previously
            /// written data.
            /// </summary>
            public override long Key => 638969231321948700L;

            protected override SelectScopeInfo CreateObject(SerializerContext ctx) => new();

            protected override void Deserialize(SelectScopeInfo node, SerializerContext ctx)
            {
                // Rebuilt with a case-insensitive comparer, and a null value becomes an empty set.
                node.AmbiguousColumns = ((HashSet<string>)ctx.Read())?.ToHashSet(StringComparer.OrdinalIgnoreCase) ?? [];
            }

            protected override void Serialize(SelectScopeInfo node, SerializerContext ctx)
            {
                ctx.Write(node.AmbiguousColumns);
            }
        }
    }
}
