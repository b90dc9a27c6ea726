/*
 * Defines one ORDER BY key of a flat EXPLICIT plan, plus a mutable payload copy of it used for
 * serialization. FromSortKey and ToSortKey copy the column index, direction and kind between the
 * two forms. The nested serializer writes those three fields and reads them back.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.TSqlToSnow.XML;

public sealed record TSqlForXmlExplicitFlatSortKey(
    int ColumnIndex,
    bool IsDescending,
    TSqlForXmlExplicitAttributeKind Kind);

public sealed class TSqlForXmlExplicitFlatSortKeyPayload
{
    public int ColumnIndex { get; set; }

    public bool IsDescending { get; set; }

    public TSqlForXmlExplicitAttributeKind Kind { get; set; }

    public static TSqlForXmlExplicitFlatSortKeyPayload FromSortKey(TSqlForXmlExplicitFlatSortKey key)
    {
        return new TSqlForXmlExplicitFlatSortKeyPayload
        {
            ColumnIndex = key.ColumnIndex,
            IsDescending = key.IsDescending,
            Kind = key.Kind,
        };
    }

    public TSqlForXmlExplicitFlatSortKey ToSortKey()
    {
        return new TSqlForXmlExplicitFlatSortKey(ColumnIndex, IsDescending, Kind);
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private class TSqlForXmlExplicitFlatSortKeyPayloadSerializer : SerializerDelegate<TSqlForXmlExplicitFlatSortKeyPayload>
    {
        public override long Key => 639390212455930445L;

        protected override TSqlForXmlExplicitFlatSortKeyPayload CreateObject(SerializerContext ctx)
        {
            return new TSqlForXmlExplicitFlatSortKeyPayload();
        }

        protected override void Serialize(TSqlForXmlExplicitFlatSortKeyPayload node, SerializerContext ctx)
        {
            // Deserialize reads the values back in this same order: index, direction, kind.
            // Changing the order here without changing it there would mix up the fields.
            ctx.Write(node.ColumnIndex);
            ctx.Write(node.IsDescending);
            ctx.Write((int)node.Kind);
        }

        protected override void Deserialize(TSqlForXmlExplicitFlatSortKeyPayload node, SerializerContext ctx)
        {
            node.ColumnIndex = (int)ctx.Read();
            node.IsDescending = (bool)ctx.Read();
            // Kind is stored as its underlying int and cast back to the enum when read.
            node.Kind = (TSqlForXmlExplicitAttributeKind)(int)ctx.Read();
        }
    }
}
