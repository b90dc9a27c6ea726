/*
 * Immutable syntax node for the BTEQ WIDTH command. It holds an optional leading point operator
 * and an optional SET keyword, both inherited from TdsStatWithSet, followed by the WIDTH keyword
 * and a literal N. Its four children are exposed as slots in that order, and the serializer writes
 * and reads them in the same order. Edits go through Copy, which the base-class copy hooks and the
 * nested Builder also use, and which rebuilds a node through TdsEmit. Only the validating
 * constructors reject a null WIDTH keyword or a null N.
 */
#pragma warning disable 1591
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    using Miberia.T12Data.Sql.Ast;
    using Miberia.Assessment.AssessmentMode.Attributes;


    using static Miberia.T12Data.Script.Ast.TdsConstants;

    using AST = Zenletia.Common.AST;

    /// <summary>
    /// Category and grammar attributes tag the node as the BTEQ WIDTH element.
    /// </summary>
    [Category("BTEQ", true, false)]
    [GrammarElement("WIDTH", true, false)]
    public class TdsWidth : TdsStatWithSet, IBteqAst
    {
        /// <summary>
        /// Slot 2; always reused unchanged by Copy.
        /// </summary>
        public readonly TdsKeyword Width;
        /// <summary>
        /// Slot 3; Copy and the Builder can replace it with a different literal.
        /// </summary>
        public readonly TdsLiteral N;

        public const string NodeName = "Width";

        static Factory<TdsWidth, TdsWidth.Builder> factory;

        /// <summary>
        /// Returns true or throws, so the ternary at each call site always passes point through;
        /// width is checked before n.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword width, TdsLiteral n)
        {
            string missing;
            // When width is null, the exception's parameter name is NodeName, which is "Width".
            if (width == null)
                missing = NodeName;
            else if (n == null)
                missing = "N";
            else
                return true;
            throw new ArgumentNullException(missing, $"{nameof(TdsWidth)} must not contain null members.");
        }

        // Initializing constructor
        [ExcludeFromCodeCoverage]
        internal TdsWidth(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword width, TdsLiteral n) : this(MemberValidation(width, n) ? point : default, set, width, n, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsWidth(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword width, TdsLiteral n, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(width, n) ? point : default, set, width, n) { }

        /// <summary>
        /// Filler-argument overload with no null checks; used by the validating constructor and by
        /// the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsWidth(
            Option<TdsOperator> point
            , Option<TdsKeyword> set
            , TdsKeyword width
            , TdsLiteral n
            , int __filler)
            : base(point, set, 0)
        {
            this.Width = width;
            this.N = n;
        }

        // Initializing constructor
        [ExcludeFromCodeCoverage]
        protected TdsWidth(
            ref AST.LocationInfo locationInfo
            , Option<TdsOperator> point
            , Option<TdsKeyword> set
            , TdsKeyword width
            , TdsLiteral n)
            : base(ref locationInfo, point, set)
        {
            this.Width = width;
            this.N = n;
        }

        // Error node constructor
        [ExcludeFromCodeCoverage]
        protected TdsWidth(ref AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        // Error node constructor
        [ExcludeFromCodeCoverage]
        protected internal TdsWidth(Sequence<PlainAtom> text)
            : base(text) { }

        // Error node constructor
        [ExcludeFromCodeCoverage]
        protected internal TdsWidth(ref AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        // Reconstructor
        [ExcludeFromCodeCoverage]
        protected TdsWidth(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.Width; } }

        /// <summary>
        /// Slots 0 and 1 are options, and Fill handles the case where they are empty; the cases
        /// must match SlotCount and cover indexes 0..3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref AST.Slot slot)
        {
            switch (index)
            {
                case 0: return this.Point.Fill(ref slot);
                case 1: return this.Set.Fill(ref slot);
                case 2: return slot.Fill(this.Width);
                case 3: return slot.Fill(this.N);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsWidth, TdsWidth.Builder> Factory
        {
            // The NodeFactory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Copy requests coming through the base class keep Width and N, and change only point and
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(point: point, set: set, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(point: point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// For each bool? argument, null keeps the current option, true creates a new Point
        /// operator or SET keyword, and false empties it. For example, Copy(point: false) on ".SET
        /// WIDTH 80" keeps SET, WIDTH and 80 and drops the point. A null n keeps the current
        /// literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsWidth Copy(
            bool? point = null,
            bool? set = null,
            TdsLiteral n = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateWidth(point != null ? point.Value ? (Option<TdsOperator>)((TdsOperator)Operator.Point) : Option.Empty : this.Point, set != null ? set.Value ? (Option<TdsKeyword>)((TdsKeyword)Keyword.Set) : Option.Empty : this.Set, this.Width, n != null ? n : this.N);
            // Links the original node to its copy through the given token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over all four children, including the optional ones, and emits a
            // new node from the results.
            return TdsEmit.Instance.CreateWidth(ctx.Apply(this.Point), ctx.Apply(this.Set), ctx.Apply(this.Width), ctx.Apply(this.N));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsWidth, TdsWidth.Builder>
        {
            protected override TdsWidth CreateErrorNode(ref AST.LocationInfo location)
            {
                return new TdsWidth(ref location);
            }

            protected override TdsWidth CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsWidth(text);
            }

            public override TdsWidth.Builder CreateBuilder(TdsWidth node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported so MEF composition discovers it; the Key has to stay unique and unchanged for
        /// stored data to resolve to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsWidth>
        {
            const long uniqueKey = 639276723738826349;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order, with the options serialized through their own
            /// methods; CreateObject must read them back in the same order.
            /// </summary>
            protected override void WriteChildren(TdsWidth node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.Width);
                ctx.Write(node.N);
            }

            /// <summary>
            /// Goes through the filler constructor, so deserialized nodes skip the null-member
            /// check.
            /// </summary>
            protected override TdsWidth CreateObject(SerializerContext ctx)
            {
                // Fields are initialized in declaration order, except read-only fields
                // whose initializations have been lifted up to constructor.
                return new TdsWidth(
                    // point
                    Option<TdsOperator>.Read(ctx),
                    // set
                    Option<TdsKeyword>.Read(ctx),
                    // width
                    (TdsKeyword)ctx.Read(),
                    // n
                    (TdsLiteral)ctx.Read(),
                    // filler
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsWidth>
        {
            /// <summary>
            /// Point and set become true only when the origin has them; otherwise they stay null,
            /// which Copy treats as keeping the origin's empty option. N is taken from the origin.
            /// </summary>
            public Builder(TdsWidth origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        this.point = origin.Point.HasValue;
                    }

                    if (origin.Set.HasValue)
                    {
                        this.set = origin.Set.HasValue;
                    }
                    this.n = origin.N;
                }
            }

            public override int TypeId { get { return TdsConstants.Width; } }

            bool? point;
            public bool? Point
            {
                get { return this.point; }
                set
                {
                    this.point = value;
                    this.SetModified();
                }
            }

            bool? set;
            public bool? Set
            {
                get { return this.set; }
                set
                {
                    this.set = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Null is allowed only when editing an existing node; at build time a null N then
            /// means the origin's literal is kept.
            /// </summary>
            TdsLiteral n;
            public TdsLiteral N
            {
                get { return this.n; }
                set
                {
                    // Validation
                    if (this.Origin == null)
                    {
                        if (value == null)
                        {
                            throw new ArgumentNullException(nameof(value), "N value can't be null.");
                        }
                    }

                    this.n = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the builder's values are passed to Copy, where null means keep.
            /// Without one, the node is emitted from N, the point and set flags and the builder's
            /// comments.
            /// </summary>
            protected override TdsWidth BuildImpl()
            {
                if (this.Origin != null)
                    {
                    return this.Origin.Copy(point: this.point, set: this.set, n: this.n, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdsEmit.Instance.Width(this.n, point: this.point, set: this.set, comments: this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A null-member failure from the emitter is reported as the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
