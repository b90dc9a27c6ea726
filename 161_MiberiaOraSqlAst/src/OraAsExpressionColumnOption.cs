/*
 * Models an "AS ( expression )" column option as four children: the keyword, the left parenthesis,
 * the expression and the right parenthesis. Through the interfaces it implements, it serves as a
 * column-definition, computed-column and order-sensitive option. Internal constructors check all
 * four children for null and chain to protected constructors that only assign fields. The
 * error-node constructors assign none of the children. Copy and the Builder can change only the
 * expression; the keyword and parentheses come from the origin or from OraEmit. Serialization
 * writes and reads the four children in slot order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAsExpressionColumnOption
        : SqlGeneratedClauseValue, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, ISqlComputedColumnOption, IOraAst
    {
        #region Child accessors

        /// <summary>
        /// The four fields hold the tokens in source order; GetSlot exposes them as indexes 0 to 3.
        /// </summary>
        public readonly SqlKeyword Aas;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr ColumnExpression;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Evaluated on every access by calling GetExpr on the stored expression node.
        /// </summary>
        public SqlExpr GetComputedExpression => ColumnExpression.GetExpr();

        #endregion

        #region Construction

        /// <summary>
        /// Validation runs while the chained arguments are evaluated, before any field is assigned.
        /// When it succeeds, aas is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAsExpressionColumnOption(SqlKeyword aas, SqlPunctuator lpar, SqlExpr columnExpression, SqlPunctuator rpar)
            : this(MemberValidation(aas, lpar, columnExpression, rpar) ? aas : null, lpar, columnExpression, rpar, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SqlPunctuator lpar, SqlExpr columnExpression, SqlPunctuator rpar)
        {
            // Checks the children in declaration order and reports only the first missing one. For
            // example, with both lpar and rpar null, the exception names "Lpar".
            var missingParameterName =
                aas == null ? "Aas"
                : lpar == null ? "Lpar"
                : columnExpression == null ? "ColumnExpression"
                : rpar == null ? "Rpar"
                : null;

            if (missingParameterName != null)
            {
                throw new System.ArgumentNullException(
                    missingParameterName,
                    "OraAsExpressionColumnOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the children without checks. The serializer's CreateObject uses this
        /// constructor, so deserialized nodes are not validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAsExpressionColumnOption(SqlKeyword aas, SqlPunctuator lpar, SqlExpr columnExpression, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            var _ = InitToken;
            this.Aas = aas;
            this.Lpar = lpar;
            this.ColumnExpression = columnExpression;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates, then chains to the location constructor so the node keeps its source
        /// position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAsExpressionColumnOption(SqlKeyword aas, SqlPunctuator lpar, SqlExpr columnExpression, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aas, lpar, columnExpression, rpar) ? aas : null, lpar, columnExpression, rpar)
        { }

        /// <summary>
        /// Unchecked constructor that keeps a location and passes isError false to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAsExpressionColumnOption(ref LocationInfo locationInfo, SqlKeyword aas, SqlPunctuator lpar, SqlExpr columnExpression, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            var _ = InitToken;
            this.Aas = aas;
            this.Lpar = lpar;
            this.ColumnExpression = columnExpression;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Sets the error flag from the caller and assigns no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAsExpressionColumnOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAsExpressionColumnOption(Sequence<PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Error node at a location with isError true, created by the factory's CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAsExpressionColumnOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAsExpressionColumnOption(PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }

        static OraAsExpressionColumnOption()
        {
            // InitToken is set once from OraLanguageServices when the type initializes. Each
            // constructor reads it into a discard.
            InitToken = OraLanguageServices.InitToken;
        }

        #endregion
        #region Valid property

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AsExpressionColumnOption;

        #endregion
        #region Navigation

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                // Slot indexes follow source order: 0 is AS, 1 is "(", 2 is the expression and 3
                // is ")". Any other index throws, which matches SlotCount of 4.
                case 0:
                    return slot.Fill(this.Aas);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.ColumnExpression);
                case 3:
                    return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion

        /// <summary>
        /// Ties the node to the Oracle language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        #region factory

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAsExpressionColumnOption, Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAsExpressionColumnOption, Builder>
        {
            protected override OraAsExpressionColumnOption CreateErrorNode(ref LocationInfo location)
            {
                return new OraAsExpressionColumnOption(ref location);
            }

            protected override OraAsExpressionColumnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAsExpressionColumnOption(text);
            }

            public override Builder CreateBuilder(OraAsExpressionColumnOption node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region copy

        [ExcludeFromCodeCoverage]
        public OraAsExpressionColumnOption Copy(SqlExpr columnExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the expression can be replaced; a null argument keeps the current one. For
            // example, Copy() rebuilds a node with all four original children, while Copy(e) keeps
            // AS and both parentheses around e.
            var result = OraEmit.Instance.CreateAsExpressionColumnOption(
                this.Aas,
                this.Lpar,
                columnExpression??this.ColumnExpression,
                this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace runs the context over all four children, the keyword and
            // parentheses included.
            return OraEmit.Instance.CreateAsExpressionColumnOption(
                ctx.Apply(this.Aas),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.ColumnExpression),
                ctx.Apply(this.Rpar));
        }
        #endregion
        #region Serialization

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAsExpressionColumnOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraAsExpressionColumnOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the children in slot order. CreateObject reads them back in the same
                // order with matching casts, so the two lists must stay aligned.
                ctx.Write(node.Aas);
                ctx.Write(node.Lpar);
                ctx.Write(node.ColumnExpression);
                ctx.Write(node.Rpar);
            }

            protected override OraAsExpressionColumnOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so the children that are read back are not checked
                // for null.
                return new OraAsExpressionColumnOption(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (SqlPunctuator)ctx.Read(), 0);
            }
        }

        #endregion
        #region Comparation
        #endregion

        public const string NodeName = "AsExpressionColumnOption";
        private static readonly Nil InitToken;
        private const long uniqueKey = 639276723778620949;

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<OraAsExpressionColumnOption>
        {
            public Builder(OraAsExpressionColumnOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The builder tracks only the expression. On build, the keyword and
                    // parentheses come from the origin through Copy.
                    this.columnExpression.Value = origin.ColumnExpression;
                }
            }

            public override int TypeId => OraConstants.AsExpressionColumnOption;

            /// <summary>
            /// Holds the expression value, or a nested builder attached through
            /// SetColumnExpressionBuilder or GetColumnExpressionBuilder.
            /// </summary>
            private Member<SqlExpr> columnExpression;
            public SqlExpr ColumnExpression
            {
                get => this.columnExpression.Value;
                // Rejects null whether or not there is an origin, unlike the setter in the
                // choice-based builder.
                set => this.columnExpression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnExpression value can't be null."), this);
            }
            /// <summary>
            /// Gets or creates a typed nested builder for the expression slot, using the given
            /// factory.
            /// </summary>
            public TBuilder GetColumnExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.columnExpression);
            public void SetColumnExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => this.columnExpression.SetBuilder(builder, this);
            /// <summary>
            /// Exposes the expression member by reference so that other code can read or set it
            /// through the proxy.
            /// </summary>
            public MemberProxy<SqlExpr> GetColumnExpressionSlot() => CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.columnExpression);

            protected override OraAsExpressionColumnOption BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, copies it with the expression that GetValue resolves and the
                    // copy-tracker token.
                    return Origin.Copy(columnExpression.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // With no origin, OraEmit builds the node from the expression and the
                    // builder's Comments; no keyword or parentheses are supplied here. An
                    // ArgumentNullException becomes the base class's missing-member exception.
                    return OraEmit.Instance.AsExpressionColumnOption(columnExpression.GetValue(), Comments);
                }
                catch(System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
