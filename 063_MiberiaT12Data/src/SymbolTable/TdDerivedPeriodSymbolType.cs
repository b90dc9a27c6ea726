/*
 * Describes a period type built from two named columns, a begin column and an end column, on top
 * of TdPeriodSymbolType. Equality here looks only at the two column names, ignoring case, and does
 * not compare the element type that the base class checks. The hash code uppercases both names so
 * that values Equals accepts hash alike. The serializer stores the packed type value, name,
 * element type, begin column and end column, in that order.
 */
namespace Miberia.T12Data.SymbolTable;

using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;

public class TdDerivedPeriodSymbolType
    : TdPeriodSymbolType
{
    public TdDerivedPeriodSymbolType(
        SqlSymbolType elementType, string beginColumn, string endColumn)
        : base(elementType)
    {
        BeginColumn = beginColumn;
        EndColumn = endColumn;
    }

    /// <summary>
    /// Passes a null element type to the base; during deserialization the serializer then assigns
    /// DateTime along with the other fields.
    /// </summary>
    private TdDerivedPeriodSymbolType() : base(null)
    {
    }

    public string BeginColumn { get; private set; }
    public string EndColumn { get; private set; }

    /// <summary>
    /// Example: columns ("start", "END") equal ("START", "end") even when the element types differ;
    /// two null names also compare equal.
    /// </summary>
    public override bool Equals(object obj)
        => obj is TdDerivedPeriodSymbolType i
            && string.Equals(BeginColumn, i.BeginColumn, StringComparison.OrdinalIgnoreCase)
            && string.Equals(EndColumn, i.EndColumn, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Uppercasing mirrors the OrdinalIgnoreCase comparison in Equals; a null name stays null and
    /// is still accepted by HashCode.Combine.
    /// </summary>
    public override int GetHashCode()
        => HashCode.Combine(BeginColumn?.ToUpperInvariant(), EndColumn?.ToUpperInvariant());

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class TdDerivedPeriodSymbolTypeSerializer
        : SerializerDelegate<TdDerivedPeriodSymbolType>
    {
        public override long Key => 638880000000000058;

        protected override TdDerivedPeriodSymbolType CreateObject(SerializerContext ctx)
            => new();

        protected override void Deserialize(TdDerivedPeriodSymbolType node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            // The type value is read as a packed unsigned number and cast back, matching the
            // (uint) cast and WritePacked in Serialize.
            node.Value = (SqlType)ctx.ReadPacked();
            node.Name = ctx.Read<string>();
            node.DateTime = ctx.Read<SqlSymbolType>();
            node.BeginColumn = ctx.Read<string>();
            node.EndColumn = ctx.Read<string>();
        }

        protected override void Serialize(TdDerivedPeriodSymbolType node, SerializerContext ctx)
        {
            // Order must match Deserialize: value, name, element type, begin column, end column.
            ctx.WritePacked((uint) node.Value);
            ctx.Write(node.Name);
            ctx.Write(node.DateTime);
            ctx.Write(node.BeginColumn);
            ctx.Write(node.EndColumn);
        }
    }
}
