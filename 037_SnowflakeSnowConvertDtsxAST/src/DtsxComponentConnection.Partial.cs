/*
 * Turns a component connection XML element into an immutable node, and writes such a node back out
 * as a "connection" element. ReadFrom takes the required refId and up to three optional attributes
 * and hands them to DtsxEmit to build the node. WriteTo reverses this: it always writes refId and
 * writes each optional attribute only when the node holds it.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.Tools;
using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public partial class DtsxComponentConnection : DtsxCompound
    {
        public readonly DtsxLiteral RefId;
        public readonly Option<DtsxLiteral> Name;
        public readonly Option<DtsxLiteral> Description;
        public readonly Option<DtsxLiteral> ConnectionManagerID;

        public const string NodeName = "ComponentConnection";

        public static DtsxComponentConnection ReadFrom(XElement element)
        {
            // The node needs a refId. When the attribute is absent, the "id" attribute is used
            // instead, and if that is also absent the value is an empty string.
            var refId = element.Attribute("refId") != null
                ? element.Attribute("refId").Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                : CreateCompatibilityRefId(element);
            // An absent attribute yields null here rather than an empty literal.
            var name = element.Attribute("name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var description = element.Attribute("description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var connectionManagerID = element.Attribute("connectionManagerID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));

            var result = DtsxEmit.Instance.ComponentConnection(refId, name, description, connectionManagerID);

            return result;
        }

        private static DtsxLiteral CreateCompatibilityRefId(XElement element)
        {
            return DtsxEmit.Instance.LiteralString(element.Attribute("id")?.Value ?? string.Empty);
        }

        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("connection");

            // RefId is never null on a validly built node, so it is written unconditionally.
            writer.WriteAttributeString("refId", RefId.Value.AsString());
            // Optional members are written only when present, so an absent value never shows up as
            // an empty attribute.
            if (this.Name.HasValue)
            {
                writer.WriteAttributeString("name", this.Name.Value.Value.AsString());
            }
            if (this.Description.HasValue)
            {
                writer.WriteAttributeString("description", this.Description.Value.Value.AsString());
            }
            if (this.ConnectionManagerID.HasValue)
            {
                writer.WriteAttributeString("connectionManagerID", this.ConnectionManagerID.Value.Value.AsString());
            }

            // Write the end of the DtsxComponentConnection
            writer.WriteEndElement();
        }
    }
}
