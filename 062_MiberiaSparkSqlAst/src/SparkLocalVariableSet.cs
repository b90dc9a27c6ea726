/*
 * Represents one Spark local variable assignment as a syntax tree node with three children: a
 * variable name, an equals operator and a value expression. It also supplies the node's
 * construction, copying, replacement, serialization and builder support. The internal constructors
 * first check that none of the three children is null, then hand off to protected constructors
 * that store them. The error-node constructors leave every child unset. GetSlot, WriteChildren and
 * CreateObject all use the same child order: name, operator, expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// A Spark local variable assignment.
    /// </summary>
    public class SparkLocalVariableSet : SparkSetItem,
        ISqlVariableAssignment
    {
        public const string NodeName = "LocalVariableSet";

        public readonly SqlName VariableName;
        public readonly SqlOperator Equal;
        public readonly SqlExpr Expression;

        /// <summary>
        /// Yields exactly one name, because this node assigns a single variable; it lines up by
        /// position with the single value from GetAssignedValues.
        /// </summary>
        public IEnumerable<ISqlName> GetAssignedVariableNames()
        {
            yield return VariableName;
        }

        public IEnumerable<SqlExpr> GetAssignedValues()
        {
            yield return Expression;
        }

        #region FACTORY
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723765279774L;

        /// <summary>
        /// MemberValidation runs as a constructor-chain argument, so the null check happens before
        /// the protected constructor stores anything. It either throws or returns true, so the
        /// ternary always passes variableName through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLocalVariableSet(SqlName variableName, SqlOperator equal, SqlExpr expression)
            : this(MemberValidation(variableName, equal, expression) ? variableName : null, equal, expression, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName variableName, SqlOperator equal, SqlExpr expression)
        {
            // Checks the name, then the operator, then the expression, and reports only the first
            // null it finds. For example, if both Equal and Expression are null, the exception
            // names "Equal".
            var nullMember = variableName == null ? "VariableName" : equal == null ? "Equal" : expression == null ? "Expression" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SparkLocalVariableSet must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating three-argument
        /// one. This overload skips the null check, and the serializer uses it to rebuild nodes
        /// exactly as they were read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLocalVariableSet(SqlName variableName, SqlOperator equal, SqlExpr expression, int __filler)
            : base(0)
        {
            this.VariableName = variableName;
            this.Equal = equal;
            this.Expression = expression;
        }

        /// <summary>
        /// Runs the same validation as the three-argument constructor, but keeps the supplied
        /// location info instead of calling base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLocalVariableSet(SqlName variableName, SqlOperator equal, SqlExpr expression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(variableName, equal, expression) ? variableName : null, equal, expression) { }

        [ExcludeFromCodeCoverage]
        protected SparkLocalVariableSet(ref LocationInfo locationInfo, SqlName variableName, SqlOperator equal, SqlExpr expression)
            : base(ref locationInfo, false)
        {
            this.VariableName = variableName;
            this.Equal = equal;
            this.Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        protected SparkLocalVariableSet(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SparkLocalVariableSet(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Passing true as isError makes an error node whose children stay unset. NodeFactory uses
        /// this overload and the text overload when it has to produce error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkLocalVariableSet(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SparkLocalVariableSet(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.LocalVariableSet;

        /// <summary>
        /// Indexes 0, 1 and 2 map to the name, operator and expression, which matches SlotCount of
        /// 3. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(VariableName);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(Expression);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Creates the NodeFactory on first access and returns the same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkLocalVariableSet, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current child, so Copy cannot clear a child. Equal has no
        /// parameter and is always carried over. The new node is registered with TrackCopy, using
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkLocalVariableSet Copy(SqlName variableName = null, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SparkEmit.Instance.CreateLocalVariableSet(variableName ?? VariableName, Equal, expression ?? Expression);
            base.TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Applies the context to all three children, including Equal, and builds a fresh node from
        /// the results instead of changing this readonly one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateLocalVariableSet(
                ctx.Apply(VariableName),
                ctx.Apply(Equal),
                ctx.Apply(Expression));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkLocalVariableSet, Builder>
        {
            protected override SparkLocalVariableSet CreateErrorNode(ref LocationInfo location) => new SparkLocalVariableSet(ref location);
            protected override SparkLocalVariableSet CreateErrorNode(Sequence<PlainAtom> text) => new SparkLocalVariableSet(text);
            public override Builder CreateBuilder(SparkLocalVariableSet node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkLocalVariableSet>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// CreateObject must read children in the same order they are written here (name,
            /// operator, expression), because it casts each read to the type expected at that
            /// position.
            /// </summary>
            protected override void WriteChildren(SparkLocalVariableSet node, SerializerContext ctx)
            {
                ctx.Write(node.VariableName);
                ctx.Write(node.Equal);
                ctx.Write(node.Expression);
            }
            protected override SparkLocalVariableSet CreateObject(SerializerContext ctx)
            {
                var variableName = (SqlName)ctx.Read();
                var equal = (SqlOperator)ctx.Read();
                var expression = (SqlExpr)ctx.Read();
                // Uses the non-validating constructor, so the node is rebuilt from the children it
                // read without null checks.
                return new SparkLocalVariableSet(variableName, equal, expression, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkLocalVariableSet>
        {
            /// <summary>
            /// Only the name and expression are copied from the origin. The operator is not a
            /// builder member; when an origin exists, BuildImpl gets it back through Origin.Copy.
            /// </summary>
            public Builder(SparkLocalVariableSet origin = null) : base(origin)
            {
                if (origin != null)
                {
                    variableName.Value = origin.VariableName;
                    expression.Value = origin.Expression;
                }
            }

            public override int TypeId => SparkConstants.LocalVariableSet;

            private Member<SqlName> variableName;
            public SqlName VariableName
            {
                get => variableName.Value;
                // The throw sits inside the argument expression, so SetValue is never called with
                // null.
                set => variableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(VariableName)} value can't be null."), this);
            }
            public TBuilder GetVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref variableName);
            public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => variableName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetVariableNameSlot() => CreateMemberProxy(this, bd => ref bd.variableName);

            private Member<SqlExpr> expression;
            public SqlExpr Expression
            {
                get => expression.Value;
                set => expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expression)} value can't be null."), this);
            }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref expression);
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => expression.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetExpressionSlot() => CreateMemberProxy(this, bd => ref bd.expression);

            /// <summary>
            /// With an origin, the result is a tracked copy of it that uses the builder's current
            /// members. Without one, SparkEmit.LocalVariableSet builds a new node carrying the
            /// builder's Comments. An ArgumentNullException from a member that was never set is
            /// turned into a missing-member exception.
            /// </summary>
            protected override SparkLocalVariableSet BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(variableName.GetValue(), expression.GetValue(), CopyTrackerToken);

                try
                {
                    return SparkEmit.Instance.LocalVariableSet(variableName.GetValue(), expression.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
