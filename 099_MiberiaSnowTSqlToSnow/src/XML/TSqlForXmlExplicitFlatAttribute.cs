/*
 * Describes one attribute of a flattened FOR XML EXPLICIT query in two forms: an immutable record
 * and a mutable payload class that carries the same four values for serialization. FromAttribute
 * and ToAttribute copy the values across in both directions. The nested serializer, exported
 * through MEF, writes and reads the payload field by field.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using AnsiSql = Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Describes one attribute of a flattened <c>FOR XML EXPLICIT</c> query: its source column index,
/// its name, its kind and whether it orders under the default collation.
/// </summary>
public sealed record TSqlForXmlExplicitFlatAttribute(
    int ColumnIndex,
    string Name,
    TSqlForXmlExplicitAttributeKind Kind,
    bool OrdersUnderDefaultCollation);

/// <summary>
/// Plain serializable carrier for one <see cref="TSqlForXmlExplicitFlatAttribute"/>.
/// </summary>
public sealed class TSqlForXmlExplicitFlatAttributePayload
{
    public int ColumnIndex { get; set; }
    /// <summary>
    /// Defaults to empty, so a freshly created payload has a non-null name.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    public TSqlForXmlExplicitAttributeKind Kind { get; set; }
    public bool OrdersUnderDefaultCollation { get; set; }

    public static TSqlForXmlExplicitFlatAttributePayload FromAttribute(TSqlForXmlExplicitFlatAttribute attribute) =>
        new()
        {
            ColumnIndex = attribute.ColumnIndex,
            Name = attribute.Name,
            Kind = attribute.Kind,
            OrdersUnderDefaultCollation = attribute.OrdersUnderDefaultCollation,
        };

    public TSqlForXmlExplicitFlatAttribute ToAttribute() =>
        new(this.ColumnIndex, this.Name, this.Kind, this.OrdersUnderDefaultCollation);

    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class TSqlForXmlExplicitFlatAttributePayloadSerializer
        : SerializerDelegate<TSqlForXmlExplicitFlatAttributePayload>
    {
        /// <summary>
        /// Fixed identifier returned for this serializer delegate.
        /// </summary>
        public override long Key => 639390212455930444L;

        protected override TSqlForXmlExplicitFlatAttributePayload CreateObject(SerializerContext ctx)
            => new();

        protected override void Serialize(
            TSqlForXmlExplicitFlatAttributePayload node,
            SerializerContext ctx)
        {
            // Fields are written in a fixed order, with the enum written as its int value, and
            // Deserialize must read them back in exactly this order.
            ctx.Write(node.ColumnIndex);
            ctx.Write(node.Name);
            ctx.Write((int)node.Kind);
            ctx.Write(node.OrdersUnderDefaultCollation);
        }

        protected override void Deserialize(
            TSqlForXmlExplicitFlatAttributePayload node,
            SerializerContext ctx)
        {
            node.ColumnIndex = (int)ctx.Read()!;
            node.Name = (string)ctx.Read()!;
            // Kind comes back as the boxed int written above, so it is unboxed to int before the
            // enum conversion.
            node.Kind = (TSqlForXmlExplicitAttributeKind)(int)ctx.Read()!;
            node.OrdersUnderDefaultCollation = (bool)ctx.Read()!;
        }
    }
}
