/*
 * Represents a T-SQL expression that assigns to a local variable, possibly with a compound
 * operator, as an immutable node with three children: the variable, the operator and the value
 * expression. Public construction checks all three for null before any field is set; error and
 * text-based constructors leave the members unset. Children are exposed through numbered slots in
 * the order variable, operator, expression, and the serializer writes and reads them in that same
 * order. Changes go through Copy, Replace or the nested Builder, each of which creates a new node
 * through TSqlEmit rather than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    [Category("Operator", true, false)]
    public class TSqlLocalVariableAssignExpression : SqlExpr, IDynamicGrammarElement
    {
        public readonly SqlExpr Variable;

        /// <summary>
        /// Declared with new, so it hides any Operator member of SqlExpr and holds the T-SQL
        /// compound assignment operator node rather than a base operator.
        /// </summary>
        public new readonly TSqlCompoundAssignmentOperator Operator;

        public readonly SqlExpr Expression;

        public const string NodeName = "LocalVariableAssignExpression";

        /// <summary>
        /// Each constructor reads this field, so its initializer, which fetches
        /// TSqlLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;

        protected override Precedence Precedence => Precedence.Unary;

        /// <summary>
        /// The grammar element comes only from the operator node, so two nodes with different
        /// operators can map to different grammar elements even when their variable and expression
        /// match.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return Operator.GetPartialGrammarElement(elementsContext);
        }


        [ExcludeFromCodeCoverage]
        internal TSqlLocalVariableAssignExpression(SqlExpr variable, TSqlCompoundAssignmentOperator @operator, SqlExpr expression)
            : this(MemberValidation(variable, @operator, expression) ? variable : null, @operator, expression, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr variable, TSqlCompoundAssignmentOperator @operator, SqlExpr expression)
        {
            if (variable is null) throw new ArgumentNullException("Variable", "TSqlLocalVariableAssignExpression must not contain null members.");
            if (@operator is null) throw new ArgumentNullException("Operator", "TSqlLocalVariableAssignExpression must not contain null members.");
            if (expression is null) throw new ArgumentNullException("Expression", "TSqlLocalVariableAssignExpression must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLocalVariableAssignExpression(SqlExpr variable, TSqlCompoundAssignmentOperator @operator, SqlExpr expression, int __filler)
            : base(0)
        {
            _ = InitToken;

            this.Variable = variable;
            this.Operator = @operator;
            this.Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlLocalVariableAssignExpression(SqlExpr variable, TSqlCompoundAssignmentOperator @operator, SqlExpr expression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(variable, @operator, expression) ? variable : null, @operator, expression)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLocalVariableAssignExpression(ref LocationInfo locationInfo, SqlExpr variable, TSqlCompoundAssignmentOperator @operator, SqlExpr expression)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Variable = variable;
            this.Operator = @operator;
            this.Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLocalVariableAssignExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlLocalVariableAssignExpression(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlLocalVariableAssignExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLocalVariableAssignExpression(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.LocalVariableAssignExpression;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Variable);
                case 1:
                    return slot.Fill(Operator);
                case 2:
                    return slot.Fill(Expression);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlLocalVariableAssignExpression, TSqlLocalVariableAssignExpression.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlLocalVariableAssignExpression, TSqlLocalVariableAssignExpression.Builder>
        {
            /// <summary>
            /// Error nodes from this factory come from the location or the raw text, and none of
            /// their members are set.
            /// </summary>
            protected override TSqlLocalVariableAssignExpression CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlLocalVariableAssignExpression(ref location);
            }

            protected override TSqlLocalVariableAssignExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlLocalVariableAssignExpression(text);
            }

            public override Builder CreateBuilder(TSqlLocalVariableAssignExpression node)
            {
                return new TSqlLocalVariableAssignExpression.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlLocalVariableAssignExpression Copy(
            SqlExpr variable = null,
            CompoundAssignmentOperator? @operator = null,
            SqlExpr expression = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TSqlEmit.Instance.CreateLocalVariableAssignExpression(
                variable ?? this.Variable,
                !@operator.HasValue ? this.Operator : TSqlEmit.Instance.CompoundAssignmentOperator(@operator.Value),
                expression ?? this.Expression);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the operator, passes through the replacer context, and a new
            // node is emitted from the results.
            return TSqlEmit.Instance.CreateLocalVariableAssignExpression(
                ctx.Apply(this.Variable),
                ctx.Apply(Operator),
                ctx.Apply(this.Expression));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlLocalVariableAssignExpression>
        {
            /// <summary>
            /// The constant key identifies this serializer; changing it would stop earlier
            /// serialized data from matching this node type.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlLocalVariableAssignExpression node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject; swapping any two
                // would cast a child to the wrong type when it is read back.
                ctx.Write(node.Variable);
                ctx.Write(node.Operator);
                ctx.Write(node.Expression);
            }

            protected override TSqlLocalVariableAssignExpression CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the children read back are not checked for null.
                return new TSqlLocalVariableAssignExpression(
                      (Miberia.AnsiSql.AST.SqlExpr)ctx.Read()
                    , (TSqlCompoundAssignmentOperator)ctx.Read()
                    , (Miberia.AnsiSql.AST.SqlExpr)ctx.Read()
                    , 0);
            }
        }

        private const long uniqueKey = 639276723842512360;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlLocalVariableAssignExpression>
        {

            /// <summary>
            /// With an origin, the builder starts from its members, and the operator node is kept
            /// as its Kind cast to CompoundAssignmentOperator. Without one, the members start
            /// unset.
            /// </summary>
            public Builder(TSqlLocalVariableAssignExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    variable.Value = origin.Variable;
                    @operator = (CompoundAssignmentOperator)origin.Operator.Kind;
                    expression.Value = origin.Expression;
                }
            }

            public override int TypeId => TSqlConstants.LocalVariableAssignExpression;

            private BaseBuilder.Member<SqlExpr> variable;

            public SqlExpr Variable
            {
                get { return variable.Value; }
                // Null is rejected here, so a member can only be cleared by not setting it.
                set { variable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Variable value can't be null."), this); }
            }

            public TBuilder GetVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the variable member made by the given factory, held in the
                // same member field that Variable reads.
                return GetBuilder(factory, ref variable);
            }

            public void SetVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                variable.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetVariableSlot()
            {
                // The proxy reaches the field by reference, so changes through the slot go to this
                // builder's variable member.
                return CreateMemberProxy<TSqlLocalVariableAssignExpression.Builder, SqlExpr>(this, b => ref b.variable);
            }

            private CompoundAssignmentOperator @operator;
            public CompoundAssignmentOperator Operator
            {
                get { return @operator; }
                set
                {
                    var node = this.Origin;
                    @operator = value;
                    // Marks the builder modified after each set, even if the value did not change.
                    SetModified();
                }
            }

            private BaseBuilder.Member<SqlExpr> expression;

            public SqlExpr Expression
            {
                get { return expression.Value; }
                // Same null rule as Variable.
                set { expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this); }
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy<TSqlLocalVariableAssignExpression.Builder, SqlExpr>(this, b => ref b.expression);
            }

            protected override TSqlLocalVariableAssignExpression BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, a copy is built from the current member values and passed
                    // the copy tracker token.
                    return Origin.Copy(variable.GetValue(), @operator, expression.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted with the builder's comments. An
                    // ArgumentNullException from an unset member becomes the missing-member
                    // exception.
                    return TSqlEmit.Instance.LocalVariableAssignExpression(variable.GetValue(), @operator, expression.GetValue(), Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
