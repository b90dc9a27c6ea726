/*
 * Represents a Spark SQL local variable assignment as an immutable syntax node with three children
 * in fixed order: the variable name, the operator and the assigned expression. The internal
 * constructors check that none of the three is null, while the protected overloads used by
 * deserialization and error recovery store values without that check. Tree walkers reach the
 * children through GetSlot by index 0 to 2, and Copy and Replace produce new nodes through
 * SparkEmit instead of changing this one. The nested Serializer writes and reads the children in
 * the same order, and the nested Builder edits only the name and the expression.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// Describes a SparkLocalVariableSet object.
    /// </summary>
    public class SparkLocalVariableSet : SparkSetItem
    {
        /// <summary>
        /// The name of the LocalVariableSet.
        /// </summary>
        public readonly SqlName VariableName;

        /// <summary>
        /// The Equal
        /// </summary>
        public readonly SqlOperator Equal;

        /// <summary>
        /// Describes a Expression object.
        /// </summary>
        public readonly SqlExpr Expression;

        /// <summary>
        /// Gets the name of the node.
        /// </summary>
        public new const string NodeName = "LocalVariableSet";

        /// <summary>
        /// Validates before delegating: MemberValidation either throws or returns true, so the
        /// conditional always forwards variableName unchanged, and the trailing 0 selects the
        /// unchecked overload that stores the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLocalVariableSet(
            SqlName variableName,
            SqlOperator equal,
            SqlExpr expression)
            : this(
                   MemberValidation(
                                    variableName,
                                    equal,
                                    expression)
                   ? variableName
                   : null,
                   equal,
                   expression,
                   0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlName variableName,
            SqlOperator equal,
            SqlExpr expression)
        {
            // Picks the first null member in declaration order, so if both equal and expression
            // are null the exception names Equal, not Expression.
            var parameterName =
                variableName == null
                    ? nameof(VariableName)
                    : equal == null
                        ? nameof(Equal)
                        : expression == null
                            ? nameof(Expression)
                            : null;
            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName, "SparkLocalVariableSet must not contain null members.");
            }

            // Never returns false; the bool result only lets the check sit inside a constructor
            // initializer expression.
            return true;
        }

        /// <summary>
        /// Stores the members without null checks. The __filler argument is never read and only
        /// gives this overload a signature distinct from the validating one; the Serializer calls
        /// it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLocalVariableSet(
            SqlName variableName,
            SqlOperator equal,
            SqlExpr expression,
            int __filler)
            : base(0)
        {
            this.VariableName = variableName;
            this.Equal = equal;
            this.Expression = expression;
        }

        /// <summary>
        /// Same null validation as the first constructor, then forwards the source location to the
        /// protected overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLocalVariableSet(
            SqlName variableName,
            SqlOperator equal,
            SqlExpr expression,
            ref LocationInfo locationInfo)
            : this(
                    ref locationInfo,
                    MemberValidation(
                                    variableName,
                                    equal,
                                    expression)
                    ? variableName
                    : null,
                    equal,
                    expression)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so a node built here counts as well-formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLocalVariableSet(
            ref LocationInfo locationInfo,
            SqlName variableName,
            SqlOperator equal,
            SqlExpr expression)
            : base(ref locationInfo, false)
        {
            this.VariableName = variableName;
            this.Equal = equal;
            this.Expression = expression;
        }

        /// <summary>
        /// Leaves all three members null, and the error state comes from the caller's isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLocalVariableSet(
             ref LocationInfo locationInfo,
             bool isError)
             : base(
                   ref locationInfo,
                   isError)
        {
        }

        /// <summary>
        /// All three members stay null on a node built from raw text, so code reading them from an
        /// error node must allow for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // To be called only from the ErrorNode method.
        protected internal SparkLocalVariableSet(
            Sequence<PlainAtom> text)
            : base(
                   text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true as the error flag and leaves the members null.
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkLocalVariableSet(ref LocationInfo locationInfo)
            : base(
                   ref locationInfo,
                   true)
        {
        }

        /// <summary>
        /// Wraps a single atom through the base class; the members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLocalVariableSet(PlainAtom node)
            : base(
                   node)
        {
        }

        /// <summary>
        /// Same id that Builder.TypeId reports, so a node and its builder agree on type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.LocalVariableSet;

        /// <summary>
        /// Maps child indexes to members in constructor and serializer order, for example index 1
        /// yields Equal. Any index outside 0 to 2 throws, which matches SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.VariableName);
                case 1:
                    return slot.Fill(this.Equal);
                case 2:
                    return slot.Fill(this.Expression);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        private static Factory<SparkLocalVariableSet, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SparkLocalVariableSet, Builder> Factory
        {
            get
            {
                // The factory is created on the first read of this property and the same instance
                // is returned after that.
                return factory ?? (factory = new NodeFactory());
            }
        }


        /// <summary>
        /// Supplies error nodes for the location and raw-text cases, and Builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkLocalVariableSet, Builder>
        {
            protected override SparkLocalVariableSet CreateErrorNode(ref LocationInfo location)
            {
                return new SparkLocalVariableSet(ref location);
            }

            protected override SparkLocalVariableSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkLocalVariableSet(text);
            }

            public override Builder CreateBuilder(SparkLocalVariableSet node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// A null argument means keep the current value, so Copy cannot clear a member, and Equal
        /// is always carried over because it has no parameter. For example, Copy(expression: e)
        /// keeps VariableName and Equal and swaps in only e.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkLocalVariableSet Copy(
            SqlName variableName = null,
            SqlExpr expression = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = SparkEmit.Instance.CreateLocalVariableSet(
                                                                     variableName ?? this.VariableName,
                                                                     this.Equal,
                                                                     expression ?? this.Expression);

            // Records the copy relation between this node and the result, passing the optional
            // token source along.
            this.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with each child passed through the replacer context, so a
            // replacement anywhere below yields a fresh parent while this node keeps its fields.
            return SparkEmit.Instance.CreateLocalVariableSet(
                                                             ctx.Apply(this.VariableName),
                                                             ctx.Apply(this.Equal),
                                                             ctx.Apply(this.Expression));
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkLocalVariableSet>
        {
            /// <summary>
            /// Key returns the constant uniqueKey, which identifies this serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in that same order,
            /// so any change here must be made there too.
            /// </summary>
            protected override void WriteChildren(SparkLocalVariableSet node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.VariableName);
                ctx.Write<SqlOperator>(node.Equal);
                ctx.Write<SqlExpr>(node.Expression);
            }

            /// <summary>
            /// Uses the unchecked constructor, so stored null members are restored as null instead
            /// of raising ArgumentNullException.
            /// </summary>
            protected override SparkLocalVariableSet CreateObject(SerializerContext ctx)
            {
                return new SparkLocalVariableSet(
                                                 (SqlName)ctx.Read(),
                                                 (SqlOperator)ctx.Read(),
                                                 (SqlExpr)ctx.Read(),
                                                 0);
            }
        }

        private const long uniqueKey = 638433941017012180L;


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkLocalVariableSet>
        {
            /// <summary>
            /// Only the name and the expression are editable, because the Builder holds no member
            /// for the operator.
            /// </summary>
            BaseBuilder.Member<SqlName> variableName;
            BaseBuilder.Member<SqlExpr> expression;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="origin">The node to be built. If null, the builder will be initialized to create a new node</param>
            public Builder(SparkLocalVariableSet origin = null) : base(origin)
            {
                // With an origin, both members start from its values, so a member left untouched
                // keeps its value through BuildImpl. Without one, they stay unset until assigned.
                if (origin != null)
                {
                    variableName.Value = origin.VariableName;
                    expression.Value = origin.Expression;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SparkConstants.LocalVariableSet;
                }
            }

            /// <summary>
            /// Describes a VariableName object.
            /// </summary>
            public SqlName VariableName
            {
                get { return variableName.Value; }
                // Null is rejected, so on a new builder a member can only be missing by never
                // being set.
                set { variableName.SetValue(value ?? throw new ArgumentNullException("value", "VariableName value can't be null."), this); }
            }
            /// <summary>
            /// Returns a child builder for the variable name through the base builder logic, using
            /// the given factory for the node type TNode.
            /// </summary>
            public TBuilder GetVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref variableName);
            }
            public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                variableName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy works on this
            /// builder's own member rather than a copy of it.
            /// </summary>
            public MemberProxy<SqlName> GetVariableNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.variableName);
            }
            /// <summary>
            /// Describes a Expression object.
            /// </summary>
            public SqlExpr Expression
            {
                get { return expression.Value; }
                set { expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this); }
            }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref expression);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.expression);
            }


            /// <summary>
            /// An existing origin is copied with the current member values and keeps its own Equal.
            /// Otherwise a new node is emitted from the name, the expression and Comments, with no
            /// operator passed in.
            /// </summary>
            protected override SparkLocalVariableSet BuildImpl()
            {
                var origin = Origin;
                if (origin != null)
                {
                    return origin.Copy(variableName: variableName.GetValue(),
                                   expression: expression.GetValue(),
                                   trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SparkEmit.Instance.LocalVariableSet(variableName.GetValue(), expression.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException raised while emitting the node, such as for a
                        // member never set, is rethrown as the builder's missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
