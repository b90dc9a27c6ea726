/*
 * Persists SqlOutOfLineForeignKeyInfo as the constraint name, the parent table, the child column
 * list and then the parent column list. CreateObject reads these four values in that order and
 * passes them to the constructor. Serialize and CreateObject must therefore keep the same
 * sequence.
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
    public sealed class SqlOutOfLineForeignKeyInfoSerializer : SerializerDelegate<SqlOutOfLineForeignKeyInfo>
    {
        public override long Key => 638975964036900011;

        protected override void Serialize(SqlOutOfLineForeignKeyInfo node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            ctx.Write(node.ParentTable);
            // Child columns are written before parent columns. Swapping these two calls without
            // swapping the reads would exchange the two lists.
            ctx.Write(node.ChildColumns?.ToImmutableList(), (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.ParentColumns?.ToImmutableList(), (item, ctx2) => ctx2.Writer.Write(item));
        }

        protected override SqlOutOfLineForeignKeyInfo CreateObject(SerializerContext ctx)
        {
            var name = (string)ctx.Read();
            var parent = (string)ctx.Read();
            var childColumns = ctx.ReadCollection(n => new List<string>(),
                                                  (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()));
            var parentColumns = ctx.ReadCollection(n => new List<string>(),
                                                   (i, list, ctx2) => list.Add(ctx2.Reader.ReadString()));
            // The constructor's argument order differs from the stream order: here the child
            // columns come before the parent table.
            return new SqlOutOfLineForeignKeyInfo(name, childColumns, parent, parentColumns);
        }
    }
}
