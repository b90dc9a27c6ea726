// Added: the generated half of partial class PgAssignStat (constructors, slots, factory, copy, serializer,
// builder), which the first commit does not hold; PgAssignStat.cs holds the fields. Written from its callers
// (PgEmit.CreateAssignStat, the parser, the matchers), in the form of the other node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgAssignStat
    {
        /// <summary>
        /// Unlike the AsSubqueryTableContent node, this NodeName is not declared with new.
        /// </summary>
        public const string NodeName = "AssignStat";

        /// <summary>
        /// Each instance constructor reads this with a discard, which forces the static constructor
        /// and its read of PgLanguageServices.InitToken to run first.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// The Serializer returns this as its Key, which tags this node type in the serialized
        /// form.
        /// </summary>
        private const long uniqueKey = 639276723752451197L;
        private static NodeFactory factory;

        static PgAssignStat()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// All three members are required. Validation runs in the chained call, so a null throws
        /// before the base constructor runs; the conditional always passes variable on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAssignStat(SqlExpr variable, SqlAssignOperator assign, ISqlVariableValue value)
            : this(MemberValidation(variable, assign, value) ? variable : default, assign, value, 0)
        {
        }

        /// <summary>
        /// Checks in the order Variable, Assign, Value and names only the first null. For example,
        /// if assign and value are both null, the exception names "Assign".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr variable, SqlAssignOperator assign, ISqlVariableValue value)
        {
            string fieldName =
                variable == null ? "Variable" :
                assign == null ? "Assign" :
                value == null ? "Value" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgAssignStat must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unvalidated path. The validating constructor and Serializer.CreateObject reach it,
        /// and the int parameter only separates the signatures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAssignStat(SqlExpr variable, SqlAssignOperator assign, ISqlVariableValue value, int __filler)
            : base(0)
        {
            _ = InitToken;
            Variable = variable;
            Assign = assign;
            Value = value;
        }

        /// <summary>
        /// Validates, then chains to the location overload with the location moved to the first
        /// position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAssignStat(SqlExpr variable, SqlAssignOperator assign, ISqlVariableValue value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(variable, assign, value) ? variable : default, assign, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAssignStat(ref LocationInfo locationInfo, SqlExpr variable, SqlAssignOperator assign, ISqlVariableValue value)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Variable = variable;
            Assign = assign;
            Value = value;
        }

        /// <summary>
        /// Builds an error node: Variable, Assign and Value stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAssignStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAssignStat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory's error node for a location; isError is always true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAssignStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAssignStat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AssignStat;

        /// <summary>
        /// The order is Variable, Assign, Value, the same as the serializer uses. All three are
        /// required, so each goes straight into slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Variable);
                case 1: return slot.Fill(Assign);
                case 2: return slot.Fill(Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Equals the number of cases in GetSlot; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAssignStat, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member, so Copy cannot clear a member; all three stay
        /// required. The copy is built through PgEmit and then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAssignStat Copy(SqlExpr variable = null, SqlAssignOperator assign = null, ISqlVariableValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateAssignStat(variable ?? Variable, assign ?? Assign, value ?? Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from each child passed through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAssignStat(ctx.Apply(Variable), ctx.Apply(Assign), ctx.Apply(Value));
        }

        /// <summary>
        /// Gives the generic factory the location and text forms of error nodes, plus a builder
        /// that starts from a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgAssignStat, Builder>
        {
            protected override PgAssignStat CreateErrorNode(ref LocationInfo location) => new PgAssignStat(ref location);

            protected override PgAssignStat CreateErrorNode(Sequence<PlainAtom> text) => new PgAssignStat(text);

            public override Builder CreateBuilder(PgAssignStat node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAssignStat>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// This order must match the three reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(PgAssignStat node, SerializerContext ctx)
            {
                ctx.Write(node.Variable);
                ctx.Write(node.Assign);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the reads follow the write order. The
            /// unvalidated constructor is used, so no null check runs on deserialized children.
            /// </summary>
            protected override PgAssignStat CreateObject(SerializerContext ctx)
            {
                return new PgAssignStat((SqlExpr)ctx.Read(), (SqlAssignOperator)ctx.Read(), (ISqlVariableValue)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable form of the node. Each member holds either a finished node or a child builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAssignStat>
        {
            private Member<SqlExpr> variable;
            private Member<SqlAssignOperator> assign;
            private Member<ISqlVariableValue> value;

            /// <summary>
            /// With an origin, all three members start from its values, so building without changes
            /// yields a copy.
            /// </summary>
            public Builder(PgAssignStat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    variable.Value = origin.Variable;
                    assign.Value = origin.Assign;
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => PgConstants.AssignStat;

            public SqlExpr Variable
            {
                get => this.variable.Value;
                // Required member, so null is rejected when it is set.
                set => this.variable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Variable value can't be null."), this);
            }

            public TBuilder GetVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.variable);
            }

            public void SetVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.variable.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetVariableSlot()
            {
                // The static lambda returns a ref to the field, so the proxy works on this
                // builder's member without a capture.
                return CreateMemberProxy(this, static builder => ref builder.variable);
            }

            public SqlAssignOperator Assign
            {
                get => this.assign.Value;
                set => this.assign.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Assign value can't be null."), this);
            }

            public TBuilder GetAssignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAssignOperator
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.assign);
            }

            public void SetAssignBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAssignOperator
            {
                this.assign.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAssignOperator> GetAssignSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.assign);
            }

            public ISqlVariableValue Value
            {
                get => this.value.Value;
                set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : ISqlVariableValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : ISqlVariableValue
            {
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlVariableValue> GetValueSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.value);
            }

            /// <summary>
            /// With an Origin, the result is a Copy that keeps anything still unset. Without one,
            /// PgEmit builds the node, and a missing member's ArgumentNullException is turned into
            /// the builder's missing-member exception.
            /// </summary>
            protected override PgAssignStat BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(variable.GetValue(), assign.GetValue(), value.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.AssignStat(variable.GetValue(), assign.GetValue(), value.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
