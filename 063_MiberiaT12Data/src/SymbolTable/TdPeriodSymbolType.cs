/*
 * Describes a period type over an element date or time type, with TdType.Period as both its value
 * and its name. ToString renders "Period(...)" around the element type's text, and equality
 * compares only the element types. TdDerivedPeriodSymbolType extends it and assigns DateTime
 * through the protected setter. The serializer stores the packed value, name and element type.
 */
namespace Miberia.T12Data.SymbolTable;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

public class TdPeriodSymbolType
    : SqlSymbolType
{
    private const string PeriodFormat = "Period({0})";

    public TdPeriodSymbolType(
        SqlSymbolType dateTime)
        : base(
            (SqlType)TdType.Period,
            TdType.Period.ToString(),
            null)
    {
        DateTime = dateTime;
    }

    private TdPeriodSymbolType()
    {
    }

    /// <summary>
    /// The protected setter lets derived types, including their serializers, assign the element
    /// type after construction.
    /// </summary>
    public SqlSymbolType DateTime { get; protected set; }

    /// <summary>
    /// Example: an element type that prints as "DATE" gives "Period(DATE)".
    /// </summary>
    public override string ToString()
        => string.Format(PeriodFormat, DateTime);

    /// <summary>
    /// Equals is called on the other instance's DateTime, so only the element types decide the
    /// result.
    /// </summary>
    public override bool Equals(object obj)
        => obj is TdPeriodSymbolType i && i.DateTime.Equals(DateTime);

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class TdPeriodSymbolTypeSerializer
        : SerializerDelegate<TdPeriodSymbolType>
    {
        public override long Key => 637516719347847342;

        protected override TdPeriodSymbolType CreateObject(SerializerContext ctx)
            => new();

        protected override void Deserialize(TdPeriodSymbolType node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            // Reads in the same order Serialize writes: packed value, name, element type.
            node.Value = (SqlType)ctx.ReadPacked();
            node.Name = ctx.Read<string>();
            node.DateTime = ctx.Read<SqlSymbolType>();
        }

        protected override void Serialize(TdPeriodSymbolType node, SerializerContext ctx)
        {
            ctx.WritePacked((uint) node.Value);
            ctx.Write(node.Name);
            ctx.Write(node.DateTime);
        }
    }
}
