/*
 * Models one input column of a pipeline component, read from .dtsx package XML, as an immutable
 * syntax node and exposes it through IEtlMiningDerivedPort. ReadFrom turns the element's
 * attributes into literals and its properties child into DtsxProperty nodes, then hands them to
 * DtsxEmit to build the node. WriteTo writes the same attributes back out. The mining getters
 * derive their answers from the cached attributes and the property list. GetSlot, the Serializer,
 * the Builder, Copy and Replace all walk the same 18 members in one fixed order, so a new member
 * must be added to every one of them consistently.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.Dtsx.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// One input column referenced by a pipeline component.
    /// </summary>
    public class DtsxInputColumn : DtsxCompound, IEtlMiningDerivedPort
    {
        /// <summary>
        /// Compared case-insensitively in GetMiningExpression, so a property named
        /// "friendlyexpression" or "FRIENDLYEXPRESSION" also matches.
        /// </summary>
        private const string FriendlyExpressionProperty = "FriendlyExpression";

        /// <summary>
        /// Required member: ReadFrom supplies it from the refId attribute or a compatibility
        /// fallback, MemberValidation rejects null, and the Builder setter throws on null.
        /// </summary>
        public readonly DtsxLiteral RefId;
        /// <summary>
        /// Optional members are wrapped in Option; ReadFrom passes null for each one whose
        /// attribute is missing, and WriteTo writes an attribute only when its option holds a
        /// value.
        /// </summary>
        public readonly Option<DtsxLiteral> Name;
        public readonly Option<DtsxLiteral> Description;
        /// <summary>
        /// Second required member; ReadFrom reads it from the lineageId attribute with no fallback
        /// value.
        /// </summary>
        public readonly DtsxLiteral LineageId;
        public readonly Option<DtsxLiteral> ErrorOrTruncationOperation;
        public readonly Option<DtsxLiteral> ErrorRowDisposition;
        public readonly Option<DtsxLiteral> TruncationRowDisposition;
        public readonly Option<DtsxLiteral> ExternalMetadataColumnId;
        public readonly Option<DtsxLiteral> UsageType;
        /// <summary>
        /// Preferred over Name by GetMiningPortName.
        /// </summary>
        public readonly Option<DtsxLiteral> CachedName;
        public readonly Option<DtsxLiteral> CachedSortKeyPosition;
        /// <summary>
        /// Returned as the declared size when it parses as an int; see GetMiningDeclaredSize.
        /// </summary>
        public readonly Option<DtsxLiteral> CachedPrecision;
        public readonly Option<DtsxLiteral> CachedScale;
        /// <summary>
        /// Declared-size fallback when CachedPrecision is absent or not an integer.
        /// </summary>
        public readonly Option<DtsxLiteral> CachedLength;
        public readonly Option<DtsxLiteral> CachedDataType;
        public readonly Option<DtsxLiteral> CachedCodepage;
        public readonly Option<DtsxLiteral> CachedComparisonFlags;
        /// <summary>
        /// Child property nodes; ReadFrom substitutes an empty sequence when there is no properties
        /// element, and MemberValidation rejects null, so nodes from the validating constructors
        /// carry a sequence, possibly empty.
        /// </summary>
        public readonly Sequence<DtsxProperty> Properties;
        /// <summary>
        /// Public name constant for this node kind; ReadFrom does not compare the element name
        /// against it, and WriteTo writes the literal "inputColumn".
        /// </summary>
        public const string NodeName = "InputColumn";
        /// <summary>
        /// Cached NodeFactory instance, created on first access to the Factory property.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Fixed key returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723910282080L;
        /// <summary>
        /// CachedName wins, Name is the fallback, and null comes back when neither holds a literal.
        /// Example: cachedName="Amount" with name="Amt" gives "Amount"; with only name="Amt" the
        /// result is "Amt".
        /// </summary>
        public string GetMiningPortName()
        {
            return TextOf(CachedName) ?? TextOf(Name);
        }
        /// <summary>
        /// Returns the cachedDataType attribute text unchanged, or null when it is absent; no
        /// mapping of type codes happens here.
        /// </summary>
        public string GetMiningDataType()
        {
            return TextOf(CachedDataType);
        }
        /// <summary>
        /// CachedPrecision is returned only when int.TryParse accepts it; otherwise CachedLength is
        /// returned. Example: cachedPrecision="18", cachedLength="50" gives "18"; with
        /// cachedPrecision absent, TextOf gives null, TryParse fails and "50" comes back;
        /// cachedPrecision="x" also falls through to "50".
        /// </summary>
        public string GetMiningDeclaredSize()
        {
            var precision = TextOf(CachedPrecision);
            // The parse is only a check and the original string is returned, so text that TryParse
            // tolerates, such as surrounding whitespace, is kept as written.
            if (int.TryParse(precision, out _))
            {
                return precision;
            }
            return TextOf(CachedLength);
        }
        /// <summary>
        /// Unlike GetMiningDeclaredSize, this returns the raw precision text even when it is not
        /// numeric, or null when absent.
        /// </summary>
        public string GetMiningPrecision()
        {
            return TextOf(CachedPrecision);
        }
        /// <summary>
        /// Raw cachedScale text, or null when absent.
        /// </summary>
        public string GetMiningScale()
        {
            return TextOf(CachedScale);
        }
        /// <summary>
        /// Constant: every input column reports nullable regardless of its attributes.
        /// </summary>
        public bool GetMiningNullable()
        {
            return true;
        }
        /// <summary>
        /// Constant false; no attribute is consulted.
        /// </summary>
        public bool GetMiningIsPrimaryKey()
        {
            return false;
        }
        /// <summary>
        /// Finds the first entry in Properties whose name equals FriendlyExpression, ignoring case,
        /// and returns its text contents. With no match FirstOrDefault yields null and the method
        /// returns null. When several properties match, only the first in sequence order is used.
        /// </summary>
        public string GetMiningExpression()
        {
            var friendly = Properties.FirstOrDefault(prop => string.Equals(prop.Name.Value.AsString(), FriendlyExpressionProperty, StringComparison.OrdinalIgnoreCase));
            return friendly?.TextContents.Value.AsString();
        }
        /// <summary>
        /// Constant true for every input column.
        /// </summary>
        public bool GetMiningIsReplacement()
        {
            return true;
        }
        /// <summary>
        /// Always null; the stored LineageId is not used as the mining lineage key.
        /// </summary>
        public string GetMiningLineageKey()
        {
            return null;
        }
        /// <summary>
        /// Shared helper for the mining getters: yields the literal's string via AsString, or null
        /// when the option's Value is null, which lets callers chain alternatives with ??.
        /// </summary>
        private static string TextOf(Option<DtsxLiteral> literal)
        {
            return literal.Value?.AsString();
        }

        /// <summary>Constructs a node by reading an XML element from a .dtsx file.</summary>
        public static DtsxInputColumn ReadFrom(XElement element, SnowFlake.Common.Script.Ast.IScriptParser embeddedSqlParser)
        {
            // RefId is required, so when the refId attribute is missing,
            // Utils.CreateCompatibilityRefIdUsingId produces a value from the element instead of
            // leaving the member null.
            var refId = element.Attribute("refId") != null ? element.Attribute("refId").Let(a => DtsxEmit.Instance.LiteralString(a.Value)) : Utils.CreateCompatibilityRefIdUsingId(element);
            // LineageId is required and has no fallback, so nothing here substitutes a value when
            // the attribute is missing.
            var lineageId = element.Attribute("lineageId").Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // Each optional attribute becomes a literal when present and null when absent, because
            // ?. short-circuits before Let runs.
            var name = element.Attribute("name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var description = element.Attribute("description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var errorOrTruncationOperation = element.Attribute("errorOrTruncationOperation")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var errorRowDisposition = element.Attribute("errorRowDisposition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var truncationRowDisposition = element.Attribute("truncationRowDisposition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var externalMetadataColumnId = element.Attribute("externalMetadataColumnId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var usageType = element.Attribute("usageType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var cachedName = element.Attribute("cachedName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var cachedSortKeyPosition = element.Attribute("cachedSortKeyPosition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var cachedPrecision = element.Attribute("cachedPrecision")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var cachedScale = element.Attribute("cachedScale")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var cachedLength = element.Attribute("cachedLength")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var cachedDataType = element.Attribute("cachedDataType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var cachedCodepage = element.Attribute("cachedCodepage")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var cachedComparisonFlags = element.Attribute("cachedComparisonFlags")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // Collects every property child of the properties element in order and parses each
            // with DtsxProperty.ReadFrom and the embedded SQL parser. A missing properties element
            // yields Sequence.Empty rather than null, and an empty properties element yields an
            // empty array.
            var properties = element.Element("properties")?.Let(e =>
                e.Elements("property").Select(e => DtsxProperty.ReadFrom(e, embeddedSqlParser, true)).Let(p => (Sequence<DtsxProperty>)p.ToArray())
            ) ?? Sequence<DtsxProperty>.Empty;
            // DtsxEmit.InputColumn takes lineageId second, right after refId, while the
            // constructors take name and description before lineageId; keep each call's own order
            // when adding members.
            return DtsxEmit.Instance.InputColumn(refId, lineageId, name, description, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, externalMetadataColumnId, usageType, cachedName, cachedSortKeyPosition, cachedPrecision, cachedScale, cachedLength, cachedDataType, cachedCodepage, cachedComparisonFlags, properties);
        }
        /// <summary>
        /// Writes the node back as an inputColumn element using the attribute names ReadFrom reads.
        /// refId and lineageId are written unconditionally, each optional attribute only when
        /// present. The properties wrapper is written only when Properties has at least one entry,
        /// so an empty properties element in the source is not reproduced.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("inputColumn");
            // Precondition: RefId and LineageId must be set, as they are on nodes from the
            // validating constructors; the error-node constructors leave them null.
            writer.WriteAttributeString("refId", RefId.Value.AsString());
            writer.WriteAttributeString("lineageId", LineageId.Value.AsString());
            Name.IfSome(n => writer.WriteAttributeString("name", n.Value.AsString()));
            Description.IfSome(d => writer.WriteAttributeString("description", d.Value.AsString()));
            ErrorOrTruncationOperation.IfSome(e => writer.WriteAttributeString("errorOrTruncationOperation", e.Value.AsString()));
            ErrorRowDisposition.IfSome(e => writer.WriteAttributeString("errorRowDisposition", e.Value.AsString()));
            TruncationRowDisposition.IfSome(t => writer.WriteAttributeString("truncationRowDisposition", t.Value.AsString()));
            ExternalMetadataColumnId.IfSome(e => writer.WriteAttributeString("externalMetadataColumnId", e.Value.AsString()));
            UsageType.IfSome(u => writer.WriteAttributeString("usageType", u.Value.AsString()));
            CachedName.IfSome(c => writer.WriteAttributeString("cachedName", c.Value.AsString()));
            CachedSortKeyPosition.IfSome(c => writer.WriteAttributeString("cachedSortKeyPosition", c.Value.AsString()));
            CachedPrecision.IfSome(c => writer.WriteAttributeString("cachedPrecision", c.Value.AsString()));
            CachedScale.IfSome(c => writer.WriteAttributeString("cachedScale", c.Value.AsString()));
            CachedLength.IfSome(c => writer.WriteAttributeString("cachedLength", c.Value.AsString()));
            CachedDataType.IfSome(c => writer.WriteAttributeString("cachedDataType", c.Value.AsString()));
            CachedCodepage.IfSome(c => writer.WriteAttributeString("cachedCodepage", c.Value.AsString()));
            CachedComparisonFlags.IfSome(c => writer.WriteAttributeString("cachedComparisonFlags", c.Value.AsString()));
            if (Properties.Any())
            {
                writer.WriteStartElement("properties");
                // Each property writes its own element, in sequence order, inside the single
                // properties wrapper.
                foreach (var prop in Properties)
                {
                    prop.WriteTo(writer);
                }
                writer.WriteEndElement();
            }
            // Closes the inputColumn element; the WriteEndElement calls must stay paired with the
            // WriteStartElement calls, including the conditional properties pair.
            writer.WriteEndElement();
        }
        /// <summary>
        /// Validating constructor: MemberValidation runs inside the this(...) argument list, so a
        /// null required member throws before any field is assigned; the conditional only passes
        /// refId through once validation returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxInputColumn(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, DtsxLiteral lineageId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, Option<DtsxLiteral> usageType, Option<DtsxLiteral> cachedName, Option<DtsxLiteral> cachedSortKeyPosition, Option<DtsxLiteral> cachedPrecision, Option<DtsxLiteral> cachedScale, Option<DtsxLiteral> cachedLength, Option<DtsxLiteral> cachedDataType, Option<DtsxLiteral> cachedCodepage, Option<DtsxLiteral> cachedComparisonFlags, Sequence<DtsxProperty> properties)
                    : this(MemberValidation(refId, lineageId, properties) ? refId : default, name, description, lineageId, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, externalMetadataColumnId, usageType, cachedName, cachedSortKeyPosition, cachedPrecision, cachedScale, cachedLength, cachedDataType, cachedCodepage, cachedComparisonFlags, properties, 0)
        {
        }
        /// <summary>
        /// Checks the required members in a fixed order and reports only the first null one.
        /// Example: refId and properties both null give an ArgumentNullException whose parameter
        /// name is "RefId". It returns true so it can sit inside a constructor initializer
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(DtsxLiteral refId, DtsxLiteral lineageId, Sequence<DtsxProperty> properties)
        {
            var __missingMember =
                refId == null ? "RefId" :
                lineageId == null ? "LineageId" :
                properties == null ? "Properties" :
                null;
            if (__missingMember != null)
            {
                throw new ArgumentNullException(__missingMember, "DtsxInputColumn must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigning constructor with no validation; the trailing __filler argument only gives it a
        /// signature distinct from the internal validating overload. Serializer.CreateObject uses
        /// it, so deserialized nodes are not rechecked for null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInputColumn(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, DtsxLiteral lineageId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, Option<DtsxLiteral> usageType, Option<DtsxLiteral> cachedName, Option<DtsxLiteral> cachedSortKeyPosition, Option<DtsxLiteral> cachedPrecision, Option<DtsxLiteral> cachedScale, Option<DtsxLiteral> cachedLength, Option<DtsxLiteral> cachedDataType, Option<DtsxLiteral> cachedCodepage, Option<DtsxLiteral> cachedComparisonFlags, Sequence<DtsxProperty> properties, int __filler)
            : base(0)
        {
            this.RefId = refId;
            this.Name = name;
            this.Description = description;
            this.LineageId = lineageId;
            this.ErrorOrTruncationOperation = errorOrTruncationOperation;
            this.ErrorRowDisposition = errorRowDisposition;
            this.TruncationRowDisposition = truncationRowDisposition;
            this.ExternalMetadataColumnId = externalMetadataColumnId;
            this.UsageType = usageType;
            this.CachedName = cachedName;
            this.CachedSortKeyPosition = cachedSortKeyPosition;
            this.CachedPrecision = cachedPrecision;
            this.CachedScale = cachedScale;
            this.CachedLength = cachedLength;
            this.CachedDataType = cachedDataType;
            this.CachedCodepage = cachedCodepage;
            this.CachedComparisonFlags = cachedComparisonFlags;
            this.Properties = properties;
        }
        /// <summary>
        /// Same validation as the first internal constructor, but also records the source location
        /// through ref LocationInfo by forwarding to the protected location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxInputColumn(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, DtsxLiteral lineageId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, Option<DtsxLiteral> usageType, Option<DtsxLiteral> cachedName, Option<DtsxLiteral> cachedSortKeyPosition, Option<DtsxLiteral> cachedPrecision, Option<DtsxLiteral> cachedScale, Option<DtsxLiteral> cachedLength, Option<DtsxLiteral> cachedDataType, Option<DtsxLiteral> cachedCodepage, Option<DtsxLiteral> cachedComparisonFlags, Sequence<DtsxProperty> properties, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(refId, lineageId, properties) ? refId : default, name, description, lineageId, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, externalMetadataColumnId, usageType, cachedName, cachedSortKeyPosition, cachedPrecision, cachedScale, cachedLength, cachedDataType, cachedCodepage, cachedComparisonFlags, properties)
        {
        }
        /// <summary>
        /// Location-aware assigning constructor; passes false as the base's error flag, unlike the
        /// error-node constructor below that passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInputColumn(ref LocationInfo locationInfo, DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, DtsxLiteral lineageId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, Option<DtsxLiteral> usageType, Option<DtsxLiteral> cachedName, Option<DtsxLiteral> cachedSortKeyPosition, Option<DtsxLiteral> cachedPrecision, Option<DtsxLiteral> cachedScale, Option<DtsxLiteral> cachedLength, Option<DtsxLiteral> cachedDataType, Option<DtsxLiteral> cachedCodepage, Option<DtsxLiteral> cachedComparisonFlags, Sequence<DtsxProperty> properties)
            : base(ref locationInfo, false)
        {
            this.RefId = refId;
            this.Name = name;
            this.Description = description;
            this.LineageId = lineageId;
            this.ErrorOrTruncationOperation = errorOrTruncationOperation;
            this.ErrorRowDisposition = errorRowDisposition;
            this.TruncationRowDisposition = truncationRowDisposition;
            this.ExternalMetadataColumnId = externalMetadataColumnId;
            this.UsageType = usageType;
            this.CachedName = cachedName;
            this.CachedSortKeyPosition = cachedSortKeyPosition;
            this.CachedPrecision = cachedPrecision;
            this.CachedScale = cachedScale;
            this.CachedLength = cachedLength;
            this.CachedDataType = cachedDataType;
            this.CachedCodepage = cachedCodepage;
            this.CachedComparisonFlags = cachedComparisonFlags;
            this.Properties = properties;
        }
        /// <summary>
        /// Lets derived types choose the error flag explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInputColumn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Error-node constructors, used by NodeFactory: they assign no members, so RefId,
        /// LineageId and Properties stay null and the Option members keep their default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxInputColumn(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal DtsxInputColumn(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected DtsxInputColumn(PlainAtom node) : base(node) { }
        /// <summary>
        /// Node kind identifier; Builder.TypeId returns the same DtsxConstants.InputColumn value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.InputColumn;
        /// <summary>
        /// Exposes the members as numbered children: 0 RefId, 1 Name, 2 Description, 3 LineageId,
        /// then the remaining optional attributes in declaration order, and 17 Properties. Required
        /// literals go through slot.Fill, while options and the sequence fill the slot themselves.
        /// Any index outside 0 to 17 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            
            switch (index)
            {
                case 0: return slot.Fill(RefId);
                case 1: return Name.Fill(ref slot);
                case 2: return Description.Fill(ref slot);
                case 3: return slot.Fill(LineageId);
                case 4: return ErrorOrTruncationOperation.Fill(ref slot);
                case 5: return ErrorRowDisposition.Fill(ref slot);
                case 6: return TruncationRowDisposition.Fill(ref slot);
                case 7: return ExternalMetadataColumnId.Fill(ref slot);
                case 8: return UsageType.Fill(ref slot);
                case 9: return CachedName.Fill(ref slot);
                case 10: return CachedSortKeyPosition.Fill(ref slot);
                case 11: return CachedPrecision.Fill(ref slot);
                case 12: return CachedScale.Fill(ref slot);
                case 13: return CachedLength.Fill(ref slot);
                case 14: return CachedDataType.Fill(ref slot);
                case 15: return CachedCodepage.Fill(ref slot);
                case 16: return CachedComparisonFlags.Fill(ref slot);
                case 17: return Properties.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a member means raising this and adding
        /// a case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 18;

        /// <summary>
        /// Registered through the Export attribute as an ISerializerDelegate; writes the 18 members
        /// in slot order and reads them back in exactly that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxInputColumn>
        {
            public override long Key => DtsxInputColumn.uniqueKey;
            /// <summary>
            /// The write order is the format: CreateObject reads positionally, so any reordering or
            /// insertion here must be mirrored there.
            /// </summary>
            protected override void WriteChildren(DtsxInputColumn node, SerializerContext ctx)
            {
                ctx.Write(node.RefId);
                node.Name.Serialize(ctx);
                node.Description.Serialize(ctx);
                ctx.Write(node.LineageId);
                node.ErrorOrTruncationOperation.Serialize(ctx);
                node.ErrorRowDisposition.Serialize(ctx);
                node.TruncationRowDisposition.Serialize(ctx);
                node.ExternalMetadataColumnId.Serialize(ctx);
                node.UsageType.Serialize(ctx);
                node.CachedName.Serialize(ctx);
                node.CachedSortKeyPosition.Serialize(ctx);
                node.CachedPrecision.Serialize(ctx);
                node.CachedScale.Serialize(ctx);
                node.CachedLength.Serialize(ctx);
                node.CachedDataType.Serialize(ctx);
                node.CachedCodepage.Serialize(ctx);
                node.CachedComparisonFlags.Serialize(ctx);
                node.Properties.Serialize(ctx);
            }
            /// <summary>
            /// Reads the members in the order WriteChildren wrote them, casting the two required
            /// literals, and builds through the non-validating __filler constructor with 0.
            /// </summary>
            protected override DtsxInputColumn CreateObject(SerializerContext ctx)
            {
                return new DtsxInputColumn((DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Sequence<DtsxProperty>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Mutable editor for an input column: it starts empty or from an existing node, lets each
        /// member be set directly or through a nested builder, and BuildImpl then produces either a
        /// copy of the origin or a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxInputColumn>
        {
            /// <summary>
            /// Each member slot holds a plain value or a nested builder; at build time a nested
            /// builder's result takes precedence over the plain value.
            /// </summary>
            private Member<DtsxLiteral> refId;
            private Member<DtsxLiteral> name;
            private Member<DtsxLiteral> description;
            private Member<DtsxLiteral> lineageId;
            private Member<DtsxLiteral> errorOrTruncationOperation;
            private Member<DtsxLiteral> errorRowDisposition;
            private Member<DtsxLiteral> truncationRowDisposition;
            private Member<DtsxLiteral> externalMetadataColumnId;
            private Member<DtsxLiteral> usageType;
            private Member<DtsxLiteral> cachedName;
            private Member<DtsxLiteral> cachedSortKeyPosition;
            private Member<DtsxLiteral> cachedPrecision;
            private Member<DtsxLiteral> cachedScale;
            private Member<DtsxLiteral> cachedLength;
            private Member<DtsxLiteral> cachedDataType;
            private Member<DtsxLiteral> cachedCodepage;
            private Member<DtsxLiteral> cachedComparisonFlags;
            /// <summary>
            /// Properties has two forms, the plain sequence and a lazily made SequenceBuilder; once
            /// the builder exists, BuildImpl uses its result instead of this field.
            /// </summary>
            private Sequence<DtsxProperty> properties;
            private SequenceBuilder<DtsxProperty> propertiesBuilder;
            /// <summary>
            /// With an origin, required members are copied unconditionally and optional ones only
            /// when present, so absent options leave their slot unset; Properties is assigned
            /// directly from the origin.
            /// </summary>
            public Builder(DtsxInputColumn origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.refId.Value = origin.RefId;
                    if (origin.Name.HasValue)
                    {
                        this.name.Value = origin.Name.Value;
                    }
                    if (origin.Description.HasValue)
                    {
                        this.description.Value = origin.Description.Value;
                    }
                    this.lineageId.Value = origin.LineageId;
                    if (origin.ErrorOrTruncationOperation.HasValue)
                    {
                        this.errorOrTruncationOperation.Value = origin.ErrorOrTruncationOperation.Value;
                    }
                    if (origin.ErrorRowDisposition.HasValue)
                    {
                        this.errorRowDisposition.Value = origin.ErrorRowDisposition.Value;
                    }
                    if (origin.TruncationRowDisposition.HasValue)
                    {
                        this.truncationRowDisposition.Value = origin.TruncationRowDisposition.Value;
                    }
                    if (origin.ExternalMetadataColumnId.HasValue)
                    {
                        this.externalMetadataColumnId.Value = origin.ExternalMetadataColumnId.Value;
                    }
                    if (origin.UsageType.HasValue)
                    {
                        this.usageType.Value = origin.UsageType.Value;
                    }
                    if (origin.CachedName.HasValue)
                    {
                        this.cachedName.Value = origin.CachedName.Value;
                    }
                    if (origin.CachedSortKeyPosition.HasValue)
                    {
                        this.cachedSortKeyPosition.Value = origin.CachedSortKeyPosition.Value;
                    }
                    if (origin.CachedPrecision.HasValue)
                    {
                        this.cachedPrecision.Value = origin.CachedPrecision.Value;
                    }
                    if (origin.CachedScale.HasValue)
                    {
                        this.cachedScale.Value = origin.CachedScale.Value;
                    }
                    if (origin.CachedLength.HasValue)
                    {
                        this.cachedLength.Value = origin.CachedLength.Value;
                    }
                    if (origin.CachedDataType.HasValue)
                    {
                        this.cachedDataType.Value = origin.CachedDataType.Value;
                    }
                    if (origin.CachedCodepage.HasValue)
                    {
                        this.cachedCodepage.Value = origin.CachedCodepage.Value;
                    }
                    if (origin.CachedComparisonFlags.HasValue)
                    {
                        this.cachedComparisonFlags.Value = origin.CachedComparisonFlags.Value;
                    }
                    this.properties = origin.Properties;
                }
            }
            public override int TypeId => DtsxConstants.InputColumn;
            /// <summary>
            /// Required member: the setter throws ArgumentNullException on null, whereas optional
            /// member setters such as Name accept null.
            /// </summary>
            public DtsxLiteral RefId { get => this.refId.Value; set => this.refId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RefId value can't be null."), this); }
            /// <summary>
            /// Each member gets this set: the property, a Get...Builder that obtains a nested
            /// builder for the slot from a factory, a Set...Builder that installs one, and a
            /// Get...Slot proxy that refers to the field by ref.
            /// </summary>
            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.refId);
            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.refId.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetRefIdSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.refId);
            /// <summary>
            /// Optional member: null is accepted here and no exception is thrown.
            /// </summary>
            public DtsxLiteral Name { get => this.name.Value; set => this.name.SetValue(value, this); }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.name.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetNameSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.name);
            public DtsxLiteral Description { get => this.description.Value; set => this.description.SetValue(value, this); }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.description);
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.description.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetDescriptionSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.description);
            /// <summary>
            /// Second required member, with the same null guard as RefId.
            /// </summary>
            public DtsxLiteral LineageId { get => this.lineageId.Value; set => this.lineageId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LineageId value can't be null."), this); }
            public TBuilder GetLineageIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.lineageId);
            public void SetLineageIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.lineageId.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetLineageIdSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.lineageId);
            public DtsxLiteral ErrorOrTruncationOperation { get => this.errorOrTruncationOperation.Value; set => this.errorOrTruncationOperation.SetValue(value, this); }
            public TBuilder GetErrorOrTruncationOperationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.errorOrTruncationOperation);
            public void SetErrorOrTruncationOperationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.errorOrTruncationOperation.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetErrorOrTruncationOperationSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.errorOrTruncationOperation);
            public DtsxLiteral ErrorRowDisposition { get => this.errorRowDisposition.Value; set => this.errorRowDisposition.SetValue(value, this); }
            public TBuilder GetErrorRowDispositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.errorRowDisposition);
            public void SetErrorRowDispositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.errorRowDisposition.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetErrorRowDispositionSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.errorRowDisposition);
            public DtsxLiteral TruncationRowDisposition { get => this.truncationRowDisposition.Value; set => this.truncationRowDisposition.SetValue(value, this); }
            public TBuilder GetTruncationRowDispositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.truncationRowDisposition);
            public void SetTruncationRowDispositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.truncationRowDisposition.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetTruncationRowDispositionSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.truncationRowDisposition);
            public DtsxLiteral ExternalMetadataColumnId { get => this.externalMetadataColumnId.Value; set => this.externalMetadataColumnId.SetValue(value, this); }
            public TBuilder GetExternalMetadataColumnIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.externalMetadataColumnId);
            public void SetExternalMetadataColumnIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.externalMetadataColumnId.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetExternalMetadataColumnIdSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.externalMetadataColumnId);
            public DtsxLiteral UsageType { get => this.usageType.Value; set => this.usageType.SetValue(value, this); }
            public TBuilder GetUsageTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.usageType);
            public void SetUsageTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.usageType.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetUsageTypeSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.usageType);
            public DtsxLiteral CachedName { get => this.cachedName.Value; set => this.cachedName.SetValue(value, this); }
            public TBuilder GetCachedNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.cachedName);
            public void SetCachedNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.cachedName.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetCachedNameSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.cachedName);
            public DtsxLiteral CachedSortKeyPosition { get => this.cachedSortKeyPosition.Value; set => this.cachedSortKeyPosition.SetValue(value, this); }
            public TBuilder GetCachedSortKeyPositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.cachedSortKeyPosition);
            public void SetCachedSortKeyPositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.cachedSortKeyPosition.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetCachedSortKeyPositionSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.cachedSortKeyPosition);
            public DtsxLiteral CachedPrecision { get => this.cachedPrecision.Value; set => this.cachedPrecision.SetValue(value, this); }
            public TBuilder GetCachedPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.cachedPrecision);
            public void SetCachedPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.cachedPrecision.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetCachedPrecisionSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.cachedPrecision);
            public DtsxLiteral CachedScale { get => this.cachedScale.Value; set => this.cachedScale.SetValue(value, this); }
            public TBuilder GetCachedScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.cachedScale);
            public void SetCachedScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.cachedScale.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetCachedScaleSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.cachedScale);
            public DtsxLiteral CachedLength { get => this.cachedLength.Value; set => this.cachedLength.SetValue(value, this); }
            public TBuilder GetCachedLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.cachedLength);
            public void SetCachedLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.cachedLength.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetCachedLengthSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.cachedLength);
            public DtsxLiteral CachedDataType { get => this.cachedDataType.Value; set => this.cachedDataType.SetValue(value, this); }
            public TBuilder GetCachedDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.cachedDataType);
            public void SetCachedDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.cachedDataType.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetCachedDataTypeSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.cachedDataType);
            public DtsxLiteral CachedCodepage { get => this.cachedCodepage.Value; set => this.cachedCodepage.SetValue(value, this); }
            public TBuilder GetCachedCodepageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.cachedCodepage);
            public void SetCachedCodepageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.cachedCodepage.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetCachedCodepageSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.cachedCodepage);
            public DtsxLiteral CachedComparisonFlags { get => this.cachedComparisonFlags.Value; set => this.cachedComparisonFlags.SetValue(value, this); }
            public TBuilder GetCachedComparisonFlagsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral  where TBuilder : BaseBuilder, IAstBuilder<TNode>  => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.cachedComparisonFlags);
            public void SetCachedComparisonFlagsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => this.cachedComparisonFlags.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetCachedComparisonFlagsSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.cachedComparisonFlags);
            /// <summary>
            /// Created on first access from the current properties field and reused afterwards;
            /// edits made through it take precedence over the properties field at build time.
            /// </summary>
            public SequenceBuilder<DtsxProperty> PropertiesBuilder => this.propertiesBuilder ?? (this.propertiesBuilder = CreateSequenceBuilder<DtsxProperty>(this.properties));
            /// <summary>
            /// Replacing the sequence marks the builder modified and drops any existing
            /// PropertiesBuilder, so that builder's pending edits give way to the new value.
            /// </summary>
            public Sequence<DtsxProperty> Properties { get => this.properties; set { this.properties = value; SetModified(); this.propertiesBuilder = null; } }
            /// <summary>
            /// Has two paths: with an origin, Origin.Copy rebuilds from it and passes
            /// CopyTrackerToken; without one, DtsxEmit.InputColumn creates a fresh node. In both,
            /// each member uses its nested builder's result when there is one, else its plain
            /// value.
            /// </summary>
            protected override DtsxInputColumn BuildImpl()
            {
                if (Origin != null)
                {
                    // Every optional argument is wrapped with Option.New, so Copy receives a
                    // non-null Option? for each one and takes the builder's state rather than
                    // falling back to the origin's field; a member cleared in the builder stays
                    // cleared.
                    return Origin.Copy(
                    this.refId.GetValue(),
                    Option.New(this.name.Builder?.Build() ?? this.name.Value),
                    Option.New(this.description.Builder?.Build() ?? this.description.Value),
                    this.lineageId.GetValue(),
                    Option.New(this.errorOrTruncationOperation.Builder?.Build() ?? this.errorOrTruncationOperation.Value),
                    Option.New(this.errorRowDisposition.Builder?.Build() ?? this.errorRowDisposition.Value),
                    Option.New(this.truncationRowDisposition.Builder?.Build() ?? this.truncationRowDisposition.Value),
                    Option.New(this.externalMetadataColumnId.Builder?.Build() ?? this.externalMetadataColumnId.Value),
                    Option.New(this.usageType.Builder?.Build() ?? this.usageType.Value),
                    Option.New(this.cachedName.Builder?.Build() ?? this.cachedName.Value),
                    Option.New(this.cachedSortKeyPosition.Builder?.Build() ?? this.cachedSortKeyPosition.Value),
                    Option.New(this.cachedPrecision.Builder?.Build() ?? this.cachedPrecision.Value),
                    Option.New(this.cachedScale.Builder?.Build() ?? this.cachedScale.Value),
                    Option.New(this.cachedLength.Builder?.Build() ?? this.cachedLength.Value),
                    Option.New(this.cachedDataType.Builder?.Build() ?? this.cachedDataType.Value),
                    Option.New(this.cachedCodepage.Builder?.Build() ?? this.cachedCodepage.Value),
                    Option.New(this.cachedComparisonFlags.Builder?.Build() ?? this.cachedComparisonFlags.Value),
                    this.propertiesBuilder?.Build() ?? this.properties,
                    CopyTrackerToken);
                }
                // Only the fresh-node path is wrapped: an ArgumentNullException from a missing
                // required member is converted by GetMissingMemberException and rethrown.
                try
                {
                    // Arguments follow DtsxEmit.InputColumn's order, with lineageId second, as in
                    // ReadFrom.
                    return DtsxEmit.Instance.InputColumn(
                        this.refId.GetValue(),
                        this.lineageId.GetValue(),
                        this.name.Builder?.Build() ?? this.name.Value,
                        this.description.Builder?.Build() ?? this.description.Value,
                        this.errorOrTruncationOperation.Builder?.Build() ?? this.errorOrTruncationOperation.Value,
                        this.errorRowDisposition.Builder?.Build() ?? this.errorRowDisposition.Value,
                        this.truncationRowDisposition.Builder?.Build() ?? this.truncationRowDisposition.Value,
                        this.externalMetadataColumnId.Builder?.Build() ?? this.externalMetadataColumnId.Value,
                        this.usageType.Builder?.Build() ?? this.usageType.Value,
                        this.cachedName.Builder?.Build() ?? this.cachedName.Value,
                        this.cachedSortKeyPosition.Builder?.Build() ?? this.cachedSortKeyPosition.Value,
                        this.cachedPrecision.Builder?.Build() ?? this.cachedPrecision.Value,
                        this.cachedScale.Builder?.Build() ?? this.cachedScale.Value,
                        this.cachedLength.Builder?.Build() ?? this.cachedLength.Value,
                        this.cachedDataType.Builder?.Build() ?? this.cachedDataType.Value,
                        this.cachedCodepage.Builder?.Build() ?? this.cachedCodepage.Value,
                        this.cachedComparisonFlags.Builder?.Build() ?? this.cachedComparisonFlags.Value,
                        this.propertiesBuilder?.Build() ?? this.properties);
                }
                catch (ArgumentNullException __missingMemberException)
                {
                    throw GetMissingMemberException(__missingMemberException);
                }
            }
        }

        /// <summary>
        /// Supplies error nodes through the member-less constructors, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxInputColumn, Builder>
        {
            protected override DtsxInputColumn CreateErrorNode(ref LocationInfo location) => new DtsxInputColumn(ref location);
            protected override DtsxInputColumn CreateErrorNode(Sequence<PlainAtom> text) => new DtsxInputColumn(text);
            public override Builder CreateBuilder(DtsxInputColumn node) => new Builder(node);
        }

        /// <summary>
        /// Creates the shared NodeFactory on first access and returns the cached instance
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxInputColumn, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Returns a new node with chosen members replaced. RefId, LineageId and properties use ??,
        /// so passing null keeps the current value and cannot clear them. Optional members take
        /// Option?, where null keeps the current value and any supplied Option, even an empty one,
        /// replaces it. Example: Copy(cachedName: x) changes only CachedName. The copy is then
        /// registered through TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxInputColumn Copy(DtsxLiteral refId = null, Option<DtsxLiteral>? name = null, Option<DtsxLiteral>? description = null, DtsxLiteral lineageId = null, Option<DtsxLiteral>? errorOrTruncationOperation = null, Option<DtsxLiteral>? errorRowDisposition = null, Option<DtsxLiteral>? truncationRowDisposition = null, Option<DtsxLiteral>? externalMetadataColumnId = null, Option<DtsxLiteral>? usageType = null, Option<DtsxLiteral>? cachedName = null, Option<DtsxLiteral>? cachedSortKeyPosition = null, Option<DtsxLiteral>? cachedPrecision = null, Option<DtsxLiteral>? cachedScale = null, Option<DtsxLiteral>? cachedLength = null, Option<DtsxLiteral>? cachedDataType = null, Option<DtsxLiteral>? cachedCodepage = null, Option<DtsxLiteral>? cachedComparisonFlags = null, Sequence<DtsxProperty> properties = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // CreateInputColumn takes its arguments in constructor order, name and description
            // before lineageId, unlike DtsxEmit.InputColumn.
            var copy = DtsxEmit.Instance.CreateInputColumn(refId ?? this.RefId, name.HasValue ? name.Value : this.Name, description.HasValue ? description.Value : this.Description, lineageId ?? this.LineageId, errorOrTruncationOperation.HasValue ? errorOrTruncationOperation.Value : this.ErrorOrTruncationOperation, errorRowDisposition.HasValue ? errorRowDisposition.Value : this.ErrorRowDisposition, truncationRowDisposition.HasValue ? truncationRowDisposition.Value : this.TruncationRowDisposition, externalMetadataColumnId.HasValue ? externalMetadataColumnId.Value : this.ExternalMetadataColumnId, usageType.HasValue ? usageType.Value : this.UsageType, cachedName.HasValue ? cachedName.Value : this.CachedName, cachedSortKeyPosition.HasValue ? cachedSortKeyPosition.Value : this.CachedSortKeyPosition, cachedPrecision.HasValue ? cachedPrecision.Value : this.CachedPrecision, cachedScale.HasValue ? cachedScale.Value : this.CachedScale, cachedLength.HasValue ? cachedLength.Value : this.CachedLength, cachedDataType.HasValue ? cachedDataType.Value : this.CachedDataType, cachedCodepage.HasValue ? cachedCodepage.Value : this.CachedCodepage, cachedComparisonFlags.HasValue ? cachedComparisonFlags.Value : this.CachedComparisonFlags, properties ?? this.Properties);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Rebuilds the node with ctx.Apply run on each of the 18 members in constructor order, so
        /// replacements applied to any member are carried into a new input column.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateInputColumn(ctx.Apply(this.RefId), ctx.Apply(this.Name), ctx.Apply(this.Description), ctx.Apply(this.LineageId), ctx.Apply(this.ErrorOrTruncationOperation), ctx.Apply(this.ErrorRowDisposition), ctx.Apply(this.TruncationRowDisposition), ctx.Apply(this.ExternalMetadataColumnId), ctx.Apply(this.UsageType), ctx.Apply(this.CachedName), ctx.Apply(this.CachedSortKeyPosition), ctx.Apply(this.CachedPrecision), ctx.Apply(this.CachedScale), ctx.Apply(this.CachedLength), ctx.Apply(this.CachedDataType), ctx.Apply(this.CachedCodepage), ctx.Apply(this.CachedComparisonFlags), ctx.Apply(this.Properties));
        }
    }
}
