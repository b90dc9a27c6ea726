/*
 * Carries a FOR XML EXPLICIT flat plan in two shapes: the immutable record used by the rewrite,
 * and a mutable payload whose nested serializer delegate stores it. FromPlan and ToPlan convert
 * between the two shapes, mapping each attribute and sort key through its own payload type. The
 * serializer writes the element name, then the attribute list, then the sort-key list. Deserialize
 * reads them back in that same order, so Serialize and Deserialize must change together.
 */
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.XML
{
    /// <summary>
    /// A FOR XML EXPLICIT flat plan. Sort keys are kept separate from rendered attributes: a column can be both
    /// an attribute and a sort key.
    /// </summary>
    public sealed record TSqlForXmlExplicitFlatPlan(
        string ElementName,
        List<TSqlForXmlExplicitFlatAttribute> Attributes,
        List<TSqlForXmlExplicitFlatSortKey> SortKeys);

    public sealed class TSqlForXmlExplicitFlatPlanPayload
    {
        /// <summary>
        /// The defaults give an object made by CreateObject non-null members before Deserialize
        /// fills them.
        /// </summary>
        public string ElementName { get; set; } = string.Empty;
        public List<TSqlForXmlExplicitFlatAttributePayload> Attributes { get; set; } =
            new List<TSqlForXmlExplicitFlatAttributePayload>();
        public List<TSqlForXmlExplicitFlatSortKeyPayload> SortKeys { get; set; } =
            new List<TSqlForXmlExplicitFlatSortKeyPayload>();

        /// <summary>
        /// Builds new lists by converting each entry, so the payload does not share list instances
        /// with the plan.
        /// </summary>
        public static TSqlForXmlExplicitFlatPlanPayload FromPlan(TSqlForXmlExplicitFlatPlan plan) => new()
        {
            ElementName = plan.ElementName,
            Attributes = plan.Attributes.Select(TSqlForXmlExplicitFlatAttributePayload.FromAttribute).ToList(),
            SortKeys = plan.SortKeys.Select(TSqlForXmlExplicitFlatSortKeyPayload.FromSortKey).ToList(),
        };

        /// <summary>
        /// Reverses FromPlan, converting each payload entry back while keeping its original order.
        /// </summary>
        public TSqlForXmlExplicitFlatPlan ToPlan() => new(
            ElementName,
            Attributes.Select(attribute => attribute.ToAttribute()).ToList(),
            SortKeys.Select(key => key.ToSortKey()).ToList());

        [ExportAttribute(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class TSqlForXmlExplicitFlatPlanPayloadSerializer : SerializerDelegate<TSqlForXmlExplicitFlatPlanPayload>
        {
            public override long Key => 639_390_212_455_930_443L;

            protected override TSqlForXmlExplicitFlatPlanPayload CreateObject(SerializerContext ctx)
                => new TSqlForXmlExplicitFlatPlanPayload();

            protected override void Serialize(TSqlForXmlExplicitFlatPlanPayload node, SerializerContext ctx)
            {
                ctx.Write(node.ElementName);
                ctx.Write(node.Attributes);
                ctx.Write(node.SortKeys);
            }

            protected override void Deserialize(TSqlForXmlExplicitFlatPlanPayload node, SerializerContext ctx)
            {
                // Reads must follow the write order in Serialize: the name, then the attributes,
                // then the sort keys.
                node.ElementName = (string)ctx.Read();
                node.Attributes = (List<TSqlForXmlExplicitFlatAttributePayload>)ctx.Read();
                node.SortKeys = (List<TSqlForXmlExplicitFlatSortKeyPayload>)ctx.Read();
            }
        }
    }
}
