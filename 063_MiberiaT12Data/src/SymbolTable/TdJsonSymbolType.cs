/*
 * Describes a JSON column type with an inline length, an optional format string and a nested
 * serializer. ToString appends the format after the base text when one is set. Equals compares the
 * size and the format, ignoring the format's case. The serializer writes the packed type value,
 * name, size and format in that order and reads them back in the same order.
 */
namespace Miberia.T12Data.SymbolTable;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

public class TdJsonSymbolType
    : TdInlineLengthSymbolType
{
    /// <summary>
    /// TdType.Json and the size go to the base; the format is kept separately and may be null.
    /// </summary>
    public TdJsonSymbolType(
        string format, SqlSymbolTypeSize size)
        : base(TdType.Json, size)
    {
        Format = format;
    }

    private TdJsonSymbolType()
    {
    }

    public string Format { get; private set; }

    /// <summary>
    /// Example: with Format "X" the result is the base text followed by " X"; with a null or empty
    /// format it is the base text alone.
    /// </summary>
    public override string ToString()
        => !string.IsNullOrEmpty(Format)
            ? base.ToString() + " " + Format
            : base.ToString();

    /// <summary>
    /// A null format equals only another null format; null and "" are not equal under
    /// string.Equals.
    /// </summary>
    public override bool Equals(object obj)
        => obj is TdJsonSymbolType i
            && Size.Equals(i.Size)
            && string.Equals(i.Format, Format, StringComparison.OrdinalIgnoreCase);

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class TdJsonSymbolTypeSerializer
        : SerializerDelegate<TdJsonSymbolType>
    {
        public override long Key => 637516719911203553;

        protected override TdJsonSymbolType CreateObject(SerializerContext ctx)
            => new();

        protected override void Deserialize(TdJsonSymbolType node, SerializerContext ctx)
        {
            // Fields are read in the order Serialize writes them, with the type value in packed
            // form.
            base.Deserialize(node, ctx);
            node.Value = (SqlType)ctx.ReadPacked();
            node.Name = ctx.Read<string>();
            node.Size = ctx.Read<SqlSymbolTypeSize>();
            node.Format = ctx.Read<string>();
        }

        protected override void Serialize(TdJsonSymbolType node, SerializerContext ctx)
        {
            ctx.WritePacked((uint) node.Value);
            ctx.Write(node.Name);
            ctx.Write(node.Size);
            ctx.Write(node.Format);
        }
    }
}
