/*
 * Builds the symbol type for a table-valued type from named, typed fields and serializes it. The
 * constructor derives a display name that lists each field name with its type, sets the value to
 * SqlType.Table and keeps the fields. The nested delegate writes Name, Value, Contents and Key and
 * reads them back in the same order.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlTableTypeSymbolType : SqlMultiTypeCollectionSymbolType
{
    public SqlTableTypeSymbolType(List<TypedFieldInfo> contents)
    {
        // Each entry has the form "name type". A null type leaves a trailing space after the name,
        // so the joined text is non-empty even then.
        var innerTypes = string.Join(", ", contents.Select(element => element.ItemName + " " + element.SymbolType?.Name));
        // Example: fields id INT64 and label STRING give "TABLE(id INT64, label STRING)", and no
        // fields give "TABLE".
        Name = string.IsNullOrEmpty(innerTypes) ? "TABLE" : $"TABLE({innerTypes})";
        Value = SqlType.Table;
        Contents = contents;
    }

    private SqlTableTypeSymbolType()
    {
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SqlTableTypeSymbolTypeSerializer : SerializerDelegate<SqlTableTypeSymbolType>
    {
        public override long Key => 638713232704807421L;

        protected override SqlTableTypeSymbolType CreateObject(SerializerContext ctx) { return new SqlTableTypeSymbolType(); }

        protected override void Serialize(SqlTableTypeSymbolType node , SerializerContext ctx)
        {
            ctx.Write(node.Name);
            ctx.WritePacked((uint)node.Value);
            ctx.Write(node.Contents);
            ctx.Write(node.Key);
        }

        protected override void Deserialize(SqlTableTypeSymbolType node , SerializerContext ctx)
        {
            node.Name = (string)ctx.Read();
            node.Value = (SqlType)ctx.ReadPacked();
            node.Contents = (List<TypedFieldInfo>)ctx.Read();
            node.Key = (ISymbolKey)ctx.Read();
        }
    }
}
