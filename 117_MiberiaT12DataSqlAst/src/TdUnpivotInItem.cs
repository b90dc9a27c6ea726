/*
 * Stores either a single name or a column-name list, plus an optional AS-literal node, as a
 * syntax-tree node with two slots. Columns is required and null-checked by the internal
 * constructors, while AsLiteral may be empty, which ContainsAs reports. Copy, Replace and the
 * Builder all make new nodes through TdEmit. The serializer writes Columns then AsLiteral and
 * reads them back in the same order. The Builder holds each member either as a value or as a
 * nested builder, and resolves nested builders only when Build runs.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdUnpivotInItem : TdCompound, ISqlPivotInItem
    {
        public readonly Choice<SqlName, SqlColumnNameList> Columns;
        public readonly Option<TdUnPivotInAsLiteral> AsLiteral;

        public const string NodeName = "UnpivotInItem";

        /// <summary>
        /// True exactly when the optional AS literal is present.
        /// </summary>
        public bool ContainsAs() => AsLiteral.HasValue;

        /// <summary>
        /// Only Columns is checked, through the value inside the Choice; an empty AsLiteral is
        /// allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlName, SqlColumnNameList> columns)
        {
            var nullMember =
                columns.Value is null ? nameof(Columns) :
                null;
            if (nullMember is not null)
                throw new System.ArgumentNullException(nullMember, "TdUnpivotInItem must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validation either throws or returns true, so columns is always passed through unchanged.
        /// The int 0 selects the unchecked constructor that stores the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdUnpivotInItem(Choice<SqlName, SqlColumnNameList> columns, Option<TdUnPivotInAsLiteral> asLiteral) : this(MemberValidation(columns) ? columns : default, asLiteral, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdUnpivotInItem(Choice<SqlName, SqlColumnNameList> columns, Option<TdUnPivotInAsLiteral> asLiteral, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columns) ? columns : default, asLiteral) { }

        /// <summary>
        /// Stores both members without checks. The serializer's CreateObject reaches this overload
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUnpivotInItem(Choice<SqlName, SqlColumnNameList> columns, Option<TdUnPivotInAsLiteral> asLiteral, int __filler) : base(0)
        {
            this.Columns = columns;
            this.AsLiteral = asLiteral;
        }

        [ExcludeFromCodeCoverage]
        protected TdUnpivotInItem(ref LocationInfo locationInfo, Choice<SqlName, SqlColumnNameList> columns, Option<TdUnPivotInAsLiteral> asLiteral) : base(ref locationInfo, isError: false)
        {
            this.Columns = columns;
            this.AsLiteral = asLiteral;
        }

        /// <summary>
        /// This constructor and the following ones make error or text-backed nodes and set neither
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUnpivotInItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdUnpivotInItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdUnpivotInItem(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdUnpivotInItem(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.UnpivotInItem;
            }
        }

        /// <summary>
        /// Slot 0 holds Columns and slot 1 holds AsLiteral, and each wrapper fills the slot itself.
        /// Any index past 1 throws, in line with SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Columns.Fill(ref slot);
                case 1:
                    return this.AsLiteral.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static new Factory<TdUnpivotInItem, Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdUnpivotInItem, Builder>
        {
            protected override TdUnpivotInItem CreateErrorNode(ref LocationInfo location)
            {
                return new TdUnpivotInItem(ref location);
            }

            protected override TdUnpivotInItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdUnpivotInItem(text);
            }

            public override Builder CreateBuilder(TdUnpivotInItem node)
            {
                return new Builder(node);
            }
        }

        private const long uniqueKey = 639276723624325725L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdUnpivotInItem>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdUnpivotInItem node, SerializerContext ctx)
            {
                node.Columns.Serialize(ctx);
                node.AsLiteral.Serialize(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the Choice is read before the Option, the
            /// same order WriteChildren wrote them.
            /// </summary>
            protected override TdUnpivotInItem CreateObject(SerializerContext ctx)
            {
                return new TdUnpivotInItem(Choice<SqlName, SqlColumnNameList>.Read(ctx), Option<TdUnPivotInAsLiteral>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// A columns argument whose Kind is 0 keeps this.Columns. asLiteral is a nullable Option:
        /// null keeps this.AsLiteral, while a non-null Option replaces it even when that Option is
        /// empty. Passing an empty Option therefore removes the AS literal from the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdUnpivotInItem Copy(
        Choice<SqlName, SqlColumnNameList> columns = default,
        Option<TdUnPivotInAsLiteral>? asLiteral = default,
        ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            TdUnpivotInItem result = TdEmit.Instance.CreateUnpivotInItem(
            columns.Kind != 0 ? columns : this.Columns,
            asLiteral.HasValue ? asLiteral.Value : this.AsLiteral);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to Columns and to the optional AsLiteral, then rebuilds
        /// through TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateUnpivotInItem(
            ctx.Apply<SqlName, SqlColumnNameList>(this.Columns),
            ctx.Apply<TdUnPivotInAsLiteral>(this.AsLiteral));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUnpivotInItem>
        {
            /// <summary>
            /// columns holds the plain value. Once columnsBuilder exists it wins at Build time, and
            /// its result is written back into columns.
            /// </summary>
            private Choice<SqlName, SqlColumnNameList> columns;
            private ChoiceBuilder<SqlName, SqlColumnNameList> columnsBuilder;
            /// <summary>
            /// Holds the AS literal either as a node or as a nested builder; Build prefers the
            /// builder's result when one is set.
            /// </summary>
            private Member<TdUnPivotInAsLiteral> asLiteral;

            public Builder(TdUnpivotInItem origin = default)
            : base(origin)
            {
                if (origin is not null)
                {
                    this.columns = origin.Columns;
                    // An empty AsLiteral on the origin leaves this member unset.
                    if (origin.AsLiteral.HasValue)
                    {
                        this.asLiteral.Value = origin.AsLiteral.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.UnpivotInItem;
                }
            }

            /// <summary>
            /// Created on first access from the current columns value. Assigning Columns afterwards
            /// discards it.
            /// </summary>
            public ChoiceBuilder<SqlName, SqlColumnNameList> ColumnsBuilder => 
            columnsBuilder ??= CreateChoiceBuilder(columns);

            public Choice<SqlName, SqlColumnNameList> Columns
            {
                get
                {
                    return this.columns;
                }
                set
                {
                    // Null is rejected only when the builder has no origin.
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new System.ArgumentNullException("value", "Columns value can't be null.");
                    }
                    this.columns = value;
                    this.SetModified();
                    // Dropping the nested builder makes the next Build use the value just assigned
                    // instead of an older nested builder.
                    this.columnsBuilder = null;
                }
            }

            public TdUnPivotInAsLiteral AsLiteral
            {
                get { return asLiteral.Value; }
                set { asLiteral.SetValue(value, this); }
            }

            /// <summary>
            /// Gets or creates, through the given factory, a nested builder that is stored in the
            /// asLiteral member.
            /// </summary>
            public TBuilder GetAsLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdUnPivotInAsLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdUnPivotInAsLiteral, TNode, TBuilder>(factory, ref this.asLiteral);
            }

            public void SetAsLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdUnPivotInAsLiteral
            {
                this.asLiteral.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives callers a proxy onto the asLiteral field itself through a ref-returning
            /// accessor.
            /// </summary>
            public MemberProxy<TdUnPivotInAsLiteral> GetAsLiteralSlot() => CreateMemberProxy(this, static builder => ref builder.asLiteral);

            protected override TdUnpivotInItem BuildImpl()
            {
                if (this.Origin is not null)
                {
                    var origin = this.Origin;
                    // Building columnsBuilder stores its result back in columns, so later reads of
                    // Columns see the built value.
                    var columnsToUse = this.columnsBuilder is not null ?
                    (this.columns = this.columnsBuilder.Build()) : columns;
                    // AsLiteral is always passed wrapped in an Option, so Copy takes the builder's
                    // current value rather than falling back to the origin's. The origin's value
                    // was already copied in by the constructor.
                    return origin.Copy(
                    columns: columnsToUse, 
                    asLiteral: Option.New(asLiteral.Builder?.Build() ?? asLiteral.Value), 
                    trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        var services = TdEmit.Instance;
                        var columnsToUse = this.columnsBuilder is not null ?
                        (this.columns = this.columnsBuilder.Build()) : columns;
                        // Without an origin, TdEmit.UnpivotInItem builds the node from the
                        // resolved columns and AS literal. An ArgumentNullException it raises is
                        // rethrown as the builder's missing-member exception.
                        return services.UnpivotInItem(
                        columnsToUse, 
                        asLiteral.Builder?.Build() ?? asLiteral.Value);
                    }
                    catch (System.ArgumentNullException exception)
                    {
                        throw this.GetMissingMemberException(exception);
                    }
                }
            }
        }
    }
}
