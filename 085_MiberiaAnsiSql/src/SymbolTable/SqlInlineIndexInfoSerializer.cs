/*
 * Persists SqlInlineIndexInfo as the index name, the unique flag, the clustered flag and the
 * column list, in that order. SqlInlineIndexInfo is built through its constructor. So CreateObject
 * reads every field and constructs the object itself, and no later deserialize step is needed.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable
{
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal sealed class SqlInlineIndexInfoSerializer : SerializerDelegate<SqlInlineIndexInfo>
    {
        public override long Key => 638975964036900009;

        protected override void Serialize(SqlInlineIndexInfo node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            ctx.Write(node.IsUnique);
            ctx.Write(node.IsClustered);
            // The columns are written as a collection with one string per item. A null Columns
            // list is passed to Write as null.
            ctx.Write(node.Columns?.ToImmutableList(), (item, ctx2) => ctx2.Writer.Write(item));
        }

        protected override SqlInlineIndexInfo CreateObject(SerializerContext ctx)
        {
            var name = (string)ctx.Read();
            var isUnique = (bool)ctx.Read();
            var isClustered = (bool)ctx.Read();
            // Reads each column name as a single string into a new list. This mirrors the per-item
            // Writer.Write in Serialize.
            var columns = ctx.ReadCollection(n => new List<string>(),
                                             (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()));
            return new SqlInlineIndexInfo(name, columns, isUnique, isClustered);
        }
    }
}
