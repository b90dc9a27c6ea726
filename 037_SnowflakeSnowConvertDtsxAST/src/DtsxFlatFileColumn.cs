/*
 * Models one flat-file column element as an immutable syntax-tree node with twelve members: three
 * plain literals (Dtsid, ObjectName, CreationName) and nine optional ones wrapped in Option.
 * ReadFrom turns an XElement into a node through the DtsxEmit emitter, and WriteTo writes the node
 * back with the same attribute names in the Dts namespace and in the same order. The member order
 * Dtsid, ObjectName, Description, CreationName, then the rest, is shared by the constructors,
 * GetSlot, Copy, Replace and the serializer. The emitter's FlatFileColumn method instead takes
 * CreationName third, and ReadFrom and the fresh-node build path both use that order. Changes go
 * through the nested Builder, which either copies an origin node through Copy or builds a new node
 * through the emitter.
 */
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Represents a flat file column in an SSIS data flow source.
    /// </summary>
    public class DtsxFlatFileColumn : DtsxCompound
    {
        #region Members

        /// <summary>
        /// The Dtsid attribute.
        /// </summary>
        public readonly DtsxLiteral Dtsid;

        /// <summary>
        /// The ObjectName attribute.
        /// </summary>
        public readonly DtsxLiteral ObjectName;

        /// <summary>
        /// The Description attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> Description;

        /// <summary>
        /// The CreationName attribute.
        /// </summary>
        public readonly DtsxLiteral CreationName;

        /// <summary>
        /// The ColumnType attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> ColumnType;

        /// <summary>
        /// The ColumnDelimiter attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> ColumnDelimiter;

        /// <summary>
        /// The ColumnWidth attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> ColumnWidth;

        /// <summary>
        /// The MaximumWidth attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> MaximumWidth;

        /// <summary>
        /// The DataType attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> DataType;

        /// <summary>
        /// The DataPrecision attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> DataPrecision;

        /// <summary>
        /// The DataScale attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> DataScale;

        /// <summary>
        /// The TextQualified attribute.
        /// </summary>
        public readonly Option<DtsxLiteral> TextQualified;

        #endregion

        #region ReadFrom

        /// <summary>
        /// The FlatFileColumn node name.
        /// </summary>
        public const string NodeName = "FlatFileColumn";

        /// <inheritdoc />
        public static DtsxFlatFileColumn ReadFrom(XElement element)
        {
            // The DTSID attribute is required: a missing one reaches the check below as null.
            var dtsid = element.Attribute(Utils.Dts + "DTSID")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // ThrowIfNullOrWhiteSpace throws ArgumentNullException for a null string and
            // ArgumentException for an empty or blank one, with "dtsid" as the parameter name. So
            // a DTSID attribute that is present but holds only spaces is rejected here too, not
            // only a missing one.
            System.ArgumentException.ThrowIfNullOrWhiteSpace(dtsid?.Value.AsString(), "dtsid");

            // ObjectName gets the same presence and non-blank check as DTSID. Because DTSID is
            // checked first, an element that lacks both attributes reports "dtsid" and never
            // reaches this check.
            var objectName = element.Attribute(Utils.Dts + "ObjectName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            System.ArgumentException.ThrowIfNullOrWhiteSpace(objectName?.Value.AsString(), "objectName");

            // Optional attributes are read without any check. A missing attribute leaves the
            // variable null. A present one becomes a literal with its text as given, even when
            // that text is blank.
            var description = element.Attribute(Utils.Dts + "Description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // CreationName is read like the optional attributes and is not checked here, although
            // the node keeps it as a plain, non-Option member. A missing CreationName attribute
            // therefore reaches the emitter as null instead of failing at this point.
            var creationName = element.Attribute(Utils.Dts + "CreationName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var columnType = element.Attribute(Utils.Dts + "ColumnType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var columnDelimiter = element.Attribute(Utils.Dts + "ColumnDelimiter")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var columnWidth = element.Attribute(Utils.Dts + "ColumnWidth")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var maximumWidth = element.Attribute(Utils.Dts + "MaximumWidth")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var dataType = element.Attribute(Utils.Dts + "DataType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var dataPrecision = element.Attribute(Utils.Dts + "DataPrecision")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var dataScale = element.Attribute(Utils.Dts + "DataScale")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var textQualified = element.Attribute(Utils.Dts + "TextQualified")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));

            // The emitter takes creationName third, before description, while the constructors and
            // CreateFlatFileColumn put description third. All twelve arguments here are
            // DtsxLiteral values, so swapping two of them would still compile; keep this order
            // when adding or moving arguments.
            return DtsxEmit.Instance.FlatFileColumn(
                dtsid,
                objectName,
                creationName,
                description,
                columnType,
                columnDelimiter,
                columnWidth,
                maximumWidth,
                dataType,
                dataPrecision,
                dataScale,
                textQualified
            );
        }

        #endregion

        #region Write

        /// <inheritdoc />
        public override void WriteTo(XmlWriter writer)
        {
            // Written in the Dts namespace that ReadFrom looks the attributes up in; optional
            // attributes only when present.
            var ns = Utils.Dts.NamespaceName;
            // The attributes below are written in the same order ReadFrom reads them and GetSlot
            // numbers them, so a read followed by a write keeps the attribute order of a
            // well-formed element.
            writer.WriteStartElement(NodeName, ns);
            // The three plain members are written unconditionally and dereferenced directly. This
            // method therefore expects Dtsid, ObjectName and CreationName to be set, which the
            // error-node constructors below do not do.
            writer.WriteAttributeString("DTSID", ns, Dtsid.Value.AsString());
            writer.WriteAttributeString("ObjectName", ns, ObjectName.Value.AsString());
            // IfSome runs the lambda only when the Option holds a value. An absent Description
            // produces no attribute at all rather than an empty one, and ReadFrom then reads that
            // back as absent.
            Description.IfSome(v => writer.WriteAttributeString("Description", ns, v.Value.AsString()));
            // CreationName is always written, between Description and ColumnType, even though
            // ReadFrom does not require it on input.
            writer.WriteAttributeString("CreationName", ns, CreationName.Value.AsString());
            ColumnType.IfSome(v => writer.WriteAttributeString("ColumnType", ns, v.Value.AsString()));
            ColumnDelimiter.IfSome(v => writer.WriteAttributeString("ColumnDelimiter", ns, v.Value.AsString()));
            ColumnWidth.IfSome(v => writer.WriteAttributeString("ColumnWidth", ns, v.Value.AsString()));
            MaximumWidth.IfSome(v => writer.WriteAttributeString("MaximumWidth", ns, v.Value.AsString()));
            DataType.IfSome(v => writer.WriteAttributeString("DataType", ns, v.Value.AsString()));
            DataPrecision.IfSome(v => writer.WriteAttributeString("DataPrecision", ns, v.Value.AsString()));
            DataScale.IfSome(v => writer.WriteAttributeString("DataScale", ns, v.Value.AsString()));
            TextQualified.IfSome(v => writer.WriteAttributeString("TextQualified", ns, v.Value.AsString()));
            // Closes the element opened above. No child elements are written, so everything about
            // the column is carried in attributes.
            writer.WriteEndElement();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Checks the three plain members before chaining. MemberValidation sits inside the
        /// argument list of this(...) because a constructor initializer cannot run statements
        /// first. It either returns true or throws, so the conditional always forwards dtsid
        /// unchanged. The trailing 0 only selects the protected overload, whose twelve leading
        /// parameters have the same types as these.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxFlatFileColumn(DtsxLiteral dtsid, DtsxLiteral objectName, Option<DtsxLiteral> description, DtsxLiteral creationName, Option<DtsxLiteral> columnType, Option<DtsxLiteral> columnDelimiter, Option<DtsxLiteral> columnWidth, Option<DtsxLiteral> maximumWidth, Option<DtsxLiteral> dataType, Option<DtsxLiteral> dataPrecision, Option<DtsxLiteral> dataScale, Option<DtsxLiteral> textQualified)
            : this(MemberValidation(dtsid, objectName, creationName) ? dtsid : null, objectName, description, creationName, columnType, columnDelimiter, columnWidth, maximumWidth, dataType, dataPrecision, dataScale, textQualified, 0)
        {
        }

        /// <summary>
        /// Checks only the three plain members; optional members are not checked, and blank
        /// literals pass, unlike in ReadFrom.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral dtsid, DtsxLiteral objectName, DtsxLiteral creationName)
        {
            // The nested conditionals pick the first null member in the order Dtsid, ObjectName,
            // CreationName. For example, with dtsid set but objectName and creationName both null,
            // the result is "ObjectName".
            var ERROR_Argh = dtsid == null ? "Dtsid" : objectName == null ? "ObjectName" : creationName == null ? "CreationName" : null;

            if (ERROR_Argh != null)
            {
                // The chosen name becomes the exception's ParamName. Only one missing member is
                // reported per call, even when several are null.
                throw new System.ArgumentNullException(ERROR_Argh, "DtsxFlatFileColumn must not contain null members.");
            }

            // Returning true lets the call sit in the conditional expression of a constructor
            // initializer; the false branch of that conditional is never taken.
            return true;
        }

        /// <summary>
        /// Assigns all members with no check at all. The serializer's CreateObject calls this
        /// overload directly, so deserialized nodes never pass through MemberValidation. __filler
        /// is never read; it only makes this signature differ from the validating internal one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFlatFileColumn(DtsxLiteral dtsid, DtsxLiteral objectName, Option<DtsxLiteral> description, DtsxLiteral creationName, Option<DtsxLiteral> columnType, Option<DtsxLiteral> columnDelimiter, Option<DtsxLiteral> columnWidth, Option<DtsxLiteral> maximumWidth, Option<DtsxLiteral> dataType, Option<DtsxLiteral> dataPrecision, Option<DtsxLiteral> dataScale, Option<DtsxLiteral> textQualified, int __filler)
           : base(0)
        {
            Dtsid = dtsid;
            ObjectName = objectName;
            Description = description;
            CreationName = creationName;
            ColumnType = columnType;
            ColumnDelimiter = columnDelimiter;
            ColumnWidth = columnWidth;
            MaximumWidth = maximumWidth;
            DataType = dataType;
            DataPrecision = dataPrecision;
            DataScale = dataScale;
            TextQualified = textQualified;
        }

        /// <summary>
        /// Uses the same validate-then-forward pattern as the location-free internal constructor.
        /// Here the ref LocationInfo moves to the front of the argument list, which alone tells the
        /// protected overload apart, so no filler argument is needed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxFlatFileColumn(DtsxLiteral dtsid, DtsxLiteral objectName, Option<DtsxLiteral> description, DtsxLiteral creationName, Option<DtsxLiteral> columnType, Option<DtsxLiteral> columnDelimiter, Option<DtsxLiteral> columnWidth, Option<DtsxLiteral> maximumWidth, Option<DtsxLiteral> dataType, Option<DtsxLiteral> dataPrecision, Option<DtsxLiteral> dataScale, Option<DtsxLiteral> textQualified, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dtsid, objectName, creationName) ? dtsid : null, objectName, description, creationName, columnType, columnDelimiter, columnWidth, maximumWidth, dataType, dataPrecision, dataScale, textQualified)
        {
        }

        /// <summary>
        /// Passes false to the base in the same position where the isError overload below passes
        /// its own flag, so this is the normal, non-error node that carries a source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFlatFileColumn(ref LocationInfo locationInfo, DtsxLiteral dtsid, DtsxLiteral objectName, Option<DtsxLiteral> description, DtsxLiteral creationName, Option<DtsxLiteral> columnType, Option<DtsxLiteral> columnDelimiter, Option<DtsxLiteral> columnWidth, Option<DtsxLiteral> maximumWidth, Option<DtsxLiteral> dataType, Option<DtsxLiteral> dataPrecision, Option<DtsxLiteral> dataScale, Option<DtsxLiteral> textQualified)
           : base(ref locationInfo, false)
        {
            Dtsid = dtsid;
            ObjectName = objectName;
            Description = description;
            CreationName = creationName;
            ColumnType = columnType;
            ColumnDelimiter = columnDelimiter;
            ColumnWidth = columnWidth;
            MaximumWidth = maximumWidth;
            DataType = dataType;
            DataPrecision = dataPrecision;
            DataScale = dataScale;
            TextQualified = textQualified;
        }

        /// <summary>
        /// Lets a subclass pick the error flag itself. None of the twelve members is assigned, so
        /// each keeps its default value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFlatFileColumn(ref LocationInfo locationInfo, bool isError)
           : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text; NodeFactory's CreateErrorNode(Sequence&lt;PlainAtom&gt;)
        /// calls this. No member is assigned, so the three plain members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxFlatFileColumn(Sequence<PlainAtom> text)
           : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: passes true as the error flag. NodeFactory's
        /// CreateErrorNode(ref LocationInfo) calls this constructor, and no member is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxFlatFileColumn(ref LocationInfo locationInfo)
           : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Hands a single PlainAtom to the base and, like the other non-validating constructors
        /// without member parameters, sets no member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFlatFileColumn(PlainAtom node)
           : base(node)
        {
        }

        #endregion

        #region Compound

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.FlatFileColumn;

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Dtsid),
            1 => slot.Fill(ObjectName),
            2 => Description.Fill(ref slot),
            3 => slot.Fill(CreationName),
            4 => ColumnType.Fill(ref slot),
            5 => ColumnDelimiter.Fill(ref slot),
            6 => ColumnWidth.Fill(ref slot),
            7 => MaximumWidth.Fill(ref slot),
            8 => DataType.Fill(ref slot),
            9 => DataPrecision.Fill(ref slot),
            10 => DataScale.Fill(ref slot),
            11 => TextQualified.Fill(ref slot),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 12;

        #endregion

        #region Factory

        /// <summary>
        /// Holds the NodeFactory created on the first read of the Factory property; later reads
        /// return the same instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Connects the generic factory base to this node type. Its two error-node hooks map to the
        /// text and location constructors above, and CreateBuilder wraps an existing node in a
        /// Builder seeded from that node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxFlatFileColumn, Builder>
        {
            /// <inheritdoc />
            protected override DtsxFlatFileColumn CreateErrorNode(ref LocationInfo location) => new DtsxFlatFileColumn(ref location);

            /// <inheritdoc />
            protected override DtsxFlatFileColumn CreateErrorNode(Sequence<PlainAtom> text) => new DtsxFlatFileColumn(text);

            /// <inheritdoc />
            public override Builder CreateBuilder(DtsxFlatFileColumn node) => new Builder(node);
        }

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DtsxFlatFileColumn, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DtsxFlatFileColumn Copy(DtsxLiteral dtsid = null, DtsxLiteral objectName = null, Option<DtsxLiteral>? description = null, DtsxLiteral creationName = null, Option<DtsxLiteral>? columnType = null, Option<DtsxLiteral>? columnDelimiter = null, Option<DtsxLiteral>? columnWidth = null, Option<DtsxLiteral>? maximumWidth = null, Option<DtsxLiteral>? dataType = null, Option<DtsxLiteral>? dataPrecision = null, Option<DtsxLiteral>? dataScale = null, Option<DtsxLiteral>? textQualified = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each parameter left null keeps this node's current member, so Copy() with no
            // arguments reproduces all twelve members. A plain member cannot be cleared by passing
            // null, and an optional member changes only when a non-null Option is passed.
            DtsxFlatFileColumn ret;
            {
                // CreateFlatFileColumn takes the constructor order, with description before
                // creationName, unlike the FlatFileColumn emitter method used by ReadFrom and by
                // Builder's fresh-node path.
                ret = DtsxEmit.Instance.CreateFlatFileColumn(
                    dtsid ?? Dtsid,
                    objectName ?? ObjectName,
                    description ?? Description,
                    creationName ?? CreationName,
                    columnType ?? ColumnType,
                    columnDelimiter ?? ColumnDelimiter,
                    columnWidth ?? ColumnWidth,
                    maximumWidth ?? MaximumWidth,
                    dataType ?? DataType,
                    dataPrecision ?? DataPrecision,
                    dataScale ?? DataScale,
                    textQualified ?? TextQualified);
            }

            // The finished node and the caller's token source (null by default) go to TrackCopy.
            // Builder's origin path supplies its CopyTrackerToken through this parameter.
            TrackCopy(ret, trackerTokenSource);

            return ret;
        }

        #endregion

        #region Rewrite

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs ctx.Apply over all twelve members in constructor order and builds a new node
            // from what each call returns. Arguments are positional and several share a type, so a
            // new member must be added here at the same position as in CreateFlatFileColumn.
            return DtsxEmit.Instance.CreateFlatFileColumn(
                ctx.Apply(Dtsid),
                ctx.Apply(ObjectName),
                ctx.Apply(Description),
                ctx.Apply(CreationName),
                ctx.Apply(ColumnType),
                ctx.Apply(ColumnDelimiter),
                ctx.Apply(ColumnWidth),
                ctx.Apply(MaximumWidth),
                ctx.Apply(DataType),
                ctx.Apply(DataPrecision),
                ctx.Apply(DataScale),
                ctx.Apply(TextQualified));
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition discovers it rather than
        /// code naming it. CreateObject reads members back by position only, with no names, so
        /// WriteChildren and CreateObject must keep exactly the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxFlatFileColumn>
        {
            // this ID unequivocally identifies our AST node type. Must be different to any other AST node type.
            public override long Key => uniqueKey;

            /// <inheritdoc />
            protected override void WriteChildren(DtsxFlatFileColumn node, SerializerContext ctx)
            {
                // Plain members go out through ctx.Write and come back through a cast of ctx.Read.
                // Optional members use the Option's own Serialize and Option<DtsxLiteral>.Read.
                // Turning a member from plain to optional, or back, therefore changes both
                // methods.
                ctx.Write(node.Dtsid);
                ctx.Write(node.ObjectName);
                // Description sits between ObjectName and CreationName here, matching the
                // constructor order that CreateObject feeds positionally.
                node.Description.Serialize(ctx);
                ctx.Write(node.CreationName);
                node.ColumnType.Serialize(ctx);
                node.ColumnDelimiter.Serialize(ctx);
                node.ColumnWidth.Serialize(ctx);
                node.MaximumWidth.Serialize(ctx);
                node.DataType.Serialize(ctx);
                node.DataPrecision.Serialize(ctx);
                node.DataScale.Serialize(ctx);
                node.TextQualified.Serialize(ctx);
            }

            /// <inheritdoc />
            protected override DtsxFlatFileColumn CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Calls the protected, unvalidated constructor, with 0 as the filler, so a
                // required member that reads back as null produces no exception here. A read that
                // returns something other than a DtsxLiteral fails the cast with
                // InvalidCastException.
                return new DtsxFlatFileColumn(
                    (DtsxLiteral)ctx.Read(),
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// Backs Serializer.Key and is read nowhere else in this class.
        /// </summary>
        private const long uniqueKey = 639276723910173083L;

        #endregion

        #region Builder

        /// <inheritdoc />
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxFlatFileColumn>
        {
            /// <summary>
            /// With an origin, the three plain members are always seeded, and each optional member
            /// only when its Option has a value, so absent members stay unset. Without an origin
            /// every member starts unset, and BuildImpl takes the fresh-node path.
            /// </summary>
            public Builder(DtsxFlatFileColumn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    dtsid.Value = origin.Dtsid;
                    objectName.Value = origin.ObjectName;
                    // The HasValue guard means Value is read only from an Option that holds
                    // something; the same guard repeats for every optional member below.
                    if (origin.Description.HasValue)
                    {
                        description.Value = origin.Description.Value;
                    }

                    // CreationName is seeded unconditionally, like Dtsid and ObjectName, because
                    // the node keeps it as a plain literal rather than an Option.
                    creationName.Value = origin.CreationName;
                    if (origin.ColumnType.HasValue)
                    {
                        columnType.Value = origin.ColumnType.Value;
                    }

                    if (origin.ColumnDelimiter.HasValue)
                    {
                        columnDelimiter.Value = origin.ColumnDelimiter.Value;
                    }

                    if (origin.ColumnWidth.HasValue)
                    {
                        columnWidth.Value = origin.ColumnWidth.Value;
                    }

                    if (origin.MaximumWidth.HasValue)
                    {
                        maximumWidth.Value = origin.MaximumWidth.Value;
                    }

                    if (origin.DataType.HasValue)
                    {
                        dataType.Value = origin.DataType.Value;
                    }

                    if (origin.DataPrecision.HasValue)
                    {
                        dataPrecision.Value = origin.DataPrecision.Value;
                    }

                    if (origin.DataScale.HasValue)
                    {
                        dataScale.Value = origin.DataScale.Value;
                    }

                    if (origin.TextQualified.HasValue)
                    {
                        textQualified.Value = origin.TextQualified.Value;
                    }
                }
            }

            #region TypeId

            /// <inheritdoc />
            public override int TypeId => DtsxConstants.FlatFileColumn;

            #endregion

            #region Members

            /// <summary>
            /// One holder per node member, declared in node order. Each holder can carry a plain
            /// value or a child builder; for the optional members, BuildImpl prefers the child
            /// builder when it is an IBuilder&lt;DtsxLiteral&gt;.
            /// </summary>
            private BaseBuilder.Member<DtsxLiteral> dtsid;
            private BaseBuilder.Member<DtsxLiteral> objectName;
            private BaseBuilder.Member<DtsxLiteral> description;
            private BaseBuilder.Member<DtsxLiteral> creationName;
            private BaseBuilder.Member<DtsxLiteral> columnType;
            private BaseBuilder.Member<DtsxLiteral> columnDelimiter;
            private BaseBuilder.Member<DtsxLiteral> columnWidth;
            private BaseBuilder.Member<DtsxLiteral> maximumWidth;
            private BaseBuilder.Member<DtsxLiteral> dataType;
            private BaseBuilder.Member<DtsxLiteral> dataPrecision;
            private BaseBuilder.Member<DtsxLiteral> dataScale;
            private BaseBuilder.Member<DtsxLiteral> textQualified;

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.Dtsid">Dtsid</see>.
            /// </summary>
            public DtsxLiteral Dtsid
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.dtsid.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // For a required member, a null value throws ArgumentNullException with
                    // ParamName "value" before SetValue is reached. So this property can never put
                    // a null Dtsid into the holder.
                    this.dtsid.SetValue(value ?? throw new System.ArgumentNullException("value", "Dtsid value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.Dtsid">Dtsid</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetDtsidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the holder by reference, so whatever GetBuilder stores or reads acts on
                // this builder's own field rather than on a copy of it.
                return GetBuilder(factory, ref dtsid);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.Dtsid">Dtsid</see>.
            /// </summary>
            public void SetDtsidBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                // Puts a child builder into the Dtsid holder. BuildImpl reads the three plain
                // members only through GetValue, while it checks the Builder property itself for
                // the optional members.
                dtsid.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.Dtsid">Dtsid</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetDtsidSlot()
            {
                // The static lambda captures nothing and returns a ref to the field, so the proxy
                // reaches the holder itself rather than a copy taken now.
                return CreateMemberProxy(this, static builder => ref builder.dtsid);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.ObjectName">ObjectName</see>.
            /// </summary>
            public DtsxLiteral ObjectName
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.objectName.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // Same null guard as Dtsid: ObjectName is a plain member of the node, so the
                    // builder refuses null for it.
                    this.objectName.SetValue(value ?? throw new System.ArgumentNullException("value", "ObjectName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.ObjectName">ObjectName</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same by-reference access as the Dtsid builder, applied to the ObjectName holder.
                return GetBuilder(factory, ref objectName);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.ObjectName">ObjectName</see>.
            /// </summary>
            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                objectName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.ObjectName">ObjectName</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetObjectNameSlot()
            {
                // Like the Dtsid slot, the proxy reaches the objectName field through a
                // ref-returning static lambda.
                return CreateMemberProxy(this, static builder => ref builder.objectName);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.Description">Description</see>.
            /// </summary>
            public DtsxLiteral Description
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.description.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // Optional member: null is accepted and stored, unlike in the three required
                    // setters. Whether null then means "absent" is decided when BuildImpl hands
                    // the value on.
                    this.description.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.Description">Description</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref description);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.Description">Description</see>.
            /// </summary>
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                // A child builder set here takes precedence in BuildImpl over any Description
                // value set through the property, as long as its Build returns non-null.
                description.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.Description">Description</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.description);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.CreationName">CreationName</see>.
            /// </summary>
            public DtsxLiteral CreationName
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.creationName.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // CreationName gets the null guard even though ReadFrom does not require the
                    // attribute, matching MemberValidation, which rejects a null CreationName.
                    this.creationName.SetValue(value ?? throw new System.ArgumentNullException("value", "CreationName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.CreationName">CreationName</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref creationName);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.CreationName">CreationName</see>.
            /// </summary>
            public void SetCreationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                creationName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.CreationName">CreationName</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetCreationNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.creationName);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.ColumnType">ColumnType</see>.
            /// </summary>
            public DtsxLiteral ColumnType
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.columnType.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // No null guard, as for every optional member; the same holds for
                    // ColumnDelimiter through TextQualified below.
                    this.columnType.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.ColumnType">ColumnType</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnType);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.ColumnType">ColumnType</see>.
            /// </summary>
            public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                // Overrides a plain ColumnType value during BuildImpl whenever this builder is an
                // IBuilder<DtsxLiteral> and its Build returns non-null.
                columnType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.ColumnType">ColumnType</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetColumnTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.columnType);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.ColumnDelimiter">ColumnDelimiter</see>.
            /// </summary>
            public DtsxLiteral ColumnDelimiter
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.columnDelimiter.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // Accepts null like the other optional setters; BuildImpl then falls back to
                    // this stored value only when no usable child builder is set.
                    this.columnDelimiter.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.ColumnDelimiter">ColumnDelimiter</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetColumnDelimiterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnDelimiter);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.ColumnDelimiter">ColumnDelimiter</see>.
            /// </summary>
            public void SetColumnDelimiterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                columnDelimiter.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.ColumnDelimiter">ColumnDelimiter</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetColumnDelimiterSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.columnDelimiter);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.ColumnWidth">ColumnWidth</see>.
            /// </summary>
            public DtsxLiteral ColumnWidth
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.columnWidth.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // Stores ColumnWidth as given. The literal's text is not parsed or
                    // range-checked anywhere in this class.
                    this.columnWidth.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.ColumnWidth">ColumnWidth</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetColumnWidthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnWidth);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.ColumnWidth">ColumnWidth</see>.
            /// </summary>
            public void SetColumnWidthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                columnWidth.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.ColumnWidth">ColumnWidth</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetColumnWidthSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.columnWidth);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.MaximumWidth">MaximumWidth</see>.
            /// </summary>
            public DtsxLiteral MaximumWidth
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.maximumWidth.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // MaximumWidth is likewise stored as a literal, with no comparison against
                    // ColumnWidth.
                    this.maximumWidth.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.MaximumWidth">MaximumWidth</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetMaximumWidthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref maximumWidth);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.MaximumWidth">MaximumWidth</see>.
            /// </summary>
            public void SetMaximumWidthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                maximumWidth.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.MaximumWidth">MaximumWidth</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetMaximumWidthSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.maximumWidth);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.DataType">DataType</see>.
            /// </summary>
            public DtsxLiteral DataType
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.dataType.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // DataType is kept as a literal like the other members; this class does not
                    // interpret it.
                    this.dataType.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.DataType">DataType</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dataType);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.DataType">DataType</see>.
            /// </summary>
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                dataType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.DataType">DataType</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetDataTypeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.dataType);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.DataPrecision">DataPrecision</see>.
            /// </summary>
            public DtsxLiteral DataPrecision
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.dataPrecision.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // DataPrecision and DataScale below are independent optional literals; neither
                    // setter checks the other.
                    this.dataPrecision.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.DataPrecision">DataPrecision</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetDataPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dataPrecision);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.DataPrecision">DataPrecision</see>.
            /// </summary>
            public void SetDataPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                dataPrecision.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.DataPrecision">DataPrecision</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetDataPrecisionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.dataPrecision);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.DataScale">DataScale</see>.
            /// </summary>
            public DtsxLiteral DataScale
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.dataScale.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    this.dataScale.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.DataScale">DataScale</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetDataScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dataScale);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.DataScale">DataScale</see>.
            /// </summary>
            public void SetDataScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                dataScale.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.DataScale">DataScale</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetDataScaleSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.dataScale);
            }

            /// <summary>
            /// Gets or sets the <see cref="DtsxFlatFileColumn.TextQualified">TextQualified</see>.
            /// </summary>
            public DtsxLiteral TextQualified
            {
                [System.Diagnostics.Contracts.Pure]
                get
                {
                    return this.textQualified.Value;
                }

                [System.Diagnostics.Contracts.Pure]
                set
                {
                    // Last holder in node order; its position matches slot 11 in GetSlot and the
                    // last Option read in CreateObject.
                    this.textQualified.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for the <see cref="DtsxFlatFileColumn.TextQualified">TextQualified</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public TBuilder GetTextQualifiedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref textQualified);
            }

            /// <summary>
            /// Sets the builder for the <see cref="DtsxFlatFileColumn.TextQualified">TextQualified</see>.
            /// </summary>
            public void SetTextQualifiedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                textQualified.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member slot for the <see cref="DtsxFlatFileColumn.TextQualified">TextQualified</see>.
            /// </summary>
            [System.Diagnostics.Contracts.Pure]
            public MemberProxy<DtsxLiteral> GetTextQualifiedSlot()
            {
                // Same ref-returning static lambda pattern as the other slot getters, pointing at
                // the textQualified field.
                return CreateMemberProxy(this, static builder => ref builder.textQualified);
            }

            #endregion

            #region Build

            /// <inheritdoc />
            protected override DtsxFlatFileColumn BuildImpl()
            {
                // With an origin, the result comes from Origin.Copy, so members still holding
                // their seeded values reproduce the origin's members. CopyTrackerToken is passed
                // on to TrackCopy.
                if (Origin != null)
                {
                    // Arguments follow Copy's order, with description third. For each optional
                    // member, a child builder that is an IBuilder<DtsxLiteral> wins over the
                    // stored value, and the stored value is used only when there is no such
                    // builder or its Build returns null.
                    return Origin.Copy(
                        dtsid.GetValue(),
                        objectName.GetValue(),
                        (description.Builder as IBuilder<DtsxLiteral>)?.Build() ?? description.Value,
                        creationName.GetValue(),
                        (columnType.Builder as IBuilder<DtsxLiteral>)?.Build() ?? columnType.Value,
                        (columnDelimiter.Builder as IBuilder<DtsxLiteral>)?.Build() ?? columnDelimiter.Value,
                        (columnWidth.Builder as IBuilder<DtsxLiteral>)?.Build() ?? columnWidth.Value,
                        (maximumWidth.Builder as IBuilder<DtsxLiteral>)?.Build() ?? maximumWidth.Value,
                        (dataType.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dataType.Value,
                        (dataPrecision.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dataPrecision.Value,
                        (dataScale.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dataScale.Value,
                        (textQualified.Builder as IBuilder<DtsxLiteral>)?.Build() ?? textQualified.Value,
                        CopyTrackerToken
                    );
                }

                // Only this fresh-node path translates ArgumentNullException; exceptions from the
                // origin path above reach the caller unchanged.
                try
                {
                    // Here the emitter order applies, with creationName third, as in ReadFrom. The
                    // catch below covers the GetValue calls and the emitter call alike.
                    return DtsxEmit.Instance.FlatFileColumn(
                        dtsid.GetValue(),
                        objectName.GetValue(),
                        creationName.GetValue(),
                        (description.Builder as IBuilder<DtsxLiteral>)?.Build() ?? description.Value,
                        (columnType.Builder as IBuilder<DtsxLiteral>)?.Build() ?? columnType.Value,
                        (columnDelimiter.Builder as IBuilder<DtsxLiteral>)?.Build() ?? columnDelimiter.Value,
                        (columnWidth.Builder as IBuilder<DtsxLiteral>)?.Build() ?? columnWidth.Value,
                        (maximumWidth.Builder as IBuilder<DtsxLiteral>)?.Build() ?? maximumWidth.Value,
                        (dataType.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dataType.Value,
                        (dataPrecision.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dataPrecision.Value,
                        (dataScale.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dataScale.Value,
                        (textQualified.Builder as IBuilder<DtsxLiteral>)?.Build() ?? textQualified.Value
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    // The caught ArgumentNullException is handed to GetMissingMemberException, and
                    // the exception it returns is what the caller receives.
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }

        #endregion
    }
}
