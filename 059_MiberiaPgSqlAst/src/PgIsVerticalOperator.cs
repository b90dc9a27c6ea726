/*
 * Defines a unary SQL expression node made of an operator and one operand, with constructors,
 * positional slot access, a factory, a serializer, a builder and copy and replace support.
 * Internal constructors reject null members, while the protected overloads pass values straight to
 * PgUnaryExpr. The Builder tracks only the operand and produces nodes either by copying its origin
 * or through PgEmit. The Serializer writes Operator then Expr and reads them back in that order.
 * Copy and Replace return new nodes built through PgEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Holds no state of its own: the operator and operand live in PgUnaryExpr and are read through
    /// Operator and Expr.
    /// </summary>
    public class PgIsVerticalOperator : PgUnaryExpr
    {
        public const string NodeName = "IsVerticalOperator";

        #region Node Properties

        /// <summary>
        /// Read-only alias that returns the inherited Operator unchanged.
        /// </summary>
        public PgOperator AnyTopKey => Operator;

        #endregion

        #region Constructors

        /// <summary>
        /// The ternary runs MemberValidation before chaining, so a null member throws before the
        /// base constructor runs. Validation either returns true or throws, so the default branch
        /// is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgIsVerticalOperator(PgOperator @operator, SqlExpr expr)
            : this(MemberValidation(@operator, expr) ? @operator : default, expr, default(Int32))
        {
        }

        /// <summary>
        /// Operator is checked before Expr, so when both are null the exception names Operator. It
        /// returns true only so it can be used inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PgOperator @operator, SqlExpr expr)
        {
            var memberName = @operator == null ? "Operator" :
                             expr == null ? "Expr" : null;

            if (memberName != null)
                throw new ArgumentNullException(memberName, "PgIsVerticalOperator must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this non-validating overload apart from the
        /// validating one that has the same first two parameters. The Serializer calls it directly,
        /// so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgIsVerticalOperator(PgOperator @operator, SqlExpr expr, int __filler)
            : base(@operator, expr, 0)
        {
        }

        /// <summary>
        /// Does the same null validation as the two-argument constructor and also forwards a source
        /// location by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgIsVerticalOperator(PgOperator @operator, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : default, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgIsVerticalOperator(ref LocationInfo locationInfo, PgOperator @operator, SqlExpr expr)
            : base(ref locationInfo, @operator, expr)
        {
        }
        #endregion
        #region Error constructors

        /// <summary>
        /// Error-node constructor that passes the caller's isError flag through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgIsVerticalOperator(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw atom text; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgIsVerticalOperator(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location by passing isError as true; NodeFactory uses it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgIsVerticalOperator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected PgIsVerticalOperator(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.IsVerticalOperator;

        /// <summary>
        /// Slot 0 is Operator, cast to Atom, and slot 1 is Expr; any other index throws. This
        /// method and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill((Atom)Operator);
            if (index == 1) return slot.Fill(Expr);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        static NodeFactory factory;

        /// <summary>
        /// Created on first access and reused afterwards. The new modifier hides the base Factory,
        /// so callers get one typed for this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<PgIsVerticalOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgIsVerticalOperator, Builder>
        {
            protected override PgIsVerticalOperator CreateErrorNode(ref LocationInfo location)
            {
                return new PgIsVerticalOperator(ref location);
            }

            protected override PgIsVerticalOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgIsVerticalOperator(text);
            }

            public override Builder CreateBuilder(PgIsVerticalOperator node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Constant that Serializer.Key returns.
        /// </summary>
        const long uniqueKey = 639276723731997451L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgIsVerticalOperator>
        {
            public override long Key => PgIsVerticalOperator.uniqueKey;

            /// <summary>
            /// Writes Operator first, then Expr; CreateObject reads in the same order, so the two
            /// methods must stay in step.
            /// </summary>
            protected override void WriteChildren(PgIsVerticalOperator node, SerializerContext ctx)
            {
                ctx.Write(node.Operator);
                ctx.Write(node.Expr);
            }

            protected override PgIsVerticalOperator CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields Operator and the
                // second yields Expr. The trailing 0 selects the non-validating constructor.
                return new PgIsVerticalOperator((PgOperator) ctx.Read(), (SqlExpr) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Tracks only the operand. The operator is never set here: a copy keeps the origin's
        /// Operator, and a fresh build passes only the operand and comments to PgEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgIsVerticalOperator>
        {
            private Member<SqlExpr> expr;

            #region Constructor
            /// <summary>
            /// When given an origin, seeds expr from the origin's Expr, so a build with no changes
            /// reproduces the same operand.
            /// </summary>
            public Builder(PgIsVerticalOperator origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }
            #endregion

            #region Properties
            public override int TypeId => PgConstants.IsVerticalOperator;

            public SqlExpr Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Null is rejected at assignment time rather than at build time.
                    expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
                }
            }
            #endregion

            #region Methods to Access Members
            /// <summary>
            /// Returns a nested builder for the operand through the base helper, which works on the
            /// expr field by reference.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref expr);
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
                => expr.SetBuilder(builder, this);
            
            /// <summary>
            /// The proxy reaches expr through a ref-returning lambda, so its edits go to this
            /// builder's own field.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
                => CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.expr);
            #endregion

            #region BuildImpl
            /// <summary>
            /// With an origin, copies it using the current operand and CopyTrackerToken, which
            /// keeps the origin's Operator. Otherwise PgEmit builds a new node from the operand and
            /// Comments, and any ArgumentNullException is converted by GetMissingMemberException.
            /// </summary>
            protected override PgIsVerticalOperator BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.IsVerticalOperator(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }              
            #endregion
        
                         
        }
        
        /// <summary>
        /// Routes the base class's copy request to the typed Copy below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PgUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(expr, trackerTokenSource);
        }
        
        /// <summary>
        /// Operator is always kept, and a null expr means the current Expr is kept too. For
        /// example, Copy() gives the same two children, while Copy(e) swaps in e. TrackCopy
        /// registers the new node with the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new PgIsVerticalOperator Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PgEmit.Instance.CreateIsVerticalOperator(Operator, expr ?? Expr);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes both children through the replacer context and builds a new node from the
            // results.
            return PgEmit.Instance.CreateIsVerticalOperator(ctx.Apply(Operator), ctx.Apply(Expr));
        }
    }
}
