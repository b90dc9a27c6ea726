/*
 * Models one MAPPLET element of an XML repository export as an immutable syntax-tree node: a named
 * set of transformations, instances, connectors, mapping variables, ERP infos and metadata
 * extensions, plus five optional attributes. ReadFrom parses the element into a node and WriteTo
 * writes it back. GetSlot, Replace, Copy and the Serializer all walk the same twelve members in
 * one fixed order. For lineage mining, the node exposes its instances and connector links. It also
 * uses the interface transformation's INPUT and OUTPUT fields to translate between the mapplet's
 * external port names and its internal components and fields. The nested Builder edits a node and
 * produces a new one through Copy or the emit factory.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Snowflake.Etl.AST.Mining;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Serves two views: the pipeline-container view (connectors, instances, transformations,
    /// variables) and the mining sub-flow view. All members are readonly, so any change produces a
    /// new node through Copy, Replace or Builder.
    /// </summary>
    public class InfPcMapplet : InfPcCompound, IInfPcPipelineContainer, IEtlMiningSubFlow
    {
        /// <summary>
        /// Exact PORTTYPE value that marks an interface field as an input in GetMiningExternalPort;
        /// the comparison ignores case.
        /// </summary>
        private const string InputPortType = "INPUT";
        /// <summary>
        /// Substring searched for in PORTTYPE by GetMiningOutputEndpoints, so a combined value such
        /// as INPUT/OUTPUT also counts as an output there.
        /// </summary>
        private const string OutputPortType = "OUTPUT";

        /// <summary>
        /// Required member: the validating constructors reject null, and WriteTo always emits it as
        /// the NAME attribute.
        /// </summary>
        public readonly InfPcLiteral Name;
        /// <summary>
        /// Optional attributes: each is written only when present, and ReadFrom fills it only when
        /// the matching attribute exists.
        /// </summary>
        public readonly Option<InfPcLiteral> Description;
        public readonly Option<InfPcLiteral> ObjectVersion;
        public readonly Option<InfPcLiteral> IsValid;
        public readonly Option<InfPcLiteral> VersionNumber;
        public readonly Option<InfPcLiteral> CrcValue;
        /// <summary>
        /// The six sequences hold the child elements grouped by kind. Order is kept within each
        /// kind, but not the interleaving across kinds found in the source XML.
        /// </summary>
        public readonly Sequence<InfPcTransformation> Transformations;
        public readonly Sequence<InfPcInstanceElement> Instances;
        public readonly Sequence<InfPcConnector> Connectors;
        public readonly Sequence<InfPcMappingVariable> MappingVariables;
        public readonly Sequence<InfPcErpInfo> ErpInfos;
        public readonly Sequence<InfPcMetadataExtension> MetadataExtensions;

        /// <summary>
        /// Compared, ignoring case, with a transformation's TYPE to recognise the mapplet's
        /// interface transformation; the XML element itself is written as MAPPLET.
        /// </summary>
        public const string NodeName = "Mapplet";

        /// <summary>
        /// Cached factory instance, assigned on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Value the Serializer reports as its Key to identify this node kind among serializers.
        /// </summary>
        private const long uniqueKey = 639276723730812262L;

        /// <summary>
        /// The mapplet's interface transformation: the transformation named after the mapplet,
        /// whose fields carry an INPUT/OUTPUT PORTTYPE. Null when the mapplet declares no such interface.
        /// </summary>
        private InfPcTransformation MiningInterface()
        {
            var mappletName = Name.Value.AsString();
            foreach (var transformation in Transformations)
            {
                // Besides the name match, the transformation's TYPE must equal Mapplet in any
                // case. The first transformation passing both tests is used, so a same-named
                // transformation of another type is ignored.
                if (string.Equals(transformation.Name.Value.AsString(), mappletName, StringComparison.OrdinalIgnoreCase)
                    && NodeName.Equals(transformation.Type.Value.AsString(), StringComparison.OrdinalIgnoreCase))
                {
                    return transformation;
                }
            }
            return null;
        }

        private static string PortTypeOf(InfPcTransformField field)
        {
            // A null PORTTYPE text becomes an empty string, so the Contains and Equals checks in
            // the callers simply fail instead of throwing.
            return field.PortType.Value.AsString() ?? string.Empty;
        }

        private static string TextOf(Option<InfPcLiteral> literal)
        {
            // Yields null both when the option holds no literal and when the literal's text is
            // null.
            return literal.Value?.Value.AsString();
        }

        public IEnumerable<EtlMiningLink> GetMiningLinks()
        {
            // Links are derived with the same helper the mapping uses, fed with this mapplet's
            // connectors and instances.
            return InfPcMapping.MiningLinksOf(GetConnectors(), Instances);
        }

        public IEnumerable<IEtlMiningComponent> GetMiningComponents()
        {
            // Every instance is offered as a mining component; sources and sinks are told apart
            // later through GetMiningComponentRole.
            return Instances;
        }

        /// <summary>
        /// Resolves an external output port of the mapplet to the internal sink instances and the
        /// field that feed it. Example: externalPort OUT_ID whose interface field has REFFIELD ID
        /// and MAPPLETGROUP GRP1 yields the endpoint (GRP1, ID) only for a sink named GRP1. With no
        /// matching field, or no interface at all, every sink instance yields (sink, OUT_ID).
        /// </summary>
        public IReadOnlyList<EtlMiningEndpoint> GetMiningOutputEndpoints(string externalPort)
        {
            // The name match ignores case, and PORTTYPE only needs to contain OUTPUT; the first
            // matching field wins. A null interface leaves field null, so the defaults below
            // apply.
            var field = MiningInterface()?.TransformFields
                .FirstOrDefault(f => string.Equals(f.Name.Value.AsString(), externalPort, StringComparison.OrdinalIgnoreCase)
                    && PortTypeOf(f).Contains(OutputPortType, StringComparison.OrdinalIgnoreCase));
            // Defaults used when no interface field matches: the external name is taken as the
            // internal field, and no group restricts the sinks.
            var member = externalPort;
            string group = null;
            if (field != null)
            {
                // An empty REFFIELD is treated like a missing one, keeping the external name as
                // the member.
                var refField = TextOf(field.RefField);
                if (!string.IsNullOrEmpty(refField))
                {
                    member = refField;
                }
                // MAPPLETGROUP, when present, limits the result to the sink whose mining instance
                // name equals it, ignoring case.
                group = TextOf(field.MappletGroup);
            }

            var endpoints = new List<EtlMiningEndpoint>();
            foreach (var instance in Instances)
            {
                // Only sink instances can carry the mapplet's outputs; instances with any other
                // role are skipped.
                if (instance.GetMiningComponentRole() != EtlMiningComponentRole.Sink)
                {
                    continue;
                }
                var component = instance.GetMiningInstanceName();
                // With no group every sink matches, so the list can hold one endpoint per sink. An
                // empty list means no sink matched.
                if (string.IsNullOrEmpty(group) || string.Equals(component, group, StringComparison.OrdinalIgnoreCase))
                {
                    endpoints.Add(new EtlMiningEndpoint(component, member));
                }
            }
            return endpoints;
        }

        /// <summary>
        /// Works in the opposite direction from GetMiningOutputEndpoints: maps an internal field on
        /// an input component to the mapplet's external input port name. Example: an INPUT field
        /// named IN_ID with REFFIELD ID and MAPPLETGROUP GRP1 turns (GRP1, id) into IN_ID. The pair
        /// (GRP2, id) finds no match and returns id unchanged.
        /// </summary>
        public string GetMiningExternalPort(string inputComponent, string port)
        {
            var mappletInterface = MiningInterface();
            if (mappletInterface == null)
            {
                // Without an interface transformation, internal and external names are taken to be
                // identical.
                return port;
            }
            foreach (var field in mappletInterface.TransformFields)
            {
                // Here PORTTYPE must equal INPUT exactly, ignoring case, unlike the substring test
                // used for outputs; a field marked INPUT/OUTPUT is skipped.
                if (!PortTypeOf(field).Equals(InputPortType, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // A missing REFFIELD falls back to the field's own name, so a field can match the
                // port by name alone.
                var member = TextOf(field.RefField) ?? field.Name.Value.AsString();
                if (!string.Equals(member, port, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // The option's Value is null when the field has no MAPPLETGROUP.
                var group = field.MappletGroup.Value;
                // A field without a group matches any input component. Fields are scanned in
                // declaration order, and the first match decides.
                if (group == null || string.Equals(group.Value.AsString(), inputComponent, StringComparison.OrdinalIgnoreCase))
                {
                    // Returns the external field name, or the given port when that name's text is
                    // null.
                    return field.Name.Value.AsString() ?? port;
                }
            }
            return port;
        }

        public Sequence<InfPcConnector> GetConnectors() => Connectors;

        public Sequence<InfPcInstanceElement> GetInstances() => Instances;

        /// <summary>
        /// The NAME text, which MiningInterface also compares against transformation names.
        /// </summary>
        public string GetName() => Name.Value.AsString();

        public Sequence<InfPcTransformation> GetTransformations() => Transformations;

        public Sequence<InfPcMappingVariable> GetMappingVariables() => MappingVariables;

        /// <summary>
        /// Parses one MAPPLET element, starting with the reader on it, and leaves the reader after
        /// its end tag. Every attribute becomes a literal, and any attribute outside the six known
        /// names raises InvalidOperationException.
        /// </summary>
        public static InfPcMapplet ReadFrom(XmlReader reader)
        {
            // Attributes that are absent stay null here, NAME included.
            InfPcLiteral name = null;
            InfPcLiteral description = null;
            InfPcLiteral objectVersion = null;
            InfPcLiteral isValid = null;
            InfPcLiteral versionNumber = null;
            InfPcLiteral crcValue = null;

            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var literal = InfPcEmit.Instance.LiteralFromString(reader.Value);
                // Attribute names are matched case-sensitively in the upper-case form that WriteTo
                // produces.
                switch (reader.Name)
                {
                    case "NAME":
                        name = literal;
                        break;
                    case "DESCRIPTION":
                        description = literal;
                        break;
                    case "OBJECTVERSION":
                        objectVersion = literal;
                        break;
                    case "ISVALID":
                        isValid = literal;
                        break;
                    case "VERSIONNUMBER":
                        versionNumber = literal;
                        break;
                    case "CRCVALUE":
                        crcValue = literal;
                        break;
                    default:
                        throw new InvalidOperationException($"Unexpected attribute {reader.Name}");
                }
            }

            // Moves the reader from the last attribute back to the element node; IsEmptyElement
            // and ReadStartElement both need the reader positioned on the element itself.
            reader.MoveToElement();

            var transformations = new List<InfPcTransformation>();
            var instances = new List<InfPcInstanceElement>();
            var connectors = new List<InfPcConnector>();
            var mappingVariables = new List<InfPcMappingVariable>();
            var erpInfos = new List<InfPcErpInfo>();
            var metadataExtensions = new List<InfPcMetadataExtension>();

            // A self-closing MAPPLET has no children: Read moves past it and all six lists stay
            // empty.
            if (reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                // Consumes the start tag, so the loop begins at the first child node.
                reader.ReadStartElement();

                // Each child ReadFrom must advance the reader past its own element; otherwise this
                // loop would not progress.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    // Whitespace, comments and text between children are stepped over one node at
                    // a time.
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        reader.Read();
                        continue;
                    }

                    switch (reader.Name)
                    {
                        case "TRANSFORMATION":
                            transformations.Add(InfPcTransformation.ReadFrom(reader));
                            break;
                        case "INSTANCE":
                            instances.Add(InfPcInstanceElement.ReadFrom(reader));
                            break;
                        case "CONNECTOR":
                            connectors.Add(InfPcConnector.ReadFrom(reader));
                            break;
                        case "MAPPINGVARIABLE":
                            mappingVariables.Add(InfPcMappingVariable.ReadFrom(reader));
                            break;
                        case "ERPINFO":
                            erpInfos.Add(InfPcErpInfo.ReadFrom(reader));
                            break;
                        case "METADATAEXTENSION":
                            metadataExtensions.Add(InfPcMetadataExtension.ReadFrom(reader));
                            break;
                        default:
                            // Unknown child elements are skipped together with their whole subtree
                            // and are not kept, so WriteTo will not reproduce them.
                            reader.Skip();
                            break;
                    }
                }

                // Consumes the MAPPLET end tag, leaving the reader on the following node.
                reader.ReadEndElement();
            }

            var sName = name;
            var sDescription = description;
            var sObjectVersion = objectVersion;
            var sIsValid = isValid;
            var sVersionNumber = versionNumber;
            var sCrcValue = crcValue;
            // The collected lists are turned into arrays that become the node's sequences.
            var sTransformations = transformations.ToArray();
            var sInstances = instances.ToArray();
            var sConnectors = connectors.ToArray();
            var sMappingVariables = mappingVariables.ToArray();
            var sErpInfos = erpInfos.ToArray();
            var sMetadataExtensions = metadataExtensions.ToArray();
            // The node is built through the shared emit instance rather than a constructor.
            return InfPcEmit.Instance.Mapplet(
                sName,
                sDescription,
                sObjectVersion,
                sIsValid,
                sVersionNumber,
                sCrcValue,
                sTransformations,
                sInstances,
                sConnectors,
                sMappingVariables,
                sErpInfos,
                sMetadataExtensions);
        }

        /// <summary>
        /// Writes the node as a MAPPLET element: NAME always, and the five optional attributes only
        /// when present. All attributes must come before the child elements, because XmlWriter
        /// rejects attributes once element content has started.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("MAPPLET");

            writer.WriteAttributeString("NAME", Name.Value.AsString());

            Description.IfSome(desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
            ObjectVersion.IfSome(ver => writer.WriteAttributeString("OBJECTVERSION", ver.Value.AsString()));
            IsValid.IfSome(valid => writer.WriteAttributeString("ISVALID", valid.Value.AsString()));
            VersionNumber.IfSome(verNum => writer.WriteAttributeString("VERSIONNUMBER", verNum.Value.AsString()));
            CrcValue.IfSome(crc => writer.WriteAttributeString("CRCVALUE", crc.Value.AsString()));

            // Children are written grouped by kind in a fixed order: transformations, instances,
            // connectors, mapping variables, ERP infos, metadata extensions. This matches how
            // ReadFrom collects them, not necessarily the order in the source file.
            foreach (var transformation in Transformations)
            {
                transformation.WriteTo(writer);
            }

            foreach (var instance in Instances)
            {
                instance.WriteTo(writer);
            }

            foreach (var connector in Connectors)
            {
                connector.WriteTo(writer);
            }

            foreach (var mappingVariable in MappingVariables)
            {
                mappingVariable.WriteTo(writer);
            }

            foreach (var erpInfo in ErpInfos)
            {
                erpInfo.WriteTo(writer);
            }

            foreach (var metadataExtension in MetadataExtensions)
            {
                metadataExtension.WriteTo(writer);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the chained call, so a null
        /// required member throws before the base constructor runs. Because it returns true or
        /// throws, the name argument always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcMapplet(InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> isValid, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> crcValue, Sequence<InfPcTransformation> transformations, Sequence<InfPcInstanceElement> instances, Sequence<InfPcConnector> connectors, Sequence<InfPcMappingVariable> mappingVariables, Sequence<InfPcErpInfo> erpInfos, Sequence<InfPcMetadataExtension> metadataExtensions) : this(MemberValidation(name, transformations, instances, connectors, mappingVariables, erpInfos, metadataExtensions) ? name : default, description, objectVersion, isValid, versionNumber, crcValue, transformations, instances, connectors, mappingVariables, erpInfos, metadataExtensions, 0)
        {
        }

        /// <summary>
        /// Checks the required members in declaration order and throws ArgumentNullException naming
        /// the first null one. For example, with both Transformations and Connectors null, the
        /// reported parameter name is Transformations. The five optional members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name, Sequence<InfPcTransformation> transformations, Sequence<InfPcInstanceElement> instances, Sequence<InfPcConnector> connectors, Sequence<InfPcMappingVariable> mappingVariables, Sequence<InfPcErpInfo> erpInfos, Sequence<InfPcMetadataExtension> metadataExtensions) => (name == null ? "Name" : transformations == null ? "Transformations" : instances == null ? "Instances" : connectors == null ? "Connectors" : mappingVariables == null ? "MappingVariables" : erpInfos == null ? "ErpInfos" : metadataExtensions == null ? "MetadataExtensions" : null) is { } __s ? throw new ArgumentNullException(__s, "InfPcMapplet must not contain null members.") : true;

        /// <summary>
        /// Non-validating constructor: the int parameter only gives it a signature distinct from
        /// the validating overload. Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcMapplet(InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> isValid, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> crcValue, Sequence<InfPcTransformation> transformations, Sequence<InfPcInstanceElement> instances, Sequence<InfPcConnector> connectors, Sequence<InfPcMappingVariable> mappingVariables, Sequence<InfPcErpInfo> erpInfos, Sequence<InfPcMetadataExtension> metadataExtensions, int __filler) : base(0)
        {
            Name = name;
            Description = description;
            ObjectVersion = objectVersion;
            IsValid = isValid;
            VersionNumber = versionNumber;
            CrcValue = crcValue;
            Transformations = transformations;
            Instances = instances;
            Connectors = connectors;
            MappingVariables = mappingVariables;
            ErpInfos = erpInfos;
            MetadataExtensions = metadataExtensions;
        }

        /// <summary>
        /// Validating overload that also records a source location; it applies the same null checks
        /// as the other internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcMapplet(InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> isValid, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> crcValue, Sequence<InfPcTransformation> transformations, Sequence<InfPcInstanceElement> instances, Sequence<InfPcConnector> connectors, Sequence<InfPcMappingVariable> mappingVariables, Sequence<InfPcErpInfo> erpInfos, Sequence<InfPcMetadataExtension> metadataExtensions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, transformations, instances, connectors, mappingVariables, erpInfos, metadataExtensions) ? name : default, description, objectVersion, isValid, versionNumber, crcValue, transformations, instances, connectors, mappingVariables, erpInfos, metadataExtensions)
        {
        }

        /// <summary>
        /// Stores the members and passes the location to the base constructor with the error flag
        /// set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcMapplet(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> isValid, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> crcValue, Sequence<InfPcTransformation> transformations, Sequence<InfPcInstanceElement> instances, Sequence<InfPcConnector> connectors, Sequence<InfPcMappingVariable> mappingVariables, Sequence<InfPcErpInfo> erpInfos, Sequence<InfPcMetadataExtension> metadataExtensions) : base(ref locationInfo, false)
        {
            Name = name;
            Description = description;
            ObjectVersion = objectVersion;
            IsValid = isValid;
            VersionNumber = versionNumber;
            CrcValue = crcValue;
            Transformations = transformations;
            Instances = instances;
            Connectors = connectors;
            MappingVariables = mappingVariables;
            ErpInfos = erpInfos;
            MetadataExtensions = metadataExtensions;
        }

        /// <summary>
        /// Error-node constructors such as this one assign no members, so Name stays null on such
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcMapplet(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcMapplet(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true as the error flag to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcMapplet(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfPcMapplet(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type tag, shared with Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.Mapplet;

        /// <summary>
        /// Exposes members by index in the same order as the constructor parameters, the serializer
        /// and Replace. Index 0 is Name, 1 to 5 are the optional attributes, and 6 to 11 are the
        /// sequences. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Name is required, so it is filled directly; the optional members and
                    // sequences fill the slot themselves.
                    return slot.Fill((ICompound)Name);
                case 1:
                    return Description.Fill(ref slot);
                case 2:
                    return ObjectVersion.Fill(ref slot);
                case 3:
                    return IsValid.Fill(ref slot);
                case 4:
                    return VersionNumber.Fill(ref slot);
                case 5:
                    return CrcValue.Fill(ref slot);
                case 6:
                    return Transformations.Fill(ref slot);
                case 7:
                    return Instances.Fill(ref slot);
                case 8:
                    return Connectors.Fill(ref slot);
                case 9:
                    return MappingVariables.Fill(ref slot);
                case 10:
                    return ErpInfos.Fill(ref slot);
                case 11:
                    return MetadataExtensions.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 12;

        /// <summary>
        /// Creates the factory on first use and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcMapplet, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns a new node with the given members replaced; any argument left at its default
        /// keeps this node's current member. The optional attributes take nullable options, so
        /// omitting one differs from passing a value for it. The new node is passed to TrackCopy
        /// together with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcMapplet Copy(InfPcLiteral name = default, Option<InfPcLiteral>? description = default, Option<InfPcLiteral>? objectVersion = default, Option<InfPcLiteral>? isValid = default, Option<InfPcLiteral>? versionNumber = default, Option<InfPcLiteral>? crcValue = default, Sequence<InfPcTransformation> transformations = default, Sequence<InfPcInstanceElement> instances = default, Sequence<InfPcConnector> connectors = default, Sequence<InfPcMappingVariable> mappingVariables = default, Sequence<InfPcErpInfo> erpInfos = default, Sequence<InfPcMetadataExtension> metadataExtensions = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = InfPcEmit.Instance.CreateMapplet(
                name ?? Name,
                description == null ? Description : description.Value,
                objectVersion == null ? ObjectVersion : objectVersion.Value,
                isValid == null ? IsValid : isValid.Value,
                versionNumber == null ? VersionNumber : versionNumber.Value,
                crcValue == null ? CrcValue : crcValue.Value,
                transformations ?? Transformations,
                instances ?? Instances,
                connectors ?? Connectors,
                mappingVariables ?? MappingVariables,
                erpInfos ?? ErpInfos,
                metadataExtensions ?? MetadataExtensions
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with the replacer applied to every member, in slot order.
            return InfPcEmit.Instance.CreateMapplet(
                ctx.Apply(Name),
                ctx.Apply(Description),
                ctx.Apply(ObjectVersion),
                ctx.Apply(IsValid),
                ctx.Apply(VersionNumber),
                ctx.Apply(CrcValue),
                ctx.Apply(Transformations),
                ctx.Apply(Instances),
                ctx.Apply(Connectors),
                ctx.Apply(MappingVariables),
                ctx.Apply(ErpInfos),
                ctx.Apply(MetadataExtensions));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcMapplet, Builder>
        {
            protected override InfPcMapplet CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcMapplet(ref location);
            }

            protected override InfPcMapplet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcMapplet(text);
            }

            public override Builder CreateBuilder(InfPcMapplet node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<InfPcMapplet>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Name first, then the five options and the six sequences. CreateObject reads
            /// them back in exactly this order, so the two lists must change together.
            /// </summary>
            protected override void WriteChildren(InfPcMapplet node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                node.ObjectVersion.Serialize(ctx);
                node.IsValid.Serialize(ctx);
                node.VersionNumber.Serialize(ctx);
                node.CrcValue.Serialize(ctx);
                node.Transformations.Serialize(ctx);
                node.Instances.Serialize(ctx);
                node.Connectors.Serialize(ctx);
                node.MappingVariables.Serialize(ctx);
                node.ErpInfos.Serialize(ctx);
                node.MetadataExtensions.Serialize(ctx);
            }

            protected override InfPcMapplet CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor (trailing 0), so deserialized members are
                // not checked for null here.
                return new InfPcMapplet(
                    (InfPcLiteral)ctx.Read(),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Sequence<InfPcTransformation>.Read(ctx), Sequence<InfPcInstanceElement>.Read(ctx), Sequence<InfPcConnector>.Read(ctx), Sequence<InfPcMappingVariable>.Read(ctx), Sequence<InfPcErpInfo>.Read(ctx), Sequence<InfPcMetadataExtension>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Each scalar member is a Member slot holding either a
        /// value or a nested builder. Each sequence is kept as a Sequence or, once requested, as a
        /// SequenceBuilder that takes precedence at build time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcMapplet>
        {
            private Member<InfPcLiteral> name;
            private Member<InfPcLiteral> description;
            private Member<InfPcLiteral> objectVersion;
            private Member<InfPcLiteral> isValid;
            private Member<InfPcLiteral> versionNumber;
            private Member<InfPcLiteral> crcValue;
            private Sequence<InfPcTransformation> transformations;
            private SequenceBuilder<InfPcTransformation> transformationsBuilder;
            private Sequence<InfPcInstanceElement> instances;
            private SequenceBuilder<InfPcInstanceElement> instancesBuilder;
            private Sequence<InfPcConnector> connectors;
            private SequenceBuilder<InfPcConnector> connectorsBuilder;
            private Sequence<InfPcMappingVariable> mappingVariables;
            private SequenceBuilder<InfPcMappingVariable> mappingVariablesBuilder;
            private Sequence<InfPcErpInfo> erpInfos;
            private SequenceBuilder<InfPcErpInfo> erpInfosBuilder;
            private Sequence<InfPcMetadataExtension> metadataExtensions;
            private SequenceBuilder<InfPcMetadataExtension> metadataExtensionsBuilder;

            /// <summary>
            /// With an origin, the builder starts from that node's members; without one, every
            /// member starts empty.
            /// </summary>
            public Builder(InfPcMapplet origin = default) : base(origin)
            {
                if (origin == null)
                {
                    return;
                }

                // Name is copied unconditionally because it is required; the optional slots below
                // are set only when the origin has a value, and stay empty otherwise.
                name.Value = origin.Name;

                if (origin.Description.HasValue)
                {
                    description.Value = origin.Description.Value;
                }

                if (origin.ObjectVersion.HasValue)
                {
                    objectVersion.Value = origin.ObjectVersion.Value;
                }

                if (origin.IsValid.HasValue)
                {
                    isValid.Value = origin.IsValid.Value;
                }

                if (origin.VersionNumber.HasValue)
                {
                    versionNumber.Value = origin.VersionNumber.Value;
                }

                if (origin.CrcValue.HasValue)
                {
                    crcValue.Value = origin.CrcValue.Value;
                }
                // Sequences are taken from the origin as they are; no SequenceBuilder exists until
                // one is requested.
                transformations = origin.Transformations;
                instances = origin.Instances;
                connectors = origin.Connectors;
                mappingVariables = origin.MappingVariables;
                erpInfos = origin.ErpInfos;
                metadataExtensions = origin.MetadataExtensions;
            }

            public override int TypeId => InfPcConstants.Mapplet;

            public InfPcLiteral Name
            {
                get => name.Value;
                // Null is rejected at once, since Name is required.
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            #region NameBuilderProperty
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                // The static lambda returns the field by reference, so the proxy reads and writes
                // this builder's slot directly.
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.name);
            }
            #endregion NameBuilderProperty

            public InfPcLiteral Description
            {
                get => description.Value;
                // Unlike Name, the optional members accept null.
                set => description.SetValue(value, this);
            }

            #region DescriptionBuilderProperty
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                description.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.description);
            }
            #endregion DescriptionBuilderProperty

            public InfPcLiteral ObjectVersion
            {
                get => objectVersion.Value;
                set => objectVersion.SetValue(value, this);
            }

            #region ObjectVersionBuilderProperty
            public TBuilder GetObjectVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref objectVersion);
            }

            public void SetObjectVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                objectVersion.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetObjectVersionSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.objectVersion);
            }
            #endregion ObjectVersionBuilderProperty

            public InfPcLiteral IsValid
            {
                get => isValid.Value;
                set => isValid.SetValue(value, this);
            }

            #region IsValidBuilderProperty
            public TBuilder GetIsValidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isValid);
            }

            public void SetIsValidBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                isValid.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetIsValidSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.isValid);
            }
            #endregion IsValidBuilderProperty

            public InfPcLiteral VersionNumber
            {
                get => versionNumber.Value;
                set => versionNumber.SetValue(value, this);
            }

            #region VersionNumberBuilderProperty
            public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref versionNumber);
            }

            public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                versionNumber.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetVersionNumberSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.versionNumber);
            }
            #endregion VersionNumberBuilderProperty

            public InfPcLiteral CrcValue
            {
                get => crcValue.Value;
                set => crcValue.SetValue(value, this);
            }

            #region CrcValueBuilderProperty
            public TBuilder GetCrcValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref crcValue);
            }

            public void SetCrcValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
            {
                crcValue.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetCrcValueSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, static builder => ref builder.crcValue);
            }
            #endregion CrcValueBuilderProperty

            /// <summary>
            /// Created on first access from the current sequence; after that, edits made through it
            /// are what BuildImpl uses.
            /// </summary>
            public SequenceBuilder<InfPcTransformation> TransformationsBuilder => transformationsBuilder ?? (transformationsBuilder = CreateSequenceBuilder(transformations));

            public Sequence<InfPcTransformation> Transformations
            {
                get => transformations;
                set
                {
                    // Assigning a whole sequence discards any pending sequence builder. Otherwise
                    // BuildImpl would prefer that builder's result and ignore the new value; the
                    // same holds for the other five sequence setters.
                    transformations = value;
                    SetModified();
                    transformationsBuilder = default;
                }
            }

            public SequenceBuilder<InfPcInstanceElement> InstancesBuilder => instancesBuilder ?? (instancesBuilder = CreateSequenceBuilder(instances));

            public Sequence<InfPcInstanceElement> Instances
            {
                get => instances;
                set
                {
                    instances = value;
                    SetModified();
                    instancesBuilder = default;
                }
            }

            public SequenceBuilder<InfPcConnector> ConnectorsBuilder => connectorsBuilder ?? (connectorsBuilder = CreateSequenceBuilder(connectors));

            public Sequence<InfPcConnector> Connectors
            {
                get => connectors;
                set
                {
                    connectors = value;
                    SetModified();
                    connectorsBuilder = default;
                }
            }

            public SequenceBuilder<InfPcMappingVariable> MappingVariablesBuilder => mappingVariablesBuilder ?? (mappingVariablesBuilder = CreateSequenceBuilder(mappingVariables));

            public Sequence<InfPcMappingVariable> MappingVariables
            {
                get => mappingVariables;
                set
                {
                    mappingVariables = value;
                    SetModified();
                    mappingVariablesBuilder = default;
                }
            }

            public SequenceBuilder<InfPcErpInfo> ErpInfosBuilder => erpInfosBuilder ?? (erpInfosBuilder = CreateSequenceBuilder(erpInfos));

            public Sequence<InfPcErpInfo> ErpInfos
            {
                get => erpInfos;
                set
                {
                    erpInfos = value;
                    SetModified();
                    erpInfosBuilder = default;
                }
            }

            public SequenceBuilder<InfPcMetadataExtension> MetadataExtensionsBuilder => metadataExtensionsBuilder ?? (metadataExtensionsBuilder = CreateSequenceBuilder(metadataExtensions));

            public Sequence<InfPcMetadataExtension> MetadataExtensions
            {
                get => metadataExtensions;
                set
                {
                    metadataExtensions = value;
                    SetModified();
                    metadataExtensionsBuilder = default;
                }
            }

            /// <summary>
            /// With an origin, the result is a Copy of that node with CopyTrackerToken passed
            /// along; without one, a new node is emitted.
            /// </summary>
            protected override InfPcMapplet BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        name.GetValue(),
                        Option.New(((IBuilder<InfPcLiteral>)description.Builder)?.Build() ?? description.Value),
                        Option.New(((IBuilder<InfPcLiteral>)objectVersion.Builder)?.Build() ?? objectVersion.Value),
                        Option.New(((IBuilder<InfPcLiteral>)isValid.Builder)?.Build() ?? isValid.Value),
                        Option.New(((IBuilder<InfPcLiteral>)versionNumber.Builder)?.Build() ?? versionNumber.Value),
                        Option.New(((IBuilder<InfPcLiteral>)crcValue.Builder)?.Build() ?? crcValue.Value),
                        transformationsBuilder?.Build() ?? transformations,
                        instancesBuilder?.Build() ?? instances,
                        connectorsBuilder?.Build() ?? connectors,
                        mappingVariablesBuilder?.Build() ?? mappingVariables,
                        erpInfosBuilder?.Build() ?? erpInfos,
                        metadataExtensionsBuilder?.Build() ?? metadataExtensions,
                       CopyTrackerToken);
                }

                // Only this path maps ArgumentNullException to the missing-member exception;
                // exceptions from the Copy path above pass through unchanged.
                try
                {
                    return InfPcEmit.Instance.Mapplet(
                        name.GetValue(),
                        ((IBuilder<InfPcLiteral>)description.Builder)?.Build() ?? description.Value,
                        ((IBuilder<InfPcLiteral>)objectVersion.Builder)?.Build() ?? objectVersion.Value,
                        ((IBuilder<InfPcLiteral>)isValid.Builder)?.Build() ?? isValid.Value,
                        ((IBuilder<InfPcLiteral>)versionNumber.Builder)?.Build() ?? versionNumber.Value,
                        ((IBuilder<InfPcLiteral>)crcValue.Builder)?.Build() ?? crcValue.Value,
                        transformationsBuilder?.Build() ?? transformations,
                        instancesBuilder?.Build() ?? instances,
                        connectorsBuilder?.Build() ?? connectors,
                        mappingVariablesBuilder?.Build() ?? mappingVariables,
                        erpInfosBuilder?.Build() ?? erpInfos,
                        metadataExtensionsBuilder?.Build() ?? metadataExtensions);
                }
                catch (ArgumentNullException ex)
                {
                    // Rethrows through GetMissingMemberException, built from the caught exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
