/*
 * Represents one Scala argument-assignment expression as an AST node with four children: a simple
 * expression, parenthesized argument expressions, an assign operator and a right-hand expression.
 * The internal constructors check that every child is non-null, then hand off to protected
 * constructors that only store the children. The protected constructors are also used directly by
 * deserialization and by the error-node factory. The slot accessor and the serializer both use the
 * order SimpleExpr, ParArgExprs, Assign, Expr. The nested Builder edits three of the children; the
 * operator is kept from the origin node or left out of the emitter call.
 */
using System.CodeDom.Compiler;
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclArgAssignExpr1 : SclExpr1
    {
        /// <summary>
        /// Readonly children, assigned only in constructors; error-node constructors leave all four
        /// null.
        /// </summary>
        public readonly SclSimpleExprBase SimpleExpr;
        public readonly SclParArgumentExprs ParArgExprs;
        public readonly SclOperator Assign;
        public readonly SclExpr Expr;

        public const string NodeName = "ArgAssignExpr1";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static SclArgAssignExpr1.Factory112 factory;

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 637810606130797078L;

        /// <summary>
        /// A constructor initializer cannot hold statements, so validation runs inside the ternary.
        /// MemberValidation either throws or returns true, so simpleExpr is always the value passed
        /// on. The trailing 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclArgAssignExpr1(SclSimpleExprBase simpleExpr, SclParArgumentExprs parArgExprs, SclOperator assign, SclExpr expr)
            :
            this(MemberValidation(simpleExpr, parArgExprs, assign, expr) ? simpleExpr : null, parArgExprs, assign, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclSimpleExprBase simpleExpr, SclParArgumentExprs parArgExprs, SclOperator assign, SclExpr expr)
        {
            // Checks run in field order and only the first null is reported. If both parArgExprs
            // and expr are null, the exception names ParArgExprs.
            var paramName = simpleExpr is null ? nameof(SimpleExpr)
                     : parArgExprs is null ? nameof(ParArgExprs)
                     : assign is null ? nameof(Assign)
                     : expr is null ? nameof(Expr)
                     : null;
            if (paramName is not null)
                throw new ArgumentNullException(paramName, $"{nameof(SclArgAssignExpr1)} must not contain null members.");
            // Returns true only so the call can sit inside a constructor-initializer expression.
            return true;
        }

        /// <summary>
        /// __filler exists only to give this overload a distinct signature from the validating one.
        /// Serializer.CreateObject calls it, so deserialized children are not null-checked again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclArgAssignExpr1(SclSimpleExprBase simpleExpr, SclParArgumentExprs parArgExprs, SclOperator assign, SclExpr expr, int __filler)
            : base(0)
        {
            SimpleExpr = simpleExpr;
            ParArgExprs = parArgExprs;
            Assign = assign;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal SclArgAssignExpr1(SclSimpleExprBase simpleExpr, SclParArgumentExprs parArgExprs, SclOperator assign, SclExpr expr, ref Zenletia.Common.AST.LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(simpleExpr, parArgExprs, assign, expr) ? simpleExpr : null, parArgExprs, assign, expr)
        {
        }

        /// <summary>
        /// false is passed as the base isError flag, which marks a well-formed node with a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclArgAssignExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo, SclSimpleExprBase simpleExpr, SclParArgumentExprs parArgExprs, SclOperator assign, SclExpr expr)
            : base(ref locationInfo, false)
        {
            SimpleExpr = simpleExpr;
            ParArgExprs = parArgExprs;
            Assign = assign;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected SclArgAssignExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; Factory112 uses it, and all four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclArgAssignExpr1(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError = true; Factory112 uses it for error nodes that carry only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclArgAssignExpr1(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclArgAssignExpr1(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant as Builder.TypeId, so a node and its builder report one type.
            get { return SclConstants.ArgAssignExpr1; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // The index order must match WriteChildren and CreateObject. Any index outside 0–3
            // throws.
            switch (index)
            {
            case 0: return slot.Fill(SimpleExpr);
            case 1: return slot.Fill(ParArgExprs);
            case 2: return slot.Fill(Assign);
            case 3: return slot.Fill(Expr);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot.
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclArgAssignExpr1, SclArgAssignExpr1.Builder> Factory
        {
            get { return factory ?? (factory = new SclArgAssignExpr1.Factory112()); }
        }

        [ExcludeFromCodeCoverage]
        public SclArgAssignExpr1 Copy(SclSimpleExprBase simpleExpr = default(SclSimpleExprBase), SclParArgumentExprs parArgExprs = default(SclParArgumentExprs), SclExpr expr = default(SclExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // A null argument keeps the current child, so Copy(expr: e2) returns a node with the
            // same SimpleExpr, ParArgExprs and Assign but Expr e2. For the same reason, Copy
            // cannot set a child to null. Assign has no parameter and is always carried over.
            SclArgAssignExpr1 node = SclEmit.Instance.CreateArgAssignExpr1(simpleExpr ?? SimpleExpr, parArgExprs ?? ParArgExprs, this.Assign, expr ?? Expr);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, this also passes Assign through the replacer, so all four children can
            // be substituted.
            return SclEmit.Instance.CreateArgAssignExpr1(ctx.Apply(SimpleExpr), ctx.Apply(ParArgExprs), ctx.Apply(Assign), ctx.Apply(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class Factory112 : Zenletia.Common.AST.Factory<SclArgAssignExpr1, SclArgAssignExpr1.Builder>
        {
            protected override SclArgAssignExpr1 CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclArgAssignExpr1(ref location);
            }

            protected override SclArgAssignExpr1 CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclArgAssignExpr1(text);
            }

            public override SclArgAssignExpr1.Builder CreateBuilder(SclArgAssignExpr1 node)
            {
                return new SclArgAssignExpr1.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclArgAssignExpr1>
        {
            public override long Key
            {
                get { return SclArgAssignExpr1.uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, or the casts there will
            /// fail.
            /// </summary>
            protected override void WriteChildren(SclArgAssignExpr1 node, SerializerContext ctx)
            {
                ctx.Write(node.SimpleExpr);
                ctx.Write(node.ParArgExprs);
                ctx.Write(node.Assign);
                ctx.Write(node.Expr);
            }

            protected override SclArgAssignExpr1 CreateObject(SerializerContext ctx)
            {
                // The casts assume the order written by WriteChildren. The filler overload skips
                // the null check.
                return new SclArgAssignExpr1((SclSimpleExprBase)ctx.Read(), (SclParArgumentExprs)ctx.Read(), (SclOperator)ctx.Read(), (SclExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclArgAssignExpr1>
        {
            /// <summary>
            /// Static and shared by all builders; each is created on the first call to its Get…Slot
            /// method.
            /// </summary>
            private static MemberAccessor<SclSimpleExprBase, SclArgAssignExpr1.Builder> simpleExprAccessor;

            private static MemberAccessor<SclParArgumentExprs, SclArgAssignExpr1.Builder> parArgExprsAccessor;

            private static MemberAccessor<SclExpr, SclArgAssignExpr1.Builder> exprAccessor;

            private Zenletia.Common.AST.BaseBuilder.Member<SclSimpleExprBase> simpleExpr;

            private Zenletia.Common.AST.BaseBuilder.Member<SclParArgumentExprs> parArgExprs;

            private Zenletia.Common.AST.BaseBuilder.Member<SclExpr> expr;

            /// <summary>
            /// Only three members are loaded from origin; Assign has no builder member and comes
            /// from Origin in BuildImpl.
            /// </summary>
            public Builder(SclArgAssignExpr1 origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    simpleExpr.Value = origin.SimpleExpr;
                    parArgExprs.Value = origin.ParArgExprs;
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.ArgAssignExpr1; }
            }

            public SclSimpleExprBase SimpleExpr
            {
                get { return simpleExpr.Value; }
                // Null is rejected here, so a missing child can only come from a member that was
                // never set.
                set { simpleExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SimpleExpr value can't be null."), this); }
            }

            public TBuilder GetSimpleExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclSimpleExprBase where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The field is passed by ref so GetBuilder can store a child builder in this
                // builder's own member.
                return ((IBaseBuilder)this).GetBuilder<SclSimpleExprBase, TNode, TBuilder>(factory, ref simpleExpr);
            }

            public void SetSimpleExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclSimpleExprBase
            {
                simpleExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SclSimpleExprBase> GetSimpleExprSlot()
            {
                return CreateMemberProxy(this, simpleExprAccessor ?? (simpleExprAccessor = new MemberAccessor<SclSimpleExprBase, SclArgAssignExpr1.Builder>(static (SclArgAssignExpr1.Builder builder) => ref builder.simpleExpr)));
            }

            public SclParArgumentExprs ParArgExprs
            {
                get { return parArgExprs.Value; }
                set { parArgExprs.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParArgExprs value can't be null."), this); }
            }

            public TBuilder GetParArgExprsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclParArgumentExprs where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclParArgumentExprs, TNode, TBuilder>(factory, ref parArgExprs);
            }

            public void SetParArgExprsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclParArgumentExprs
            {
                parArgExprs.SetBuilder(builder, this);
            }

            public MemberProxy<SclParArgumentExprs> GetParArgExprsSlot()
            {
                return CreateMemberProxy(this, parArgExprsAccessor ?? (parArgExprsAccessor = new MemberAccessor<SclParArgumentExprs, SclArgAssignExpr1.Builder>(static (SclArgAssignExpr1.Builder builder) => ref builder.parArgExprs)));
            }

            public SclExpr Expr
            {
                get { return expr.Value; }
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclExpr where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<SclExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, exprAccessor ?? (exprAccessor = new MemberAccessor<SclExpr, SclArgAssignExpr1.Builder>(static (SclArgAssignExpr1.Builder builder) => ref builder.expr)));
            }

            protected override SclArgAssignExpr1 BuildImpl()
            {
                // With an origin, Copy keeps Assign. For ParArgExprs, a pending child builder's
                // result takes precedence over the stored value. Copy takes (simpleExpr,
                // parArgExprs, expr), while the emitter call below takes (simpleExpr, expr,
                // parArgExprs).
                if (Origin is not null) return Origin.Copy(simpleExpr.GetValue(), (parArgExprs.Builder?.Build() ?? this.parArgExprs.Value), expr.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, no Assign operator is passed, and the builder's Comments
                    // are handed to the emitter.
                    return SclEmit.Instance.ArgAssignExpr1(simpleExpr.GetValue(), expr.GetValue(), (parArgExprs.Builder?.Build() ?? this.parArgExprs.Value), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null child rejected during emission is rethrown as the exception that
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
