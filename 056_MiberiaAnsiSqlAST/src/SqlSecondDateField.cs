using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Parser node for "SecondDateField".<br/>
    /// Grammar rule:<code>
    ///sql_second_datetime_field:
    ///    SECOND
    ///    ( '(' <UNSIGNED_INTEGER_LITERAL> [ ',' <UNSIGNED_INTEGER_LITERAL> ] ')' )?
    /// </code>
    /// </summary>
    [SuppressMessage("Style", "IDE0015:Use Framework type")]
    public class SqlSecondDateField : SqlSingleDateTimeField
    {
        /// <summary>
        /// Raw, constant node name.
        /// </summary>
        public const string NodeName = "SecondDateField";

        /// <summary>
        /// Created lazily on the first read of Factory. Nothing synchronizes this, so concurrent
        /// first reads may each create an instance and the last assignment is the one kept.
        /// </summary>
        private static Factory693 factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type. It has to stay distinct from the
        /// keys of other node types, and it has to stay unchanged for streams saved earlier to be
        /// matched to this type.
        /// </summary>
        private const long uniqueKey = 636948867334068322L;

        /// <inheritdoc/>
        public override string GetText() => "SECOND";

        /// <summary>
        /// Internal serializer registration for this tree node type.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:File may only contain a single class", Justification = "This is how serialization works.")]
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:Static elements must appear before instance elements", Justification = "Has to be declared before factory.")]
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:Elements must appear in the correct order", Justification = "Has to be declared before factory.")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSecondDateField>
        {
            /// <inheritdoc/>
            [SuppressMessage("Usage", "CA1405:Type {0} has a Equals method that defines an ordering, but it does not implement IComparable<T>", Justification = "Raw field from grammar.")]
            [SuppressMessage("Naming", "CA2211:Non-constant fields should not be visible", Justification = "Raw data from token and node names.")]
            [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:Field names should not contain underscore", Justification = "Raw data from token and node names.")]
            [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1311:Static readonly fields should begin with upper-case letter", Justification = "Raw data from token and node names.")]
            public override long Key => uniqueKey;

            /// <inheritdoc/>
            protected override void WriteChildren(SqlSecondDateField node, SerializerContext ctx)
            {
                // The write order must mirror CreateObject: Second first, then IntervalFractional.
                // Swapping either side alone makes the reader cast the wrong child.
                ctx.Write(node.Second);
                // The option writes itself, so an absent value is saved too and Option.Read can
                // restore it as absent.
                node.IntervalFractional.Serialize(ctx);
            }

            /// <inheritdoc/>
            protected override SqlSecondDateField CreateObject(SerializerContext ctx)
                => new SqlSecondDateField(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlIntervalSecond>.Read(ctx),
                    0);
        }

        /// <summary>
        /// Gives access to generate a Builder for this class or one of its descendants.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:Prefix local calls with this", Justification = "Collides with class name.")]
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlSecondDateField, Builder> Factory
            => factory ?? (factory = new Factory693());

        /// <summary>
        /// Inner factory class for typed node creation.
        /// </summary>
        [SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This is how this structure works.")]
        [ExcludeFromCodeCoverage]
        private class Factory693 : Factory<SqlSecondDateField, Builder>
        {
            /// <inheritdoc/>
            protected override SqlSecondDateField CreateErrorNode(ref LocationInfo location)
                => new SqlSecondDateField(ref location);

            /// <inheritdoc/>
            protected override SqlSecondDateField CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlSecondDateField(text);

            /// <inheritdoc/>
            public override Builder CreateBuilder(SqlSecondDateField node)
                => new Builder(node);
        }

        /// <summary>
        /// Builder class for SqlSecondDateField.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:Static elements must appear before instance elements", Justification = "Maintains readibility.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSecondDateField>
        {
            /// <summary>
            /// Only IntervalFractional is tracked here. Second has no builder member, so building
            /// from an origin keeps the origin's Second through Copy.
            /// </summary>
            private Member<SqlIntervalSecond> intervalFractional;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">Optional. Original expression to initialize from.</param>
            public Builder(SqlSecondDateField origin = null)
                : base(origin)
            {
                // Without an origin, every member stays at its default until it is set.
                if (origin != null)
                {
                    // An absent option leaves the member unset, so Build later passes the member's
                    // default value.
                    if (origin.IntervalFractional.HasValue)
                    {
                        this.intervalFractional.Value = origin.IntervalFractional.Value;
                    }
                }
            }

            /// <inheritdoc/>
            public override int TypeId => SqlConstants.SecondDateField;

#pragma warning disable SA1600
            /// <summary>
            /// Assigning a value goes through SetValue with this builder as owner, so the member
            /// can record the change.
            /// </summary>
            public SqlIntervalSecond IntervalFractional
            {
                get => this.intervalFractional.Value;
                set => this.intervalFractional.SetValue(value, this);
            }

            /// <summary>
            /// Returns a nested builder for the member. At build time its result takes precedence
            /// over any plain value.
            /// </summary>
            public TBuilder GetIntervalFractionalBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIntervalSecond
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.intervalFractional);

            /// <summary>
            /// Attaches an existing builder. BuildImpl builds it and prefers that result over
            /// Value.
            /// </summary>
            public void SetIntervalFractionalBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIntervalSecond
                => this.intervalFractional.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the member by ref, so writes through it land in this builder's
            /// field rather than in a copy.
            /// </summary>
            public MemberProxy<SqlIntervalSecond> GetIntervalFractionalSlot() =>
                CreateMemberProxy(this, builder => ref builder.intervalFractional);
#pragma warning restore SA1600

            /// <summary>
            /// With an origin, the node is copied: Second comes from the origin and the copy is
            /// tracked. Without an origin, a fresh node is emitted.
            /// </summary>
            protected override SqlSecondDateField BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A pending member builder wins over a plain value. The value is used only
                    // when no builder was attached.
                    return this.Origin.Copy(
                        intervalFractional: this.intervalFractional.Builder?.Build() ?? this.intervalFractional.Value,
                        trackerTokenSource: this.CopyTrackerToken);
                }

                // Only the fresh-node path is wrapped, because the origin path always has a
                // non-null Second from the origin.
                try
                {
                    return SqlEmit.Instance.SecondDateField(
                        intervalFractional: this.intervalFractional.Builder?.Build() ?? this.intervalFractional.Value,
                        comment: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null mandatory member surfaces here and is rethrown in the builder's
                    // missing-member form, with the original exception passed in.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the SqlSecondDateField class.
        /// </summary>
        /// <param name="second">Mandatory. Member 'Second'.</param>
        /// <param name="intervalFractional">Mandatory. Member 'IntervalFractional'.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [SuppressMessage("Style", "IDE1006:Naming", Justification = "Internal field.")]
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Null will show later as an invalid error node.")]
        [ExcludeFromCodeCoverage]
        internal SqlSecondDateField(
            SqlKeyword second,
            Option<SqlIntervalSecond> intervalFractional)
            : this(
                memberValidation(second)
                    ? second
                    : null,
                   intervalFractional,
                   0)
        {
            // No checks performed.
        }

        /// <summary>
        /// Validations for constructor arguments.
        /// </summary>
        /// <param name="second">Mandatory. Member 'Second'.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [ExcludeFromCodeCoverage]
        private static bool memberValidation(
            SqlKeyword second)
        {
            // The cast to object forces a reference comparison, so no overloaded == on SqlKeyword
            // takes part in the null check.
            var memberName = (object)second == null
                ? nameof(Second)
                : null;

            // A non-null name means a mandatory member was null, and it becomes the parameter name
            // of the exception.
            if (memberName != null)
            {
                throw new ArgumentNullException(
                    memberName,
                    "SqlSecondDateField must not contain null members.");
            }

            // Reached only when every member is non-null. Callers use the bool inside a
            // conditional so that the check runs while the constructor chain is still forming,
            // before any base constructor.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the SqlSecondDateField class.
        /// </summary>
        /// <param name="second">Mandatory. Member 'Second'.</param>
        /// <param name="intervalFractional">Mandatory. Member 'IntervalFractional'.</param>
        /// <param name="__filler">Compiler filler to ensure this constructor is different.
        /// Ignore this argument, always set to 0.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [SuppressMessage("Style", "IDE1006:Naming", Justification = "Internal field.")]
        [ExcludeFromCodeCoverage]
        protected SqlSecondDateField(
            SqlKeyword second,
            Option<SqlIntervalSecond> intervalFractional,
            int __filler)
            : base(0)
        {
            // This constructor checks nothing. CreateObject calls it with 0, so deserialized
            // children are stored exactly as read.
            this.Second = second;
            this.IntervalFractional = intervalFractional;
        }

        /// <summary>
        /// Initializes a new instance of the SqlSecondDateField class.
        /// </summary>
        /// <param name="second">Mandatory. Member 'Second'.</param>
        /// <param name="intervalFractional">Mandatory. Member 'IntervalFractional'.</param>
        /// <param name="locationInfo">Mandatory. Original node location and source.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [SuppressMessage("Style", "IDE1006:Naming", Justification = "Internal field.")]
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Null will show later as an invalid error node.")]
        [ExcludeFromCodeCoverage]
        internal SqlSecondDateField(
            SqlKeyword second,
            Option<SqlIntervalSecond> intervalFractional,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                memberValidation(second)
                    ? second
                    : null,
                   intervalFractional)
        {
            // No checks performed.
        }

        /// <summary>
        /// Initializes a new instance of the SqlSecondDateField class.
        /// </summary>
        /// <param name="locationInfo">Mandatory. Original node location and source.</param>
        /// <param name="second">Mandatory. Member 'Second'.</param>
        /// <param name="intervalFractional">Mandatory. Member 'IntervalFractional'.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [SuppressMessage("Style", "IDE1006:Naming", Justification = "Internal field.")]
        [ExcludeFromCodeCoverage]
        protected SqlSecondDateField(
            ref LocationInfo locationInfo,
            SqlKeyword second,
            Option<SqlIntervalSecond> intervalFractional)
            : base(ref locationInfo, false)
        {
            // The location-based path validated Second in the internal overload before chaining
            // here.
            this.Second = second;
            this.IntervalFractional = intervalFractional;
        }

        /// <summary>
        /// Initializes a new instance of the SqlSecondDateField.
        /// This constructor is mostly used to initialize error nodes.
        /// </summary>
        /// <param name="locationInfo">Mandatory. Original node location and source.</param>
        /// <param name="isError">Must be set to 'true'.</param>
        [ExcludeFromCodeCoverage]
        protected SqlSecondDateField(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // This constructor is for error nodes creation.
            // We expect the value to be true.
        }

        /// <summary>
        /// Initializes a new instance of the SqlSecondDateField class.
        /// This method is only intended to preserve the text.
        /// </summary>
        /// <param name="text">Mandatory. Original list of text atoms the parser found
        /// when generating an error node.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlSecondDateField(Sequence<PlainAtom> text)
            : base(text)
        {
            // This constructor is for error nodes creation.
        }

        /// <summary>
        /// Initializes a new instance of the SqlSecondDateField class.
        /// This constructor is intended to preserve location used to form the node.
        /// </summary>
        /// <param name="locationInfo">Mandatory. Original node location and source.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlSecondDateField(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SqlSecondDateField class.
        /// This constructor is intended to set the error packaged node for an error node.
        /// </summary>
        /// <param name="node">Error package.</param>
        [ExcludeFromCodeCoverage]
        protected SqlSecondDateField(PlainAtom node)
            : base(node)
        {
            // Error package contains the error.
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.SecondDateField;

        /// <summary>
        /// Mandatory. Member 'Second'.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:Static elements must appear before instance elements", Justification = "Maintains readibility.")]
        public readonly SqlKeyword Second;

        /// <summary>
        /// Mandatory. Member 'IntervalFractional'.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:Static elements must appear before instance elements", Justification = "Maintains readibility.")]
        public readonly Option<SqlIntervalSecond> IntervalFractional;

        /// <inheritdoc/>
        [SuppressMessage("Style", "IDE0046:Convert to conditional expression", Justification = "This is generated code.")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Second and slot 1 is IntervalFractional. The indexes must stay in step
            // with SlotCount, which is 2.
            if (index == 0)
            {
                return slot.Fill(this.Second);
            }

            if (index == 1)
            {
                // The option fills the slot itself, including the case where no value is present.
                return this.IntervalFractional.Fill(ref slot);
            }

            // Any index other than 0 or 1 is rejected.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Number of child slots of this node.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Serialization only.")]
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Copies the current location changing only the explicitly set properties.
        /// </summary>
        /// <param name="intervalFractional">Optional. Copy of IntervalFractional.</param>
        /// <param name="trackerTokenSource">Optional. Copy tracker token source.</param>
        /// <returns>New instance of the current location.</returns>
        [ExcludeFromCodeCoverage]
        public SqlSecondDateField Copy(
            Option<SqlIntervalSecond>? intervalFractional = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Second always carries over. A null argument keeps the current IntervalFractional,
            // while an explicit Option, even an empty one, replaces it.
            var copy = SqlEmit.Instance.CreateSecondDateField(
                second: this.Second,
                intervalFractional: intervalFractional ?? this.IntervalFractional);
            // Links the copy to this node through the given token source, or through none when it
            // is null.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to each child and a new node is built, so the replacement is
            // never this instance.
            return SqlEmit.Instance.CreateSecondDateField(
                second: ctx.Apply(this.Second),
                intervalFractional: ctx.Apply(this.IntervalFractional));
        }
    }
}
