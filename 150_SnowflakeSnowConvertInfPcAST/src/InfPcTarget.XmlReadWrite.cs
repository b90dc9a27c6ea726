/*
 * Converts a target node to and from XML. ReadFrom expects the reader on the target's start
 * element. It reads every attribute into local literals, then walks the child elements and hands
 * each one to that child type's own ReadFrom. Finally it builds the node through
 * InfPcEmit.Instance.Target. WriteTo emits the same attribute and element names that ReadFrom
 * accepts. Any attribute or child element name that is not listed makes reading throw
 * InvalidOperationException.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.InfPc.AST
{
    partial class InfPcTarget
    {
        public const string NodeName = "Target";
        /// <summary>
        /// Cached factory instance, filled on first use by the Factory property in the other part
        /// of this class.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key in the other part of this class to tag this node type in
        /// serialized data.
        /// </summary>
        private const long uniqueKey = 639276723730884540L;

        public static InfPcTarget ReadFrom(XmlReader reader)
        {
            // The two required attributes start as null and stay null if the element lacks them;
            // nothing here checks them before the emit call.
            InfPcLiteral name = null;
            InfPcLiteral databaseType = null;
            // Optional attributes start Empty, so an attribute missing from the element stays
            // absent on the node.
            Option<InfPcLiteral> businessName = Option<InfPcLiteral>.Empty;
            Option<InfPcLiteral> description = Option<InfPcLiteral>.Empty;
            Option<InfPcLiteral> objectVersion = Option<InfPcLiteral>.Empty;
            Option<InfPcLiteral> constraint = Option<InfPcLiteral>.Empty;
            Option<InfPcLiteral> tableOptions = Option<InfPcLiteral>.Empty;
            Option<InfPcLiteral> tableType = Option<InfPcLiteral>.Empty;
            Option<InfPcLiteral> versionNumber = Option<InfPcLiteral>.Empty;
            Option<InfPcLiteral> componentVersion = Option<InfPcLiteral>.Empty;
            Option<InfPcLiteral> crcValue = Option<InfPcLiteral>.Empty;

            for (var i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // Each attribute value becomes a literal through the emitter; the switch then
                // picks its slot by exact, case-sensitive name.
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);

                switch (reader.Name)
                {
                    case "NAME": name = value; break;
                    case "BUSINESSNAME": businessName = value; break;
                    case "DESCRIPTION": description = value; break;
                    case "OBJECTVERSION": objectVersion = value; break;
                    case "CONSTRAINT": constraint = value; break;
                    case "TABLEOPTIONS": tableOptions = value; break;
                    case "TABLETYPE": tableType = value; break;
                    case "DATABASETYPE": databaseType = value; break;
                    case "VERSIONNUMBER": versionNumber = value; break;
                    case "COMPONENTVERSION": componentVersion = value; break;
                    case "CRCVALUE": crcValue = value; break;
                    // An unknown attribute fails the whole read rather than being dropped, so a
                    // new attribute needs a case here and a matching write in WriteTo.
                    default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }


            // Repeated child elements collect in document order; FLATFILE and XMLINFO hold a
            // single value, so a second occurrence replaces the first.
            var keywords = new List<InfPcNamedElement>();
            var flatFile = Option<InfPcFlatFile>.Empty;
            var xmlInfo = Option<InfPcXmlInfo>.Empty;
            var groups = new List<InfPcGroup>();
            var targetFields = new List<InfPcTargetField>();
            var targetIndexes = new List<InfPcTargetIndex>();
            var tableAttributes = new List<InfPcNameValuePair>();
            var metadataExtensions = new List<InfPcMetadataExtension>();

            // Moves back from the last attribute to the element node, so IsEmptyElement and Read
            // act on the element itself.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                // A self-closing element has no end tag, so one Read moves past it.
                reader.Read();
            }
            else
            {
                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    // Whitespace, comments and other non-element nodes are skipped one at a time.
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        reader.Read(); continue;
                    }
                    switch (reader.Name)
                    {
                        // Each child ReadFrom must leave the reader after its own element;
                        // otherwise this loop would meet the same element again and never end.
                        case "KEYWORD": keywords.Add(InfPcNamedElement.ReadFrom(reader)); break;
                        case "FLATFILE": flatFile = InfPcFlatFile.ReadFrom(reader); break;
                        case "XMLINFO": xmlInfo = InfPcXmlInfo.ReadFrom(reader); break;
                        case "GROUP": groups.Add(InfPcGroup.ReadFrom(reader)); break;
                        case "TARGETFIELD": targetFields.Add(InfPcTargetField.ReadFrom(reader)); break;
                        case "TARGETINDEX": targetIndexes.Add(InfPcTargetIndex.ReadFrom(reader)); break;
                        case "TABLEATTRIBUTE": tableAttributes.Add(InfPcNameValuePair.ReadFrom(reader)); break;
                        case "METADATAEXTENSION": metadataExtensions.Add(InfPcMetadataExtension.ReadFrom(reader)); break;
                        default: throw new InvalidOperationException("Unexpected element " + reader.Name);
                    }
                }
                // Consumes the target's end tag and leaves the reader on the following node, as
                // the empty-element branch does.
                reader.ReadEndElement();
            }

            // The options are cast back to bare literals for the emitter. Its parameter order
            // differs from the node constructor: databaseType comes second here.
            return InfPcEmit.Instance.Target(
                name,
                databaseType,
                (InfPcLiteral)businessName,
                (InfPcLiteral)description,
                (InfPcLiteral)objectVersion,
                (InfPcLiteral)constraint,
                (InfPcLiteral)tableOptions,
                (InfPcLiteral)tableType,
                (InfPcLiteral)versionNumber,
                (InfPcLiteral)componentVersion,
                (InfPcLiteral)crcValue,
                keywords.ToArray(),
                (InfPcFlatFile)flatFile,
                (InfPcXmlInfo)xmlInfo,
                groups.ToArray(),
                targetFields.ToArray(),
                targetIndexes.ToArray(),
                tableAttributes.ToArray(),
                metadataExtensions.ToArray()
            );
        }

        /// <summary>
        /// Name and DatabaseType are always written, and each optional attribute only when present.
        /// All attributes are written before any child element, because XmlWriter accepts
        /// attributes only ahead of element content.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("TARGET");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("DATABASETYPE", DatabaseType.Value.AsString());
            BusinessName.IfSome(value => writer.WriteAttributeString("BUSINESSNAME", value.Value.AsString()));
            Description.IfSome(value => writer.WriteAttributeString("DESCRIPTION", value.Value.AsString()));
            ObjectVersion.IfSome(value => writer.WriteAttributeString("OBJECTVERSION", value.Value.AsString()));
            Constraint.IfSome(value => writer.WriteAttributeString("CONSTRAINT", value.Value.AsString()));
            TableOptions.IfSome(value => writer.WriteAttributeString("TABLEOPTIONS", value.Value.AsString()));
            TableType.IfSome(value => writer.WriteAttributeString("TABLETYPE", value.Value.AsString()));
            VersionNumber.IfSome(value => writer.WriteAttributeString("VERSIONNUMBER", value.Value.AsString()));
            ComponentVersion.IfSome(value => writer.WriteAttributeString("COMPONENTVERSION", value.Value.AsString()));
            CrcValue.IfSome(value => writer.WriteAttributeString("CRCVALUE", value.Value.AsString()));

            // Children are written grouped by kind in this fixed order; ReadFrom accepts any
            // order, so the grouping does not matter for reading. Keywords and table attributes
            // pass their element name because their types are shared with other elements.
            foreach (var keyword in Keywords) keyword.WriteAs(writer, "KEYWORD");
            FlatFile.IfSome(ff => ff.WriteTo(writer));
            XmlInfo.IfSome(xi => xi.WriteTo(writer));
            foreach (var group in Groups) group.WriteTo(writer);
            foreach (var targetField in TargetFields) targetField.WriteTo(writer);
            foreach (var targetIndex in TargetIndexes) targetIndex.WriteTo(writer);
            foreach (var tableAttribute in TableAttributes) tableAttribute.WriteTo(writer, "TABLEATTRIBUTE");
            foreach (var metadataExtension in MetadataExtensions) metadataExtension.WriteTo(writer);

            writer.WriteEndElement();
        }
    }
}
