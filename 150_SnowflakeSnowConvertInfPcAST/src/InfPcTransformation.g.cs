using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST
{
    using static InfPcEmit;

    /// <summary>
    /// Represents a <c>TRANSFORMATION</c> element.
    /// </summary>
    public class InfPcTransformation: InfPcBasePipelineElement, Snowflake.Etl.AST.Mining.IEtlMiningDefinition, Snowflake.Etl.AST.IEtlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, Snowflake.Etl.AST.Mining.IEtlMiningBranch, Snowflake.Etl.AST.Mining.IEtlMiningSourceFilter, Snowflake.Etl.AST.Mining.IEtlMiningDerivation, Snowflake.Etl.AST.Mining.IEtlMiningJoin, Snowflake.Etl.AST.Mining.IEtlMiningPortOwner, Snowflake.Etl.AST.Mining.IEtlMiningReference, Snowflake.Etl.AST.Mining.IEtlMiningSqlSource
    {
        private const string FilterConstructKind = "FILTER";
        private const string RouterConstructKind = "ROUTER";
        private const string OutputGroupType = "OUTPUT";
        private const string OutputDefaultGroupType = "OUTPUT/DEFAULT";
        private const string OutputPortType = "OUTPUT";
        private const string InnerJoinType = "inner";

        public const string NodeName = "Transformation";
        private static NodeFactory factory;

        /// <summary>Original: TYPE</summary>
        public readonly InfPcLiteral Type;
        /// <summary>Original: DESCRIPTION</summary>
        public readonly Option<InfPcLiteral> Description;
        /// <summary>Original: OBJECTVERSION</summary>
        public readonly Option<InfPcLiteral> ObjectVersion;
        /// <summary>Original: REUSABLE</summary>
        public readonly Option<InfPcLiteral> Reusable;
        /// <summary>Original: ISVSAM_NORMALIZER</summary>
        public readonly Option<InfPcLiteral> IsVsamNormalizer;
        /// <summary>Original: REF_SOURCE_NAME</summary>
        public readonly Option<InfPcLiteral> RefSourceName;
        /// <summary>Original: REF_DBD_NAME</summary>
        public readonly Option<InfPcLiteral> RefDbdName;
        /// <summary>Original: TEMPLATEID</summary>
        public readonly Option<InfPcLiteral> TemplateId;
        /// <summary>Original: TEMPLATENAME</summary>
        public readonly Option<InfPcLiteral> TemplateName;
        /// <summary>Original: PARENT</summary>
        public readonly Option<InfPcLiteral> Parent;
        /// <summary>Original: PARENT_TYPE</summary>
        public readonly Option<InfPcLiteral> ParentType;
        /// <summary>Original: VERSIONNUMBER</summary>
        public readonly Option<InfPcLiteral> VersionNumber;
        /// <summary>Original: COMPONENTVERSION</summary>
        public readonly Option<InfPcLiteral> ComponentVersion;
        /// <summary>Original: CRCVALUE</summary>
        public readonly Option<InfPcLiteral> CrcValue;
        /// <summary>Original: GROUP</summary>
        public readonly Sequence<InfPcGroup> Groups;
        /// <summary>Original: SOURCEFIELD</summary>
        public readonly Sequence<InfPcSourceField> SourceFields;
        /// <summary>Original: TRANSFORMFIELD</summary>
        public readonly Sequence<InfPcTransformField> TransformFields;
        /// <summary>Original: TABLEATTRIBUTE</summary>
        public readonly Sequence<InfPcNameValuePair> TableAttributes;
        /// <summary>Original: INITPROP</summary>
        public readonly Sequence<InfPcInitProp> InitProps;
        /// <summary>Original: METADATAEXTENSION</summary>
        public readonly Sequence<InfPcMetadataExtension> MetadataExtensions;
        /// <summary>Original: TRANSFORMFIELDATTRDEF</summary>
        public readonly Sequence<InfPcTransformFieldAttrDef> TransformFieldAttrDefs;
        /// <summary>Original: FIELDDEPENDENCY</summary>
        public readonly Sequence<InfPcFieldDependency> FieldDependencies;
        /// <summary>Original: FLATFILE</summary>
        public readonly Option<InfPcFlatFile> FlatFile;
        /// <summary>Original: EXPRMACRODEPENDENCY</summary>
        public readonly Sequence<InfPcNamedElement> ExprMacroDependencies;

        /// <summary>
        /// The mining definition name is the transformation's name.
        /// </summary>
        public string GetMiningDefinitionName() => Name.Value.AsString();

        /// <summary>
        /// A Filter yields one arm for its non-empty condition, a Router one arm per output group with a non-empty
        /// expression.
        /// </summary>
        public IReadOnlyList<Snowflake.Etl.AST.Mining.EtlMiningBranchArm> GetMiningArms()
        {
            var arms = new List<Snowflake.Etl.AST.Mining.EtlMiningBranchArm>();
            var type = Type.Value.AsString();
            if (string.Equals(type, "Filter", System.StringComparison.OrdinalIgnoreCase))
            {
                var constraint = FilterCondition();
                if (!string.IsNullOrWhiteSpace(constraint))
                {
                    arms.Add(new Snowflake.Etl.AST.Mining.EtlMiningBranchArm(FilterConstructKind, constraint));
                }
            }
            else if (string.Equals(type, "Router", System.StringComparison.OrdinalIgnoreCase))
            {
                foreach (var group in Groups)
                {
                    if (!IsOutputGroup(group))
                    {
                        continue;
                    }
                    var expression = group.Expression.Value;
                    if (expression == null)
                    {
                        continue;
                    }
                    var value = expression.Value.AsString();
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        arms.Add(new Snowflake.Etl.AST.Mining.EtlMiningBranchArm(RouterConstructKind, value));
                    }
                }
            }
            return arms;
        }

        /// <summary>
        /// On an Expression transformation these are its output ports; other transformations have none.
        /// </summary>
        public IReadOnlyList<Snowflake.Etl.AST.Mining.IEtlMiningDerivedPort> GetMiningDerivedPorts()
        {
            var derived = new List<Snowflake.Etl.AST.Mining.IEtlMiningDerivedPort>();
            if (!string.Equals(Type.Value.AsString(), "Expression", System.StringComparison.OrdinalIgnoreCase))
            {
                return derived;
            }
            foreach (var field in TransformFields)
            {
                var portType = field.PortType.Value.AsString();
                if (portType != null && string.Equals(portType.Trim(), OutputPortType, System.StringComparison.OrdinalIgnoreCase))
                {
                    derived.Add(field);
                }
            }
            return derived;
        }

        /// <summary>
        /// The Source Qualifier's "Source Filter" attribute; null for other transformation types.
        /// </summary>
        public string GetMiningFilterFragment() =>
            SourceQualifierAttribute("Source Filter");

        /// <summary>
        /// The Source Qualifier's "Sql Query" attribute; null for other transformation types.
        /// </summary>
        public string GetMiningFilteredQuery() =>
            SourceQualifierAttribute("Sql Query");

        /// <summary>
        /// The joins described by a Lookup Procedure, a Joiner or a Source Qualifier with a SQL override or a
        /// user-defined join.
        /// </summary>
        public IReadOnlyList<Snowflake.Etl.AST.Mining.EtlMiningJoin> GetMiningJoins()
        {
            var joins = new List<Snowflake.Etl.AST.Mining.EtlMiningJoin>();
            var keys = new List<Snowflake.Etl.AST.Mining.EtlMiningKeyPair>();

            var type = Type.Value.AsString();
            if (string.Equals(type, "Lookup Procedure", System.StringComparison.OrdinalIgnoreCase))
            {
                var table = Attribute("Lookup table name");
                var condition = Attribute("Lookup condition");
                var sql = GetMiningLookupOverride();
                var conditions = new List<string>();
                if (!string.IsNullOrWhiteSpace(condition) && (!string.IsNullOrWhiteSpace(table) || sql != null))
                {
                    conditions.Add(condition);
                }
                joins.Add(new Snowflake.Etl.AST.Mining.EtlMiningJoin(
                    Snowflake.Etl.AST.Mining.EtlMiningJoinKind.Reference, InnerJoinType, keys, conditions, sql));
            }
            else if (string.Equals(type, "Joiner", System.StringComparison.OrdinalIgnoreCase))
            {
                var conditions = new List<string>();
                foreach (var attribute in TableAttributes)
                {
                    var name = attribute.Name.Value.AsString();
                    if (!name.StartsWith("Join Condition", System.StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    var condition = attribute.Value.Value.AsString();
                    if (!string.IsNullOrWhiteSpace(condition))
                    {
                        conditions.Add(condition);
                    }
                }
                joins.Add(new Snowflake.Etl.AST.Mining.EtlMiningJoin(
                    Snowflake.Etl.AST.Mining.EtlMiningJoinKind.Joiner, JoinerType(Attribute("Join Type")), keys, conditions, null));
            }
            else if (string.Equals(type, "Source Qualifier", System.StringComparison.OrdinalIgnoreCase))
            {
                var sql = Attribute("Sql Query");
                var userJoin = Attribute("User Defined Join");
                if (!string.IsNullOrWhiteSpace(sql))
                {
                    joins.Add(new Snowflake.Etl.AST.Mining.EtlMiningJoin(
                        Snowflake.Etl.AST.Mining.EtlMiningJoinKind.FilteredQuery, InnerJoinType, keys,
                        new List<string>(), sql));
                }
                else if (!string.IsNullOrWhiteSpace(userJoin))
                {
                    var conditions = new List<string>();
                    conditions.Add(userJoin);
                    joins.Add(new Snowflake.Etl.AST.Mining.EtlMiningJoin(
                        Snowflake.Etl.AST.Mining.EtlMiningJoinKind.UserDefined, InnerJoinType, keys, conditions, null));
                }
            }
            return joins;
        }

        /// <summary>
        /// The per-instance "Lookup Sql Override" attribute when non-empty - the derived table replacing the lookup table
        /// definition.
        /// </summary>
        public string GetMiningLookupOverride()
        {
            var sql = Attribute("Lookup Sql Override");
            return string.IsNullOrWhiteSpace(sql) ? null : sql;
        }

        // The port set is exactly TRANSFORMFIELD (datatype, port-type, expression).
        public IReadOnlyList<Snowflake.Etl.AST.Mining.IEtlMiningFlowPort> GetMiningPorts()
        {
            var ports = new List<Snowflake.Etl.AST.Mining.IEtlMiningFlowPort>();
            foreach (var field in TransformFields)
            {
                ports.Add(field);
            }
            return ports;
        }

        /// <summary>
        /// The "Lookup table name" attribute.
        /// </summary>
        public string GetMiningReferenceTable() =>
            Attribute("Lookup table name");

        public string GetMiningReferenceQuery() =>
            GetMiningLookupOverride();

        public string GetMiningSourceQuery() => Attribute("Sql Query");

        public Snowflake.Etl.AST.Mining.EtlMiningSqlBinding GetMiningSqlBinding() =>
            Snowflake.Etl.AST.Mining.EtlMiningSqlBinding.BindsOneSource;

        /// <summary>
        /// Maps Informatica's Joiner join type; any other value is the inner join.
        /// </summary>
        private static string JoinerType(string informaticaJoinType)
        {
            switch (informaticaJoinType)
            {
                case "Detail Outer Join": return "left";
                case "Master Outer Join": return "right";
                case "Full Outer Join": return "full";
                default: return InnerJoinType;
            }
        }

        private string Attribute(string name)
        {
            foreach (var attribute in TableAttributes)
            {
                if (attribute.Name.Value.AsString().Equals(name, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return attribute.Value.Value.AsString();
                }
            }
            return null;
        }

        private string SourceQualifierAttribute(string name)
        {
            return string.Equals(Type.Value.AsString(), "Source Qualifier", System.StringComparison.OrdinalIgnoreCase)
                ? Attribute(name)
                : null;
        }

        /// <summary>
        /// Informatica writes a Filter's guard as TABLEATTRIBUTE Filter Condition.
        /// </summary>
        private string FilterCondition()
        {
            foreach (var attribute in TableAttributes)
            {
                if (string.Equals(attribute.Name.Value.AsString(), "Filter Condition", System.StringComparison.OrdinalIgnoreCase))
                {
                    return attribute.Value == null ? null : attribute.Value.Value.AsString();
                }
            }
            return null;
        }

        private static bool IsOutputGroup(InfPcGroup group)
        {
            var type = group.Type.Value.AsString();
            return string.Equals(type, OutputGroupType, System.StringComparison.OrdinalIgnoreCase)
                || string.Equals(type, OutputDefaultGroupType, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Starts reading the corresponding element, assuming that the current node is it.
        /// Throws <see cref="InvalidOperationException"/> if the current node does not match, the actual format does not
        /// match expectations or the underlying reader throws.
        /// </summary>
        public static InfPcTransformation ReadFrom(XmlReader reader)
        {
            // Recognize the element; throw if it is not one.
            if (reader.NodeType != XmlNodeType.Element || reader.Name != "TRANSFORMATION")
            {
                throw new InvalidOperationException("Expected TRANSFORMATION element");
            }

            InfPcLiteral name = null, type = null, description = null, objectVersion = null;
            InfPcLiteral reusable = null, isVsamNormalizer = null, refSourceName = null, refDbdName = null;
            InfPcLiteral templateId = null, templateName = null, parent = null, parentType = null;
            InfPcLiteral versionNumber = null, componentVersion = null, crcValue = null;

            // Read the attributes into the corresponding values.
            for (var i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        name = value;
                        break;
                    case "TYPE":
                        type = value;
                        break;
                    case "DESCRIPTION":
                        description = value;
                        break;
                    case "OBJECTVERSION":
                        objectVersion = value;
                        break;
                    case "REUSABLE":
                        reusable = value;
                        break;
                    case "ISVSAM_NORMALIZER":
                        isVsamNormalizer = value;
                        break;
                    case "REF_SOURCE_NAME":
                        refSourceName = value;
                        break;
                    case "REF_DBD_NAME":
                        refDbdName = value;
                        break;
                    case "TEMPLATEID":
                        templateId = value;
                        break;
                    case "TEMPLATENAME":
                        templateName = value;
                        break;
                    case "PARENT":
                        parent = value;
                        break;
                    case "PARENT_TYPE":
                        parentType = value;
                        break;
                    case "VERSIONNUMBER":
                        versionNumber = value;
                        break;
                    case "COMPONENTVERSION":
                        componentVersion = value;
                        break;
                    case "CRCVALUE":
                        crcValue = value;
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }

            // Empty element: no children to read.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return InfPcEmit.Instance.CreateTransformation(
                    name, type, description ?? Option<InfPcLiteral>.Empty, objectVersion ?? Option<InfPcLiteral>.Empty, reusable ?? Option<InfPcLiteral>.Empty, isVsamNormalizer ?? Option<InfPcLiteral>.Empty, refSourceName ?? Option<InfPcLiteral>.Empty, refDbdName ?? Option<InfPcLiteral>.Empty, templateId ?? Option<InfPcLiteral>.Empty, templateName ?? Option<InfPcLiteral>.Empty, parent ?? Option<InfPcLiteral>.Empty, parentType ?? Option<InfPcLiteral>.Empty, versionNumber ?? Option<InfPcLiteral>.Empty, componentVersion ?? Option<InfPcLiteral>.Empty, crcValue ?? Option<InfPcLiteral>.Empty, new InfPcGroup[0], new InfPcSourceField[0], new InfPcTransformField[0], new InfPcNameValuePair[0], new InfPcInitProp[0], new InfPcMetadataExtension[0], new InfPcTransformFieldAttrDef[0], new InfPcFieldDependency[0], Option<InfPcFlatFile>.Empty, new InfPcNamedElement[0]);
            }

            // Read the start tag completely before looping.
            reader.Read();
            var groups = new List<InfPcGroup>();
            var sourceFields = new List<InfPcSourceField>();
            var transformFields = new List<InfPcTransformField>();
            var tableAttributes = new List<InfPcNameValuePair>();
            var initProps = new List<InfPcInitProp>();
            var metadataExtensions = new List<InfPcMetadataExtension>();
            var transformFieldAttrDefs = new List<InfPcTransformFieldAttrDef>();
            var fieldDependencies = new List<InfPcFieldDependency>();
            InfPcFlatFile flatFile = null;
            var exprMacroDependencies = new List<InfPcNamedElement>();

            while (reader.NodeType == XmlNodeType.Element)
            {
                switch (reader.Name)
                {
                    case "GROUP":
                        groups.Add(InfPcGroup.ReadFrom(reader));
                        break;
                    case "SOURCEFIELD":
                        sourceFields.Add(InfPcSourceField.ReadFrom(reader));
                        break;
                    case "TRANSFORMFIELD":
                        transformFields.Add(InfPcTransformField.ReadFrom(reader));
                        break;
                    case "TABLEATTRIBUTE":
                        tableAttributes.Add(InfPcNameValuePair.ReadFrom(reader));
                        break;
                    case "INITPROP":
                        initProps.Add(InfPcInitProp.ReadFrom(reader));
                        break;
                    case "METADATAEXTENSION":
                        metadataExtensions.Add(InfPcMetadataExtension.ReadFrom(reader));
                        break;
                    case "TRANSFORMFIELDATTRDEF":
                        transformFieldAttrDefs.Add(InfPcTransformFieldAttrDef.ReadFrom(reader));
                        break;
                    case "FIELDDEPENDENCY":
                        fieldDependencies.Add(InfPcFieldDependency.ReadFrom(reader));
                        break;
                    case "FLATFILE":
                        flatFile = InfPcFlatFile.ReadFrom(reader);
                        break;
                    case "EXPRMACRODEPENDENCY":
                        exprMacroDependencies.Add(InfPcNamedElement.ReadFrom(reader));
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected element " + reader.Name);
                }
            }

            // Consume the end tag.
            if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "TRANSFORMATION")
            {
                reader.Read();
            }
            else
            {
                throw new InvalidOperationException("Expected end of TRANSFORMATION element");
            }

            return InfPcEmit.Instance.CreateTransformation(
                name, type, description ?? Option<InfPcLiteral>.Empty, objectVersion ?? Option<InfPcLiteral>.Empty, reusable ?? Option<InfPcLiteral>.Empty, isVsamNormalizer ?? Option<InfPcLiteral>.Empty, refSourceName ?? Option<InfPcLiteral>.Empty, refDbdName ?? Option<InfPcLiteral>.Empty, templateId ?? Option<InfPcLiteral>.Empty, templateName ?? Option<InfPcLiteral>.Empty, parent ?? Option<InfPcLiteral>.Empty, parentType ?? Option<InfPcLiteral>.Empty, versionNumber ?? Option<InfPcLiteral>.Empty, componentVersion ?? Option<InfPcLiteral>.Empty, crcValue ?? Option<InfPcLiteral>.Empty, groups.ToArray(), sourceFields.ToArray(), transformFields.ToArray(), tableAttributes.ToArray(), initProps.ToArray(), metadataExtensions.ToArray(), transformFieldAttrDefs.ToArray(), fieldDependencies.ToArray(), flatFile ?? Option<InfPcFlatFile>.Empty, exprMacroDependencies.ToArray());
        }

        /// <summary>
        /// Serializes this element in a format similar to that originally used in Informatica.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("TRANSFORMATION");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("TYPE", Type.Value.AsString());
            Description.IfSome(attr => writer.WriteAttributeString("DESCRIPTION", attr.Value.AsString()));
            ObjectVersion.IfSome(attr => writer.WriteAttributeString("OBJECTVERSION", attr.Value.AsString()));
            Reusable.IfSome(attr => writer.WriteAttributeString("REUSABLE", attr.Value.AsString()));
            IsVsamNormalizer.IfSome(attr => writer.WriteAttributeString("ISVSAM_NORMALIZER", attr.Value.AsString()));
            RefSourceName.IfSome(attr => writer.WriteAttributeString("REF_SOURCE_NAME", attr.Value.AsString()));
            RefDbdName.IfSome(attr => writer.WriteAttributeString("REF_DBD_NAME", attr.Value.AsString()));
            TemplateId.IfSome(attr => writer.WriteAttributeString("TEMPLATEID", attr.Value.AsString()));
            TemplateName.IfSome(attr => writer.WriteAttributeString("TEMPLATENAME", attr.Value.AsString()));
            Parent.IfSome(attr => writer.WriteAttributeString("PARENT", attr.Value.AsString()));
            ParentType.IfSome(attr => writer.WriteAttributeString("PARENT_TYPE", attr.Value.AsString()));
            VersionNumber.IfSome(attr => writer.WriteAttributeString("VERSIONNUMBER", attr.Value.AsString()));
            ComponentVersion.IfSome(attr => writer.WriteAttributeString("COMPONENTVERSION", attr.Value.AsString()));
            CrcValue.IfSome(attr => writer.WriteAttributeString("CRCVALUE", attr.Value.AsString()));
            foreach (var item in Groups)
            {
                item.WriteTo(writer);
            }
            foreach (var item in SourceFields)
            {
                item.WriteTo(writer);
            }
            foreach (var item in TransformFields)
            {
                item.WriteTo(writer);
            }
            foreach (var item in TableAttributes)
            {
                writer.WriteStartElement("TABLEATTRIBUTE");
                writer.WriteAttributeString("NAME", item.Name.Value.AsString());
                writer.WriteAttributeString("VALUE", item.Value.Value.AsString());
                writer.WriteEndElement();
            }
            foreach (var item in InitProps)
            {
                item.WriteTo(writer);
            }
            foreach (var item in MetadataExtensions)
            {
                item.WriteTo(writer);
            }
            foreach (var item in TransformFieldAttrDefs)
            {
                item.WriteTo(writer);
            }
            foreach (var item in FieldDependencies)
            {
                item.WriteTo(writer);
            }
            FlatFile.IfSome(flatFile => flatFile.WriteTo(writer));
            foreach (var item in ExprMacroDependencies)
            {
                item.WriteAs(writer, "EXPRMACRODEPENDENCY");
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfPcTransformation"/> class.
        /// </summary>
        /// <remarks>Must pass non-null children.</remarks>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="description">The description.</param>
        /// <param name="objectVersion">The object version.</param>
        /// <param name="reusable">The reusable.</param>
        /// <param name="isVsamNormalizer">The is vsam normalizer.</param>
        /// <param name="refSourceName">Name of the reference source.</param>
        /// <param name="refDbdName">Name of the reference database.</param>
        /// <param name="templateId">The template identifier.</param>
        /// <param name="templateName">Name of the template.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="parentType">Type of the parent.</param>
        /// <param name="versionNumber">The version number.</param>
        /// <param name="componentVersion">The component version.</param>
        /// <param name="crcValue">The CRC value.</param>
        /// <param name="groups">The groups.</param>
        /// <param name="sourceFields">The source fields.</param>
        /// <param name="transformFields">The transform fields.</param>
        /// <param name="tableAttributes">The table attributes.</param>
        /// <param name="initProps">The initialize properties.</param>
        /// <param name="metadataExtensions">The metadata extensions.</param>
        /// <param name="transformFieldAttrDefs">The transform field attribute defs.</param>
        /// <param name="fieldDependencies">The field dependencies.</param>
        /// <param name="flatFile">The flat file.</param>
        /// <param name="exprMacroDependencies">The expr macro dependencies.</param>
        /// <exception cref="System.ArgumentNullException">InfPcTransformation must not contain null members.</exception>
        [ExcludeFromCodeCoverage]
        internal InfPcTransformation(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> reusable, Option<InfPcLiteral> isVsamNormalizer, Option<InfPcLiteral> refSourceName, Option<InfPcLiteral> refDbdName, Option<InfPcLiteral> templateId, Option<InfPcLiteral> templateName, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Sequence<InfPcGroup> groups, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcTransformField> transformFields, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcInitProp> initProps, Sequence<InfPcMetadataExtension> metadataExtensions, Sequence<InfPcTransformFieldAttrDef> transformFieldAttrDefs, Sequence<InfPcFieldDependency> fieldDependencies, Option<InfPcFlatFile> flatFile, Sequence<InfPcNamedElement> exprMacroDependencies)
            : this(MemberValidation(name, type, groups, sourceFields, transformFields, tableAttributes, initProps, metadataExtensions, transformFieldAttrDefs, fieldDependencies, exprMacroDependencies) ? name : null, type, description, objectVersion, reusable, isVsamNormalizer, refSourceName, refDbdName, templateId, templateName, parent, parentType, versionNumber, componentVersion, crcValue, groups, sourceFields, transformFields, tableAttributes, initProps, metadataExtensions, transformFieldAttrDefs, fieldDependencies, flatFile, exprMacroDependencies, 0)
        {
        }

        /// <summary>
        /// Validation member for constructor.
        /// </summary>
        [ExcludeFromCodeCoverage] private static bool MemberValidation(InfPcLiteral name, InfPcLiteral type, Sequence<InfPcGroup> groups, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcTransformField> transformFields, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcInitProp> initProps, Sequence<InfPcMetadataExtension> metadataExtensions, Sequence<InfPcTransformFieldAttrDef> transformFieldAttrDefs, Sequence<InfPcFieldDependency> fieldDependencies, Sequence<InfPcNamedElement> exprMacroDependencies)
        {
            var memberName = name == null ? "Name" : type == null ? "Type" : groups == null ? "Groups" : sourceFields == null ? "SourceFields" : transformFields == null ? "TransformFields" : tableAttributes == null ? "TableAttributes" : initProps == null ? "InitProps" : metadataExtensions == null ? "MetadataExtensions" : transformFieldAttrDefs == null ? "TransformFieldAttrDefs" : fieldDependencies == null ? "FieldDependencies" : exprMacroDependencies == null ? "ExprMacroDependencies" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "InfPcTransformation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfPcTransformation"/> class with the specified data, intended for derived classes.
        /// Generated instances will move the discriminator to the front to reduce size.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="description">The description.</param>
        /// <param name="objectVersion">The object version.</param>
        /// <param name="reusable">The reusable.</param>
        /// <param name="isVsamNormalizer">The is vsam normalizer.</param>
        /// <param name="refSourceName">Name of the reference source.</param>
        /// <param name="refDbdName">Name of the reference database.</param>
        /// <param name="templateId">The template identifier.</param>
        /// <param name="templateName">Name of the template.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="parentType">Type of the parent.</param>
        /// <param name="versionNumber">The version number.</param>
        /// <param name="componentVersion">The component version.</param>
        /// <param name="crcValue">The CRC value.</param>
        /// <param name="groups">The groups.</param>
        /// <param name="sourceFields">The source fields.</param>
        /// <param name="transformFields">The transform fields.</param>
        /// <param name="tableAttributes">The table attributes.</param>
        /// <param name="initProps">The initialize properties.</param>
        /// <param name="metadataExtensions">The metadata extensions.</param>
        /// <param name="transformFieldAttrDefs">The transform field attribute defs.</param>
        /// <param name="fieldDependencies">The field dependencies.</param>
        /// <param name="flatFile">The flat file.</param>
        /// <param name="exprMacroDependencies">The expr macro dependencies.</param>
        /// <param name="__filler">The filler.</param>
        [ExcludeFromCodeCoverage]
        protected InfPcTransformation(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> reusable, Option<InfPcLiteral> isVsamNormalizer, Option<InfPcLiteral> refSourceName, Option<InfPcLiteral> refDbdName, Option<InfPcLiteral> templateId, Option<InfPcLiteral> templateName, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Sequence<InfPcGroup> groups, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcTransformField> transformFields, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcInitProp> initProps, Sequence<InfPcMetadataExtension> metadataExtensions, Sequence<InfPcTransformFieldAttrDef> transformFieldAttrDefs, Sequence<InfPcFieldDependency> fieldDependencies, Option<InfPcFlatFile> flatFile, Sequence<InfPcNamedElement> exprMacroDependencies, int __filler)
            : base(name, 0)
        {
            Type = type;
            Description = description;
            ObjectVersion = objectVersion;
            Reusable = reusable;
            IsVsamNormalizer = isVsamNormalizer;
            RefSourceName = refSourceName;
            RefDbdName = refDbdName;
            TemplateId = templateId;
            TemplateName = templateName;
            Parent = parent;
            ParentType = parentType;
            VersionNumber = versionNumber;
            ComponentVersion = componentVersion;
            CrcValue = crcValue;
            Groups = groups;
            SourceFields = sourceFields;
            TransformFields = transformFields;
            TableAttributes = tableAttributes;
            InitProps = initProps;
            MetadataExtensions = metadataExtensions;
            TransformFieldAttrDefs = transformFieldAttrDefs;
            FieldDependencies = fieldDependencies;
            FlatFile = flatFile;
            ExprMacroDependencies = exprMacroDependencies;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfPcTransformation"/> class with the specified data.
        /// </summary>
        /// <remarks>Must pass non-null children.</remarks>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="description">The description.</param>
        /// <param name="objectVersion">The object version.</param>
        /// <param name="reusable">The reusable.</param>
        /// <param name="isVsamNormalizer">The is vsam normalizer.</param>
        /// <param name="refSourceName">Name of the reference source.</param>
        /// <param name="refDbdName">Name of the reference database.</param>
        /// <param name="templateId">The template identifier.</param>
        /// <param name="templateName">Name of the template.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="parentType">Type of the parent.</param>
        /// <param name="versionNumber">The version number.</param>
        /// <param name="componentVersion">The component version.</param>
        /// <param name="crcValue">The CRC value.</param>
        /// <param name="groups">The groups.</param>
        /// <param name="sourceFields">The source fields.</param>
        /// <param name="transformFields">The transform fields.</param>
        /// <param name="tableAttributes">The table attributes.</param>
        /// <param name="initProps">The initialize properties.</param>
        /// <param name="metadataExtensions">The metadata extensions.</param>
        /// <param name="transformFieldAttrDefs">The transform field attribute defs.</param>
        /// <param name="fieldDependencies">The field dependencies.</param>
        /// <param name="flatFile">The flat file.</param>
        /// <param name="exprMacroDependencies">The expr macro dependencies.</param>
        /// <param name="locationInfo">The location information.</param>
        /// <exception cref="System.ArgumentNullException">InfPcTransformation must not contain null members.</exception>
        [ExcludeFromCodeCoverage]
        internal InfPcTransformation(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> reusable, Option<InfPcLiteral> isVsamNormalizer, Option<InfPcLiteral> refSourceName, Option<InfPcLiteral> refDbdName, Option<InfPcLiteral> templateId, Option<InfPcLiteral> templateName, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Sequence<InfPcGroup> groups, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcTransformField> transformFields, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcInitProp> initProps, Sequence<InfPcMetadataExtension> metadataExtensions, Sequence<InfPcTransformFieldAttrDef> transformFieldAttrDefs, Sequence<InfPcFieldDependency> fieldDependencies, Option<InfPcFlatFile> flatFile, Sequence<InfPcNamedElement> exprMacroDependencies, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, type, groups, sourceFields, transformFields, tableAttributes, initProps, metadataExtensions, transformFieldAttrDefs, fieldDependencies, exprMacroDependencies) ? name : null, type, description, objectVersion, reusable, isVsamNormalizer, refSourceName, refDbdName, templateId, templateName, parent, parentType, versionNumber, componentVersion, crcValue, groups, sourceFields, transformFields, tableAttributes, initProps, metadataExtensions, transformFieldAttrDefs, fieldDependencies, flatFile, exprMacroDependencies)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfPcTransformation"/> class with the specified data, intended for derived classes.
        /// Generated instances will move the discriminator to the front to reduce size.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="description">The description.</param>
        /// <param name="objectVersion">The object version.</param>
        /// <param name="reusable">The reusable.</param>
        /// <param name="isVsamNormalizer">The is vsam normalizer.</param>
        /// <param name="refSourceName">Name of the reference source.</param>
        /// <param name="refDbdName">Name of the reference database.</param>
        /// <param name="templateId">The template identifier.</param>
        /// <param name="templateName">Name of the template.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="parentType">Type of the parent.</param>
        /// <param name="versionNumber">The version number.</param>
        /// <param name="componentVersion">The component version.</param>
        /// <param name="crcValue">The CRC value.</param>
        /// <param name="groups">The groups.</param>
        /// <param name="sourceFields">The source fields.</param>
        /// <param name="transformFields">The transform fields.</param>
        /// <param name="tableAttributes">The table attributes.</param>
        /// <param name="initProps">The initialize properties.</param>
        /// <param name="metadataExtensions">The metadata extensions.</param>
        /// <param name="transformFieldAttrDefs">The transform field attribute defs.</param>
        /// <param name="fieldDependencies">The field dependencies.</param>
        /// <param name="flatFile">The flat file.</param>
        /// <param name="exprMacroDependencies">The expr macro dependencies.</param>
        [ExcludeFromCodeCoverage]
        protected InfPcTransformation(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> description, Option<InfPcLiteral> objectVersion, Option<InfPcLiteral> reusable, Option<InfPcLiteral> isVsamNormalizer, Option<InfPcLiteral> refSourceName, Option<InfPcLiteral> refDbdName, Option<InfPcLiteral> templateId, Option<InfPcLiteral> templateName, Option<InfPcLiteral> parent, Option<InfPcLiteral> parentType, Option<InfPcLiteral> versionNumber, Option<InfPcLiteral> componentVersion, Option<InfPcLiteral> crcValue, Sequence<InfPcGroup> groups, Sequence<InfPcSourceField> sourceFields, Sequence<InfPcTransformField> transformFields, Sequence<InfPcNameValuePair> tableAttributes, Sequence<InfPcInitProp> initProps, Sequence<InfPcMetadataExtension> metadataExtensions, Sequence<InfPcTransformFieldAttrDef> transformFieldAttrDefs, Sequence<InfPcFieldDependency> fieldDependencies, Option<InfPcFlatFile> flatFile, Sequence<InfPcNamedElement> exprMacroDependencies)
            : base(ref locationInfo, name)
        {
            Type = type;
            Description = description;
            ObjectVersion = objectVersion;
            Reusable = reusable;
            IsVsamNormalizer = isVsamNormalizer;
            RefSourceName = refSourceName;
            RefDbdName = refDbdName;
            TemplateId = templateId;
            TemplateName = templateName;
            Parent = parent;
            ParentType = parentType;
            VersionNumber = versionNumber;
            ComponentVersion = componentVersion;
            CrcValue = crcValue;
            Groups = groups;
            SourceFields = sourceFields;
            TransformFields = transformFields;
            TableAttributes = tableAttributes;
            InitProps = initProps;
            MetadataExtensions = metadataExtensions;
            TransformFieldAttrDefs = transformFieldAttrDefs;
            FieldDependencies = fieldDependencies;
            FlatFile = flatFile;
            ExprMacroDependencies = exprMacroDependencies;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfPcTransformation"/> class. Callers must not be able to differentiate it from a regular instance.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="isError">Non-nullable bool.</param>
        [ExcludeFromCodeCoverage]
        protected InfPcTransformation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfPcTransformation"/> class. Intended for <see cref="Zenletia.Common.AST.Custom.Error"/>.
        /// </summary>
        /// <param name="text">The text.</param>
        [ExcludeFromCodeCoverage]
        protected internal InfPcTransformation(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfPcTransformation"/> class. Intended for the special properties <see cref="LocationInfo.EmptyNode"/> and <see cref="Error.EmptyNode"/>.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal InfPcTransformation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InfPcTransformation"/> class.
        /// </summary>
        /// <param name="node">The node to wrap in an InfPcTransformation.</param>
        [ExcludeFromCodeCoverage]
        protected InfPcTransformation(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.Transformation;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return slot.Fill(Type);
                case 2:
                    return Description.Fill(ref slot);
                case 3:
                    return ObjectVersion.Fill(ref slot);
                case 4:
                    return Reusable.Fill(ref slot);
                case 5:
                    return IsVsamNormalizer.Fill(ref slot);
                case 6:
                    return RefSourceName.Fill(ref slot);
                case 7:
                    return RefDbdName.Fill(ref slot);
                case 8:
                    return TemplateId.Fill(ref slot);
                case 9:
                    return TemplateName.Fill(ref slot);
                case 10:
                    return Parent.Fill(ref slot);
                case 11:
                    return ParentType.Fill(ref slot);
                case 12:
                    return VersionNumber.Fill(ref slot);
                case 13:
                    return ComponentVersion.Fill(ref slot);
                case 14:
                    return CrcValue.Fill(ref slot);
                case 15:
                    return Groups.Fill(ref slot);
                case 16:
                    return SourceFields.Fill(ref slot);
                case 17:
                    return TransformFields.Fill(ref slot);
                case 18:
                    return TableAttributes.Fill(ref slot);
                case 19:
                    return InitProps.Fill(ref slot);
                case 20:
                    return MetadataExtensions.Fill(ref slot);
                case 21:
                    return TransformFieldAttrDefs.Fill(ref slot);
                case 22:
                    return FieldDependencies.Fill(ref slot);
                case 23:
                    return FlatFile.Fill(ref slot);
                case 24:
                    return ExprMacroDependencies.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 25;

        /// <summary>
        /// Gets the node factory.
        /// </summary>
        /// <value>The node factory.</value>
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcTransformation, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcTransformation, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override InfPcTransformation CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcTransformation(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override InfPcTransformation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcTransformation(text);
            }
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(InfPcTransformation node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<InfPcTransformation>
        {
            private const long uniqueKey = 639276723730908943;
            public override long Key => uniqueKey;
            // Writes the node's children into the provided write context.
            protected override void WriteChildren(InfPcTransformation node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Type);
                node.Description.Serialize(ctx);
                node.ObjectVersion.Serialize(ctx);
                node.Reusable.Serialize(ctx);
                node.IsVsamNormalizer.Serialize(ctx);
                node.RefSourceName.Serialize(ctx);
                node.RefDbdName.Serialize(ctx);
                node.TemplateId.Serialize(ctx);
                node.TemplateName.Serialize(ctx);
                node.Parent.Serialize(ctx);
                node.ParentType.Serialize(ctx);
                node.VersionNumber.Serialize(ctx);
                node.ComponentVersion.Serialize(ctx);
                node.CrcValue.Serialize(ctx);
                node.Groups.Serialize(ctx);
                node.SourceFields.Serialize(ctx);
                node.TransformFields.Serialize(ctx);
                node.TableAttributes.Serialize(ctx);
                node.InitProps.Serialize(ctx);
                node.MetadataExtensions.Serialize(ctx);
                node.TransformFieldAttrDefs.Serialize(ctx);
                node.FieldDependencies.Serialize(ctx);
                node.FlatFile.Serialize(ctx);
                node.ExprMacroDependencies.Serialize(ctx);
            }
            // Creates a node from the provided reader. Child properties can be safely cast.
            protected override InfPcTransformation CreateObject(SerializerContext ctx)
            {
                return new InfPcTransformation((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Sequence<InfPcGroup>.Read(ctx), Sequence<InfPcSourceField>.Read(ctx), Sequence<InfPcTransformField>.Read(ctx), Sequence<InfPcNameValuePair>.Read(ctx), Sequence<InfPcInitProp>.Read(ctx), Sequence<InfPcMetadataExtension>.Read(ctx), Sequence<InfPcTransformFieldAttrDef>.Read(ctx), Sequence<InfPcFieldDependency>.Read(ctx), Option<InfPcFlatFile>.Read(ctx), Sequence<InfPcNamedElement>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Copies the node keeping its children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override InfPcBasePipelineElement CopyBasePipelineElement(InfPcLiteralValue value, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Copies the node replacing its children with the provided non-null values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcTransformation Copy(InfPcLiteral name = null, InfPcLiteral type = null, Option<InfPcLiteral>? description = null, Option<InfPcLiteral>? objectVersion = null, Option<InfPcLiteral>? reusable = null, Option<InfPcLiteral>? isVsamNormalizer = null, Option<InfPcLiteral>? refSourceName = null, Option<InfPcLiteral>? refDbdName = null, Option<InfPcLiteral>? templateId = null, Option<InfPcLiteral>? templateName = null, Option<InfPcLiteral>? parent = null, Option<InfPcLiteral>? parentType = null, Option<InfPcLiteral>? versionNumber = null, Option<InfPcLiteral>? componentVersion = null, Option<InfPcLiteral>? crcValue = null, Sequence<InfPcGroup> groups = null, Sequence<InfPcSourceField> sourceFields = null, Sequence<InfPcTransformField> transformFields = null, Sequence<InfPcNameValuePair> tableAttributes = null, Sequence<InfPcInitProp> initProps = null, Sequence<InfPcMetadataExtension> metadataExtensions = null, Sequence<InfPcTransformFieldAttrDef> transformFieldAttrDefs = null, Sequence<InfPcFieldDependency> fieldDependencies = null, Option<InfPcFlatFile>? flatFile = null, Sequence<InfPcNamedElement> exprMacroDependencies = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = InfPcEmit.Instance.CreateTransformation(name ?? Name, type ?? Type, description.HasValue ? description.Value : Description, objectVersion.HasValue ? objectVersion.Value : ObjectVersion, reusable.HasValue ? reusable.Value : Reusable, isVsamNormalizer.HasValue ? isVsamNormalizer.Value : IsVsamNormalizer, refSourceName.HasValue ? refSourceName.Value : RefSourceName, refDbdName.HasValue ? refDbdName.Value : RefDbdName, templateId.HasValue ? templateId.Value : TemplateId, templateName.HasValue ? templateName.Value : TemplateName, parent.HasValue ? parent.Value : Parent, parentType.HasValue ? parentType.Value : ParentType, versionNumber.HasValue ? versionNumber.Value : VersionNumber, componentVersion.HasValue ? componentVersion.Value : ComponentVersion, crcValue.HasValue ? crcValue.Value : CrcValue, groups ?? Groups, sourceFields ?? SourceFields, transformFields ?? TransformFields, tableAttributes ?? TableAttributes, initProps ?? InitProps, metadataExtensions ?? MetadataExtensions, transformFieldAttrDefs ?? TransformFieldAttrDefs, fieldDependencies ?? FieldDependencies, flatFile.HasValue ? flatFile.Value : FlatFile, exprMacroDependencies ?? ExprMacroDependencies);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateTransformation(ctx.Apply(Name), ctx.Apply(Type), ctx.Apply(Description), ctx.Apply(ObjectVersion), ctx.Apply(Reusable), ctx.Apply(IsVsamNormalizer), ctx.Apply(RefSourceName), ctx.Apply(RefDbdName), ctx.Apply(TemplateId), ctx.Apply(TemplateName), ctx.Apply(Parent), ctx.Apply(ParentType), ctx.Apply(VersionNumber), ctx.Apply(ComponentVersion), ctx.Apply(CrcValue), ctx.Apply(Groups), ctx.Apply(SourceFields), ctx.Apply(TransformFields), ctx.Apply(TableAttributes), ctx.Apply(InitProps), ctx.Apply(MetadataExtensions), ctx.Apply(TransformFieldAttrDefs), ctx.Apply(FieldDependencies), ctx.Apply(FlatFile), ctx.Apply(ExprMacroDependencies));
        }

        /// <summary>
        /// A node builder for <see cref="InfPcTransformation"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: Zenletia.Common.AST.CompoundBuilder<InfPcTransformation>
        {
            private BaseBuilder.Member<InfPcLiteral> name = new();
            private BaseBuilder.Member<InfPcLiteral> type = new();
            private BaseBuilder.Member<InfPcLiteral> description = new();
            private BaseBuilder.Member<InfPcLiteral> objectVersion = new();
            private BaseBuilder.Member<InfPcLiteral> reusable = new();
            private BaseBuilder.Member<InfPcLiteral> isVsamNormalizer = new();
            private BaseBuilder.Member<InfPcLiteral> refSourceName = new();
            private BaseBuilder.Member<InfPcLiteral> refDbdName = new();
            private BaseBuilder.Member<InfPcLiteral> templateId = new();
            private BaseBuilder.Member<InfPcLiteral> templateName = new();
            private BaseBuilder.Member<InfPcLiteral> parent = new();
            private BaseBuilder.Member<InfPcLiteral> parentType = new();
            private BaseBuilder.Member<InfPcLiteral> versionNumber = new();
            private BaseBuilder.Member<InfPcLiteral> componentVersion = new();
            private BaseBuilder.Member<InfPcLiteral> crcValue = new();
            private Sequence<InfPcGroup> groups;
            private SequenceBuilder<InfPcGroup> groupsBuilder;
            private Sequence<InfPcSourceField> sourceFields;
            private SequenceBuilder<InfPcSourceField> sourceFieldsBuilder;
            private Sequence<InfPcTransformField> transformFields;
            private SequenceBuilder<InfPcTransformField> transformFieldsBuilder;
            private Sequence<InfPcNameValuePair> tableAttributes;
            private SequenceBuilder<InfPcNameValuePair> tableAttributesBuilder;
            private Sequence<InfPcInitProp> initProps;
            private SequenceBuilder<InfPcInitProp> initPropsBuilder;
            private Sequence<InfPcMetadataExtension> metadataExtensions;
            private SequenceBuilder<InfPcMetadataExtension> metadataExtensionsBuilder;
            private Sequence<InfPcTransformFieldAttrDef> transformFieldAttrDefs;
            private SequenceBuilder<InfPcTransformFieldAttrDef> transformFieldAttrDefsBuilder;
            private Sequence<InfPcFieldDependency> fieldDependencies;
            private SequenceBuilder<InfPcFieldDependency> fieldDependenciesBuilder;
            private BaseBuilder.Member<InfPcFlatFile> flatFile = new();
            private Sequence<InfPcNamedElement> exprMacroDependencies;
            private SequenceBuilder<InfPcNamedElement> exprMacroDependenciesBuilder;
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">The origin node to edit, if any.</param>
            public Builder(InfPcTransformation origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    type.Value = origin.Type;
                    if (origin.Description.HasValue)
                    {
                        description.Value = origin.Description.Value;
                    }
                    if (origin.ObjectVersion.HasValue)
                    {
                        objectVersion.Value = origin.ObjectVersion.Value;
                    }
                    if (origin.Reusable.HasValue)
                    {
                        reusable.Value = origin.Reusable.Value;
                    }
                    if (origin.IsVsamNormalizer.HasValue)
                    {
                        isVsamNormalizer.Value = origin.IsVsamNormalizer.Value;
                    }
                    if (origin.RefSourceName.HasValue)
                    {
                        refSourceName.Value = origin.RefSourceName.Value;
                    }
                    if (origin.RefDbdName.HasValue)
                    {
                        refDbdName.Value = origin.RefDbdName.Value;
                    }
                    if (origin.TemplateId.HasValue)
                    {
                        templateId.Value = origin.TemplateId.Value;
                    }
                    if (origin.TemplateName.HasValue)
                    {
                        templateName.Value = origin.TemplateName.Value;
                    }
                    if (origin.Parent.HasValue)
                    {
                        parent.Value = origin.Parent.Value;
                    }
                    if (origin.ParentType.HasValue)
                    {
                        parentType.Value = origin.ParentType.Value;
                    }
                    if (origin.VersionNumber.HasValue)
                    {
                        versionNumber.Value = origin.VersionNumber.Value;
                    }
                    if (origin.ComponentVersion.HasValue)
                    {
                        componentVersion.Value = origin.ComponentVersion.Value;
                    }
                    if (origin.CrcValue.HasValue)
                    {
                        crcValue.Value = origin.CrcValue.Value;
                    }
                    groups = origin.Groups;
                    sourceFields = origin.SourceFields;
                    transformFields = origin.TransformFields;
                    tableAttributes = origin.TableAttributes;
                    initProps = origin.InitProps;
                    metadataExtensions = origin.MetadataExtensions;
                    transformFieldAttrDefs = origin.TransformFieldAttrDefs;
                    fieldDependencies = origin.FieldDependencies;
                    if (origin.FlatFile.HasValue)
                    {
                        flatFile.Value = origin.FlatFile.Value;
                    }
                    exprMacroDependencies = origin.ExprMacroDependencies;
                }
            }
            /// <summary>
            /// Gets the type identifier capable of constructing this node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId => InfPcConstants.Transformation;
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral Name
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return name.Value;
                }
                set
                {
                    name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                name.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral Type
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return type.Value;
                }
                set
                {
                    type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
                }
            }
            public TBuilder GetTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref type);
            }
            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                type.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.type);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral Description
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return description.Value;
                }
                set
                {
                    description.SetValue(value, this);
                }
            }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref description);
            }
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                description.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.description);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral ObjectVersion
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return objectVersion.Value;
                }
                set
                {
                    objectVersion.SetValue(value, this);
                }
            }
            public TBuilder GetObjectVersionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref objectVersion);
            }
            public void SetObjectVersionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                objectVersion.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetObjectVersionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.objectVersion);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral Reusable
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return reusable.Value;
                }
                set
                {
                    reusable.SetValue(value, this);
                }
            }
            public TBuilder GetReusableBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref reusable);
            }
            public void SetReusableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                reusable.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetReusableSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.reusable);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral IsVsamNormalizer
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return isVsamNormalizer.Value;
                }
                set
                {
                    isVsamNormalizer.SetValue(value, this);
                }
            }
            public TBuilder GetIsVsamNormalizerBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref isVsamNormalizer);
            }
            public void SetIsVsamNormalizerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                isVsamNormalizer.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetIsVsamNormalizerSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.isVsamNormalizer);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral RefSourceName
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return refSourceName.Value;
                }
                set
                {
                    refSourceName.SetValue(value, this);
                }
            }
            public TBuilder GetRefSourceNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref refSourceName);
            }
            public void SetRefSourceNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                refSourceName.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetRefSourceNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.refSourceName);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral RefDbdName
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return refDbdName.Value;
                }
                set
                {
                    refDbdName.SetValue(value, this);
                }
            }
            public TBuilder GetRefDbdNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref refDbdName);
            }
            public void SetRefDbdNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                refDbdName.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetRefDbdNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.refDbdName);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral TemplateId
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return templateId.Value;
                }
                set
                {
                    templateId.SetValue(value, this);
                }
            }
            public TBuilder GetTemplateIdBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref templateId);
            }
            public void SetTemplateIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                templateId.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetTemplateIdSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.templateId);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral TemplateName
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return templateName.Value;
                }
                set
                {
                    templateName.SetValue(value, this);
                }
            }
            public TBuilder GetTemplateNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref templateName);
            }
            public void SetTemplateNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                templateName.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetTemplateNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.templateName);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral Parent
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return parent.Value;
                }
                set
                {
                    parent.SetValue(value, this);
                }
            }
            public TBuilder GetParentBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref parent);
            }
            public void SetParentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                parent.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetParentSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.parent);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral ParentType
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return parentType.Value;
                }
                set
                {
                    parentType.SetValue(value, this);
                }
            }
            public TBuilder GetParentTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref parentType);
            }
            public void SetParentTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                parentType.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetParentTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.parentType);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral VersionNumber
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return versionNumber.Value;
                }
                set
                {
                    versionNumber.SetValue(value, this);
                }
            }
            public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref versionNumber);
            }
            public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                versionNumber.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetVersionNumberSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.versionNumber);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral ComponentVersion
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return componentVersion.Value;
                }
                set
                {
                    componentVersion.SetValue(value, this);
                }
            }
            public TBuilder GetComponentVersionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref componentVersion);
            }
            public void SetComponentVersionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                componentVersion.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetComponentVersionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.componentVersion);
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcLiteral CrcValue
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return crcValue.Value;
                }
                set
                {
                    crcValue.SetValue(value, this);
                }
            }
            public TBuilder GetCrcValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref crcValue);
            }
            public void SetCrcValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                crcValue.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetCrcValueSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.crcValue);
            }
            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<InfPcGroup> GroupsBuilder => groupsBuilder ?? (groupsBuilder = CreateSequenceBuilder(groups));
            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public Sequence<InfPcGroup> Groups
            {
                [ExcludeFromCodeCoverage]
                get => groups;
                [ExcludeFromCodeCoverage]
                set
                {
                    groups = value;
                    SetModified();
                    groupsBuilder = null;
                }
            }
            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<InfPcSourceField> SourceFieldsBuilder => sourceFieldsBuilder ?? (sourceFieldsBuilder = CreateSequenceBuilder(sourceFields));
            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public Sequence<InfPcSourceField> SourceFields
            {
                [ExcludeFromCodeCoverage]
                get => sourceFields;
                [ExcludeFromCodeCoverage]
                set
                {
                    sourceFields = value;
                    SetModified();
                    sourceFieldsBuilder = null;
                }
            }
            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<InfPcTransformField> TransformFieldsBuilder => transformFieldsBuilder ?? (transformFieldsBuilder = CreateSequenceBuilder(transformFields));
            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public Sequence<InfPcTransformField> TransformFields
            {
                [ExcludeFromCodeCoverage]
                get => transformFields;
                [ExcludeFromCodeCoverage]
                set
                {
                    transformFields = value;
                    SetModified();
                    transformFieldsBuilder = null;
                }
            }
            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<InfPcNameValuePair> TableAttributesBuilder => tableAttributesBuilder ?? (tableAttributesBuilder = CreateSequenceBuilder(tableAttributes));
            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public Sequence<InfPcNameValuePair> TableAttributes
            {
                [ExcludeFromCodeCoverage]
                get => tableAttributes;
                [ExcludeFromCodeCoverage]
                set
                {
                    tableAttributes = value;
                    SetModified();
                    tableAttributesBuilder = null;
                }
            }
            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<InfPcInitProp> InitPropsBuilder => initPropsBuilder ?? (initPropsBuilder = CreateSequenceBuilder(initProps));
            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public Sequence<InfPcInitProp> InitProps
            {
                [ExcludeFromCodeCoverage]
                get => initProps;
                [ExcludeFromCodeCoverage]
                set
                {
                    initProps = value;
                    SetModified();
                    initPropsBuilder = null;
                }
            }
            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<InfPcMetadataExtension> MetadataExtensionsBuilder => metadataExtensionsBuilder ?? (metadataExtensionsBuilder = CreateSequenceBuilder(metadataExtensions));
            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public Sequence<InfPcMetadataExtension> MetadataExtensions
            {
                [ExcludeFromCodeCoverage]
                get => metadataExtensions;
                [ExcludeFromCodeCoverage]
                set
                {
                    metadataExtensions = value;
                    SetModified();
                    metadataExtensionsBuilder = null;
                }
            }
            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<InfPcTransformFieldAttrDef> TransformFieldAttrDefsBuilder => transformFieldAttrDefsBuilder ?? (transformFieldAttrDefsBuilder = CreateSequenceBuilder(transformFieldAttrDefs));
            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public Sequence<InfPcTransformFieldAttrDef> TransformFieldAttrDefs
            {
                [ExcludeFromCodeCoverage]
                get => transformFieldAttrDefs;
                [ExcludeFromCodeCoverage]
                set
                {
                    transformFieldAttrDefs = value;
                    SetModified();
                    transformFieldAttrDefsBuilder = null;
                }
            }
            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<InfPcFieldDependency> FieldDependenciesBuilder => fieldDependenciesBuilder ?? (fieldDependenciesBuilder = CreateSequenceBuilder(fieldDependencies));
            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public Sequence<InfPcFieldDependency> FieldDependencies
            {
                [ExcludeFromCodeCoverage]
                get => fieldDependencies;
                [ExcludeFromCodeCoverage]
                set
                {
                    fieldDependencies = value;
                    SetModified();
                    fieldDependenciesBuilder = null;
                }
            }
            /// <summary>
            /// Gets or sets the <see cref="InfPcTransformation"/> child.
            /// </summary>
            public InfPcFlatFile FlatFile
            {
                [ExcludeFromCodeCoverage]
                get
                {
                    return flatFile.Value;
                }
                set
                {
                    flatFile.SetValue(value, this);
                }
            }
            public TBuilder GetFlatFileBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcFlatFile
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref flatFile);
            }
            public void SetFlatFileBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcFlatFile
            {
                flatFile.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcFlatFile> GetFlatFileSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.flatFile);
            }
            /// <summary>
            /// Gets the sequence builder.
            /// </summary>
            public SequenceBuilder<InfPcNamedElement> ExprMacroDependenciesBuilder => exprMacroDependenciesBuilder ?? (exprMacroDependenciesBuilder = CreateSequenceBuilder(exprMacroDependencies));
            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            public Sequence<InfPcNamedElement> ExprMacroDependencies
            {
                [ExcludeFromCodeCoverage]
                get => exprMacroDependencies;
                [ExcludeFromCodeCoverage]
                set
                {
                    exprMacroDependencies = value;
                    SetModified();
                    exprMacroDependenciesBuilder = null;
                }
            }
            /// <summary>
            /// Creates a new <see cref="InfPcTransformation"/> instance.
            /// </summary>
            /// <returns>The new <see cref="InfPcTransformation"/> node.</returns>
            /// <exception cref="System.InvalidOperationException">
            /// </exception>
            protected override InfPcTransformation BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), type.GetValue(), Option.New<InfPcLiteral>(description.Builder?.Build() ?? description.Value), Option.New<InfPcLiteral>(objectVersion.Builder?.Build() ?? objectVersion.Value), Option.New<InfPcLiteral>(reusable.Builder?.Build() ?? reusable.Value), Option.New<InfPcLiteral>(isVsamNormalizer.Builder?.Build() ?? isVsamNormalizer.Value), Option.New<InfPcLiteral>(refSourceName.Builder?.Build() ?? refSourceName.Value), Option.New<InfPcLiteral>(refDbdName.Builder?.Build() ?? refDbdName.Value), Option.New<InfPcLiteral>(templateId.Builder?.Build() ?? templateId.Value), Option.New<InfPcLiteral>(templateName.Builder?.Build() ?? templateName.Value), Option.New<InfPcLiteral>(parent.Builder?.Build() ?? parent.Value), Option.New<InfPcLiteral>(parentType.Builder?.Build() ?? parentType.Value), Option.New<InfPcLiteral>(versionNumber.Builder?.Build() ?? versionNumber.Value), Option.New<InfPcLiteral>(componentVersion.Builder?.Build() ?? componentVersion.Value), Option.New<InfPcLiteral>(crcValue.Builder?.Build() ?? crcValue.Value), groupsBuilder?.Build() ?? groups, sourceFieldsBuilder?.Build() ?? sourceFields, transformFieldsBuilder?.Build() ?? transformFields, tableAttributesBuilder?.Build() ?? tableAttributes, initPropsBuilder?.Build() ?? initProps, metadataExtensionsBuilder?.Build() ?? metadataExtensions, transformFieldAttrDefsBuilder?.Build() ?? transformFieldAttrDefs, fieldDependenciesBuilder?.Build() ?? fieldDependencies, Option.New<InfPcFlatFile>(flatFile.Builder?.Build() ?? flatFile.Value), exprMacroDependenciesBuilder?.Build() ?? exprMacroDependencies, CopyTrackerToken);
                }
                try
                {
                    return InfPcEmit.Instance.Transformation(name.GetValue(), type.GetValue(), description.Builder?.Build() ?? description.Value, objectVersion.Builder?.Build() ?? objectVersion.Value, reusable.Builder?.Build() ?? reusable.Value, isVsamNormalizer.Builder?.Build() ?? isVsamNormalizer.Value, refSourceName.Builder?.Build() ?? refSourceName.Value, refDbdName.Builder?.Build() ?? refDbdName.Value, templateId.Builder?.Build() ?? templateId.Value, templateName.Builder?.Build() ?? templateName.Value, parent.Builder?.Build() ?? parent.Value, parentType.Builder?.Build() ?? parentType.Value, versionNumber.Builder?.Build() ?? versionNumber.Value, componentVersion.Builder?.Build() ?? componentVersion.Value, crcValue.Builder?.Build() ?? crcValue.Value, groupsBuilder?.Build() ?? groups, sourceFieldsBuilder?.Build() ?? sourceFields, transformFieldsBuilder?.Build() ?? transformFields, tableAttributesBuilder?.Build() ?? tableAttributes, initPropsBuilder?.Build() ?? initProps, metadataExtensionsBuilder?.Build() ?? metadataExtensions, transformFieldAttrDefsBuilder?.Build() ?? transformFieldAttrDefs, fieldDependenciesBuilder?.Build() ?? fieldDependencies, flatFile.Builder?.Build() ?? flatFile.Value, exprMacroDependenciesBuilder?.Build() ?? exprMacroDependencies);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
