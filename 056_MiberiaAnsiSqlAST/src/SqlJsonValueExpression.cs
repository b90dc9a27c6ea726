/*
 * Represents a JSON value expression in the syntax tree as a required SqlExpr plus an optional
 * input clause, reported at unary precedence. Nodes come from the validating internal
 * constructors, from Copy and Replace (both rebuilding through SqlEmit.Instance), from the nested
 * Builder, or from the Serializer. The Serializer writes the two children in slot order and reads
 * them back through the unvalidated filler constructor. GetSlot and SlotCount expose the same two
 * children by index for generic traversal. The nested NodeFactory, reached through the static
 * Factory property and created on first use, makes error nodes and builders.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using SnowFlake.Common.Script.Ast;
    
    public class SqlJsonValueExpression: SqlExpr
    {
        /// <summary>
        /// Required child; the public constructors reject null, but the error and text constructors
        /// leave it at its default.
        /// </summary>
        public readonly SqlExpr ValueExpression;
        /// <summary>
        /// Option&lt;SqlJsonInputClause&gt; is a value type (Copy wraps it in a Nullable), so this
        /// field is never null; absence is an empty Option.
        /// </summary>
        public readonly Option<SqlJsonInputClause> InputClause;
        
        public const string NodeName = "JsonValueExpression";
        
        /// <summary>
        /// Stays null until the Factory getter first runs, which then stores and reuses one
        /// NodeFactory.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key so serialized data can be matched back to this node type.
        /// </summary>
        private const long uniqueKey = 639276723485985101L;
    
        ///<summary>
        ///Gets the precedence value of this expression.
        ///</summary>
        ///<value>
        ///The precedence of this expression.
        ///</value>
        protected internal override Precedence Precedence
        {
            get 
            {
                return Precedence.Unary;
            }
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlJsonValueExpression(SqlExpr valueExpression, Option<SqlJsonInputClause> inputClause) : this(MemberValidation(valueExpression) ? valueExpression : default(SqlExpr), inputClause, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr valueExpression)
        {
            // Only ValueExpression is checked, because InputClause is a value type and can't be
            // null. A null expression throws ArgumentNullException with "ValueExpression" as the
            // parameter name.
            var invalidMember = valueExpression == null ? "ValueExpression" : null;
            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, "SqlJsonValueExpression must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SqlJsonValueExpression(SqlExpr valueExpression, Option<SqlJsonInputClause> inputClause, int __filler) : base(0)
        {
            this.ValueExpression = valueExpression;
            this.InputClause = inputClause;
        }
        [ExcludeFromCodeCoverage]
        internal SqlJsonValueExpression(SqlExpr valueExpression, Option<SqlJsonInputClause> inputClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(valueExpression) ? valueExpression : default(SqlExpr), inputClause)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlJsonValueExpression(ref LocationInfo locationInfo, SqlExpr valueExpression, Option<SqlJsonInputClause> inputClause) : base(ref locationInfo, false)
        {
            this.ValueExpression = valueExpression;
            this.InputClause = inputClause;
        }
        [ExcludeFromCodeCoverage]
        protected SqlJsonValueExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlJsonValueExpression(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlJsonValueExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlJsonValueExpression(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return SqlConstants.JsonValueExpression; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.ValueExpression);
            }
            else if (index == 1)
            {
                return this.InputClause.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SqlJsonValueExpression, SqlJsonValueExpression.Builder> Factory
        {
            get
            {
                return SqlJsonValueExpression.factory ?? (SqlJsonValueExpression.factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public SqlJsonValueExpression Copy(SqlExpr valueExpression = default(SqlExpr), Option<SqlJsonInputClause>? inputClause = default(Option<SqlJsonInputClause>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateJsonValueExpression(valueExpression ?? this.ValueExpression, inputClause.HasValue ? inputClause.Value : this.InputClause);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over both children and builds a new node from the results through
            // SqlEmit.Instance.
            return SqlEmit.Instance.CreateJsonValueExpression(ctx.Apply<SqlExpr>(this.ValueExpression), ctx.Apply<SqlJsonInputClause>(this.InputClause));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<SqlJsonValueExpression, SqlJsonValueExpression.Builder>
        {
            protected override SqlJsonValueExpression CreateErrorNode(ref LocationInfo location)
            {
                return new SqlJsonValueExpression(ref location);
            }

            protected override SqlJsonValueExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlJsonValueExpression(text);
            }

            public override SqlJsonValueExpression.Builder CreateBuilder(SqlJsonValueExpression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlJsonValueExpression>
        {
            public override long Key
            {
                get
                {
                    return SqlJsonValueExpression.uniqueKey;
                }
            }
            protected override void WriteChildren(SqlJsonValueExpression node, SerializerContext ctx)
            {
                ctx.Write(node.ValueExpression);
                node.InputClause.Serialize(ctx);
            }
            protected override SqlJsonValueExpression CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them and uses the filler
                // constructor, so no null check runs on deserialized data.
                return new SqlJsonValueExpression((SqlExpr)ctx.Read(), Option<SqlJsonInputClause>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlJsonValueExpression>
        {
            private Member<SqlExpr> valueExpression;
            private Member<SqlJsonInputClause> inputClause;
            /// <summary>
            /// When built from an existing node, the builder is seeded with its expression and,
            /// only if present, its input clause, leaving the clause member empty otherwise.
            /// </summary>
            public Builder(SqlJsonValueExpression origin = null): base(origin)
            {
                
                if (origin != null)
                {
                    this.valueExpression.Value = origin.ValueExpression;
                    if (origin.InputClause.HasValue)
                    {
                        this.inputClause.Value = origin.InputClause.Value;
                    }
                }
            }

            public override int TypeId { get { return SqlConstants.JsonValueExpression; } }
            
            public SqlExpr ValueExpression
            {
                get
                {
                    return this.valueExpression.Value;
                }
                set
                {
                    // A null value throws at once, so the required expression can't be cleared
                    // through this setter.
                    this.valueExpression.SetValue(value ?? throw new ArgumentNullException("value", "ValueExpression value can't be null."), this);
                }
            }
            
            public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.valueExpression);
            }
            
            public void SetValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
            {
                this.valueExpression.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetValueExpressionSlot()
            {
                // The accessor returns the builder's field by ref, so the proxy reads and writes
                // the builder's own member rather than a copy.
                return CreateMemberProxy<SqlJsonValueExpression.Builder, SqlExpr>(this, new MemberAccessor<SqlExpr, SqlJsonValueExpression.Builder>(builder => ref builder.valueExpression));
            }
            
            public SqlJsonInputClause InputClause
            {
                get
                {
                    return this.inputClause.Value;
                }
                set
                {
                    // Unlike ValueExpression, this setter has no null check.
                    this.inputClause.SetValue(value, this);
                }
            }
            
            public TBuilder GetInputClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlJsonInputClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlJsonInputClause, TNode, TBuilder>(factory, ref this.inputClause);
            }
            
            public void SetInputClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlJsonInputClause
            {
                this.inputClause.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlJsonInputClause> GetInputClauseSlot()
            {
                return CreateMemberProxy<SqlJsonValueExpression.Builder, SqlJsonInputClause>(this, new MemberAccessor<SqlJsonInputClause, SqlJsonValueExpression.Builder>(builder => ref builder.inputClause));
            }
            
            protected override SqlJsonValueExpression BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the node is rebuilt by Copy. A child builder set for the
                    // input clause takes precedence over its stored value, and the copy tracker
                    // token links the result to the origin.
                    return this.Origin.Copy(this.valueExpression.GetValue(), this.inputClause.Builder?.Build() ?? this.inputClause.Value, this.CopyTrackerToken);
                }
                // Without an origin the node is emitted fresh. An ArgumentNullException from a
                // missing required member is turned into the builder's missing-member exception.
                try
                {
                    return SqlEmit.Instance.JsonValueExpression(this.valueExpression.GetValue(), this.inputClause.Builder?.Build() ?? this.inputClause.Value);
                }
                catch (ArgumentNullException x)
                {
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}
