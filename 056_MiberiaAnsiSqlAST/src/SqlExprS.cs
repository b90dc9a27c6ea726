/*
 * Wraps a single simple-expression child in an immutable expression node. The node stores a
 * SqlSimpleExpression, but its Copy and its nested Builder work with a SimpleExpression kind value
 * instead. They ask SqlEmit to make a new simple-expression node from that kind with default
 * comments. The serializer writes and reads the one child, and GetSlot exposes it at index 0.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public class SqlExprS : SqlExpr
    {
        public new const string NodeName = "ExprS";
        /// <summary>
        /// Null until the Factory property is first read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's fixed serializer key.
        /// </summary>
        private const long uniqueKey = 639276723485742723L;

        #region Members
        /// <summary>
        /// The single child; error-node constructors leave it null.
        /// </summary>
        public readonly SqlSimpleExpression Expr;
        #endregion Members

        protected internal override Precedence Precedence => Precedence.Unary;

        #region Constructors
        /// <summary>
        /// The check runs in the initializer argument, so a null expr throws before the base
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExprS(SqlSimpleExpression expr) 
            : this(MemberValidation(expr) ? expr : null, 0)
        {
        }
        /// <summary>
        /// Throws ArgumentNullException when expr is null; otherwise returns true so the calling
        /// constructor passes expr through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlSimpleExpression expr) 
        {
            string name = expr == null ? SqlExpr.NodeName : null;
            if (name != null)
                throw new ArgumentNullException(name, "SqlExprS must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores expr unchecked; the int only tells this overload apart, and the serializer builds
        /// nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExprS(SqlSimpleExpression expr, int __filler) 
            : base(0)
        {
            Expr = expr;
        }
        /// <summary>
        /// Validates, then records the source location with the base error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExprS(SqlSimpleExpression expr, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(expr) ? expr : null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlExprS(ref LocationInfo locationInfo, SqlSimpleExpression expr) 
            : base(ref locationInfo, false)
        {
            Expr = expr;
        }

        /// <summary>
        /// Error-node constructors leave Expr null; NodeFactory uses the text and location forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExprS(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlExprS(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlExprS(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprS(PlainAtom node) : base(node)
        {
        }
        #endregion Constructors
        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ExprS;
        /// <summary>
        /// Only index 0 is valid and yields Expr; any other index throws, matching a SlotCount of
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Expr);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        #endregion Properties
        #region Query    
        /// <summary>
        /// Creates the NodeFactory on first read and caches it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlExprS, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// With no kind given, Copy keeps Expr. With a kind, it emits a new SqlSimpleExpression
        /// from expr.Value with default Comments, even if that kind equals the current one. The
        /// result then goes to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExprS Copy(
            SimpleExpression? expr = default(SimpleExpression?), 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlExprS copy = SqlEmit.Instance.CreateExprS(
                !expr.HasValue ? Expr : 
                SqlEmit.Instance.SimpleExpression(expr.Value, default(Comments)));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion Query   


        #region Methods
        /// <summary>
        /// Applies the replacer context to the single child and emits a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateExprS(ctx.Apply(Expr));
        }
        #endregion Methods 
        #region Nested Types
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlExprS, Builder>
        {
            protected override SqlExprS CreateErrorNode(ref LocationInfo location)
            {
                return new SqlExprS(ref location);
            }
            protected override SqlExprS CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExprS(text);
            }
            public override Builder CreateBuilder(SqlExprS node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; its one child is written and read back
        /// in the same slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExprS>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlExprS node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
            }

            protected override SqlExprS CreateObject(SerializerContext ctx)
            {
                return new SqlExprS((SqlSimpleExpression)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Unlike the other builders, this one keeps a SimpleExpression kind instead of a child
        /// node. With no origin, the kind starts at default(SimpleExpression).
        /// </summary>
        [ExcludeFromCodeCoverage]
        #endregion Nested Types
        public class Builder : CompoundBuilder<SqlExprS>
        {
            private SimpleExpression expr;
            public Builder(SqlExprS origin = null) 
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the kind is taken from the origin's child; the cast turns its Kind into
                    // SimpleExpression.
                    expr = (SimpleExpression)origin.Expr.Kind;
                }
            }
            public override int TypeId => SqlConstants.ExprS;
            public SimpleExpression Expr
            {
                get { return expr; }
                // No null check is needed, since SimpleExpression is a value type, as its use with
                // Nullable in Copy shows.
                set
                {
                    _ = Origin;
                    this.expr = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Casting expr to nullable always gives a value, so with an origin Copy always emits a
            /// fresh simple expression for the stored kind. Without an origin, ExprS gets the kind
            /// and the builder's Comments. If it throws ArgumentNullException, that is rethrown
            /// through GetMissingMemberException.
            /// </summary>
            protected override SqlExprS BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy(
                        (SimpleExpression?)expr,
                        CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.ExprS(
                        expr,
						Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
