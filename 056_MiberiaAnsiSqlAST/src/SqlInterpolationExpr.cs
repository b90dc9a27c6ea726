/*
 * Models a syntax-tree expression with three ordered children: an opening punctuator, an inner
 * SqlExpr and a closing punctuator. Construction, GetSlot, Replace and the serializer all use that
 * order. The checked constructors reject null children before the base constructor runs; the
 * filler, error and text constructors do not check. Copy and the nested Builder vary only the
 * inner expression. They reuse this node's punctuators, or, without an origin, let SqlEmit build
 * the node from the expression and comments.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlInterpolationExpr : SqlExpr
    {
        public const string NodeName = "InterpolationExpr";
        public readonly SqlPunctuator Lbrace;
        public readonly SqlExpr Expr;
        public readonly SqlPunctuator Rbrace;
        /// <summary>
        /// Cached instance behind the Factory property; it stays null until that property is first
        /// read.
        /// </summary>
        private static SqlInterpolationExpr.NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key, which identifies this node type in serialized
        /// data.
        /// </summary>
        private const long uniqueKey = (long) 639276723485749705;
        /// <summary>
        /// Fixed at Unary, whatever the precedence of the inner expression.
        /// </summary>
        protected internal override Precedence Precedence
        {
            get
            {
                return Precedence.Unary;
            }
        }
        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null child throws before
        /// the base constructor. Because it returns true or throws, lbrace is always forwarded
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInterpolationExpr(
            SqlPunctuator lbrace,
            SqlExpr expr,
            SqlPunctuator rbrace)
            : this(
                MemberValidation(lbrace, expr, rbrace) ? lbrace : null,
                expr, rbrace, 0)
        {
        }

        /// <summary>
        /// Checks in the order Lbrace, Expr, Rbrace and names the first null one. For example, with
        /// expr and rbrace both null, the exception names Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlPunctuator lbrace,
            SqlExpr expr,
            SqlPunctuator rbrace)
        {
            string param =
                lbrace == null ? nameof(SqlInterpolationExpr.Lbrace) :
                expr == null ? nameof(SqlInterpolationExpr.Expr) :
                rbrace == null ? nameof(SqlInterpolationExpr.Rbrace) :
                null;
            if (param != null)
            {
                throw new ArgumentNullException(param, "SqlInterpolationExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this overload's signature. It stores children
        /// without a null check and is the overload the Serializer calls with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInterpolationExpr(
            SqlPunctuator lbrace,
            SqlExpr expr,
            SqlPunctuator rbrace, int __filler)
            : base(0)
        {
            this.Lbrace = lbrace;
            this.Expr = expr;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Same validation as the first constructor, with the source location passed through by
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInterpolationExpr(
            SqlPunctuator lbrace,
            SqlExpr expr,
            SqlPunctuator rbrace, ref LocationInfo locationInfo)
            : this( ref locationInfo,
                MemberValidation(lbrace, expr, rbrace) ? lbrace : null,
                expr, rbrace)
        {
        }

        /// <summary>
        /// Passes false to the base, so a node built here is not an error node, unlike the
        /// location-only constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInterpolationExpr(
            ref LocationInfo locationInfo,
            SqlPunctuator lbrace,
            SqlExpr expr,
            SqlPunctuator rbrace) : base(ref locationInfo, false)
        {
            
            this.Lbrace = lbrace;
            this.Expr = expr;
            this.Rbrace = rbrace;
        }
        #endregion
        #region Error nodes support

        /// <summary>
        /// Error-node constructors leave all three children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInterpolationExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlInterpolationExpr(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Marks the node as an error by passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInterpolationExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlInterpolationExpr(PlainAtom node) : base(node)
        {
        }
        #endregion
        #region Node interface

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so built nodes and constructed nodes report
        /// the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.InterpolationExpr;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order matches SlotCount and the Serializer's write and read order.
            switch (index)
            {
                case 0:
                    return slot.Fill(Lbrace);
                case 1:
                    return slot.Fill(Expr);
                case 2:
                    return slot.Fill(Rbrace);
                default:
                    // Any index outside 0 to 2 throws, matching SlotCount of 3.
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        #endregion
        #region Factory
        /// <summary>
        /// Supplies error nodes and builders to the generic Factory machinery for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInterpolationExpr, Builder>
        {
            protected override SqlInterpolationExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInterpolationExpr(ref location);
            }
            
            protected override SqlInterpolationExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInterpolationExpr(text);
            }
            
            public override Builder CreateBuilder(SqlInterpolationExpr node)
            {
                return new SqlInterpolationExpr.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlInterpolationExpr, Builder> Factory
        {
            get
            {
                // Created on the first read and reused on every read after that.
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion
        #region Copy/Transform support

        /// <summary>
        /// Only the inner expression can change. Null keeps the current one, and both braces are
        /// always reused from this node. TrackCopy receives the new node and the optional tracker
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInterpolationExpr Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var expr_1 = expr ?? this.Expr;
            var newNode = SqlEmit.Instance.CreateInterpolationExpr(this.Lbrace, expr_1, this.Rbrace);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        } 
        #endregion
        #region Replace support
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Calls ctx.Apply on each child in slot order and builds a new node from the results.
            return SqlEmit.Instance.CreateInterpolationExpr(
                ctx.Apply(this.Lbrace),
                ctx.Apply(this.Expr),
                ctx.Apply(this.Rbrace));
        }
        #endregion
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlInterpolationExpr>
        {
            public override long Key
            {
                get
                {
                    return SqlInterpolationExpr.uniqueKey;
                }
            }
            
            /// <summary>
            /// CreateObject must read the children back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlInterpolationExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                ctx.Write(node.Expr);
                ctx.Write(node.Rbrace);
            }

            protected override SqlInterpolationExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children are stored as read, with
                // no null check and no location.
                return new SqlInterpolationExpr(
                    (SqlPunctuator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (SqlPunctuator)ctx.Read(), 0
                );
            }
        }
        #endregion
        #region Builder
        /// <summary>
        /// Builder that holds only the inner expression; the braces are not kept here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInterpolationExpr>
        {
            public Builder(SqlInterpolationExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only Expr is copied from the origin; the braces come from the origin later,
                    // when Copy runs at build time.
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.InterpolationExpr;
                }
            }
            
            #region Members

            private Member<SqlExpr> expr;
            public SqlExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    // Null is rejected at assignment, so a missing expression can only come from
                    // never setting the member.
                    if (value == null)
                    {
                        throw new ArgumentNullException(nameof(value), nameof(SqlInterpolationExpr.Expr) + " value can't be null.");
                    }
                    this.expr.SetValue(value, this);
                }
            }
            /// <summary>
            /// Obtains a nested expression builder through the given factory, passing the member by
            /// reference.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The ref-returning lambda lets the proxy address the member field itself rather
                // than a value read from it.
                return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.expr);
            }
            #endregion
            protected override SqlInterpolationExpr BuildImpl()
            {
                // With an origin, building is a Copy of that node. If the member yields null, Copy
                // keeps the origin's own expression.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
                }
                // Without an origin, SqlEmit creates the node from the expression and collected
                // comments. An ArgumentNullException from a missing member is converted by
                // GetMissingMemberException and rethrown.
                try
                {
                    return SqlEmit.Instance.InterpolationExpr(
                        this.expr.GetValue(), this.Comments);
                }
                catch (ArgumentNullException nullException)
                {
                    throw this.GetMissingMemberException(nullException);
                }
            }
        }
        #endregion
    }
}
