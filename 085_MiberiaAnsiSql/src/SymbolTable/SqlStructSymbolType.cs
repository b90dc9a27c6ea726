/*
 * Builds the symbol type for a struct from its typed fields and carries it through the serializer
 * framework. The constructor derives a display name from the field types, sets the value to
 * SqlType.Struct and keeps the field list. The nested delegate starts from the private constructor
 * and restores Name, Value, Contents and Key in the order they were written.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class SqlStructSymbolType : SqlMultiTypeCollectionSymbolType
{
    public SqlStructSymbolType(List<TypedFieldInfo> contents)
    {
        // A field whose SymbolType is null contributes an empty string. A null contents list makes
        // Select throw.
        var innerTypes = string.Join(", ", contents.Select(element => element.SymbolType?.Name));
        // Example: INT64 and STRING fields give "STRUCT<INT64, STRING>", and an empty list gives
        // "STRUCT".
        Name = string.IsNullOrEmpty(innerTypes) ? "STRUCT" : $"STRUCT<{innerTypes}>";
        Value = SqlType.Struct;
        Contents = contents;
    }

    private SqlStructSymbolType()
    {
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class BQStructSymbolTypeSerializer : SerializerDelegate<SqlStructSymbolType>
    {
        public override long Key => 638373232704807420L;

        protected override SqlStructSymbolType CreateObject(SerializerContext ctx) { return new SqlStructSymbolType(); }

        protected override void Serialize(SqlStructSymbolType node , SerializerContext ctx)
        {
            // Deserialize reads these four values back in exactly this order, so any change here
            // must be mirrored there.
            ctx.Write(node.Name);
            ctx.WritePacked((uint)node.Value);
            ctx.Write(node.Contents);
            ctx.Write(node.Key);
        }

        protected override void Deserialize(SqlStructSymbolType node , SerializerContext ctx)
        {
            node.Name = (string)ctx.Read();
            node.Value = (SqlType)ctx.ReadPacked();
            node.Contents = (List<TypedFieldInfo>)ctx.Read();
            node.Key = (ISymbolKey)ctx.Read();
        }
    }
}
