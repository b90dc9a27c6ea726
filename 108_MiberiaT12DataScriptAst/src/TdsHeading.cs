/*
 * Defines the syntax-tree node for a BTEQ HEADING statement. The node has an optional leading
 * point operator, an optional SET keyword, a required heading-or-head keyword and an optional
 * argument. The public constructors check that the keyword is not null before the base constructor
 * runs; the error constructors build placeholder nodes. The four children are exposed as slots in
 * a fixed order, and the serializer writes and reads them in that same order. Copy and the nested
 * Builder create new nodes through TdsEmit. The Builder stores point and SET only as presence
 * flags and the keyword as its enum kind.
 */
#pragma warning disable 109 // Member hides inherited member; missing new declaration.

namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using SnowFlake.Common.Script.Ast;

    [Category("BTEQ", true, false)]
    [GrammarElement("HEADING", true, false)]
    public class TdsHeading : TdsStatWithSet, IBteqAst
        , ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// Required on any node built by the validating constructors. Argument may be an empty
        /// Option.
        /// </summary>
        public readonly TdsHeadingOrHeadKeywords HeadingOrHead;
        public readonly Option<ITdsHeadingArgument> Argument;

        public const string NodeName = "Heading";

        #region Construction and initialization

        /// <summary>
        /// Returned as the serializer Key, so that a serialized stream can be matched back to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723738599373L;

        /// <summary>
        /// Throws ArgumentNullException naming HeadingOrHead when it is null, and otherwise returns
        /// true. Because it returns a bool, it can sit inside a conditional expression in a
        /// constructor initializer, so the check runs before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsHeadingOrHeadKeywords headingOrHead)
        {
            string culprit =
                 (headingOrHead == null ? "HeadingOrHead" : null)
                 ;

            if (culprit != null)
                throw new ArgumentNullException(culprit,
                    "TdsHeading must not contain null members.");

            return true;
        }

        /// <summary>
        /// The ternary exists only to run MemberValidation first. The method either throws or
        /// returns true, so point always passes through unchanged. The trailing 0 selects the
        /// filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsHeading(Option<TdsOperator> point, Option<TdsKeyword> set, TdsHeadingOrHeadKeywords headingOrHead, Option<ITdsHeadingArgument> argument) : this(MemberValidation(headingOrHead) ? point : default, set, headingOrHead, argument, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsHeading(Option<TdsOperator> point, Option<TdsKeyword> set, TdsHeadingOrHeadKeywords headingOrHead, Option<ITdsHeadingArgument> argument, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(headingOrHead) ? point : default, set, headingOrHead, argument) { }

        /// <summary>
        /// __filler only separates this overload from the internal one with the same first four
        /// parameters. It skips the initializer-level null check and relies on the Contract.Assert
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsHeading(Option<TdsOperator> point, Option<TdsKeyword> set, TdsHeadingOrHeadKeywords headingOrHead, Option<ITdsHeadingArgument> argument, int __filler) : base(point, set, 0)
        {
            HeadingOrHead = headingOrHead;
            Argument = argument;
            Contract.Assert(MemberValidation(headingOrHead));
        }

        [ExcludeFromCodeCoverage]
        protected TdsHeading(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsHeadingOrHeadKeywords headingOrHead, Option<ITdsHeadingArgument> argument)
            : base(ref locationInfo, point, set)
        {
            HeadingOrHead = headingOrHead;
            Argument = argument;
            Contract.Assert(MemberValidation(headingOrHead));
        }

        /// <summary>
        /// Error-node constructors leave HeadingOrHead null and Argument at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsHeading(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsHeading(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsHeading(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsHeading(PlainAtom node) : base(node) { }

        #endregion Construction and initialization

        #region Compound node specific

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.Heading; }
        }

        /// <summary>
        /// Index 0 is point, 1 is SET, 2 is the keyword and 3 is the argument. Optional members
        /// fill the slot themselves and may be empty. This order must agree with SlotCount and with
        /// the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Point.Fill(ref slot);
                case 1:
                    return Set.Fill(ref slot);
                case 2:
                    return slot.Fill(HeadingOrHead);
                case 3:
                    return Argument.Fill(ref slot);
                default:
                    // Any index outside 0..3 lands here.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion Compound node specific

        #region Node Factory
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsHeading, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsHeading, Builder>
        {
            /// <summary>
            /// Error nodes come from the constructors that pass isError true or wrap raw text.
            /// </summary>
            protected override TdsHeading CreateErrorNode(ref LocationInfo location)
            {
                return new TdsHeading(ref location);
            }

            protected override TdsHeading CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsHeading(text);
            }

            public override Builder CreateBuilder(TdsHeading node)
            {
                return new Builder(node);
            }
        }
        #endregion Node Factory

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsHeading>
        {
            public override long Key
            {
                get { return TdsHeading.uniqueKey; }
            }

            /// <summary>
            /// Writes point, SET, keyword, argument in that order. CreateObject reads them back in
            /// the same order, so reordering either side breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(TdsHeading node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write<TdsHeadingOrHeadKeywords>(node.HeadingOrHead);
                node.Argument.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the filler constructor, so the null check on the keyword happens only
            /// in its Contract.Assert.
            /// </summary>
            protected override TdsHeading CreateObject(SerializerContext ctx)
            {
                return new TdsHeading(
                    Option<TdsOperator>.Read(ctx),
                    Option<TdsKeyword>.Read(ctx),
                    (TdsHeadingOrHeadKeywords)ctx.Read(),
                    Option<ITdsHeadingArgument>.Read(ctx),
                    0);
            }
        }
        #endregion Serialization

        #region Traits Implementation

        /// <summary>
        /// Passing null for the keyword and argument makes Copy keep the current ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, set, default(HeadingOrHeadKeywords?), default(Option<ITdsHeadingArgument>?), trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, default(bool?), default(HeadingOrHeadKeywords?), default(Option<ITdsHeadingArgument>?), trackerTokenSource);
        }

        /// <summary>
        /// A null parameter keeps the current member. For point and set, true creates a fresh
        /// Operator.Point or Keyword.Set token, even when one is already present, and false empties
        /// it. For example, Copy(set: false) keeps point, keyword and argument and drops SET. A
        /// non-null headingOrHead is rebuilt as a new token with default comments. A non-null
        /// argument is used as given, including an empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsHeading Copy(bool? point = default(bool?), bool? set = default(bool?), HeadingOrHeadKeywords? headingOrHead = default(HeadingOrHeadKeywords?), Option<ITdsHeadingArgument>? argument = default(Option<ITdsHeadingArgument>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsHeading copy = TdsEmit.Instance.CreateHeading(
                point.HasValue ? point.Value ? Operator.Point : Option<TdsOperator>.Empty : Point,
                set.HasValue ? set.Value ? Keyword.Set : Option<TdsKeyword>.Empty : Set,
                headingOrHead == null ? HeadingOrHead : TdsEmit.Instance.HeadingOrHeadKeywords((HeadingOrHeadKeywords)headingOrHead, default(Comments)),
                argument == null ? Argument : argument.Value);
            // Registers the copy with trackerTokenSource, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateHeading(
                ctx.Apply(Point),
                ctx.Apply(Set),
                ctx.Apply(HeadingOrHead),
                ctx.Apply(Argument));
        }

        #endregion Traits Implementation

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsHeading>
        
        {
            /// <summary>
            /// Only presence is recorded. Null means "keep whatever the origin has" when Copy runs.
            /// </summary>
            bool? point;
            bool? set;
            /// <summary>
            /// Stored as an enum kind rather than a token. A new builder starts at the enum
            /// default.
            /// </summary>
            HeadingOrHeadKeywords headingOrHead;
            /// <summary>
            /// Holds either a finished argument or a nested builder. BuildImpl prefers the
            /// builder's output.
            /// </summary>
            Member<ITdsHeadingArgument> argument;

            public Builder(TdsHeading origin = null) : base(origin)
            {
                if (origin != null)
                {
                    point = origin.Point.HasValue ? true : null;
                    set = origin.Set.HasValue ? true : null;
                    // Converts the origin token's Kind back to the enum, so the builder loses that
                    // token's comments.
                    headingOrHead = (HeadingOrHeadKeywords)origin.HeadingOrHead.Kind;
                    if (origin.Argument.HasValue)
                        this.argument.Value = origin.Argument.Value;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.Heading; }
            }

            public bool? Point
            {
                get { return this.point; }
                set { this.point = value; SetModified(); }
            }

            public bool? Set
            {
                get { return this.set; }
                set { this.set = value; SetModified(); }
            }

            public HeadingOrHeadKeywords HeadingOrHead
            {
                get { return this.headingOrHead; }
                set { var origin = Origin; this.headingOrHead = value; SetModified(); }
            }

            public ITdsHeadingArgument Argument
            {
                get { return this.argument.Value; }
                set { this.argument.SetValue(value, this); }
            }

            public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITdsHeadingArgument where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.argument);
            }

            public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITdsHeadingArgument
            {
                this.argument.SetBuilder(builder, this);
            }

            public MemberProxy<ITdsHeadingArgument> GetArgumentSlot()
            {
                return CreateMemberProxy(this, _ => { return ref _.argument; });
            }

            /// <summary>
            /// With an origin, the node is built by Copy. headingOrHead is never null at that
            /// point, so the keyword token is always re-emitted. When point or set is true, a new
            /// token replaces the original.
            /// </summary>
            protected override TdsHeading BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        point: point,
                        set: set,
                        headingOrHead: headingOrHead,
                        argument: Option.New(this.argument.Builder?.Build() ?? this.argument.Value),
                        trackerTokenSource: this.CopyTrackerToken);

                // Without an origin, TdsEmit.Heading builds the node. An ArgumentNullException
                // from a missing member is turned into the builder's missing-member exception.
                try
                {
                    return TdsEmit.Instance.Heading(
                        this.headingOrHead,
                        point,
                        set,
                        this.argument.Builder?.Build() ?? this.argument.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder
    }
}
