/*
 * Represents a hierarchy-ancestor navigation expression as an AST node holding seven children in
 * source order: a leading keyword, an opening parenthesis, a member expression, an AT keyword, a
 * level/depth keyword, an expression and a closing parenthesis. The validating constructors check
 * every child for null before assigning it; the other constructors either assign children without
 * checks or build error nodes that have none. GetSlot, the Serializer and Replace all walk the
 * children in that same fixed order. The nested Builder edits only the three variable parts and
 * produces a node either by copying its origin or by emitting a fresh one through
 * OraEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    public class OraHierAncestorExpression : OraHierNavigationExpression
    {
        public const string NodeName = "HierAncestorExpression";
        public readonly OraKeyword Hier_Ancestor;
        public readonly SqlPunctuator Lpar;
        public readonly OraMemberExpression MemberExpression;
        public readonly SqlKeyword At;
        public readonly OraLevelDepthKeyword Keyword;
        public readonly SqlExpr Expr;
        public readonly SqlPunctuator Rpar;

        #region Factory

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the chaining expression, so a null child throws before any
        /// field is assigned. The conditional always yields hier_Ancestor, because validation
        /// either returns true or throws. The trailing 0 selects the unchecked overload that takes
        /// __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraHierAncestorExpression(OraKeyword hier_Ancestor, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword at, OraLevelDepthKeyword keyword, SqlExpr expr, SqlPunctuator rpar)
            : this(MemberValidation(hier_Ancestor, lpar, memberExpression, at, keyword, expr, rpar) ? hier_Ancestor : null, lpar, memberExpression, at, keyword, expr, rpar, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword hier_Ancestor, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword at, OraLevelDepthKeyword keyword, SqlExpr expr, SqlPunctuator rpar)
        {
            // Reports only the first null child in declaration order. For example, if both at and
            // rpar are null, the exception names "At".
            string pname = hier_Ancestor == null ? "Hier_Ancestor"
            : lpar == null ? "Lpar"
            : memberExpression == null ? "MemberExpression"
            : at == null ? "At"
            : keyword == null ? "Keyword"
            : expr == null ? "Expr"
            : rpar == null ? "Rpar"
            : null;
            if (pname != null)
                throw new ArgumentNullException(pname, "OraHierAncestorExpression must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns the children without validation. The serializer's CreateObject reaches this
        /// overload by passing 0, so deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraHierAncestorExpression(OraKeyword hier_Ancestor, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword at, OraLevelDepthKeyword keyword, SqlExpr expr, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Hier_Ancestor = hier_Ancestor;
            this.Lpar = lpar;
            this.MemberExpression = memberExpression;
            this.At = at;
            this.Keyword = keyword;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates the children the same way as the overload without location info, then chains
        /// to the protected constructor that records the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraHierAncestorExpression(OraKeyword hier_Ancestor, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword at, OraLevelDepthKeyword keyword, SqlExpr expr, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(hier_Ancestor, lpar, memberExpression, at, keyword, expr, rpar) ? hier_Ancestor : null, lpar, memberExpression, at, keyword, expr, rpar)
        {
        }
        /// <summary>
        /// Passes false where the isError overload forwards its flag, so this builds a regular node
        /// rather than an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraHierAncestorExpression(ref LocationInfo locationInfo, OraKeyword hier_Ancestor, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword at, OraLevelDepthKeyword keyword, SqlExpr expr, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Hier_Ancestor = hier_Ancestor;
            this.Lpar = lpar;
            this.MemberExpression = memberExpression;
            this.At = at;
            this.Keyword = keyword;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraHierAncestorExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; all seven child fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraHierAncestorExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location with the error flag set to true. NodeFactory uses this
        /// overload and the text overload for its error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraHierAncestorExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Built from a single atom; the child fields are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraHierAncestorExpression(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.HierAncestorExpression; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the field order and the serializer's write order. Reordering one
            // of them means reordering the others. Any index outside 0 to 6 throws.
            switch (index)
            {
                case 0: return slot.Fill(this.Hier_Ancestor);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.MemberExpression);
                case 3: return slot.Fill(this.At);
                case 4: return slot.Fill(this.Keyword);
                case 5: return slot.Fill(this.Expr);
                case 6: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraHierAncestorExpression, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Only the member expression, the level/depth keyword and the expression can be
        /// substituted. Both parentheses, the leading keyword and AT are reused from this node.
        /// Because a null argument means "keep the current value", Copy cannot clear a child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraHierAncestorExpression Copy(OraMemberExpression memberExpression = null, OraLevelDepthKeyword keyword = null, SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateHierAncestorExpression(this.Hier_Ancestor, this.Lpar,
            memberExpression ?? this.MemberExpression, this.At, keyword ?? this.Keyword, expr ?? this.Expr, this.Rpar);
            // Links the copy to this node using the given tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this passes every child through ctx.Apply, including the fixed tokens,
            // and emits a new node from the results.
            return OraEmit.Instance.CreateHierAncestorExpression(ctx.Apply(this.Hier_Ancestor), ctx.Apply(this.Lpar), 
            ctx.Apply(this.MemberExpression), ctx.Apply(this.At), ctx.Apply(this.Keyword), ctx.Apply(this.Expr), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraHierAncestorExpression, Builder>
        {
            protected override OraHierAncestorExpression CreateErrorNode(ref LocationInfo location)
            {
                return new OraHierAncestorExpression(ref location);
            }

            protected override OraHierAncestorExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraHierAncestorExpression(text);
            }

            /// <summary>
            /// Builders returned here start from the given node, so building them goes through
            /// Copy.
            /// </summary>
            public override Builder CreateBuilder(OraHierAncestorExpression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraHierAncestorExpression>
        {
            /// <summary>
            /// Returns the uniqueKey constant declared at the end of the class.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the order in which CreateObject reads the children back.
            /// </summary>
            protected override void WriteChildren(OraHierAncestorExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Hier_Ancestor);
                ctx.Write(node.Lpar);
                ctx.Write(node.MemberExpression);
                ctx.Write(node.At);
                ctx.Write(node.Keyword);
                ctx.Write(node.Expr);
                ctx.Write(node.Rpar);
            }

            protected override OraHierAncestorExpression CreateObject(SerializerContext ctx)
            {
                // Reads the seven children back in write order and uses the unvalidated overload
                // (selected by the trailing 0), so a null read from the stream is stored as is.
                return new OraHierAncestorExpression((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraMemberExpression)ctx.Read(), 
                (SqlKeyword)ctx.Read(), (OraLevelDepthKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraHierAncestorExpression>
        {
            #region Constructors

            /// <summary>
            /// With an origin, only the three editable parts are seeded here. The fixed tokens are
            /// taken from the origin when BuildImpl calls Copy.
            /// </summary>
            public Builder(OraHierAncestorExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.memberExpression.Value = origin.MemberExpression;
                    this.keyword = origin.Keyword;
                    this.expr.Value = origin.Expr;
                }
            }

            #endregion

            #region Overrides

            public override int TypeId
            {
                get { return OraConstants.HierAncestorExpression; }
            }

            protected override OraHierAncestorExpression BuildImpl()
            {
                // With an origin, any builder value left null falls back to the origin's value
                // through the null-coalescing in Copy.
                if (Origin != null)
                    return Origin.Copy(this.memberExpression.GetValue(), this.keyword, this.expr.GetValue(),
                    CopyTrackerToken);
                try
                {
                    // Without an origin, the node is emitted from the three parts plus the
                    // collected Comments. A missing part surfaces as ArgumentNullException and is
                    // rethrown through GetMissingMemberException.
                    return OraEmit.Instance.HierAncestorExpression(this.memberExpression.GetValue(), this.keyword,
                    this.expr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion

            #region Properties

            public OraMemberExpression MemberExpression
            {
                get { return this.memberExpression.Value; }
                // Null is rejected here even when an origin exists, unlike the Keyword setter.
                set { this.memberExpression.SetValue(value ?? throw new ArgumentNullException("value", 
                "MemberExpression value can't be null."), this); }
            }

            public TBuilder GetMemberExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraMemberExpression
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the member expression, created through the given
                // factory and tied to this builder's field by reference.
                return GetBuilder<OraMemberExpression, TNode, TBuilder>(factory, ref this.memberExpression);
            }

            public void SetMemberExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraMemberExpression
            {
                this.memberExpression.SetBuilder(builder, this);
            }

            public MemberProxy<OraMemberExpression> GetMemberExpressionSlot()
            {
                // The ref lambda gives the proxy direct access to the builder's field rather than
                // to a copy of it.
                return CreateMemberProxy(this, a => ref a.memberExpression);
            }

            public OraLevelDepthKeyword Keyword
            {
                get { return this.keyword; }
                // Null is allowed only when an origin is set. Building then keeps the origin's
                // keyword, because Copy falls back on a null keyword. Because this is a plain
                // field, the builder is marked modified explicitly.
                set { if (Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null."); this.keyword = value; SetModified(); }
            }

            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", 
                "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, a => ref a.expr);
            }

            #endregion

            #region Fields

            /// <summary>
            /// Wrapped in Member so that it can hold either a finished node or a nested builder,
            /// which GetValue resolves at build time.
            /// </summary>
            private Member<OraMemberExpression> memberExpression;
            /// <summary>
            /// A plain reference without Member wrapping, so no nested builder can be attached for
            /// it.
            /// </summary>
            private OraLevelDepthKeyword keyword;
            private Member<SqlExpr> expr;

            #endregion
        }

        #endregion

        #region Constants

        /// <summary>
        /// Identifies this node's serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723780100385L;

        #endregion
    }
}
