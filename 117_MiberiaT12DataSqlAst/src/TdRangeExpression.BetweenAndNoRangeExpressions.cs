/*
 * Defines two syntax-tree nodes for a range expression: one holds a BETWEEN keyword, a
 * comma-separated sequence of start items and an optional unknown value, and the other wraps a
 * single no-range node. The internal constructors check required members and throw
 * ArgumentNullException naming the first null field. Traversal reaches children through numbered
 * slots, and Copy and Replace produce new nodes through TdEmit. An exported serializer writes
 * children in slot order and reads them back in that same order. Each nested Builder holds
 * editable members and turns them into a new node in BuildImpl.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node for the BETWEEN form of a range expression, with three children exposed in slot order:
    /// Between, ExpressionSequence, UnknownValue.
    /// </summary>
    public class TdRangeExpressionBetween
        : TdAbstractRangeExpression
    {
        /// <summary>
        /// Required keyword token, and the only member Copy can't replace: Copy always reuses this
        /// instance.
        /// </summary>
        public readonly SqlKeyword Between;

        /// <summary>
        /// Required, comma-separated list of start items, exposed as slot 1.
        /// </summary>
        public readonly Sequence<TdRangeExpressionStartEach, SqlComma> ExpressionSequence;

        /// <summary>
        /// Optional trailing value that may hold nothing, and the only member the validation does
        /// not check.
        /// </summary>
        public readonly Option<TdNoRangeUnknown> UnknownValue;

        ///<summary> Node's type name. </summary>
        public const string NodeName = "RangeExpressionBetween";

        /// <summary>
        /// Validation runs inside the initializer's argument expression because no statement can
        /// run before chaining to another constructor. The ternary always yields between, since
        /// MemberValidation either returns true or throws. The trailing 0 selects the overload that
        /// assigns without checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionBetween(SqlKeyword between, Sequence<TdRangeExpressionStartEach, SqlComma> expressionSequence, Option<TdNoRangeUnknown> unknownValue)
        : this(MemberValidation(between, expressionSequence) ? between : default, expressionSequence, unknownValue, 0)
        { }

        /// <summary>
        /// Checks members in declaration order and reports only the first null one, so a call with
        /// both null names Between.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword between, Sequence<TdRangeExpressionStartEach, SqlComma> expressionSequence)
        {
            var fieldNotInitialized =
                between is null ? nameof(Between) :
                expressionSequence is null ? nameof(ExpressionSequence) :
                default;
            if (fieldNotInitialized != null)
            {
                throw new System.ArgumentNullException(fieldNotInitialized, $"{nameof(TdRangeExpressionBetween)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this signature apart from the validating internal one. It
        /// assigns without checks and is what the serializer's CreateObject calls by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionBetween(SqlKeyword between, Sequence<TdRangeExpressionStartEach, SqlComma> expressionSequence, Option<TdNoRangeUnknown> unknownValue, int __filler): base(0)
        {
            Between = between;
            ExpressionSequence = expressionSequence;
            UnknownValue = unknownValue;
        }

        /// <summary>
        /// Location-carrying variant that validates first and then hands the location to the base
        /// with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionBetween(SqlKeyword between, Sequence<TdRangeExpressionStartEach, SqlComma> expressionSequence, Option<TdNoRangeUnknown> unknownValue, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(between, expressionSequence) ? between : default), expressionSequence, unknownValue)
        { }

        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionBetween(
          ref LocationInfo locationInfo,
          SqlKeyword between,
            Sequence<TdRangeExpressionStartEach, SqlComma> expressionSequence,
            Option<TdNoRangeUnknown> unknownValue
        )
          : base(ref locationInfo, false)
        {
            Between = between;
            ExpressionSequence = expressionSequence;
            UnknownValue = unknownValue;
        }

        /// <summary>
        /// The error-node constructors below assign no members, so Between and ExpressionSequence
        /// stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionBetween(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionBetween(Sequence<PlainAtom> text)
          : base(text)
        {
        }
        /// <summary>
        /// Marks the node as an error at the given location; NodeFactory uses it for parse-error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionBetween(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionBetween(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
            => TdConstants.RangeExpressionBetween;

        /// <summary>
        /// Maps slot 0 to Between, 1 to ExpressionSequence and 2 to UnknownValue, the same order
        /// Replace applies and the serializer writes. Any index outside 0..2, such as 3, throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Between);
                case 1:
                    return ExpressionSequence.Fill(ref slot);
                case 2:
                    return UnknownValue.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases GetSlot handles, or traversal would ask for an index that
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
            => 3;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdRangeExpressionBetween, Builder> Factory
          => factory ??= new NodeFactory();

        /// <summary>
        /// A null argument keeps the current member, so Copy(unknownValue: x) keeps Between and
        /// ExpressionSequence and replaces only UnknownValue. TrackCopy then records the new node
        /// against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdRangeExpressionBetween Copy(Sequence<TdRangeExpressionStartEach, SqlComma> expressionSequence = default, Option<TdNoRangeUnknown>? unknownValue = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = TdEmit.Instance.CreateRangeExpressionBetween(
                this.Between,
                expressionSequence ?? this.ExpressionSequence,
                unknownValue ?? this.UnknownValue);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a fresh node from
        /// the results, so Between can be swapped here, unlike in Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TdEmit.Instance.CreateRangeExpressionBetween(
                ctx.Apply(Between),
                ctx.Apply(ExpressionSequence),
                ctx.Apply(UnknownValue));

        /// <summary>
        /// Returned as Serializer.Key to identify this node type to the serialization context.
        /// </summary>
        const long uniqueKey = 639276723623379170L;

        /// <summary>
        /// Produces error nodes from a location or from raw text, and builders that start from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory
          : Factory<TdRangeExpressionBetween, Builder>
        {
            protected override TdRangeExpressionBetween CreateErrorNode(ref LocationInfo location)
                => new TdRangeExpressionBetween(ref location);

            protected override TdRangeExpressionBetween CreateErrorNode(Sequence<PlainAtom> text)
                => new TdRangeExpressionBetween(text);

            public override Builder CreateBuilder(TdRangeExpressionBetween node) => new Builder(node);
        }

        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
          : Compound.CompoundSerializer<TdRangeExpressionBetween>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must stay in step with the read order in CreateObject, or the
            /// stored children would be read into the wrong members.
            /// </summary>
            protected override void WriteChildren(TdRangeExpressionBetween node, SerializerContext ctx)
            {
                ctx.Write(node.Between);
                node.ExpressionSequence.Serialize(ctx);
                node.UnknownValue.Serialize(ctx);
            }
            protected override TdRangeExpressionBetween CreateObject(SerializerContext ctx)
            {
                // Reads the three children in written order and calls the unchecked constructor
                // through its 0 argument.
                return new TdRangeExpressionBetween((SqlKeyword)ctx.Read(), Sequence<TdRangeExpressionStartEach, SqlComma>.Read(ctx), Option<TdNoRangeUnknown>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable editor that collects member values or nested builders and produces a new
        /// immutable node on build.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
          : CompoundBuilder<TdRangeExpressionBetween>
        {
            /// <summary>
            /// The plain value is used only when the lazy sequence builder below has not been
            /// created.
            /// </summary>
            Sequence<TdRangeExpressionStartEach, SqlComma> expressionSequence;
            SequenceBuilder<TdRangeExpressionStartEach, SqlComma>? expressionSequenceBuilder;

            /// <summary>
            /// Holds either a direct value or a nested builder; at build time the builder's result
            /// takes precedence.
            /// </summary>
            BaseBuilder.Member<TdNoRangeUnknown> unknownValue;

            public Builder(TdRangeExpressionBetween origin = null)
              : base(origin)
            {
                // Without an origin every member starts empty, so ExpressionSequence has to be set
                // before building, or the null check throws.
                if (origin is not null)
                {
                    this.expressionSequence = origin.ExpressionSequence;
                    // Copied only when present, so an origin without a value leaves the member
                    // empty.
                    if (origin.UnknownValue.HasValue)
                    {
                        this.unknownValue.Value = origin.UnknownValue.Value;
                    }
                }
            }

            public override int TypeId => TdConstants.RangeExpressionBetween;

            ///<summary> Gets the expression sequence slot builder. </summary>
            public SequenceBuilder<TdRangeExpressionStartEach, SqlComma> ExpressionSequenceBuilder =>
                expressionSequenceBuilder ??= CreateSequenceBuilder(expressionSequence);
            /// <summary>
            /// Assigning discards any sequence builder, so the next build uses this value instead
            /// of stale builder edits, and SetModified marks the builder as changed.
            /// </summary>
            public Sequence<TdRangeExpressionStartEach, SqlComma> ExpressionSequence
            {
                get => this.expressionSequence;
                set
                {
                    this.expressionSequence = value;
                    this.SetModified();
                    this.expressionSequenceBuilder = default;
                }
            }

            /// <summary>
            /// Returns null when no value is held; the setter goes through the member so the
            /// builder sees the change.
            /// </summary>
            public TdNoRangeUnknown? UnknownValue
            {
                get => this.unknownValue.Value;
                set => unknownValue.SetValue(value, this);
            }

            ///<summary> Gets the maybe exists <see cref="TdNoRangeUnknown"/> slot builder. Throws a NullReferenceException if there is none. </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetUnknownValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where
              TNode : TdNoRangeUnknown
            where
              TBuilder : BaseBuilder, IAstBuilder<TNode>
              => GetBuilder(factory, ref this.unknownValue);

            ///<summary> Gets the maybe exists <see cref="TdNoRangeUnknown"/> slot builder. Throws a NullReferenceException if there is none. Rolls-back to an existing origin node if edited to be equal. </summary>
            [ExcludeFromCodeCoverage]
            public TdNoRangeUnknown.Builder GetUnknownValueBuilder()
                => GetUnknownValueBuilder(TdNoRangeUnknown.Factory);

            ///<summary> Sets a builder as <see cref="TdNoRangeUnknown"/> new slot builder. </summary>
            [ExcludeFromCodeCoverage]
            public void SetUnknownValueBuilder<TNode>(IAstBuilder<TNode> builder)
            where
                TNode : TdNoRangeUnknown
              => this.unknownValue.SetBuilder(builder, this);

            // Proxies

            ///<summary> Makes a <see cref="MemberProxy{T}"/> for indirect editing of the <see cref="UnknownValue"/> slot. </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<TdNoRangeUnknown> GetUnknownValueSlot()
                => CreateMemberProxy(this, static builder => ref builder.unknownValue);
            /// <summary>
            /// With an origin, the build goes through Copy, so the origin's Between is reused and
            /// the copy is tracked with CopyTrackerToken. Without one, TdEmit gets the edited
            /// members and Comments. In both paths a nested builder's result wins over a stored
            /// value.
            /// </summary>
            protected override TdRangeExpressionBetween BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(expressionSequenceBuilder?.Build() ?? expressionSequence, unknownValue.Builder?.Build() ?? unknownValue.Value, CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.RangeExpressionBetween(
                            expressionSequenceBuilder?.Build() ?? expressionSequence,
                            unknownValue.Builder?.Build() ?? unknownValue.Value,
                            Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns the constructor's null-member error into the builder's own
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Node for the no-range form of a range expression, with a single required child in slot 0.
    /// </summary>
    public class TdRangeExpressionNoRange
        : TdAbstractRangeExpression
    {
        /// <summary>
        /// Required child; every node built through the validating constructors has it set.
        /// </summary>
        public readonly TdNoRange NoRange;

        ///<summary> Node's type name. </summary>
        public const string NodeName = "RangeExpressionNoRange";

        /// <summary>
        /// Same pattern as the BETWEEN node: the check runs in the argument expression, and 0
        /// selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionNoRange(TdNoRange noRange)
        : this(MemberValidation(noRange) ? noRange : default, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdNoRange noRange)
        {
            var fieldNotInitialized =
                noRange is null ? nameof(NoRange) :
                default;
            if (fieldNotInitialized != null)
            {
                throw new System.ArgumentNullException(fieldNotInitialized, $"{nameof(TdRangeExpressionNoRange)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without checks; the serializer reaches it by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionNoRange(TdNoRange noRange, int __filler): base(0)
        {
            NoRange = noRange;
        }

        [ExcludeFromCodeCoverage]
        internal TdRangeExpressionNoRange(TdNoRange noRange, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(noRange) ? noRange : default))
        { }

        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionNoRange(
          ref LocationInfo locationInfo,
          TdNoRange noRange
        )
          : base(ref locationInfo, false)
        {
            NoRange = noRange;
        }

        /// <summary>
        /// The error-node constructors below leave NoRange null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionNoRange(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionNoRange(Sequence<PlainAtom> text)
          : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdRangeExpressionNoRange(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdRangeExpressionNoRange(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
            => TdConstants.RangeExpressionNoRange;

        /// <summary>
        /// Only slot 0 exists; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(NoRange);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
            => 1;

        static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdRangeExpressionNoRange, Builder> Factory
          => factory ??= new NodeFactory();

        /// <summary>
        /// Takes no replacement for NoRange. It forwards orUnknown and the token source to
        /// NoRange.Copy, wraps that nested copy in a new node, and tracks both copies with the same
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdRangeExpressionNoRange Copy(Option<TdOrUnknownCommaUnknown>? orUnknown = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = TdEmit.Instance.CreateRangeExpressionNoRange(
                this.NoRange.Copy(orUnknown, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to the single child and wraps the result in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TdEmit.Instance.CreateRangeExpressionNoRange(
                ctx.Apply(NoRange));

        /// <summary>
        /// Returned as Serializer.Key to identify this node type to the serialization context.
        /// </summary>
        const long uniqueKey = 639276723623380321L;

        [ExcludeFromCodeCoverage]
        class NodeFactory
          : Factory<TdRangeExpressionNoRange, Builder>
        {
            protected override TdRangeExpressionNoRange CreateErrorNode(ref LocationInfo location)
                => new TdRangeExpressionNoRange(ref location);

            protected override TdRangeExpressionNoRange CreateErrorNode(Sequence<PlainAtom> text)
                => new TdRangeExpressionNoRange(text);

            public override Builder CreateBuilder(TdRangeExpressionNoRange node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
          : Compound.CompoundSerializer<TdRangeExpressionNoRange>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdRangeExpressionNoRange node, SerializerContext ctx)
            {
                // The single child is written alone, so CreateObject reads back exactly one item.
                ctx.Write(node.NoRange);
            }
            protected override TdRangeExpressionNoRange CreateObject(SerializerContext ctx)
            {
                // The cast assumes the stored item is a TdNoRange; the 0 selects the unchecked
                // constructor.
                return new TdRangeExpressionNoRange((TdNoRange)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
          : CompoundBuilder<TdRangeExpressionNoRange>
        {
            /// <summary>
            /// Holds either a direct value or a nested builder, just as the unknown-value member
            /// does above.
            /// </summary>
            BaseBuilder.Member<TdNoRange> noRange;

            public Builder(TdRangeExpressionNoRange origin = null)
              : base(origin)
            {
                if (origin is not null)
                {
                    // Starting from an origin copies its child, so a builder that isn't edited
                    // rebuilds an equivalent node.
                    this.noRange.Value = origin.NoRange;
                }
            }

            public override int TypeId => TdConstants.RangeExpressionNoRange;

            public TdNoRange NoRange
            {
                get => this.noRange.Value;
                // Rejects null right away, so the missing-member path in BuildImpl is reached only
                // when the value was never set.
                set => noRange.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(NoRange)} value can't be null."), this);
            }

            ///<summary> Gets the maybe exists <see cref="TdNoRange"/> slot builder. Throws a NullReferenceException if there is none. </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetNoRangeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where
              TNode : TdNoRange
            where
              TBuilder : BaseBuilder, IAstBuilder<TNode>
              => GetBuilder(factory, ref this.noRange);

            ///<summary> Sets a builder as <see cref="TdNoRange"/> new slot builder. </summary>
            [ExcludeFromCodeCoverage]
            public void SetNoRangeBuilder<TNode>(IAstBuilder<TNode> builder)
            where
                TNode : TdNoRange
              => this.noRange.SetBuilder(builder, this);

            // Proxies

            ///<summary> Makes a <see cref="MemberProxy{T}"/> for indirect editing of the <see cref="NoRange"/> slot. </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<TdNoRange> GetNoRangeSlot()
                => CreateMemberProxy(this, static builder => ref builder.noRange);
            /// <summary>
            /// Has no origin branch: it always builds through TdEmit and never goes through Copy. A
            /// nested builder's result is preferred over the stored value.
            /// </summary>
            protected override TdRangeExpressionNoRange BuildImpl()
            {
                try
                {
                    return TdEmit.Instance.RangeExpressionNoRange(
                            noRange.Builder?.Build() ?? noRange.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns the constructor's null-member error into the builder's own
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
