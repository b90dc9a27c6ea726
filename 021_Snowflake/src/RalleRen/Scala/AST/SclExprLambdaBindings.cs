/*
 * Represents a lambda expression node whose parameters come from a bindings node, alongside the
 * line breaks, arrow operator and body expression held by the base lambda type. Parameter names
 * and types are read from the bindings list. Nodes are created through constructors that reject
 * null members, copied with optional member replacement, rebuilt by a replacer context,
 * serialized, and assembled through a mutable Builder. The member order bindings, new lines,
 * arrow, body is the same in GetSlot, WriteChildren and CreateObject, so changing one of them
 * means changing all three.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclExprLambdaBindings : SclExprLambda
    {
        /// <summary>
        /// The lambda's parameter list; it is slot 0 and the first member written by the
        /// serializer.
        /// </summary>
        [Compound.First]
        public readonly SclBindings Bindings;

        public const string NodeName = "ExprLambdaBindings";

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data; it must stay
        /// stable for stored data to read back.
        /// </summary>
        private const long uniqueKey = 637660196980920950L;

        public override IList<string> GetParameterNames()
        {
            {
                // Yields one name per binding in binding order; an empty bindings list gives an
                // empty result.
                return Bindings
                    .Bindings
                        .Select(x => x.GetName())
                        .ToList();
            }
        }

        public override IList<string> GetParameterTypes()
        {
                // Reads ColonType.Value on every binding, so it relies on each binding carrying a
                // type annotation, which HasTypeNames reports.
                return Bindings
                    .Bindings
                        .Select(x => x.ColonType.Value.Type.GetName())
                        .ToList();
        }

        public override bool HasTypeNames()
        {
            // All is true for an empty sequence, so a lambda with no bindings counts as having
            // type names.
            return Bindings.Bindings.All(x => x.ColonType.HasValue);
        }

        [ExcludeFromCodeCoverage]
        internal SclExprLambdaBindings(SclBindings bindings, Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
            : this(MemberValidation(bindings, newLines, rightArrow, expr) ? bindings : null, newLines, rightArrow, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclBindings bindings, Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
        {
            // Members are checked in declaration order and only the first null one is named; for
            // example a non-null bindings with null newLines reports "NewLines". A missing body is
            // reported under SclExpr.NodeName.
            string missingMember = bindings is null ? "Bindings"
                : newLines is null ? "NewLines"
                : rightArrow is null ? "RightArrow"
                : expr is null ? SclExpr.NodeName
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SclExprLambdaBindings must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SclExprLambdaBindings(SclBindings bindings, Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr, int __filler)
            : base(newLines, rightArrow, expr, 0)
        {
            Bindings = bindings;
        }

        [ExcludeFromCodeCoverage]
        internal SclExprLambdaBindings(SclBindings bindings, Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(bindings, newLines, rightArrow, expr) ? bindings : null, newLines, rightArrow, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExprLambdaBindings(ref LocationInfo locationInfo, SclBindings bindings, Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
            : base(ref locationInfo, newLines, rightArrow, expr)
        {
            Bindings = bindings;
        }

        [ExcludeFromCodeCoverage]
        protected SclExprLambdaBindings(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclExprLambdaBindings(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclExprLambdaBindings(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExprLambdaBindings(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.ExprLambdaBindings; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maps slot indexes 0 to 3 onto the four members; any index beyond SlotCount throws.
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)Bindings);
                case 1:
                    // NewLines is a sequence and fills the slot itself rather than being wrapped
                    // as a single compound.
                    return NewLines.Fill(ref slot);
                case 2:
                    return slot.Fill((Atom)RightArrow);
                case 3:
                    return slot.Fill((ICompound)Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SclExprLambdaBindings, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override SclExprLambda CopyExprLambda(Sequence<SclPunctuator> newLines, SclExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for bindings makes Copy keep the current Bindings, so only new lines
            // and body can change here.
            return Copy(null, newLines, expr, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SclExpr CopyExpr(Sequence<SclPunctuator> newLines, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Keeps both bindings and body, changing only the new lines when a non-null sequence
            // is given.
            return Copy(null, newLines, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SclExprLambdaBindings Copy(SclBindings bindings = null, Sequence<SclPunctuator> newLines = null, SclExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current member, so Copy cannot clear a member;
            // RightArrow is always reused from this node.
            SclExprLambdaBindings copy = SclEmit.Instance.CreateExprLambdaBindings(bindings ?? Bindings, newLines ?? NewLines, RightArrow, expr ?? Expr);
            // Registers the new node with the tracker token source before it is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, the replacer is applied to all four members, including RightArrow.
            return SclEmit.Instance.CreateExprLambdaBindings(ctx.Apply<SclBindings>(Bindings), ctx.Apply<SclPunctuator>(NewLines), ctx.Apply<SclOperator>(RightArrow), ctx.Apply<SclExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclExprLambdaBindings, Builder>
        {
            protected override SclExprLambdaBindings CreateErrorNode(ref LocationInfo location)
            {
                return new SclExprLambdaBindings(ref location);
            }

            protected override SclExprLambdaBindings CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclExprLambdaBindings(text);
            }

            public override Builder CreateBuilder(SclExprLambdaBindings node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclExprLambdaBindings>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SclExprLambdaBindings node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write<SclBindings>(node.Bindings);
                SequenceExt.Serialize<SclPunctuator>(node.NewLines, ctx);
                ctx.Write<SclOperator>(node.RightArrow);
                ctx.Write<SclExpr>(node.Expr);
            }

            protected override SclExprLambdaBindings CreateObject(SerializerContext ctx)
            {
                // Reads members in the order WriteChildren wrote them and uses the __filler
                // constructor, so no null validation happens on deserialization.
                return new SclExprLambdaBindings((SclBindings)ctx.Read(), Sequence<SclPunctuator>.Read(ctx), (SclOperator)ctx.Read(), (SclExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclExprLambdaBindings>
        {
            private BaseBuilder.Member<SclBindings> bindings;
            private Sequence<SclPunctuator> newLines;
            private SequenceBuilder<SclPunctuator> newLinesBuilder;
            private BaseBuilder.Member<SclExpr> expr;

            /// <summary>
            /// When an origin is given, its members seed the builder; newLinesBuilder stays null
            /// until NewLinesBuilder is first requested.
            /// </summary>
            public Builder(SclExprLambdaBindings origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    bindings.Value = origin.Bindings;
                    newLines = origin.NewLines;
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.ExprLambdaBindings; }
            }

            public SclBindings Bindings
            {
                get { return bindings.Value; }
                // Null is rejected because the built node requires a bindings member.
                set { bindings.SetValue(value ?? throw new ArgumentNullException("value", "Bindings value can't be null."), this); }
            }

            public TBuilder GetBindingsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclBindings
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder tied to the bindings member; BuildImpl prefers its
                // result over the stored value.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclBindings, TNode, TBuilder>(factory, ref bindings);
            }

            public SclBindings.Builder GetBindingsBuilder()
            {
                return GetBindingsBuilder<SclBindings, SclBindings.Builder>(SclBindings.Factory);
            }

            public void SetBindingsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclBindings
            {
                bindings.SetBuilder((IAstBuilder<SclBindings>)builder, this);
            }

            public MemberProxy<SclBindings> GetBindingsSlot()
            {
                // Exposes the bindings member by reference so callers can read or replace it
                // through a proxy.
                return BaseBuilder.CreateMemberProxy<Builder, SclBindings>(this, (Builder builder) => ref builder.bindings);
            }

            public SequenceBuilder<SclPunctuator> NewLinesBuilder
            {
                // Created lazily from the current newLines, so edits made through it start from
                // that sequence.
                get { return newLinesBuilder ?? (newLinesBuilder = CreateSequenceBuilder<SclPunctuator>(newLines)); }
            }

            public Sequence<SclPunctuator> NewLines
            {
                get { return newLines; }
                set
                {
                    newLines = value;
                    SetModified();
                    // Discarding the sequence builder makes BuildImpl use the newly assigned
                    // sequence instead of older builder edits.
                    newLinesBuilder = null;
                }
            }

            public SclExpr Expr
            {
                get { return expr.Value; }
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclExpr
            {
                expr.SetBuilder((IAstBuilder<SclExpr>)builder, this);
            }

            public MemberProxy<SclExpr> GetExprSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclExpr>(this, (Builder builder) => ref builder.expr);
            }

            protected override SclExprLambdaBindings BuildImpl()
            {
                // With an origin, the node is built through Copy, so unchanged members and the
                // arrow come from the origin; each member uses its nested builder's result when
                // one exists, otherwise the stored value.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        ((IBuilder<SclBindings>)bindings.Builder)?.Build() ?? bindings.Value,
                        ((BaseBuilder<Sequence<SclPunctuator>>)newLinesBuilder)?.Build() ?? newLines,
                        expr.GetValue(),
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a fresh node is emitted and the builder's comments are
                    // attached; note the body is passed first here.
                    return SclEmit.Instance.ExprLambdaBindings(
                        expr.GetValue(),
                        ((IBuilder<SclBindings>)bindings.Builder)?.Build() ?? bindings.Value,
                        ((BaseBuilder<Sequence<SclPunctuator>>)newLinesBuilder)?.Build() ?? newLines,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member surfaces as ArgumentNullException from emission and is turned
                    // into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
