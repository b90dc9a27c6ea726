/*
 * Wraps another SQL type as its LONG form. The base value and name both come from TdType.Long,
 * with a null third argument. ToString prefixes the wrapped type's text with "LONG ", and equality
 * depends only on the wrapped type. The serializer stores the packed value, name and wrapped type.
 */
namespace Miberia.T12Data.SymbolTable;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

public class TdLongSymbolType
    : SqlSymbolType
{
    private const string LongFormat = "LONG {0}";

    public TdLongSymbolType(
        SqlSymbolType longType)
        : base(
            (SqlType)TdType.Long,
            TdType.Long.ToString(),
            null)
    {
        // The wrapped type is kept as given; a null here is not rejected.
        LongType = longType;
    }

    private TdLongSymbolType()
    {
    }

    public SqlSymbolType LongType { get; private set; }

    /// <summary>
    /// Example: if LongType prints as "VARCHAR(10)" the result is "LONG VARCHAR(10)"; a null
    /// LongType formats as "LONG ".
    /// </summary>
    public override string ToString()
        => string.Format(LongFormat, LongType);

    /// <summary>
    /// Two instances are equal when their wrapped types are equal, and Equals is called on the
    /// other instance's LongType.
    /// </summary>
    public override bool Equals(object obj)
        => obj is TdLongSymbolType i && i.LongType.Equals(LongType);

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class TdLongSymbolTypeSerializer
        : SerializerDelegate<TdLongSymbolType>
    {
        public override long Key => 637516719613050169;

        protected override TdLongSymbolType CreateObject(SerializerContext ctx)
            => new();

        protected override void Deserialize(TdLongSymbolType node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            // Reads value, name and wrapped type in the order Serialize writes them.
            node.Value = (SqlType)ctx.ReadPacked();
            node.Name = ctx.Read<string>();
            node.LongType = ctx.Read<SqlSymbolType>();
        }

        protected override void Serialize(TdLongSymbolType node, SerializerContext ctx)
        {
            ctx.WritePacked((uint) node.Value);
            ctx.Write(node.Name);
            ctx.Write(node.LongType);
        }
    }
}
