/*
 * Represents one Scala if-expression form as an immutable syntax node: the `if` keyword, a
 * parenthesized condition, a then-branch, an optional else clause and a run of trailing
 * expressions. Internal constructors reject null members before handing off to protected
 * constructors that only assign fields, while the error constructors make placeholder nodes from a
 * location or raw text. GetSlot and SlotCount expose the seven children in a fixed order, and the
 * serializer writes and reads them in that same order. Copy and Replace rebuild the node through
 * SclEmit, and the nested Builder holds editable members until BuildImpl produces a node.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common.AST;

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;

    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;

    public class SclIfExpr1 : SclExpr1
    {
        public readonly SclKeyword If;
        public readonly SclPunctuator Lpar;
        public readonly SclExpr ConditionExpr;
        public readonly SclPunctuator Rpar;
        public readonly SclExpr ThenExpr;
        /// <summary>
        /// Else is the one member MemberValidation does not check, because an empty Option stands
        /// for an if without an else.
        /// </summary>
        public readonly Option<SclElseClause> Else;
        public readonly Sequence<SclTailExpr> TailExprs;
        public const string NodeName = "IfExpr1";
        [ExcludeFromCodeCoverage]
        internal SclIfExpr1(SclKeyword @if, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar, SclExpr thenExpr, Option<SclElseClause> @else, Sequence<SclTailExpr> tailExprs)
            : this(MemberValidation(@if, lpar, conditionExpr, rpar, thenExpr, tailExprs) ? @if : default, lpar, conditionExpr, rpar, thenExpr, @else, tailExprs, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword @if, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar, SclExpr thenExpr, Sequence<SclTailExpr> tailExprs)
        {
            // Members are tested in declaration order and only the first null one is reported. For
            // example, if both lpar and rpar are null, the exception names "Lpar".
            var member = @if is null ? "If" : lpar is null ? "Lpar" : conditionExpr is null ? "ConditionExpr" : rpar is null ? "Rpar" : thenExpr is null ? "ThenExpr" : tailExprs is null ? "TailExprs" : null;
            if (member != null)
            {
                throw new System.ArgumentNullException(member, "SclIfExpr1 must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns fields without checking them; CreateObject uses this path, so deserialized nodes
        /// skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclIfExpr1(SclKeyword @if, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar, SclExpr thenExpr, Option<SclElseClause> @else, Sequence<SclTailExpr> tailExprs, int __filler)
            : base(0)
        {
            If = @if;
            Lpar = lpar;
            ConditionExpr = conditionExpr;
            Rpar = rpar;
            ThenExpr = thenExpr;
            Else = @else;
            TailExprs = tailExprs;
        }
        [ExcludeFromCodeCoverage]
        internal SclIfExpr1(SclKeyword @if, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar, SclExpr thenExpr, Option<SclElseClause> @else, Sequence<SclTailExpr> tailExprs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@if, lpar, conditionExpr, rpar, thenExpr, tailExprs) ? @if : default, lpar, conditionExpr, rpar, thenExpr, @else, tailExprs)
        {
        }
        /// <summary>
        /// Passing false to the base marks a well-formed node, unlike the error constructor at 72,
        /// which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclIfExpr1(ref LocationInfo locationInfo, SclKeyword @if, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar, SclExpr thenExpr, Option<SclElseClause> @else, Sequence<SclTailExpr> tailExprs)
            : base(ref locationInfo, false)
        {
            If = @if;
            Lpar = lpar;
            ConditionExpr = conditionExpr;
            Rpar = rpar;
            ThenExpr = thenExpr;
            Else = @else;
            TailExprs = tailExprs;
        }
        /// <summary>
        /// These error and text constructors leave every member field at its default, so code
        /// reading an error node's children may find null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclIfExpr1(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SclIfExpr1(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SclIfExpr1(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclIfExpr1(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.IfExpr1;

        /// <summary>
        /// Index 0 to 6 matches SlotCount of 7, and the order here is the child order shown to
        /// generic tree walkers. Else and TailExprs fill the slot themselves, because one may be
        /// empty and the other holds several nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(If);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(ConditionExpr);
                case 3: return slot.Fill(Rpar);
                case 4: return slot.Fill(ThenExpr);
                case 5: return Else.Fill(ref slot);
                case 6: return TailExprs.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static Factory108 factory;

        [ExcludeFromCodeCoverage]
        public new static Factory<SclIfExpr1, Builder> Factory => factory ?? (factory = new Factory108());

        [ExcludeFromCodeCoverage]
        private class Factory108 : Factory<SclIfExpr1, Builder>
        {
            protected override SclIfExpr1 CreateErrorNode(ref LocationInfo location)
            {
                return new SclIfExpr1(ref location);
            }

            protected override SclIfExpr1 CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclIfExpr1(text);
            }

            public override Builder CreateBuilder(SclIfExpr1 node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 637648305319817024L;

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclIfExpr1>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject. Swapping two lines would
            /// cast a read value to the wrong type.
            /// </summary>
            protected override void WriteChildren(SclIfExpr1 node, SerializerContext ctx)
            {
                ctx.Write(node.If);
                ctx.Write(node.Lpar);
                ctx.Write(node.ConditionExpr);
                ctx.Write(node.Rpar);
                ctx.Write(node.ThenExpr);
                node.Else.Serialize(ctx);
                node.TailExprs.Serialize(ctx);
            }

            /// <summary>
            /// The trailing 0 selects the non-validating constructor, so null children in the
            /// stream are not rejected here.
            /// </summary>
            protected override SclIfExpr1 CreateObject(SerializerContext ctx)
            {
                return new SclIfExpr1(
                    (SclKeyword)ctx.Read(),
                    (SclPunctuator)ctx.Read(),
                    (SclExpr)ctx.Read(),
                    (SclPunctuator)ctx.Read(),
                    (SclExpr)ctx.Read(),
                    Option<SclElseClause>.Read(ctx),
                    Sequence<SclTailExpr>.Read(ctx),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public SclIfExpr1 Copy(
            SclExpr conditionExpr = null,
            SclExpr thenExpr = null,
            Option<SclElseClause>? @else = null,
            Sequence<SclTailExpr> tailExprs = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var node = SclEmit.Instance.CreateIfExpr1(
                If,
                Lpar,
                conditionExpr ?? ConditionExpr,
                Rpar,
                thenExpr ?? ThenExpr,
                @else ?? Else,
                tailExprs ?? TailExprs
            );
            // Links the new node to this one through the tracker source before it is returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each child, including the optional Else and the TailExprs sequence, goes through
        /// ctx.Apply in slot order, and a new node is emitted from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateIfExpr1(
                ctx.Apply(If),
                ctx.Apply(Lpar),
                ctx.Apply(ConditionExpr),
                ctx.Apply(Rpar),
                ctx.Apply(ThenExpr),
                ctx.Apply(Else),
                ctx.Apply(TailExprs)
            );
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclIfExpr1>
        {
            /// <summary>
            /// Only the four editable members are copied, and Else only when the origin has one.
            /// The keyword and parentheses stay with Origin and come back through Copy in
            /// BuildImpl.
            /// </summary>
            public Builder(SclIfExpr1 origin = null) : base(origin)
            {
                if (origin != null)
                {
                    conditionExpr.Value = origin.ConditionExpr;
                    thenExpr.Value = origin.ThenExpr;
                    if (origin.Else.HasValue)
                    {
                        @else.Value = origin.Else.Value;
                    }
                    tailExprs = origin.TailExprs;
                }
            }

            public override int TypeId => SclConstants.IfExpr1;
            private BaseBuilder.Member<SclExpr> conditionExpr;
            public new SclExpr ConditionExpr
            {
                get => conditionExpr.Value;
                // Required members reject null at assignment, not later at build time.
                set => conditionExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "ConditionExpr value can't be null."), this);
            }
            public TBuilder GetConditionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref conditionExpr);
            public void SetConditionExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclExpr
            {
                conditionExpr.SetBuilder(builder, this);
            }
            public MemberProxy<SclExpr> GetConditionExprSlot()
            {
                return CreateMemberProxy(this, MemberAccessors.ConditionExprAccessor ??= new BaseBuilder.MemberAccessor<SclExpr, Builder>(MemberAccessors.Instance.GetConditionExpr));
            }
            private BaseBuilder.Member<SclExpr> thenExpr;
            public new SclExpr ThenExpr
            {
                get => thenExpr.Value;
                set => thenExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "ThenExpr value can't be null."), this);
            }
            public TBuilder GetThenExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref thenExpr);
            public void SetThenExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclExpr
            {
                thenExpr.SetBuilder(builder, this);
            }
            public MemberProxy<SclExpr> GetThenExprSlot()
            {
                return CreateMemberProxy(this, MemberAccessors.ThenExprAccessor ??= new BaseBuilder.MemberAccessor<SclExpr, Builder>(MemberAccessors.Instance.GetThenExpr));
            }
            private BaseBuilder.Member<SclElseClause> @else;
            public new SclElseClause Else
            {
                get => @else.Value;
                // Unlike the required members, Else accepts null, which leaves the built node
                // without an else clause.
                set => @else.SetValue(value, this);
            }
            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclElseClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclElseClause, TNode, TBuilder>(factory, ref @else);
            public SclElseClause.Builder GetElseBuilder() => GetElseBuilder(SclElseClause.Factory);
            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclElseClause
            {
                @else.SetBuilder(builder, this);
            }
            public MemberProxy<SclElseClause> GetElseSlot()
            {
                return CreateMemberProxy(this, MemberAccessors.ElseAccessor ??= new BaseBuilder.MemberAccessor<SclElseClause, Builder>(MemberAccessors.Instance.GetElse));
            }
            private Sequence<SclTailExpr> tailExprs;
            private SequenceBuilder<SclTailExpr> tailExprsBuilder;
            /// <summary>
            /// Created from the current tailExprs the first time it is read, so edits go through
            /// the builder rather than the immutable sequence.
            /// </summary>
            public SequenceBuilder<SclTailExpr> TailExprsBuilder => tailExprsBuilder ?? (tailExprsBuilder = CreateSequenceBuilder(tailExprs));
            public new Sequence<SclTailExpr> TailExprs
            {
                get => tailExprs;
                set
                {
                    tailExprs = value;
                    SetModified();
                    // Dropping the sequence builder makes BuildImpl use the newly assigned
                    // sequence. Otherwise a builder made earlier would override it.
                    tailExprsBuilder = null;
                }
            }

            /// <summary>
            /// Returns the builder's private Member fields by reference, so member proxies can read
            /// and write that storage directly. The accessor delegates are cached in the static
            /// fields on first use by the Get...Slot methods.
            /// </summary>
            [Serializable]
            internal sealed class MemberAccessors
            {
                public static readonly MemberAccessors Instance = new MemberAccessors();
                public static BaseBuilder.MemberAccessor<SclExpr, Builder> ConditionExprAccessor;
                public static BaseBuilder.MemberAccessor<SclExpr, Builder> ThenExprAccessor;
                public static BaseBuilder.MemberAccessor<SclElseClause, Builder> ElseAccessor;
                internal ref BaseBuilder.Member<SclExpr> GetConditionExpr(Builder builder)
                {
                    return ref builder.conditionExpr;
                }
                internal ref BaseBuilder.Member<SclExpr> GetThenExpr(Builder builder)
                {
                    return ref builder.thenExpr;
                }
                internal ref BaseBuilder.Member<SclElseClause> GetElse(Builder builder)
                {
                    return ref builder.@else;
                }
            }

            /// <summary>
            /// For Else and TailExprs, a pending sub-builder takes priority over the stored value.
            /// With an Origin the node is rebuilt through Copy, which keeps the original keyword
            /// and parentheses and records the copy through CopyTrackerToken.
            /// </summary>
            protected override SclIfExpr1 BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(conditionExpr.GetValue(), thenExpr.GetValue(), (Option<SclElseClause>)(@else.Builder?.Build() ?? @else.Value), tailExprsBuilder?.Build() ?? tailExprs, CopyTrackerToken);
                }
                try
                {
                    // Without an Origin, a fresh node is emitted along with the builder's
                    // Comments. A null required member surfaces as ArgumentNullException, which is
                    // rethrown as the builder's missing-member exception.
                    return SclEmit.Instance.IfExpr1(conditionExpr.GetValue(), thenExpr.GetValue(), @else.Builder?.Build() ?? @else.Value, tailExprsBuilder?.Build() ?? tailExprs, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
