/*
 * Serializes the foreign-key information of a table: constraint id, parent table, child columns
 * and parent columns, in that order. CreateObject does not fill a blank instance. It reads every
 * field from the stream and passes them all to the constructor.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.SymbolTable;

[Export(typeof(ISerializerDelegate))]
[ExcludeFromCodeCoverage]
public sealed class SqlTableForeignKeyInfoSerializer : SerializerDelegate<SqlTableForeignKeyInfo>
{
    [ExcludeFromCodeCoverage]
    public override long Key => 638_975_964_036_900_012L;

    protected override void Serialize(SqlTableForeignKeyInfo node , SerializerContext ctx)
    {
        ctx.Write(node.ConstraintId);
        ctx.Write(node.ParentTable);
        // The column lists are copied to immutable lists for writing. A null list stays null here
        // instead of throwing.
        ctx.Write(node.ChildColumns?.ToImmutableList() , (item , ctx2) => ctx2.Writer.Write(item));
        ctx.Write(node.ParentColumns?.ToImmutableList() , (item , ctx2) => ctx2.Writer.Write(item));
    }

    protected override SqlTableForeignKeyInfo CreateObject(SerializerContext ctx)
    {
        var constraintId = (string)ctx.Read();
        var parentTable = (string)ctx.Read();

        var childrenColumns =
                ctx.ReadCollection<List<string>>(_ => [] , (i , list , ctx2) => list
                   .Add(ctx2.Reader.ReadString()));

        var parentColumns =
                ctx.ReadCollection<List<string>>(_ => [] , (i , list , ctx2) =>
                               list.Add(ctx2.Reader.ReadString()));

        // The argument order differs from the stream order, because child columns come before the
        // parent table here.
        return new SqlTableForeignKeyInfo(constraintId , childrenColumns , parentTable , parentColumns);
    }
}
