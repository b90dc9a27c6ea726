/*
 * Defines the syntax-tree node for a PostgreSQL ADD VALUE alter action. It holds the ADD and VALUE
 * keywords, an optional IF NOT EXISTS clause, the value expression and an optional AFTER/BEFORE
 * clause. The internal constructors check the required members and then chain to protected
 * constructors that only assign fields; the remaining constructors build nodes from a location, a
 * flag or raw text without members. GetSlot, the serializer and Replace all walk the five members
 * in the same order. New nodes come from PgEmit, reached through Copy, Replace or the nested
 * Builder, which keeps the three non-keyword members editable.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents a ADD VALUE statement
    /// </summary>
    public class PgAddValue : PgCompound, ISqlAlterStatementAction
    {
        /// <summary>
        /// Required keyword tokens: the validated constructors reject null for them, and neither
        /// Copy nor the Builder can change them, so they always carry over from the source node.
        /// </summary>
        public readonly SqlKeyword Add;
        public readonly SqlKeyword Value;
        /// <summary>
        /// Optional members wrap their child in an Option and are never null-checked, unlike Add,
        /// Value and Expression.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfNotExists;
        public readonly SqlExpr Expression;
        public readonly Option<PgAfterOrBeforeStatement> AfterOrBeforeStatement;
        
        #region Constructor
        /// <summary>
        /// Represents a ADD VALUE statement
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAddValue(SqlKeyword add, SqlKeyword value, Option<SqlIfNotExists> ifNotExists, SqlExpr expression
                , Option<PgAfterOrBeforeStatement> afterOrBeforeStatement)
            : this(MemberValidation(add, value, expression) ? add : null, value, ifNotExists, expression, afterOrBeforeStatement, 0)
        {
        }
		
        /// <summary>
        /// Runs inside the constructor initializer, so a null required member throws before the
        /// chained constructor sets any field. It checks Add, then Value, then Expression, and
        /// names only the first null: with add and expression both null, the exception names Add.
        /// Returning true lets the call sit in a conditional expression that passes add through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword add, SqlKeyword value, SqlExpr expression)
        {
            string fieldName =
                    add == null ? nameof(Add)
                    : value == null ? nameof(Value)
                    : expression == null ? nameof(Expression) : null;

            if (fieldName != null)
            {
            	throw new ArgumentNullException(fieldName, "PgAddValue must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Represents a ADD VALUE statement
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAddValue(SqlKeyword add, SqlKeyword value, Option<SqlIfNotExists> ifNotExists, SqlExpr expression
                , Option<PgAfterOrBeforeStatement> afterOrBeforeStatement, int __filler) : base(0)
        {
            // The unused int parameter only gives this unchecked constructor a signature distinct
            // from the validated internal one with the same five members. The serializer calls it,
            // so deserialized nodes skip the null checks.
            Add = add;
            Value = value;
            IfNotExists = ifNotExists;
            Expression = expression;
            AfterOrBeforeStatement = afterOrBeforeStatement;
        }
		
		/// <summary>
		/// Represents a ADD VALUE statement
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAddValue(SqlKeyword add, SqlKeyword value, Option<SqlIfNotExists> ifNotExists, SqlExpr expression
                , Option<PgAfterOrBeforeStatement> afterOrBeforeStatement, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(add, value, expression) ? add : null, value, ifNotExists, expression, afterOrBeforeStatement)
        {
        }

        /// <summary>
        /// Represents a ADD VALUE statement
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAddValue(ref LocationInfo locationInfo, SqlKeyword add, SqlKeyword value, Option<SqlIfNotExists> ifNotExists
                , SqlExpr expression, Option<PgAfterOrBeforeStatement> afterOrBeforeStatement)
            : base(ref locationInfo, false)
        {
            // Unchecked location-based counterpart of the validated constructor; it passes false
            // for the error flag.
            Add = add;
            Value = value;
            IfNotExists = ifNotExists;
            Expression = expression;
            AfterOrBeforeStatement = afterOrBeforeStatement;
        }

        /// <summary>
        /// Represents a ADD VALUE statement
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAddValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Represents a ADD VALUE statement
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAddValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }
		
        /// <summary>
        /// Passes true as the error flag and sets no members, so Add, Value and Expression stay
        /// null; NodeFactory uses it for error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAddValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAddValue(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        
        public const string NodeName = "AddValue";
        
        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => PgConstants.AddValue;

        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the field order 0 to 4 and must agree with SlotCount and with
            // the serializer's order. Optional members fill through their Option, and any index
            // outside 0 to 4 throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Add);
                case 1: return slot.Fill(Value);
                case 2: return IfNotExists.Fill(ref slot);
                case 3: return slot.Fill(Expression);
                case 4: return AfterOrBeforeStatement.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 5;

        private static Factory<PgAddValue, PgAddValue.Builder> factory;

        /// <summary>
        /// Created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgAddValue, PgAddValue.Builder> Factory => factory 
                ?? (factory = new PgAddValue.NodeFactory());
		
        /// <summary>
        /// Add and Value are always reused. A null argument keeps the current member, while a
        /// supplied Option replaces it even when empty, so passing an empty
        /// Option&lt;SqlIfNotExists&gt; drops IF NOT EXISTS. For example, Copy(expression: e) keeps
        /// both optional clauses and swaps only the expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAddValue Copy(
                    Option<SqlIfNotExists>? ifNotExists = null,
                    SqlExpr expression = null,
                    Option<PgAfterOrBeforeStatement>? afterOrBeforeStatement = null,
                    ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var newNode = PgEmit.Instance.CreateAddValue(Add
                    , Value
                    , ifNotExists != null ? ifNotExists.Value : IfNotExists
                    , expression ?? Expression
                    , afterOrBeforeStatement != null ? afterOrBeforeStatement.Value : AfterOrBeforeStatement
            );
            // The new node and the optional token source are handed to TrackCopy before the node
            // is returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace runs every member through the context, including both keywords,
            // and passes the results to PgEmit in slot order.
            return PgEmit.Instance.CreateAddValue(ctx.Apply(Add), ctx.Apply(Value), ctx.Apply(IfNotExists)
                    , ctx.Apply(Expression), ctx.Apply(AfterOrBeforeStatement));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgAddValue, PgAddValue.Builder>
        {
            protected sealed override PgAddValue CreateErrorNode(ref LocationInfo location)
            {
                return new PgAddValue(ref location);
            }

            protected sealed override PgAddValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAddValue(text);
            }

            public sealed override Builder CreateBuilder(PgAddValue node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can find it
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgAddValue>
        {
            public override long Key => 639276723731511556L;
            protected override void WriteChildren(PgAddValue node, SerializerContext ctx)
            {
                // CreateObject reads values back by position, so this write order must match its
                // read order exactly.
                ctx.Write(node.Add);
                ctx.Write(node.Value);
                node.IfNotExists.Serialize(ctx);
                ctx.Write(node.Expression);
                node.AfterOrBeforeStatement.Serialize(ctx);
            }

            protected override PgAddValue CreateObject(SerializerContext ctx)
            {
                // Reads the five members in the order WriteChildren wrote them. It uses the filler
                // constructor, so no null validation happens here.
                return new PgAddValue((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlExpr)ctx.Read(), Option<PgAfterOrBeforeStatement>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Exposes only IfNotExists, Expression and AfterOrBeforeStatement. Add and Value come from
        /// the origin node on a copy, or from PgEmit when building fresh.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAddValue>
        {
            private Member<SqlIfNotExists> ifNotExists;
            private Member<SqlExpr> expression;
            private Member<PgAfterOrBeforeStatement> afterOrBeforeStatement;

            public Builder(PgAddValue origin = null)
                    : base(origin)
            {
                // Seeds the members from the origin so that an unchanged builder reproduces the
                // origin's values. Empty optional members are left unset.
                if (origin != null)
                {
                    if (origin.IfNotExists.HasValue)
                    {
                        this.ifNotExists.Value = origin.IfNotExists.Value;
                    }
                    this.expression.Value = origin.Expression;
                    if (origin.AfterOrBeforeStatement.HasValue)
                    {
                        this.afterOrBeforeStatement.Value = origin.AfterOrBeforeStatement.Value;
                    }
                }
            }

            public sealed override int TypeId => PgConstants.AddValue;

            public SqlIfNotExists IfNotExists
            {
                get { return this.ifNotExists.Value; }
                // No null check here, because the clause is optional.
                set { this.ifNotExists.SetValue(value, this); }
            }

			public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.ifNotExists);
            }
            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                ifNotExists.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy<PgAddValue.Builder, SqlIfNotExists>(this, __a => ref __a.ifNotExists );
            }

            public SqlExpr Expression
            {
                get { return this.expression.Value; }
                // Rejects null at once, because the expression is required in the built node.
                set { this.expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this); }
            }

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.expression);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy<PgAddValue.Builder, SqlExpr>(this, __a => ref __a.expression );
            }

            public PgAfterOrBeforeStatement AfterOrBeforeStatement
            {
                get { return this.afterOrBeforeStatement.Value; }
                set { this.afterOrBeforeStatement.SetValue(value, this); }
            }

			public TBuilder GetAfterOrBeforeStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgAfterOrBeforeStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.afterOrBeforeStatement);
            }
            public void SetAfterOrBeforeStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgAfterOrBeforeStatement
            {
                afterOrBeforeStatement.SetBuilder(builder, this);
            }
            
            public MemberProxy<PgAfterOrBeforeStatement> GetAfterOrBeforeStatementSlot()
            {
                return CreateMemberProxy<PgAddValue.Builder, PgAfterOrBeforeStatement>(this, __a => ref __a.afterOrBeforeStatement );
            }

            /// <summary>
            /// With an origin, each optional member comes from its nested builder if one was set,
            /// otherwise from its stored value. That value is always wrapped in a non-null Option,
            /// so Copy replaces both optional clauses with the builder's state instead of keeping
            /// the origin's.
            /// </summary>
            protected sealed override PgAddValue BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                    ifNotExists: Option.New<SqlIfNotExists>(ifNotExists.Builder?.Build() ?? ifNotExists.Value),
                    expression: expression.GetValue(),
                    afterOrBeforeStatement: Option.New<PgAfterOrBeforeStatement>(afterOrBeforeStatement.Builder?.Build() ?? afterOrBeforeStatement.Value),
                    CopyTrackerToken
                );
                try
                {
                    // Without an origin, PgEmit.AddValue takes the expression first and also
                    // receives the builder's Comments. An ArgumentNullException from it is
                    // rethrown through GetMissingMemberException; the origin branch above is
                    // outside this try.
                    return PgEmit.Instance.AddValue(expression.GetValue(), ifNotExists.Builder?.Build() ?? ifNotExists.Value, afterOrBeforeStatement.Builder?.Build() ?? afterOrBeforeStatement.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
