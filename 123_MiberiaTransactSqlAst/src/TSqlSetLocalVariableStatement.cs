/*
 * Represents a T-SQL statement that assigns to one local variable. It holds the SET keyword, the
 * variable name, an optional compound assignment operator and an optional value expression. The
 * internal constructors reject a null keyword or name, and Copy, Replace and the nested Builder
 * rebuild nodes through TSqlEmit. GetSlot and the Serializer both expose the four children in the
 * same fixed order: Set, VariableName, Operator, Expr. Error nodes carry only a location or raw
 * text and no children.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;
namespace Miberia.Transact.Sql.Ast
{
    [Category("Statement")]
    [GrammarElement("SET @local_variable")]
    public class TSqlSetLocalVariableStatement : TSqlSetStatement, ISqlVariableAssignment
    {
        [Compound.After("Set")]
        public readonly SqlName VariableName;
        public readonly Option<TSqlCompoundAssignmentOperator> Operator;
        public readonly Option<SqlExpr> Expr;

        public new const string NodeName = "SetLocalVariableStatement";

        /// <summary>
        /// Always yields exactly one name, the single variable this statement assigns.
        /// </summary>
        public IEnumerable<ISqlName> GetAssignedVariableNames()
        {
            yield return VariableName;
        }

        /// <summary>
        /// Yields nothing when the statement has no expression, otherwise exactly one value.
        /// </summary>
        public IEnumerable<SqlExpr> GetAssignedValues()
        {
            if (Expr.HasValue)
                yield return Expr.Value;
        }

        /// <summary>
        /// A constructor initializer cannot run statements, so validation sits inside the argument
        /// list. MemberValidation either throws or returns true, so the conditional always passes
        /// set through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetLocalVariableStatement(SqlKeyword set, SqlName variableName, Option<TSqlCompoundAssignmentOperator> @operator, Option<SqlExpr> expr)
            : this(MemberValidation(set, variableName) ? set : null, variableName, @operator, expr, 0)
        {
        }

        /// <summary>
        /// Checks Set before VariableName, so when both are null the exception names "Set".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword set, SqlName variableName)
        {
            var paramName = set is null ? "Set" : variableName is null ? "VariableName" : null;
            if (paramName is not null)
            {
                throw new System.ArgumentNullException(paramName, "TSqlSetLocalVariableStatement must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// The unused int parameter only separates this overload from the validating internal one,
        /// which has the same first four parameters. This overload assigns without null checks, and
        /// the Serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetLocalVariableStatement(SqlKeyword set, SqlName variableName, Option<TSqlCompoundAssignmentOperator> @operator, Option<SqlExpr> expr, int __filler)
            : base(set, 0)
        {
            VariableName = variableName;
            Operator = @operator;
            Expr = expr;
        }

        /// <summary>
        /// Applies the same validation as the first internal constructor but keeps the caller's
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetLocalVariableStatement(SqlKeyword set, SqlName variableName, Option<TSqlCompoundAssignmentOperator> @operator, Option<SqlExpr> expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, variableName) ? set : null, variableName, @operator, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSetLocalVariableStatement(ref LocationInfo locationInfo, SqlKeyword set, SqlName variableName, Option<TSqlCompoundAssignmentOperator> @operator, Option<SqlExpr> expr)
            : base(ref locationInfo, set)
        {
            VariableName = variableName;
            Operator = @operator;
            Expr = expr;
        }

        /// <summary>
        /// Error-node constructors set no children, so Set, VariableName, Operator and Expr keep
        /// their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetLocalVariableStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlSetLocalVariableStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a location and always passes true to mark the
        /// node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetLocalVariableStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSetLocalVariableStatement(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SetLocalVariableStatement; } }

        /// <summary>
        /// Indexes 0 to 3 map to Set, VariableName, Operator and Expr, and any other index throws.
        /// This switch and SlotCount must change together when a child is added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.VariableName);
                case 2:
                    return this.Operator.Fill(ref slot);
                case 3:
                    return this.Expr.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Supplies error nodes from a location or a text span, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSetLocalVariableStatement, Builder>
        {
            protected override TSqlSetLocalVariableStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetLocalVariableStatement(ref location);
            }

            protected override TSqlSetLocalVariableStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetLocalVariableStatement(text);
            }
            public override Builder CreateBuilder(TSqlSetLocalVariableStatement node)
            {
                return new Builder(node);
            }
        }

        static private NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlSetLocalVariableStatement, Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Lets code holding a TSqlSetStatement copy it without knowing the subtype. Only the
        /// tracker token is forwarded, so every child is kept as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource)
        {
            var trackerToken = trackerTokenSource;
            return this.Copy(trackerTokenSource: trackerToken);
        }

        /// <summary>
        /// A null variableName, operator or expr keeps the current value, and Set is always reused.
        /// Passing an expr that wraps an empty Option yields a copy without an expression. The
        /// operator cannot be removed this way, because null means keep. The builder's plain
        /// operator kind is converted to the node type by the explicit cast.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetLocalVariableStatement Copy(SqlName variableName = null, CompoundAssignmentOperator? @operator = default, Option<SqlExpr>? expr = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateSetLocalVariableStatement
                (
                    this.Set,
                    variableName ?? this.VariableName,
                    @operator.HasValue ? (TSqlCompoundAssignmentOperator)@operator.Value : this.Operator,
                    expr.HasValue ? expr.Value : this.Expr
                );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the replacer over each child in slot order and emits a new node from the results.
        /// Unlike Copy, this also lets the Set keyword be replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetLocalVariableStatement
                (
                    ctx.Apply(this.Set),
                    ctx.Apply(this.VariableName),
                    ctx.Apply(this.Operator),
                    ctx.Apply(this.Expr)
                );
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that it can be discovered at run time.
        /// Key returns a fixed constant that identifies this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlSetLocalVariableStatement>
        {
            public override long Key { get { return uniqueKey; } }
            const long uniqueKey = 639276723842583541L;
            /// <summary>
            /// Writes the children in slot order. CreateObject must read them back in exactly this
            /// order, because reads are positional.
            /// </summary>
            protected override void WriteChildren(TSqlSetLocalVariableStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.VariableName);
                node.Operator.Serialize(ctx);
                node.Expr.Serialize(ctx);
            }

            /// <summary>
            /// Uses the constructor without null checks, so a stream holding a null keyword or name
            /// produces a node here without throwing.
            /// </summary>
            protected override TSqlSetLocalVariableStatement CreateObject(SerializerContext ctx)
            {
                return new TSqlSetLocalVariableStatement
                    (
                        (SqlKeyword)ctx.Read(),
                        (SqlName)ctx.Read(),
                        Option<TSqlCompoundAssignmentOperator>.Read(ctx),
                        Option<SqlExpr>.Read(ctx),
                        0
                    );
            }
        }

        /// <summary>
        /// Mutable counterpart of the node, where each member holds either a finished child or a
        /// child builder. Build produces a node through Copy when the builder was seeded from an
        /// existing node, and through TSqlEmit otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<TSqlSetLocalVariableStatement>
        {
            Member<SqlName> variableName;

            /// <summary>
            /// Stored as a plain operator kind rather than a node, so it has no child builder and
            /// its setter marks the builder modified itself.
            /// </summary>
            CompoundAssignmentOperator? @operator;

            Member<SqlExpr> expr;

            /// <summary>
            /// Copies the origin's children. The operator node is reduced to its Kind, and an
            /// absent Operator or Expr leaves the field empty.
            /// </summary>
            public Builder(TSqlSetLocalVariableStatement origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    this.variableName.Value = origin.VariableName;
                    if (origin.Operator.HasValue)
                        this.@operator = (CompoundAssignmentOperator)origin.Operator.Value.Kind;
                    if (origin.Expr.HasValue)
                        this.expr.Value = origin.Expr.Value;
                }
            }

            public override int TypeId { get { return TSqlConstants.SetLocalVariableStatement; } }

            public SqlName VariableName
            {
                get { return this.variableName.Value; }
                set
                {
                    this.variableName.SetValue(value ?? throw new System.ArgumentNullException("value", "VariableName value can't be null."), this);
                }
            }

            public TBuilder GetVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.variableName);
            }

            public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.variableName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by ref, so the proxy reaches this builder's own
            /// member rather than a copy of it.
            /// </summary>
            public MemberProxy<SqlName> GetVariableNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static (builder) => ref builder.variableName);
            }

            public CompoundAssignmentOperator? Operator
            {
                get { return this.@operator; }
                set
                {
                    this.@operator = value;
                    SetModified();
                }
            }

            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                // Unlike VariableName, this accepts null because the expression is optional.
                set { this.expr.SetValue(value, this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, static (builder) => ref builder.expr);
            }

            /// <summary>
            /// A pending expression builder takes precedence over a stored expression value. With
            /// an origin, the result comes from Origin.Copy, so the origin's Set keyword is kept.
            /// Comments are passed only on the path without an origin. On that path, any
            /// ArgumentNullException from TSqlEmit is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlSetLocalVariableStatement BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy
                        (
                                this.variableName.GetValue(),
                                this.@operator,
                                Option.New(this.expr.Builder?.Build() ?? this.expr.Value),
                                this.CopyTrackerToken
                        );
                }
                try
                {
                    return TSqlEmit.Instance.SetLocalVariableStatement
                        (
                                this.variableName.GetValue(),
                                this.@operator,
                                this.expr.Builder?.Build() ?? this.expr.Value,
                                this.Comments
                        );
                }
                catch (System.ArgumentNullException x)
                {
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}
