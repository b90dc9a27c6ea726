/*
 * Models one output column of a DTSX package as an immutable syntax-tree node with two required
 * literals (RefId, LineageId), sixteen optional literals and an optional properties child.
 * ReadFrom builds the node from the attributes and "properties" child of an XML element. WriteTo
 * writes the node back as an "outputColumn" element. The IEtlMiningDerivedPort methods turn these
 * values into plain strings and flags for mining. Nodes are created through the validating
 * constructors, Copy, Replace, the Builder or the Serializer, and all of them keep one fixed order
 * of the eighteen members. GetSlot, SlotCount, Replace and the Serializer's write and read
 * sequences must change together whenever a member is added, removed or reordered.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Xml;
using System.Xml.Linq;
using Snowflake.SnowConvert.Dtsx.Tools;
using SnowFlake.Common.Script.Ast;
namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Also implements IEtlMiningDerivedPort, so mining code can read this column's name, type,
    /// size and expression without knowing the DTSX layout.
    /// </summary>
    public class DtsxOutputColumn : DtsxCompound,
        IEtlMiningDerivedPort
    {
        /// <summary>
        /// Property name that GetMiningExpression looks for among the column's properties; the
        /// match ignores case, so "friendlyexpression" is found too.
        /// </summary>
        private const string FriendlyExpressionProperty = "FriendlyExpression";
        /// <summary>
        /// Required member. ReadFrom takes it from the "refId" attribute, or builds it from the
        /// element with Utils.CreateCompatibilityRefIdUsingId when that attribute is absent. The
        /// internal constructors throw ArgumentNullException if it is null.
        /// </summary>
        public readonly DtsxLiteral RefId;

        /// <summary>
        /// Optional members. When an Option holds nothing, its Value is treated as null by TextOf
        /// and GetMiningExpression, and WriteTo leaves the matching attribute out.
        /// </summary>
        public readonly Option<DtsxLiteral> Name;

        public readonly Option<DtsxLiteral> Description;

        public readonly Option<DtsxLiteral> MappedColumnId;

        public readonly Option<DtsxLiteral> ErrorOrTruncationOperation;

        public readonly Option<DtsxLiteral> ErrorRowDisposition;

        public readonly Option<DtsxLiteral> TruncationRowDisposition;

        public readonly Option<DtsxLiteral> ExternalMetadataColumnId;

        /// <summary>
        /// Required member, read from the "lineageId" attribute; GetMiningLineageKey derives the
        /// mining key from its text.
        /// </summary>
        public readonly DtsxLiteral LineageId;

        public readonly Option<DtsxLiteral> Precision;

        public readonly Option<DtsxLiteral> Scale;

        public readonly Option<DtsxLiteral> Length;

        public readonly Option<DtsxLiteral> DataType;

        public readonly Option<DtsxLiteral> CodePage;

        public readonly Option<DtsxLiteral> SortKeyPosition;

        public readonly Option<DtsxLiteral> ComparisonFlags;

        public readonly Option<DtsxLiteral> SpecialFlags;

        /// <summary>
        /// Optional child node parsed from the "properties" element; GetMiningExpression searches
        /// it and WriteTo writes it inside the column element.
        /// </summary>
        public readonly Option<DtsxOutputColumnProperties> Properties;

        /// <summary>
        /// Hides the base member of the same name with `new`; WriteTo does not use it and writes
        /// its own element name.
        /// </summary>
        public new const string NodeName = "OutputColumn";

        /// <summary>
        /// Returned by Serializer.Key so the serialization framework can tell this node's
        /// serializer apart from the others exported to it.
        /// </summary>
        private const long uniqueKey = 639276723910302986L;

        #region IEtlMiningDerivedPort

        /// <summary>
        /// Returns null when the column has no name, because TextOf maps an empty Option to null.
        /// </summary>
        public string GetMiningPortName() => TextOf(Name);

        public string GetMiningDataType() => TextOf(DataType);

        /// <summary>
        /// Chooses the size text: precision if it parses as an int, otherwise length. Example:
        /// precision "18" gives "18"; precision absent (TextOf gives null, TryParse fails) with
        /// length "50" gives "50"; precision "x" with no length gives null.
        /// </summary>
        public string GetMiningDeclaredSize()
        {
            var precision = TextOf(Precision);
            // int.TryParse on null returns false without throwing, so a missing precision falls
            // through to Length instead of failing.
            return int.TryParse(precision, out _) ? precision : TextOf(Length);
        }

        public string GetMiningPrecision() => TextOf(Precision);

        public string GetMiningScale() => TextOf(Scale);

        /// <summary>
        /// Always reports nullable; no attribute of the column is consulted.
        /// </summary>
        public bool GetMiningNullable() => true;

        /// <summary>
        /// Always false; an output column is never reported as part of a primary key here.
        /// </summary>
        public bool GetMiningIsPrimaryKey() => false;

        /// <summary>
        /// Gets the column's expression text from its properties: null when there is no properties
        /// node or no property named FriendlyExpression, otherwise the text contents of the first
        /// matching property.
        /// </summary>
        public string GetMiningExpression()
        {
            var propertyList = Properties.Value;
            // An empty Properties Option gives a null Value, which is the no-expression case.
            if (propertyList is null)
            {
                return null;
            }

            // FirstOrDefault takes the first property whose name matches in any letter case; later
            // duplicates are ignored, and no match yields null.
            var friendlyExpression = propertyList.Properties
                .FirstOrDefault(prop => string.Equals(prop.Name.Value.AsString(), FriendlyExpressionProperty, StringComparison.OrdinalIgnoreCase));
            // The null-conditional returns null when no property matched, instead of dereferencing
            // a missing property.
            return friendlyExpression?.TextContents.Value.AsString();
        }

        /// <summary>
        /// Always false; this port is never reported as a replacement column.
        /// </summary>
        public bool GetMiningIsReplacement() => false;

        /// <summary>
        /// LineageId is never null on a validated node, so the text is always available; the raw
        /// lineage text is passed through DtsxComponent.StripMiningLineage before it is used as a
        /// key.
        /// </summary>
        public string GetMiningLineageKey() => DtsxComponent.StripMiningLineage(LineageId.Value.AsString());

        /// <summary>
        /// Null-safe text accessor shared by the mining getters: an empty Option gives null rather
        /// than an exception.
        /// </summary>
        private static string TextOf(Option<DtsxLiteral> literal)
        {
            var value = literal.Value;
            return value is null ? null : value.AsString();
        }

        #endregion

        /// <summary>
        /// Maps each attribute of the element to the member of the same name. XLinq attribute
        /// lookup is case-sensitive, so "Name" would not fill name. A missing optional attribute
        /// gives a null argument through the ?. operator. The "properties" child is parsed by
        /// DtsxOutputColumnProperties.ReadFrom, and embeddedSqlParser is handed down to it. The
        /// node itself is created through DtsxEmit.Instance.OutputColumn, so the required-member
        /// validation applies.
        /// </summary>
        public static DtsxOutputColumn ReadFrom(XElement element, IScriptParser embeddedSqlParser) => DtsxEmit.Instance.OutputColumn(refId: element.Attribute("refId") != null
                    ? element.Attribute("refId").Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                    : Utils.CreateCompatibilityRefIdUsingId(element), lineageId: element.Attribute("lineageId").Let(a => DtsxEmit.Instance.LiteralString(a.Value)), name: element.Attribute("name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), description: element.Attribute("description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), mappedColumnId: element.Attribute("mappedColumnId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), errorOrTruncationOperation: element.Attribute("errorOrTruncationOperation")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), errorRowDisposition: element.Attribute("errorRowDisposition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), truncationRowDisposition: element.Attribute("truncationRowDisposition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), externalMetadataColumnId: element.Attribute("externalMetadataColumnId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), precision: element.Attribute("precision")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), scale: element.Attribute("scale")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), length: element.Attribute("length")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), dataType: element.Attribute("dataType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), codePage: element.Attribute("codePage")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), sortKeyPosition: element.Attribute("sortKeyPosition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), comparisonFlags: element.Attribute("comparisonFlags")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), specialFlags: element.Attribute("specialFlags")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), properties: element.Element("properties")?.Let(e => DtsxOutputColumnProperties.ReadFrom(e, embeddedSqlParser)));
        /// <summary>
        /// Writes one element with refId and lineageId always present and each optional attribute
        /// only when its Option holds a value. Attribute order follows the member order, with
        /// lineageId after externalMetadataColumnId.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("outputColumn");
            // Written unconditionally: the constructors guarantee RefId is non-null, so no
            // HasValue check is needed.
            writer.WriteAttributeString("refId", RefId.Value.AsString());
            if (Name.HasValue) { writer.WriteAttributeString("name", Name.Value.Value.AsString()); }
            if (Description.HasValue) { writer.WriteAttributeString("description", Description.Value.Value.AsString()); }
            if (MappedColumnId.HasValue) { writer.WriteAttributeString("mappedColumnId", MappedColumnId.Value.Value.AsString()); }
            if (ErrorOrTruncationOperation.HasValue) { writer.WriteAttributeString("errorOrTruncationOperation", ErrorOrTruncationOperation.Value.Value.AsString()); }
            if (ErrorRowDisposition.HasValue) { writer.WriteAttributeString("errorRowDisposition", ErrorRowDisposition.Value.Value.AsString()); }
            if (TruncationRowDisposition.HasValue) { writer.WriteAttributeString("truncationRowDisposition", TruncationRowDisposition.Value.Value.AsString()); }
            if (ExternalMetadataColumnId.HasValue) { writer.WriteAttributeString("externalMetadataColumnId", ExternalMetadataColumnId.Value.Value.AsString()); }
            // Also unconditional, for the same reason as refId; its position between
            // externalMetadataColumnId and precision follows the member order.
            writer.WriteAttributeString("lineageId", LineageId.Value.AsString());
            if (Precision.HasValue) { writer.WriteAttributeString("precision", Precision.Value.Value.AsString()); }
            if (Scale.HasValue) { writer.WriteAttributeString("scale", Scale.Value.Value.AsString()); }
            if (Length.HasValue) { writer.WriteAttributeString("length", Length.Value.Value.AsString()); }
            if (DataType.HasValue) { writer.WriteAttributeString("dataType", DataType.Value.Value.AsString()); }
            if (CodePage.HasValue) { writer.WriteAttributeString("codePage", CodePage.Value.Value.AsString()); }
            if (SortKeyPosition.HasValue) { writer.WriteAttributeString("sortKeyPosition", SortKeyPosition.Value.Value.AsString()); }
            if (ComparisonFlags.HasValue) { writer.WriteAttributeString("comparisonFlags", ComparisonFlags.Value.Value.AsString()); }
            if (SpecialFlags.HasValue) { writer.WriteAttributeString("specialFlags", SpecialFlags.Value.Value.AsString()); }
            // The properties child must be written after every attribute, because XmlWriter cannot
            // accept an attribute once child content has started on the element.
            if (Properties.HasValue) { Properties.Value.WriteTo(writer); }
            // Closes the element opened above; callers get one complete element per column.
            writer.WriteEndElement();
        }
        /// <summary>
        /// Validating entry point without location info. MemberValidation runs inside the argument
        /// list, so it throws before any base constructor work if a required member is null.
        /// Otherwise the arguments pass through unchanged to the protected constructor that takes
        /// the trailing filler argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxOutputColumn(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> mappedColumnId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, DtsxLiteral lineageId, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> length, Option<DtsxLiteral> dataType, Option<DtsxLiteral> codePage, Option<DtsxLiteral> sortKeyPosition, Option<DtsxLiteral> comparisonFlags, Option<DtsxLiteral> specialFlags, Option<DtsxOutputColumnProperties> properties) : this(MemberValidation(refId, lineageId) ? refId : null, name, description, mappedColumnId, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, externalMetadataColumnId, lineageId, precision, scale, length, dataType, codePage, sortKeyPosition, comparisonFlags, specialFlags, properties, 0)
        {
        }

        /// <summary>
        /// Checks the two required members in order, RefId first. If both are null, the exception
        /// names RefId. It returns true only so that it can sit inside the ternary of a constructor
        /// initializer; on failure it throws and never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(DtsxLiteral refId, DtsxLiteral lineageId)
        {
            // Nested conditional: picks the first null member's name, or null when both are
            // present.
            var paramName = refId == null ? "RefId" : lineageId == null ? "LineageId" : null;
            if (paramName != null) { throw new System.ArgumentNullException(paramName, "DtsxOutputColumn must not contain null members."); }
            return true;
        }


        /// <summary>
        /// Assigns members without validation. The trailing int parameter keeps this signature
        /// distinct from the internal constructor with the same member list. The Serializer calls
        /// it with 0, so deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumn(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> mappedColumnId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, DtsxLiteral lineageId, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> length, Option<DtsxLiteral> dataType, Option<DtsxLiteral> codePage, Option<DtsxLiteral> sortKeyPosition, Option<DtsxLiteral> comparisonFlags, Option<DtsxLiteral> specialFlags, Option<DtsxOutputColumnProperties> properties, int __filler) : base(0)
        {
            this.RefId = refId;
            this.Name = name;
            this.Description = description;
            this.MappedColumnId = mappedColumnId;
            this.ErrorOrTruncationOperation = errorOrTruncationOperation;
            this.ErrorRowDisposition = errorRowDisposition;
            this.TruncationRowDisposition = truncationRowDisposition;
            this.ExternalMetadataColumnId = externalMetadataColumnId;
            this.LineageId = lineageId;
            this.Precision = precision;
            this.Scale = scale;
            this.Length = length;
            this.DataType = dataType;
            this.CodePage = codePage;
            this.SortKeyPosition = sortKeyPosition;
            this.ComparisonFlags = comparisonFlags;
            this.SpecialFlags = specialFlags;
            this.Properties = properties;
        }

        /// <summary>
        /// Validating entry point that also records a source location; like the one above, it
        /// checks RefId and LineageId before delegating.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxOutputColumn(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> mappedColumnId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, DtsxLiteral lineageId, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> length, Option<DtsxLiteral> dataType, Option<DtsxLiteral> codePage, Option<DtsxLiteral> sortKeyPosition, Option<DtsxLiteral> comparisonFlags, Option<DtsxLiteral> specialFlags, Option<DtsxOutputColumnProperties> properties, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(refId, lineageId) ? refId : null, name, description, mappedColumnId, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, externalMetadataColumnId, lineageId, precision, scale, length, dataType, codePage, sortKeyPosition, comparisonFlags, specialFlags, properties)
        {
        }

        /// <summary>
        /// Stores the members and passes the location to the base with isError false, marking a
        /// normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumn(ref LocationInfo locationInfo, DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> mappedColumnId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, DtsxLiteral lineageId, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> length, Option<DtsxLiteral> dataType, Option<DtsxLiteral> codePage, Option<DtsxLiteral> sortKeyPosition, Option<DtsxLiteral> comparisonFlags, Option<DtsxLiteral> specialFlags, Option<DtsxOutputColumnProperties> properties) : base(ref locationInfo, false)
        {
            this.RefId = refId;
            this.Name = name;
            this.Description = description;
            this.MappedColumnId = mappedColumnId;
            this.ErrorOrTruncationOperation = errorOrTruncationOperation;
            this.ErrorRowDisposition = errorRowDisposition;
            this.TruncationRowDisposition = truncationRowDisposition;
            this.ExternalMetadataColumnId = externalMetadataColumnId;
            this.LineageId = lineageId;
            this.Precision = precision;
            this.Scale = scale;
            this.Length = length;
            this.DataType = dataType;
            this.CodePage = codePage;
            this.SortKeyPosition = sortKeyPosition;
            this.ComparisonFlags = comparisonFlags;
            this.SpecialFlags = specialFlags;
            this.Properties = properties;
        }

        /// <summary>
        /// Location-only constructor that lets derived types choose the error flag themselves; all
        /// members stay at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxOutputColumn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text; NodeFactory uses it for error nodes, and every member is
        /// left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxOutputColumn(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-based error node: the base receives isError true and no members are assigned.
        /// NodeFactory.CreateErrorNode(location) calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxOutputColumn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps an existing PlainAtom through the base; members are not assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxOutputColumn(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type tag shared with Builder.TypeId, so both report DtsxConstants.OutputColumn.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.OutputColumn;

        /// <summary>
        /// Exposes the members by index for generic tree walks. Indices 0 and 8 are the required
        /// literals, filled directly. Every other index goes through Option.Fill, which covers the
        /// empty case. Example: index 9 gives Precision, and index 18 or above throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(RefId);
                case 1: return Name.Fill(ref slot);
                case 2: return Description.Fill(ref slot);
                case 3: return MappedColumnId.Fill(ref slot);
                case 4: return ErrorOrTruncationOperation.Fill(ref slot);
                case 5: return ErrorRowDisposition.Fill(ref slot);
                case 6: return TruncationRowDisposition.Fill(ref slot);
                case 7: return ExternalMetadataColumnId.Fill(ref slot);
                case 8: return slot.Fill(LineageId);
                case 9: return Precision.Fill(ref slot);
                case 10: return Scale.Fill(ref slot);
                case 11: return Length.Fill(ref slot);
                case 12: return DataType.Fill(ref slot);
                case 13: return CodePage.Fill(ref slot);
                case 14: return SortKeyPosition.Fill(ref slot);
                case 15: return ComparisonFlags.Fill(ref slot);
                case 16: return SpecialFlags.Fill(ref slot);
                case 17: return Properties.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; indices 0 to 17 give 18 slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 18;

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Entry point for error-node creation and for Builder creation from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxOutputColumn, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns a new node with only the given members replaced. A null argument means keep the
        /// current value. For optional members any supplied Option, even an empty one, replaces the
        /// current value, which is how an optional member is cleared. RefId and LineageId cannot be
        /// cleared here, because null falls back to the current value. Example: Copy(scale: x)
        /// keeps all seventeen other members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxOutputColumn Copy(DtsxLiteral refId = null, Option<DtsxLiteral>? name = null, Option<DtsxLiteral>? description = null, Option<DtsxLiteral>? mappedColumnId = null, Option<DtsxLiteral>? errorOrTruncationOperation = null, Option<DtsxLiteral>? errorRowDisposition = null, Option<DtsxLiteral>? truncationRowDisposition = null, Option<DtsxLiteral>? externalMetadataColumnId = null, DtsxLiteral lineageId = null, Option<DtsxLiteral>? precision = null, Option<DtsxLiteral>? scale = null, Option<DtsxLiteral>? length = null, Option<DtsxLiteral>? dataType = null, Option<DtsxLiteral>? codePage = null, Option<DtsxLiteral>? sortKeyPosition = null, Option<DtsxLiteral>? comparisonFlags = null, Option<DtsxLiteral>? specialFlags = null, Option<DtsxOutputColumnProperties>? properties = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through DtsxEmit.Instance.CreateOutputColumn, so the Option arguments are
            // passed as they are.
            var copy = DtsxEmit.Instance.CreateOutputColumn(refId ?? RefId, name.HasValue ? name.Value : Name, description.HasValue ? description.Value : Description, mappedColumnId.HasValue ? mappedColumnId.Value : MappedColumnId, errorOrTruncationOperation.HasValue ? errorOrTruncationOperation.Value : ErrorOrTruncationOperation, errorRowDisposition.HasValue ? errorRowDisposition.Value : ErrorRowDisposition, truncationRowDisposition.HasValue ? truncationRowDisposition.Value : TruncationRowDisposition, externalMetadataColumnId.HasValue ? externalMetadataColumnId.Value : ExternalMetadataColumnId, lineageId ?? LineageId, precision.HasValue ? precision.Value : Precision, scale.HasValue ? scale.Value : Scale, length.HasValue ? length.Value : Length, dataType.HasValue ? dataType.Value : DataType, codePage.HasValue ? codePage.Value : CodePage, sortKeyPosition.HasValue ? sortKeyPosition.Value : SortKeyPosition, comparisonFlags.HasValue ? comparisonFlags.Value : ComparisonFlags, specialFlags.HasValue ? specialFlags.Value : SpecialFlags, properties.HasValue ? properties.Value : Properties);
            // Hands the new node and the optional token source to TrackCopy before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with the context applied to each member, in the same member order as
        /// GetSlot, and returns the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => DtsxEmit.Instance.CreateOutputColumn(ctx.Apply(RefId), ctx.Apply(Name), ctx.Apply(Description), ctx.Apply(MappedColumnId), ctx.Apply(ErrorOrTruncationOperation), ctx.Apply(ErrorRowDisposition), ctx.Apply(TruncationRowDisposition), ctx.Apply(ExternalMetadataColumnId), ctx.Apply(LineageId), ctx.Apply(Precision), ctx.Apply(Scale), ctx.Apply(Length), ctx.Apply(DataType), ctx.Apply(CodePage), ctx.Apply(SortKeyPosition), ctx.Apply(ComparisonFlags), ctx.Apply(SpecialFlags), ctx.Apply(Properties));

        /// <summary>
        /// Plugs this node type into the generic Factory: error nodes come from the location or
        /// text constructors, and builders are seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DtsxOutputColumn, Builder>
        {
            protected override DtsxOutputColumn CreateErrorNode(ref LocationInfo location) => new DtsxOutputColumn(ref location);
            protected override DtsxOutputColumn CreateErrorNode(Sequence<PlainAtom> text) => new DtsxOutputColumn(text);
            public override Builder CreateBuilder(DtsxOutputColumn node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can find it without an
        /// explicit registration.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxOutputColumn>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject exactly. Required members go
            /// through ctx.Write, and optional ones through Option.Serialize, which also records
            /// whether a value is present.
            /// </summary>
            protected override void WriteChildren(DtsxOutputColumn node, SerializerContext ctx)
            {
                ctx.Write(node.RefId);
                node.Name.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.MappedColumnId.Serialize(ctx);
                node.ErrorOrTruncationOperation.Serialize(ctx);
                node.ErrorRowDisposition.Serialize(ctx);
                node.TruncationRowDisposition.Serialize(ctx);
                node.ExternalMetadataColumnId.Serialize(ctx);
                ctx.Write(node.LineageId);
                node.Precision.Serialize(ctx);
                node.Scale.Serialize(ctx);
                node.Length.Serialize(ctx);
                node.DataType.Serialize(ctx);
                node.CodePage.Serialize(ctx);
                node.SortKeyPosition.Serialize(ctx);
                node.ComparisonFlags.Serialize(ctx);
                node.SpecialFlags.Serialize(ctx);
                node.Properties.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in write order: a cast for each required literal and
            /// Option.Read for each optional member. It passes 0 to reach the non-validating
            /// constructor.
            /// </summary>
            protected override DtsxOutputColumn CreateObject(SerializerContext ctx) => new DtsxOutputColumn((DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxOutputColumnProperties>.Read(ctx), 0);
        }

        /// <summary>
        /// Mutable counterpart of the node. Each member is held in a Member slot that stores either
        /// a value or a nested builder. BuildImpl produces the immutable node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<DtsxOutputColumn>
        {
            /// <summary>
            /// One slot per node member, in node member order; the Builder properties and the
            /// GetXBuilder, SetXBuilder and GetXSlot methods all work on these fields.
            /// </summary>
            Member<DtsxLiteral> refId;

            Member<DtsxLiteral> name;

            Member<DtsxLiteral> description;

            Member<DtsxLiteral> mappedColumnId;

            Member<DtsxLiteral> errorOrTruncationOperation;

            Member<DtsxLiteral> errorRowDisposition;

            Member<DtsxLiteral> truncationRowDisposition;

            Member<DtsxLiteral> externalMetadataColumnId;

            Member<DtsxLiteral> lineageId;

            Member<DtsxLiteral> precision;

            Member<DtsxLiteral> scale;

            Member<DtsxLiteral> length;

            Member<DtsxLiteral> dataType;

            Member<DtsxLiteral> codePage;

            Member<DtsxLiteral> sortKeyPosition;

            Member<DtsxLiteral> comparisonFlags;

            Member<DtsxLiteral> specialFlags;

            Member<DtsxOutputColumnProperties> properties;

            /// <summary>
            /// When seeded from an existing node, copies every member into its slot; with no
            /// origin, all slots start empty.
            /// </summary>
            public Builder(DtsxOutputColumn origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Written to the field directly rather than through the RefId property, so its
                    // null check is not run; the origin's RefId is non-null on a validated node.
                    this.refId.Value = origin.RefId;
                    // Optional members are copied only when present, so an absent member leaves
                    // its slot at its default.
                    if (origin.Name.HasValue) { name.Value = origin.Name.Value; };
                    if (origin.Description.HasValue) { description.Value = origin.Description.Value; };
                    if (origin.MappedColumnId.HasValue) { mappedColumnId.Value = origin.MappedColumnId.Value; };
                    if (origin.ErrorOrTruncationOperation.HasValue) { errorOrTruncationOperation.Value = origin.ErrorOrTruncationOperation.Value; };
                    if (origin.ErrorRowDisposition.HasValue) { errorRowDisposition.Value = origin.ErrorRowDisposition.Value; };
                    if (origin.TruncationRowDisposition.HasValue) { truncationRowDisposition.Value = origin.TruncationRowDisposition.Value; };
                    if (origin.ExternalMetadataColumnId.HasValue) { externalMetadataColumnId.Value = origin.ExternalMetadataColumnId.Value; };
                    this.lineageId.Value = origin.LineageId;
                    if (origin.Precision.HasValue) { precision.Value = origin.Precision.Value; };
                    if (origin.Scale.HasValue) { scale.Value = origin.Scale.Value; };
                    if (origin.Length.HasValue) { length.Value = origin.Length.Value; };
                    if (origin.DataType.HasValue) { dataType.Value = origin.DataType.Value; };
                    if (origin.CodePage.HasValue) { codePage.Value = origin.CodePage.Value; };
                    if (origin.SortKeyPosition.HasValue) { sortKeyPosition.Value = origin.SortKeyPosition.Value; };
                    if (origin.ComparisonFlags.HasValue) { comparisonFlags.Value = origin.ComparisonFlags.Value; };
                    if (origin.SpecialFlags.HasValue) { specialFlags.Value = origin.SpecialFlags.Value; };
                    if (origin.Properties.HasValue) { properties.Value = origin.Properties.Value; };
                }
            }

            /// <summary>
            /// Same tag as the node's AstType, so a builder and the node it builds share
            /// DtsxConstants.OutputColumn.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId => DtsxConstants.OutputColumn;

            /// <summary>
            /// The setter rejects null with ArgumentNullException, because RefId is a required
            /// member of the node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public DtsxLiteral RefId { get => refId.Value; set => refId.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "RefId value can't be null."), this); }

            /// <summary>
            /// Returns a nested builder for this member, made by the given factory; BuildImpl later
            /// prefers its Build() result over the stored value.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref refId);

            /// <summary>
            /// Attaches an existing builder to the slot instead of a value; BuildImpl calls its
            /// Build() when the node is built.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => refId.SetBuilder(builder, this);

            /// <summary>
            /// Gives by-ref access to the slot through a lambda returning ref b.refId, so the proxy
            /// reads and writes the field itself, not a copy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetRefIdSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.refId);

            /// <summary>
            /// Unlike RefId and LineageId, this setter accepts null, which leaves the optional
            /// member without a value.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public DtsxLiteral Name { get => name.Value; set => name.SetValue(value, this); }

            /// <summary>
            /// Same pattern as GetRefIdBuilder; the pattern repeats for every optional literal
            /// member below.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref name);

            [ExcludeFromCodeCoverage]
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => name.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetNameSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.name);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral Description { get => description.Value; set => description.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref description);

            [ExcludeFromCodeCoverage]
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => description.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetDescriptionSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.description);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral MappedColumnId { get => mappedColumnId.Value; set => mappedColumnId.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetMappedColumnIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref mappedColumnId);

            [ExcludeFromCodeCoverage]
            public void SetMappedColumnIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => mappedColumnId.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetMappedColumnIdSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.mappedColumnId);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral ErrorOrTruncationOperation { get => errorOrTruncationOperation.Value; set => errorOrTruncationOperation.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetErrorOrTruncationOperationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref errorOrTruncationOperation);

            [ExcludeFromCodeCoverage]
            public void SetErrorOrTruncationOperationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => errorOrTruncationOperation.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetErrorOrTruncationOperationSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.errorOrTruncationOperation);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral ErrorRowDisposition { get => errorRowDisposition.Value; set => errorRowDisposition.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetErrorRowDispositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref errorRowDisposition);

            [ExcludeFromCodeCoverage]
            public void SetErrorRowDispositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => errorRowDisposition.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetErrorRowDispositionSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.errorRowDisposition);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral TruncationRowDisposition { get => truncationRowDisposition.Value; set => truncationRowDisposition.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetTruncationRowDispositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref truncationRowDisposition);

            [ExcludeFromCodeCoverage]
            public void SetTruncationRowDispositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => truncationRowDisposition.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetTruncationRowDispositionSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.truncationRowDisposition);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral ExternalMetadataColumnId { get => externalMetadataColumnId.Value; set => externalMetadataColumnId.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetExternalMetadataColumnIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref externalMetadataColumnId);

            [ExcludeFromCodeCoverage]
            public void SetExternalMetadataColumnIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => externalMetadataColumnId.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetExternalMetadataColumnIdSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.externalMetadataColumnId);

            /// <summary>
            /// Required like RefId: null is rejected with ArgumentNullException at assignment, not
            /// later at build.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public DtsxLiteral LineageId { get => lineageId.Value; set => lineageId.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LineageId value can't be null."), this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetLineageIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref lineageId);

            [ExcludeFromCodeCoverage]
            public void SetLineageIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => lineageId.SetBuilder(builder, this);

            /// <summary>
            /// Same ref-returning proxy pattern as GetRefIdSlot, bound to the lineageId field.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetLineageIdSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.lineageId);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral Precision { get => precision.Value; set => precision.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref precision);

            [ExcludeFromCodeCoverage]
            public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => precision.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetPrecisionSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.precision);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral Scale { get => scale.Value; set => scale.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref scale);

            [ExcludeFromCodeCoverage]
            public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => scale.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetScaleSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.scale);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral Length { get => length.Value; set => length.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref length);

            [ExcludeFromCodeCoverage]
            public void SetLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => length.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetLengthSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.length);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral DataType { get => dataType.Value; set => dataType.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dataType);

            [ExcludeFromCodeCoverage]
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => dataType.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetDataTypeSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.dataType);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral CodePage { get => codePage.Value; set => codePage.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetCodePageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref codePage);

            [ExcludeFromCodeCoverage]
            public void SetCodePageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => codePage.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetCodePageSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.codePage);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral SortKeyPosition { get => sortKeyPosition.Value; set => sortKeyPosition.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetSortKeyPositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref sortKeyPosition);

            [ExcludeFromCodeCoverage]
            public void SetSortKeyPositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => sortKeyPosition.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetSortKeyPositionSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.sortKeyPosition);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral ComparisonFlags { get => comparisonFlags.Value; set => comparisonFlags.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetComparisonFlagsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref comparisonFlags);

            [ExcludeFromCodeCoverage]
            public void SetComparisonFlagsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => comparisonFlags.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetComparisonFlagsSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.comparisonFlags);

            [ExcludeFromCodeCoverage]
            public DtsxLiteral SpecialFlags { get => specialFlags.Value; set => specialFlags.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetSpecialFlagsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref specialFlags);

            [ExcludeFromCodeCoverage]
            public void SetSpecialFlagsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => specialFlags.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxLiteral> GetSpecialFlagsSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.specialFlags);

            /// <summary>
            /// The only non-literal member; its nested builder type is
            /// DtsxOutputColumnProperties.Builder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public DtsxOutputColumnProperties Properties { get => properties.Value; set => properties.SetValue(value, this); }

            [ExcludeFromCodeCoverage]
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxOutputColumnProperties where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxOutputColumnProperties, TNode, TBuilder>(factory, ref properties);

            /// <summary>
            /// Shortcut for the generic overload that uses DtsxOutputColumnProperties.Factory, so
            /// callers need not supply type arguments.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public DtsxOutputColumnProperties.Builder GetPropertiesBuilder() => GetPropertiesBuilder<DtsxOutputColumnProperties, DtsxOutputColumnProperties.Builder>(DtsxOutputColumnProperties.Factory);

            [ExcludeFromCodeCoverage]
            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxOutputColumnProperties => properties.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<DtsxOutputColumnProperties> GetPropertiesSlot() => CreateMemberProxy<Builder, DtsxOutputColumnProperties>(this, b => ref b.properties);

            /// <summary>
            /// Two paths. With an origin, it calls Origin.Copy with every optional member wrapped
            /// in Option.New, so each one is replaced by the builder's state (a nested builder's
            /// Build() result, else the stored value). The origin's value is never kept for those
            /// members. Without an origin, it emits a fresh node; an ArgumentNullException from a
            /// missing required member is turned into the exception from GetMissingMemberException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override DtsxOutputColumn BuildImpl()
            {
                // refId.GetValue() and lineageId.GetValue() are passed without Option wrapping; if
                // either is null, Copy falls back to the origin's value. CopyTrackerToken is
                // passed as the token source, and Copy hands it to TrackCopy.
                if (this.Origin != null) { return this.Origin.Copy(refId: refId.GetValue(), name: Option.New<DtsxLiteral>((name.Builder as IBuilder<DtsxLiteral>)?.Build() ?? name.Value), description: Option.New<DtsxLiteral>((description.Builder as IBuilder<DtsxLiteral>)?.Build() ?? description.Value), mappedColumnId: Option.New<DtsxLiteral>((mappedColumnId.Builder as IBuilder<DtsxLiteral>)?.Build() ?? mappedColumnId.Value), errorOrTruncationOperation: Option.New<DtsxLiteral>((errorOrTruncationOperation.Builder as IBuilder<DtsxLiteral>)?.Build() ?? errorOrTruncationOperation.Value), errorRowDisposition: Option.New<DtsxLiteral>((errorRowDisposition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? errorRowDisposition.Value), truncationRowDisposition: Option.New<DtsxLiteral>((truncationRowDisposition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? truncationRowDisposition.Value), externalMetadataColumnId: Option.New<DtsxLiteral>((externalMetadataColumnId.Builder as IBuilder<DtsxLiteral>)?.Build() ?? externalMetadataColumnId.Value), lineageId: lineageId.GetValue(), precision: Option.New<DtsxLiteral>((precision.Builder as IBuilder<DtsxLiteral>)?.Build() ?? precision.Value), scale: Option.New<DtsxLiteral>((scale.Builder as IBuilder<DtsxLiteral>)?.Build() ?? scale.Value), length: Option.New<DtsxLiteral>((length.Builder as IBuilder<DtsxLiteral>)?.Build() ?? length.Value), dataType: Option.New<DtsxLiteral>((dataType.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dataType.Value), codePage: Option.New<DtsxLiteral>((codePage.Builder as IBuilder<DtsxLiteral>)?.Build() ?? codePage.Value), sortKeyPosition: Option.New<DtsxLiteral>((sortKeyPosition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? sortKeyPosition.Value), comparisonFlags: Option.New<DtsxLiteral>((comparisonFlags.Builder as IBuilder<DtsxLiteral>)?.Build() ?? comparisonFlags.Value), specialFlags: Option.New<DtsxLiteral>((specialFlags.Builder as IBuilder<DtsxLiteral>)?.Build() ?? specialFlags.Value), properties: Option.New<DtsxOutputColumnProperties>((properties.Builder as IBuilder<DtsxOutputColumnProperties>)?.Build() ?? properties.Value), trackerTokenSource: CopyTrackerToken); }
                // Here DtsxEmit.Instance.OutputColumn checks the required members. For each
                // optional member, a nested builder's Build() result takes precedence, and the
                // stored value is used only when that result is null.
                try { return DtsxEmit.Instance.OutputColumn(refId: refId.GetValue(), lineageId: lineageId.GetValue(), name: (name.Builder as IBuilder<DtsxLiteral>)?.Build() ?? name.Value, description: (description.Builder as IBuilder<DtsxLiteral>)?.Build() ?? description.Value, mappedColumnId: (mappedColumnId.Builder as IBuilder<DtsxLiteral>)?.Build() ?? mappedColumnId.Value, errorOrTruncationOperation: (errorOrTruncationOperation.Builder as IBuilder<DtsxLiteral>)?.Build() ?? errorOrTruncationOperation.Value, errorRowDisposition: (errorRowDisposition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? errorRowDisposition.Value, truncationRowDisposition: (truncationRowDisposition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? truncationRowDisposition.Value, externalMetadataColumnId: (externalMetadataColumnId.Builder as IBuilder<DtsxLiteral>)?.Build() ?? externalMetadataColumnId.Value, precision: (precision.Builder as IBuilder<DtsxLiteral>)?.Build() ?? precision.Value, scale: (scale.Builder as IBuilder<DtsxLiteral>)?.Build() ?? scale.Value, length: (length.Builder as IBuilder<DtsxLiteral>)?.Build() ?? length.Value, dataType: (dataType.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dataType.Value, codePage: (codePage.Builder as IBuilder<DtsxLiteral>)?.Build() ?? codePage.Value, sortKeyPosition: (sortKeyPosition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? sortKeyPosition.Value, comparisonFlags: (comparisonFlags.Builder as IBuilder<DtsxLiteral>)?.Build() ?? comparisonFlags.Value, specialFlags: (specialFlags.Builder as IBuilder<DtsxLiteral>)?.Build() ?? specialFlags.Value, properties: (properties.Builder as IBuilder<DtsxOutputColumnProperties>)?.Build() ?? properties.Value); } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); };
            }
        }
    }

}
