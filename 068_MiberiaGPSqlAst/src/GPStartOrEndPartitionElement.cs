/*
 * Represents one bound as six children in a fixed order: a start-or-end keyword, an opening
 * punctuator, an optional data type, a value expression, a closing punctuator, and an optional
 * exclusive-or-inclusive keyword. The internal constructors check that the four required children
 * are non-null, then chain to protected constructors that store all six; the error constructors
 * leave every child unset. GetSlot, Replace and the serializer all walk the children in this same
 * order. Copy and the builder rebuild the node through GPEmit and always reuse the original
 * punctuators, because neither lets them change.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using ComponentModelExport = System.ComponentModel.Composition.ExportAttribute;
using Option_SqlDataType_ = Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataType>;
using Option_GPExclusiveOrInclusiveKeyword_ = Zenletia.Common.AST.Option<Miberia.GP.Sql.Ast.GPExclusiveOrInclusiveKeyword>;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    public class GPStartOrEndPartitionElement
        : GPCompound
    {
        public const string NodeName = "StartOrEndPartitionElement";

        /// <summary>
        /// Required child. MemberValidation rejects null here, as it also does for Lpar, Value and
        /// Rpar.
        /// </summary>
        public readonly GPStartOrEndKeyword StartOrEnd;

        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Optional child. GetSlot hands slot 2 to this Option even when it holds nothing.
        /// </summary>
        public readonly Option_SqlDataType_ DataType;

        public readonly SqlExpr Value;

        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Optional child. GetSlot hands slot 5 to this Option, the same way it handles DataType.
        /// </summary>
        public readonly Option_GPExclusiveOrInclusiveKeyword_ ExclusiveOrInclusive;

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Key of the nested Serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723828038812;

        /// <summary>
        /// Validation runs in the initializer, before any child is stored. The conditional always
        /// yields startOrEnd, because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPStartOrEndPartitionElement
            (
            GPStartOrEndKeyword startOrEnd,
            SqlPunctuator lpar,
            Option_SqlDataType_ dataType,
            SqlExpr value,
            SqlPunctuator rpar,
            Option_GPExclusiveOrInclusiveKeyword_ exclusiveOrInclusive
            )
          : this(MemberValidation(startOrEnd, lpar, value, rpar) ? startOrEnd : null, lpar, dataType, value, rpar, exclusiveOrInclusive, 0) 
        {
        }

        /// <summary>
        /// Checks StartOrEnd, Lpar, Value and Rpar in that order and names the first null one. For
        /// example, when both lpar and rpar are null, the exception names "Lpar". The two Option
        /// children are not checked. It returns true only so that it can sit inside a constructor
        /// initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            GPStartOrEndKeyword startOrEnd
            , SqlPunctuator lpar
            , SqlExpr value
            , SqlPunctuator rpar
            )
        {
            {
                String memberName = 
                    startOrEnd == null ? "StartOrEnd" :
                    lpar == null ? "Lpar" :
                    value == null ? "Value" :
                    rpar == null ? "Rpar" :
                    null;
                if (memberName != null) {
                    throw new ArgumentNullException(memberName, "GPStartOrEndPartitionElement must not contain null members.");
                }
            }
            return true;
        }

        /// <summary>
        /// Stores all six children without any checks. Serializer.CreateObject uses this overload,
        /// so deserialized children are not validated again. __filler only keeps the signature
        /// apart from the internal overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPStartOrEndPartitionElement
            (
            GPStartOrEndKeyword startOrEnd
            , SqlPunctuator lpar
            , Option_SqlDataType_ dataType
            , SqlExpr value
            , SqlPunctuator rpar
            , Option_GPExclusiveOrInclusiveKeyword_ exclusiveOrInclusive
            , int __filler
            )
            : base(0)
        {
            this.StartOrEnd = startOrEnd;
            this.Lpar = lpar;
            this.DataType = dataType;
            this.Value = value;
            this.Rpar = rpar;
            this.ExclusiveOrInclusive = exclusiveOrInclusive;
		}

        /// <summary>
        /// Applies the same validation as the other internal constructor, and also passes the
        /// source location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPStartOrEndPartitionElement
            (
            GPStartOrEndKeyword startOrEnd,
            SqlPunctuator lpar,
            Option_SqlDataType_ dataType,
            SqlExpr value,
            SqlPunctuator rpar,
            Option_GPExclusiveOrInclusiveKeyword_ exclusiveOrInclusive
            , ref LocationInfo locationInfo
            )
          : this(ref locationInfo, MemberValidation(startOrEnd, lpar, value, rpar) ? startOrEnd : null, lpar, dataType, value, rpar, exclusiveOrInclusive) 
        {
        }

        /// <summary>
        /// Passes false as the base's error flag, so the located node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPStartOrEndPartitionElement
            (
            ref LocationInfo locationInfo,
            GPStartOrEndKeyword startOrEnd,
            SqlPunctuator lpar,
            Option_SqlDataType_ dataType,
            SqlExpr value,
            SqlPunctuator rpar,
            Option_GPExclusiveOrInclusiveKeyword_ exclusiveOrInclusive
            )
            :
            base(ref locationInfo, false)
        {
            this.StartOrEnd = startOrEnd;
            this.Lpar = lpar;
            this.DataType = dataType;
            this.Value = value;
            this.Rpar = rpar;
            this.ExclusiveOrInclusive = exclusiveOrInclusive;
        }

        /// <summary>
        /// Lets callers set the error flag themselves; every child stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPStartOrEndPartitionElement
            (
            ref LocationInfo locationInfo,
            bool isError
            )
            :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error form built from raw text atoms; every child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPStartOrEndPartitionElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, used by NodeFactory.CreateErrorNode. Every child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPStartOrEndPartitionElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected GPStartOrEndPartitionElement(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return GPConstants.StartOrEndPartitionElement;
            }
        }

        /// <summary>
        /// Maps indexes 0 to 5 to the children in declaration order. Required children go through
        /// slot.Fill, while the Option children fill the slot themselves. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
            case 0:
                return slot.Fill(StartOrEnd);
            case 1:
                return slot.Fill(Lpar);
            case 2:
                return DataType.Fill(ref slot);
            case 3:
                return slot.Fill(Value);
            case 4:
                return slot.Fill(Rpar);
            case 5:
                return ExclusiveOrInclusive.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot.
                return 6;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<GPStartOrEndPartitionElement, Builder> Factory 
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null StartOrEnd or Value argument keeps the current child. The Option arguments are
        /// nullable, so leaving one out keeps the current Option, while passing an Option replaces
        /// it. Lpar and Rpar are always reused. For example, Copy(value: v) keeps the keyword, both
        /// punctuators and both Options, and replaces only the value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPStartOrEndPartitionElement Copy
            (
            GPStartOrEndKeyword startOrEnd = null,
            Option_SqlDataType_? dataType = null,
            SqlExpr value = null,
            Option_GPExclusiveOrInclusiveKeyword_? exclusiveOrInclusive = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            GPStartOrEndPartitionElement result =
                GPEmit.Instance.CreateStartOrEndPartitionElement
                            (
                                startOrEnd ?? StartOrEnd,
                                Lpar,
                                dataType.HasValue ? dataType.Value : DataType,
                                value ?? Value,
                                Rpar,
                                exclusiveOrInclusive.HasValue ? exclusiveOrInclusive.Value : ExclusiveOrInclusive
                                );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to every child, including both punctuators, in slot order, and
        /// emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateStartOrEndPartitionElement
                          (
                          ctx.Apply(this.StartOrEnd),
                          ctx.Apply(this.Lpar),
                          ctx.Apply(this.DataType),
                          ctx.Apply(this.Value),
                          ctx.Apply(this.Rpar),
                          ctx.Apply(this.ExclusiveOrInclusive)
                          );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<GPStartOrEndPartitionElement, Builder>
        {
            protected override GPStartOrEndPartitionElement CreateErrorNode(ref LocationInfo location)
            {
                return new GPStartOrEndPartitionElement(ref location);
            }

            protected override GPStartOrEndPartitionElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPStartOrEndPartitionElement(text);
            }

            public override Builder CreateBuilder(GPStartOrEndPartitionElement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [ComponentModelExport(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<GPStartOrEndPartitionElement>
        {
            public override long Key
            {
                get
                {
                    return GPStartOrEndPartitionElement.uniqueKey;
                }
            }
            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in that same order
            /// and casts each one, so the two lists must stay aligned.
            /// </summary>
            protected override void WriteChildren(GPStartOrEndPartitionElement node, SerializerContext ctx)
            {
                ctx.Write(node.StartOrEnd);
                ctx.Write(node.Lpar);
                node.DataType.Serialize(ctx);
                ctx.Write(node.Value);
                ctx.Write(node.Rpar);
                node.ExclusiveOrInclusive.Serialize(ctx);
            }

            protected override GPStartOrEndPartitionElement CreateObject(SerializerContext ctx)
            {
                return new GPStartOrEndPartitionElement((GPStartOrEndKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Option_SqlDataType_.Read(ctx), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), Option_GPExclusiveOrInclusiveKeyword_.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<GPStartOrEndPartitionElement>
        {
            /// <summary>
            /// Seeds the builder from the origin. An Option child is copied only when it holds a
            /// value, so an absent data type or keyword leaves that builder field at its default.
            /// The builder never holds the punctuators, and Copy takes them from the origin.
            /// </summary>
            public Builder(GPStartOrEndPartitionElement origin = null)
                : base(origin)
            {
                if (origin != null) {
                    this.startOrEnd = origin.StartOrEnd;
                    if (origin.DataType.HasValue)
                        this.dataType.Value = origin.DataType.Value;
                    this.value.Value = origin.Value;
                    if (origin.ExclusiveOrInclusive.HasValue)
                        this.exclusiveOrInclusive = origin.ExclusiveOrInclusive.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return GPConstants.StartOrEndPartitionElement;
                }
            }

            private GPStartOrEndKeyword startOrEnd;
            public GPStartOrEndKeyword StartOrEnd
            {
                get {
                    return this.startOrEnd;
                }
                // Null is refused only when there is no origin. With an origin, a null keyword
                // makes Origin.Copy keep the origin's StartOrEnd through its null check.
                set {
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "StartOrEnd value can't be null.");
                    this.startOrEnd = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Holds a plain value or a nested builder. BuildImpl prefers the builder's Build
            /// result over the stored value.
            /// </summary>
            private Member<SqlDataType> dataType;
            public SqlDataType DataType 
            {
                get
                {
                    return this.dataType.Value;
                }
                set
                {
                    this.dataType.SetValue(value, this);
                }
            }
            /// <summary>
            /// Passes a reference to the dataType member into IBaseBuilder.GetBuilder, so the
            /// returned builder is tied to this member.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.dataType);
            }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            {
                this.dataType.SetBuilder(builder, this);
            }
            /// <summary>
            /// Exposes the dataType member by reference through a proxy, so changes made through
            /// the proxy reach this builder's field.
            /// </summary>
            public MemberProxy<SqlDataType> GetDataTypeSlot() => 
                CreateMemberProxy<Builder, SqlDataType>
                         (this, builder => ref builder.dataType);

            private Member<SqlExpr> value;
            public SqlExpr Value 
            {
                get
                {
                    return this.value.Value;
                }
                set
                {
                    // Null always throws here, with or without an origin, unlike the StartOrEnd
                    // setter.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.value);
            }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.value.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetValueSlot() => 
                CreateMemberProxy<Builder, SqlExpr>
                         (this, builder => ref builder.value);

            private GPExclusiveOrInclusiveKeyword exclusiveOrInclusive;
            public GPExclusiveOrInclusiveKeyword ExclusiveOrInclusive
            {
                get {
                    return this.exclusiveOrInclusive;
                }
                // Null is accepted here, and the builder is still marked as modified.
                set {
                    this.exclusiveOrInclusive = value;
                    SetModified();
                }
            }

            protected override GPStartOrEndPartitionElement BuildImpl()
            {
                // With an origin, the data type is always passed wrapped in Option.New. Copy
                // therefore takes the builder's built or stored data type, not the origin's own
                // Option, even when that value was seeded from the origin.
                if (Origin != null)
                    return Origin.Copy
                           (
                           startOrEnd,
                           Option.New(this.dataType.Builder?.Build() ?? this.dataType.Value),
                           this.value.GetValue(),
                           this.exclusiveOrInclusive, CopyTrackerToken);

                // Without an origin, Comments is passed along, and any ArgumentNullException
                // raised while emitting is rethrown through GetMissingMemberException.
                try {
                    return GPEmit.Instance.StartOrEndPartitionElement
                            (
                            startOrEnd,
                            value.GetValue(),
                            dataType.Builder?.Build() ?? this.dataType.Value,
                            exclusiveOrInclusive, Comments
                            );
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
	}
}
