/*
 * Represents the (+) outer-join marker attached to an expression as an immutable tree node with
 * four children: the expression, the left parenthesis, the plus operator and the right
 * parenthesis. Constructors reject null members before storing them, and the serializer writes and
 * reads all four in the same order. Only the expression can be edited: Copy and the nested Builder
 * take a new expression and keep the three punctuation tokens of the original node. A builder
 * without an origin hands just the expression and its comments to SqlEmit. GetSlot exposes the
 * children in source order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("Query", true, false)]
    [GrammarElement("OUTER JOIN (+) Syntax", true, false)]
    public class SqlExprOuterJoin : SqlExpr
    {
        /// <summary>
        /// Hides the base NodeName with this type's own name.
        /// </summary>
        public new const string NodeName = "ExprOuterJoin";
        /// <summary>
        /// Null until the Factory property is first read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as this node type's fixed serializer key.
        /// </summary>
        private const long uniqueKey = 639276723485741041L;

        #region Members
        /// <summary>
        /// The only child that Copy or the Builder can change; the error-node constructors leave
        /// all four members null.
        /// </summary>
        public readonly SqlExpr Expression;
        public readonly SqlPunctuator Lpar;
        public readonly SqlOperator Plus;
        public readonly SqlPunctuator Rpar;
        #endregion Members

        protected internal override Precedence Precedence => Precedence.Atomic;

        #region Constructors
        /// <summary>
        /// Validation runs in the initializer argument, so a null member throws before the base
        /// constructor runs. The ternary always passes expression through because MemberValidation
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExprOuterJoin(SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar) 
            : this(MemberValidation(expression, lpar, plus, rpar) ? expression : null, lpar, plus, rpar, 0)
        {
        }
        /// <summary>
        /// Reports the first null member in the order Expression, Lpar, Plus, Rpar. For example, if
        /// only plus is null, the exception's parameter name is "Plus".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar) 
        {
            string name = expression == null ? "Expression" : lpar == null ? "Lpar" : plus == null ? "Plus" : rpar == null ? "Rpar" : null;
            if (name != null)
                throw new ArgumentNullException(name, "SqlExprOuterJoin must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members unchecked. The int only sets this signature apart from the validating
        /// one, and the serializer rebuilds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExprOuterJoin(SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar, int __filler) 
            : base(0)
        {
            Expression = expression;
            Lpar = lpar;
            Plus = plus;
            Rpar = rpar;
        }
        /// <summary>
        /// Validates like the plain internal constructor, then records the source location with the
        /// base error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExprOuterJoin(SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(expression, lpar, plus, rpar) ? expression : null, lpar, plus, rpar)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlExprOuterJoin(ref LocationInfo locationInfo, SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar) 
            : base(ref locationInfo, false)
        {
            Expression = expression;
            Lpar = lpar;
            Plus = plus;
            Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructors set no members; NodeFactory uses the text and location forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExprOuterJoin(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlExprOuterJoin(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlExprOuterJoin(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprOuterJoin(PlainAtom node) : base(node)
        {
        }
        #endregion Constructors
        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ExprOuterJoin;
        /// <summary>
        /// Indices 0 to 3 map to Expression, Lpar, Plus and Rpar in source order. Any other index
        /// throws, and the count of cases must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Expression);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Plus);
                case 3: return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        #endregion Properties
        #region Query    
        /// <summary>
        /// Creates the NodeFactory on first read and returns the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlExprOuterJoin, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Only the expression can be replaced; this node's Lpar, Plus and Rpar are passed on to
        /// CreateExprOuterJoin unchanged. A null expression keeps the current one, so Copy() with
        /// no arguments reproduces all four children. The result is then handed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExprOuterJoin Copy(
            SqlExpr expression = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlExprOuterJoin copy = SqlEmit.Instance.CreateExprOuterJoin(expression ?? Expression, Lpar, Plus, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion Query   


        #region Methods
        /// <summary>
        /// The context is applied to all four children, so Replace can swap the punctuation tokens,
        /// which Copy cannot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateExprOuterJoin(ctx.Apply(Expression), ctx.Apply(Lpar), ctx.Apply(Plus), ctx.Apply(Rpar));
        }
        #endregion Methods 
        #region Nested Types
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlExprOuterJoin, Builder>
        {
            protected override SqlExprOuterJoin CreateErrorNode(ref LocationInfo location)
            {
                return new SqlExprOuterJoin(ref location);
            }
            protected override SqlExprOuterJoin CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExprOuterJoin(text);
            }
            public override Builder CreateBuilder(SqlExprOuterJoin node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must
        /// agree on the order Expression, Lpar, Plus, Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExprOuterJoin>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlExprOuterJoin node, SerializerContext ctx)
            {
                ctx.Write(node.Expression);
                ctx.Write(node.Lpar);
                ctx.Write(node.Plus);
                ctx.Write(node.Rpar);
            }

            protected override SqlExprOuterJoin CreateObject(SerializerContext ctx)
            {
                // Reads the children in write order, casts each to its member type, and uses the
                // unchecked filler constructor.
                return new SqlExprOuterJoin((SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlOperator)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Builder for the node; it tracks only the expression member, so the punctuation cannot be
        /// edited through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #endregion Nested Types
        public class Builder : CompoundBuilder<SqlExprOuterJoin>
        {
            private Member<SqlExpr> expression;
            public Builder(SqlExprOuterJoin origin = null) 
                : base(origin)
            {
                // Seeds the expression from the origin so an unedited builder rebuilds the same
                // expression.
                if (origin != null)
                {
                    expression.Value = origin.Expression;
                }
            }
            public override int TypeId => SqlConstants.ExprOuterJoin;
            public SqlExpr Expression
            {
                get { return expression.Value; }
                set
                {
                    // Null is rejected at assignment; an unassigned member stays unset until build
                    // time.
                    this.expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
                }
            }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expression);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                // The static lambda hands back the field by reference, so the proxy works on the
                // member of whichever builder it is given.
                return CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.expression);
            }
            /// <summary>
            /// With an origin, BuildImpl copies it, keeping the punctuation tokens and, through
            /// Copy's null-coalescing, the original expression when none is set. Without an origin,
            /// ExprOuterJoin receives only the expression and the builder's Comments. If it throws
            /// ArgumentNullException, that becomes the base's missing-member exception.
            /// </summary>
            protected override SqlExprOuterJoin BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy(
                        expression.GetValue(),
                        CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.ExprOuterJoin(
                        expression.GetValue(),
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
