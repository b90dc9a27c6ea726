/*
 * Represents one node of an SQL syntax tree that holds five children in a fixed order: an opening
 * punctuator, an expression alias, a pivoting FOR clause, a pivoting IN clause and a closing
 * punctuator. The public constructors check that all five are non-null and then hand them to a
 * protected constructor that stores them. GetSlot, the Serializer and Replace all walk the
 * children in that same order. New nodes made by Copy and Replace are created through RSEmit. The
 * nested Builder edits three of the children and then rebuilds the node, either by copying an
 * origin node or by calling RSEmit.PivotUnpivotBody.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// The field order Lpar, ExpressionAlias, ForClause, InClause, Rpar is the slot order, and
    /// GetSlot, Replace, WriteChildren and CreateObject all depend on it.
    /// </summary>
    public class RSPivotUnpivotBody : RSCompound, IRSAst, ISqlTableFactorOption
    {
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr ExpressionAlias;
        public readonly RSPivotingForClause ForClause;
        public readonly RSPivotingInClause InClause;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "PivotUnpivotBody";

        /// <summary>
        /// Holds the NodeFactory, which the Factory property creates on first access and reuses
        /// after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723832930062L;

        [ExcludeFromCodeCoverage]
        internal RSPivotUnpivotBody(SqlPunctuator lpar, SqlExpr expressionAlias, RSPivotingForClause forClause, RSPivotingInClause inClause, SqlPunctuator rpar)
            : this(MemberValidation(lpar, expressionAlias, forClause, inClause, rpar) ? lpar : null, expressionAlias, forClause, inClause, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlExpr expressionAlias, RSPivotingForClause forClause, RSPivotingInClause inClause, SqlPunctuator rpar)
        {
            // Only the first null member in declaration order is reported. For example, if
            // ForClause and Rpar are both null, the exception names "ForClause".
            string missing = lpar is null ? "Lpar"
                : expressionAlias is null ? "ExpressionAlias"
                : forClause is null ? "ForClause"
                : inClause is null ? "InClause"
                : rpar is null ? "Rpar"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "RSPivotUnpivotBody must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected RSPivotUnpivotBody(SqlPunctuator lpar, SqlExpr expressionAlias, RSPivotingForClause forClause, RSPivotingInClause inClause, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            ExpressionAlias = expressionAlias;
            ForClause = forClause;
            InClause = inClause;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal RSPivotUnpivotBody(SqlPunctuator lpar, SqlExpr expressionAlias, RSPivotingForClause forClause, RSPivotingInClause inClause, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, expressionAlias, forClause, inClause, rpar) ? lpar : null, expressionAlias, forClause, inClause, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSPivotUnpivotBody(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlExpr expressionAlias, RSPivotingForClause forClause, RSPivotingInClause inClause, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            ExpressionAlias = expressionAlias;
            ForClause = forClause;
            InClause = inClause;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected RSPivotUnpivotBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSPivotUnpivotBody(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal RSPivotUnpivotBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSPivotUnpivotBody(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.PivotUnpivotBody;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Lpar);
                case 1:
                    return slot.Fill((ICompound)ExpressionAlias);
                case 2:
                    return slot.Fill((ICompound)ForClause);
                case 3:
                    return slot.Fill((ICompound)InClause);
                case 4:
                    return slot.Fill((Atom)Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Factory<RSPivotUnpivotBody, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public RSPivotUnpivotBody Copy(SqlExpr expressionAlias = null, RSPivotingForClause forClause = null, RSPivotingInClause inClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSPivotUnpivotBody copy = RSEmit.Instance.CreatePivotUnpivotBody(Lpar, expressionAlias ?? ExpressionAlias, forClause ?? ForClause, inClause ?? InClause, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including both punctuators, goes through ctx.Apply in slot order, and
            // the results make up a new node.
            return RSEmit.Instance.CreatePivotUnpivotBody(
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlExpr>(ExpressionAlias),
                ctx.Apply<RSPivotingForClause>(ForClause),
                ctx.Apply<RSPivotingInClause>(InClause),
                ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSPivotUnpivotBody, Builder>
        {
            protected override RSPivotUnpivotBody CreateErrorNode(ref LocationInfo location)
            {
                return new RSPivotUnpivotBody(ref location);
            }

            protected override RSPivotUnpivotBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSPivotUnpivotBody(text);
            }

            public override Builder CreateBuilder(RSPivotUnpivotBody node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSPivotUnpivotBody>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSPivotUnpivotBody node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, because the children
                // are read back by position.
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlExpr>(node.ExpressionAlias);
                ctx.Write<RSPivotingForClause>(node.ForClause);
                ctx.Write<RSPivotingInClause>(node.InClause);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override RSPivotUnpivotBody CreateObject(SerializerContext ctx)
            {
                // This calls the filler overload, so the casts alone check the type of each child
                // and no null validation runs.
                return new RSPivotUnpivotBody(
                    (SqlPunctuator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (RSPivotingForClause)ctx.Read(),
                    (RSPivotingInClause)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSPivotUnpivotBody>
        {
            private BaseBuilder.Member<SqlExpr> expressionAlias;
            private BaseBuilder.Member<RSPivotingForClause> forClause;
            private BaseBuilder.Member<RSPivotingInClause> inClause;

            public Builder(RSPivotUnpivotBody origin = null)
                : base(origin)
            {
                // When an origin is given, the three members start out with its children. Without
                // an origin they start unset.
                if (origin is object)
                {
                    expressionAlias.Value = origin.ExpressionAlias;
                    forClause.Value = origin.ForClause;
                    inClause.Value = origin.InClause;
                }
            }

            public override int TypeId => RSConstants.PivotUnpivotBody;

            public SqlExpr ExpressionAlias
            {
                get => expressionAlias.Value;
                // Setting null throws at once, so a member is never cleared through this setter.
                set => expressionAlias.SetValue(value ?? throw new ArgumentNullException("value", "ExpressionAlias value can't be null."), this);
            }

            public TBuilder GetExpressionAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member field is passed by reference, so the base builder's GetBuilder works
                // directly on this member's slot.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expressionAlias);
            }

            public void SetExpressionAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expressionAlias.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetExpressionAliasSlot()
            {
                // The lambda returns a reference to the field, so the proxy reads and writes the
                // builder's own member.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expressionAlias);
            }

            public RSPivotingForClause ForClause
            {
                get => forClause.Value;
                set => forClause.SetValue(value ?? throw new ArgumentNullException("value", "ForClause value can't be null."), this);
            }

            public TBuilder GetForClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : RSPivotingForClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<RSPivotingForClause, TNode, TBuilder>(factory, ref forClause);
            }

            public void SetForClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : RSPivotingForClause
            {
                forClause.SetBuilder((IAstBuilder<RSPivotingForClause>)builder, this);
            }

            public MemberProxy<RSPivotingForClause> GetForClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, RSPivotingForClause>(this, builder => ref builder.forClause);
            }

            public RSPivotingInClause InClause
            {
                get => inClause.Value;
                set => inClause.SetValue(value ?? throw new ArgumentNullException("value", "InClause value can't be null."), this);
            }

            public TBuilder GetInClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : RSPivotingInClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<RSPivotingInClause, TNode, TBuilder>(factory, ref inClause);
            }

            /// <summary>
            /// This shortcut uses RSPivotingInClause.Factory and its Builder type.
            /// </summary>
            public RSPivotingInClause.Builder GetInClauseBuilder()
            {
                return GetInClauseBuilder<RSPivotingInClause, RSPivotingInClause.Builder>(RSPivotingInClause.Factory);
            }

            public void SetInClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : RSPivotingInClause
            {
                inClause.SetBuilder((IAstBuilder<RSPivotingInClause>)builder, this);
            }

            public MemberProxy<RSPivotingInClause> GetInClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, RSPivotingInClause>(this, builder => ref builder.inClause);
            }

            protected override RSPivotUnpivotBody BuildImpl()
            {
                // If a nested builder is attached for InClause, it is built here. Otherwise the
                // stored value is used. The other two members are resolved through GetValue.
                RSPivotingInClause builtInClause = ((IBuilder<RSPivotingInClause>)inClause.Builder)?.Build() ?? inClause.Value;
                if (Origin is object)
                {
                    // With an origin, the result goes through Copy. Any null value falls back to
                    // the origin's child there, and the punctuators are kept.
                    return Origin.Copy(expressionAlias.GetValue(), forClause.GetValue(), builtInClause, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, RSEmit creates the node and attaches the builder's
                    // Comments. A null member raises ArgumentNullException, which is turned into
                    // the builder's missing-member exception.
                    return RSEmit.Instance.PivotUnpivotBody(expressionAlias.GetValue(), forClause.GetValue(), builtInClause, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
