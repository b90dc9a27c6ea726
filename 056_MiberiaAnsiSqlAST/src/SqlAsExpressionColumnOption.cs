using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Common = Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    ///     Node that represents an AS EXPRESSION category used in a COLUMN.
    /// </summary>
    public class SqlAsExpressionColumnOption
        : SqlCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Node name constant
        /// </summary>
        public const string NodeName = "AsExpressionColumnOption";

        /// <summary>
        /// The Aas member.
        /// </summary>
        public readonly SqlKeyword Aas;
        /// <summary>
        /// The Value member.
        /// </summary>
        public readonly SqlExpr Value;

        /// <summary>
        /// Creates a new instance of the SqlAsExpressionColumnOption class
        /// </summary>
        /// <param name="aas">Value assigned to Aas property.</param>
        /// <param name="value">Value assigned to Value property.</param>
        [ExcludeFromCodeCoverage]
        internal SqlAsExpressionColumnOption(SqlKeyword aas, SqlExpr value)
            : this(MemberValidation(aas, value) ? aas : null, value, 0)
        {

        }
        /// <summary>
        /// Used inside the constructor initializer so validation runs before the base constructor.
        /// It always returns true or throws, so the ternary always passes aas through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword aas, SqlExpr value)
        {
            // Aas is checked before Value, so when both are null only "Aas" is reported.
            string nullMemberName =
                aas is null
                    ? "Aas"
                    : value is null
                        ? "Value"
                        : null;

            if (nullMemberName is not null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlAsExpressionColumnOption must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Creates a new instance of the SqlAsExpressionColumnOption class
        /// </summary>
        /// <param name="aas">Value assigned to Aas property.</param>
        /// <param name="value">Value assigned to Value property.</param>
        [ExcludeFromCodeCoverage]
        protected SqlAsExpressionColumnOption(SqlKeyword aas, SqlExpr value, int __filler)
            : base(0)
        {
            // There are no null checks here; this constructor also serves deserialization.
            Aas = aas;
            Value = value;
        }


        /// <summary>
        /// Creates a new instance of the SqlAsExpressionColumnOption class
        /// </summary>
        /// <param name="locationInfo">Location information of the node.</param>
        /// <param name="aas">Value assigned to Aas property.</param>
        /// <param name="value">Value assigned to Value property.</param>
        [ExcludeFromCodeCoverage]
        internal SqlAsExpressionColumnOption(SqlKeyword aas, SqlExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aas, value) ? aas : null, value)
        {

        }

        /// <summary>
        /// Creates a new instance of the SqlAsExpressionColumnOption class
        /// </summary>
        /// <param name="locationInfo">Location information of the node.</param>
        /// <param name="aas">Value assigned to Aas property.</param>
        /// <param name="value">Value assigned to Value property.</param>
        [ExcludeFromCodeCoverage]
        protected SqlAsExpressionColumnOption(ref LocationInfo locationInfo, SqlKeyword aas, SqlExpr value)
            :
            base(ref locationInfo, false)
        {
            // Validation happens in the internal overload that chains here; callers of this
            // protected constructor must pass non-null members.
            Aas = aas;
            Value = value;
        }

        /// <summary>
        /// Creates a new instance of the SqlAsExpressionColumnOption class
        /// </summary>
        /// <param name="locationInfo">Location information of the node.</param>
        /// <param name="isError">Is the node containing a syntax error?</param>
        [ExcludeFromCodeCoverage]
        protected SqlAsExpressionColumnOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a new instance of the SqlAsExpressionColumnOption class
        /// </summary>
        /// <param name="text">Vector of tokens that forms a node.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlAsExpressionColumnOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates a new instance of the SqlAsExpressionColumnOption class
        /// </summary>
        /// <param name="locationInfo">Location information of the node.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlAsExpressionColumnOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Creates a new instance of the SqlAsExpressionColumnOption class
        /// </summary>
        /// <param name="node">Single token that gets parsed as an error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlAsExpressionColumnOption(PlainAtom node)
            :base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (int)SqlConstants.AsExpressionColumnOption; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 is the expression, the same order as serialization.
            if (index == 0) { return slot.Fill(Aas); }
            if (index == 1) { return slot.Fill(Value); }
            // Valid indexes are 0 and 1, matching SlotCount.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAsExpressionColumnOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public SqlAsExpressionColumnOption Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Aas is always carried over from this node; only Value can be replaced through Copy.
            var result = SqlEmit.Instance.CreateAsExpressionColumnOption(Aas, value ?? Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both the keyword and the expression pass through the replacer.
            return SqlEmit.Instance.CreateAsExpressionColumnOption(ctx.Apply(Aas), ctx.Apply(Value));
        }

        // These constants are used to create the unique key for each type.
        const long uniqueKey=639276723485705138;
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Factory<SqlAsExpressionColumnOption, Builder>
        {
            protected override SqlAsExpressionColumnOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAsExpressionColumnOption(ref location);
            }

            protected override SqlAsExpressionColumnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAsExpressionColumnOption(text);
            }

            public override Builder CreateBuilder(SqlAsExpressionColumnOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<SqlAsExpressionColumnOption>
        {
            /// <summary>
            /// The serialized type key; changing it breaks reading of existing data for this node.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlAsExpressionColumnOption node, SerializerContext ctx)
            {
                // The order Aas then Value must match the reads in CreateObject.
                ctx.Write(node.Aas);
                ctx.Write(node.Value);
            }

            protected override SqlAsExpressionColumnOption CreateObject(SerializerContext ctx)
            {
                // The two reads are consumed in argument order, keyword then expression.
                return new SqlAsExpressionColumnOption((SqlKeyword)(object)ctx.Read(), (SqlExpr)(object)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder class to create SqlAsExpressionColumnOption instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<SqlAsExpressionColumnOption>
        {
            /// <summary>
            /// The builder exposes only Value; the keyword is either taken from the origin or
            /// supplied by the emitter.
            /// </summary>
            Member<SqlExpr> value;
            public Builder(SqlAsExpressionColumnOption origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    value.Value = origin.Value;

                }
            }
            public override int TypeId { get { return (int)SqlConstants.AsExpressionColumnOption; } }
            public SqlExpr Value
            {
                get { return value.Value; }
                // Null is rejected on assignment, so a missing Value can only come from never
                // setting it.
                set { this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this); }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                value.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.value);
            }
            protected override SqlAsExpressionColumnOption BuildImpl()
            {
                if (Origin is not null)
                {
                    // Copy keeps the origin's keyword, and a null Value falls back to the
                    // origin's.
                    return Origin.Copy(value.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the keyword comes from the emitter rather than the
                    // builder.
                    return SqlEmit.Instance.AsExpressionColumnOption(value.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Rethrown as the builder's missing-member error when Value was never set.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
