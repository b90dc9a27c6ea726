/*
 * Represents an export statement as an immutable syntax-tree node with five children: an optional
 * leading point operator, the export keyword, a name keyword, an optional equals operator and a
 * path. New nodes come from the validating internal constructors, the nested Serializer, the
 * error-node factory or the Builder. Copy and Replace never change a node; they emit a new one
 * through TdsEmit. GetSlot, Replace and the Serializer all visit the children in the same order,
 * point, export, name, equals, filename, so a change to one must be made to all three.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsExportWithUserDefineName : TdsExport, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// Held as a keyword node here, while Copy and Builder take the name as an
        /// OutDirOrSSystemKeywords value and turn it into a node through TdsEmit.
        /// </summary>
        [AfterAttribute("Export")]
        public readonly TdsOutDirOrSSystemKeywords Name;
        /// <summary>
        /// Empty when the statement has no equals operator. GetSlot and the Serializer let the
        /// Option fill or write itself, so an empty value still takes its slot.
        /// </summary>
        public readonly Option<TdsOperator> Equals;
        public readonly TdsPath Filename;

        public const string NodeName = "ExportWithUserDefineName";

        /// <summary>
        /// Returned as Serializer.Key, so serialized data for this node type is matched to this
        /// serializer.
        /// </summary>
        private const long uniqueKey = 639276723738570882L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword export,
            TdsOutDirOrSSystemKeywords name,
            TdsPath filename)
        {
            // Checks run in the order export, name, filename, so only the first null member is
            // reported. Point and equals are Options and are not checked here.
            string nullMemberName = null;
            if (export == null)
            {
                nullMemberName = TdsExport.NodeName;
            }
            else if (name == null)
            {
                nullMemberName = nameof(Name);
            }
            else if (filename == null)
            {
                nullMemberName = nameof(Filename);
            }

            if (nullMemberName != null)
            {
                // When export is null, the parameter name in the exception is the base node's
                // name, not a member name.
                throw new ArgumentNullException(nullMemberName, nameof(TdsExportWithUserDefineName) + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// MemberValidation runs inside the argument list, so it throws before any base constructor
        /// runs. It returns only true, so point always passes through unchanged. The trailing 0
        /// selects the unvalidated constructor below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportWithUserDefineName(Option<TdsOperator> point, TdsKeyword export, TdsOutDirOrSSystemKeywords name, Option<TdsOperator> equals, TdsPath filename) : this(MemberValidation(export, name, filename) ? point : default, export, name, equals, filename, 0) { }

        /// <summary>
        /// Same validate-then-forward pattern as above, but the caller's location info is kept.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsExportWithUserDefineName(Option<TdsOperator> point, TdsKeyword export, TdsOutDirOrSSystemKeywords name, Option<TdsOperator> equals, TdsPath filename, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(export, name, filename) ? point : default, export, name, equals, filename) { }

        /// <summary>
        /// The __filler argument only sets this overload apart from the validating one. It checks
        /// nothing, which is why the Serializer calls it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsExportWithUserDefineName(
            Option<TdsOperator> point,
            TdsKeyword export,
            TdsOutDirOrSSystemKeywords name,
            Option<TdsOperator> equals,
            TdsPath filename, int __filler)
            : base(point, export, 0)
        {
            Name = name;
            Equals = equals;
            Filename = filename;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsExportWithUserDefineName(
            ref LocationInfo locationInfo,
            Option<TdsOperator> point,
            TdsKeyword export,
            TdsOutDirOrSSystemKeywords name,
            Option<TdsOperator> equals,
            TdsPath filename)
            : base(
                  ref locationInfo,
                  point,
                  export)
        {
            Name = name;
            Equals = equals;
            Filename = filename;

        }

        /// <summary>
        /// Error-node constructors leave Name, Equals and Filename at their defaults, so code
        /// reading an error node cannot assume these members are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsExportWithUserDefineName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsExportWithUserDefineName(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Always marks the node as an error; the factory's CreateErrorNode uses this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsExportWithUserDefineName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsExportWithUserDefineName(PlainAtom node)
            : base(node)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.ExportWithUserDefineName; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Option members fill the slot themselves and may be empty, while the required members
            // go through slot.Fill. Any index above 4 throws.
            switch (index)
            {
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(Export);
                case 2: return slot.Fill(Name);
                case 3: return Equals.Fill(ref slot);
                case 4: return slot.Fill(Filename);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases GetSlot handles.
            get { return 5; }
        }

        /// <summary>
        /// Built on first access and kept in the static field after that.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsExportWithUserDefineName, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsExport CopyExport(
            bool? point,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point: point, trackerTokenSource: trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(
            bool? point,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point: point, trackerTokenSource: trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsExportWithUserDefineName Copy(
            bool? point = default,
            OutDirOrSSystemKeywords? name = default,
            bool? equals = default,
            TdsPath filename = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Point and equals are three-way switches: true forces the operator, false removes it,
            // and null keeps the current one. For example, Copy(equals: false) on a node that has
            // an equals operator returns a node without it, with every other child reused. A null
            // name or filename also keeps the current child.
            var result = TdsEmit.Instance.CreateExportWithUserDefineName(
                point: point == true ? Operator.Point : (point == false ? Option.Empty : Point),
                export: Export,
                name: !name.HasValue ?
                    Name : TdsEmit.Instance.OutDirOrSSystemKeywords(name.Value),
                equals: equals == true ? Operator.Equals : (equals == false ? Option.Empty : Equals),
                filename: filename ?? Filename
            );
            // Records the link between this node and its copy with the tracker source the caller
            // gave, if any.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context in slot order, and a new node is
            // emitted from the results.
            return TdsEmit.Instance.CreateExportWithUserDefineName(
                ctx.Apply(Point),
                ctx.Apply(Export),
                ctx.Apply(Name),
                ctx.Apply(Equals),
                ctx.Apply(Filename)
            );
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsExportWithUserDefineName, Builder>
        {
            /// <summary>
            /// The two CreateErrorNode overrides build error nodes from a location or from raw
            /// text. CreateBuilder starts a Builder from an existing node.
            /// </summary>
            protected override TdsExportWithUserDefineName CreateErrorNode(
                ref LocationInfo location) => new TdsExportWithUserDefineName(ref location);

            protected override TdsExportWithUserDefineName CreateErrorNode(
                Sequence<PlainAtom> text) => new TdsExportWithUserDefineName(text);

            public override Builder CreateBuilder(
                TdsExportWithUserDefineName node) => new Builder(node);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsExportWithUserDefineName>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdsExportWithUserDefineName node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject.
                node.Point.Serialize(ctx);
                ctx.Write(node.Export);
                ctx.Write(node.Name);
                node.Equals.Serialize(ctx);
                ctx.Write(node.Filename);
            }

            protected override TdsExportWithUserDefineName CreateObject(SerializerContext ctx)
            {
                // Reads children back in the order they were written. The filler constructor is
                // used, so deserialized nodes skip the null-member check.
                return new TdsExportWithUserDefineName(
                    Option<TdsOperator>.Read(ctx),
                    (TdsKeyword)ctx.Read(),
                    (TdsOutDirOrSSystemKeywords)ctx.Read(),
                    Option<TdsOperator>.Read(ctx),
                    (TdsPath)ctx.Read(),
                    0
                );
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsExportWithUserDefineName>
        {
            public Builder(TdsExportWithUserDefineName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Point and equals are only set when the origin has them; otherwise they stay
                    // null. BuildImpl then passes null to Copy, which keeps the origin's empty
                    // operator.
                    if (origin.Point.HasValue)
                        point = origin.Point.HasValue;
                    // The name keyword is stored as its Kind, cast to the enum. BuildImpl turns it
                    // back into a node through Copy or TdsEmit.
                    name = (OutDirOrSSystemKeywords)origin.Name.Kind;
                    if (origin.Equals.HasValue)
                        equals = origin.Equals.HasValue;
                    filename.Value = origin.Filename;
                }
            }

            public override int TypeId { get { return TdsConstants.ExportWithUserDefineName; } }

            bool? point;
            public bool? Point
            {
                get { return point; }
                set { point = value; SetModified(); }
            }

            OutDirOrSSystemKeywords name;
            public OutDirOrSSystemKeywords Name
            {
                get { return name; }
                set { var origin = Origin; name = value; SetModified(); }
            }

            bool? equals;
            public bool? Equals
            {
                get { return equals; }
                set { equals = value; SetModified(); }
            }

            BaseBuilder.Member<TdsPath> filename;
            public TdsPath Filename
            {
                get { return filename.Value; }
                // Null is rejected here, so only a builder never given a filename reaches
                // BuildImpl without one.
                set => filename.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Filename value can't be null."), this);
            }

            public TBuilder GetFilenameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsPath
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref filename);
            }

            public TdsPath.Builder GetFilenameBuilder() { return GetFilenameBuilder(TdsPath.Factory); }

            public void SetFilenameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsPath
            {
                filename.SetBuilder(builder, this);
            }

            public MemberProxy<TdsPath> GetFilenameSlot()
            {
                return CreateMemberProxy(this,
                    new MemberAccessor<TdsPath, Builder>(builder => ref builder.filename));
            }

            protected override TdsExportWithUserDefineName BuildImpl()
            {
                // With an origin, the builder edits by copying. A nested filename builder, if one
                // is set, takes precedence over the stored path.
                if (Origin != null)
                {
                    return Origin.Copy(
                        point: point,
                        name: name,
                        equals: equals,
                        filename: (filename.Builder as IBuilder<TdsPath>)?.Build() ?? filename.Value,
                        trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a fresh node is emitted along with the builder's
                    // comments. An ArgumentNullException from a missing member, such as an unset
                    // filename, is converted through GetMissingMemberException.
                    return TdsEmit.Instance.ExportWithUserDefineName(
                        name,
                        point: point,
                        equals: equals,
                        filename: (filename.Builder as IBuilder<TdsPath>)?.Build() ?? filename.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
