using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Parser node for "StartField".<br/>
    /// Grammar rule:<code>
    ///sql_start_or_end_field:
    ///    non_second_datetime_field
    ///    ( '(' <UNSIGNED_INTEGER_LITERAL> [ ',' <UNSIGNED_INTEGER_LITERAL> ] ')' )?
    /// </code>
    /// </summary>
    [SuppressMessage("Style", "IDE0015:Use Framework type")]
    public class SqlStartField : SqlCompound
    {
        /// <summary>
        /// Raw, constant node name.
        /// </summary>
        public const string NodeName = "StartField";

        /// <summary>
        /// Created lazily on the first read of Factory. Nothing synchronizes this, so concurrent
        /// first reads may each create an instance and the last assignment is kept.
        /// </summary>
        private static Factory695 factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type. It must stay distinct from other
        /// node types' keys and unchanged for streams saved earlier to be read back.
        /// </summary>
        private const long uniqueKey = 636948265058801113L;

        /// <summary>
        /// Internal serializer registration for this tree node type.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:File may only contain a single class", Justification = "This is how serialization works.")]
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:Static elements must appear before instance elements", Justification = "Has to be declared before factory.")]
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:Elements must appear in the correct order", Justification = "Has to be declared before factory.")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlStartField>
        {
            /// <inheritdoc/>
            [SuppressMessage("Usage", "CA1405:Type {0} has a Equals method that defines an ordering, but it does not implement IComparable<T>", Justification = "Raw field from grammar.")]
            [SuppressMessage("Naming", "CA2211:Non-constant fields should not be visible", Justification = "Raw data from token and node names.")]
            [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:Field names should not contain underscore", Justification = "Raw data from token and node names.")]
            [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1311:Static readonly fields should begin with upper-case letter", Justification = "Raw data from token and node names.")]
            public override long Key => uniqueKey;

            /// <inheritdoc/>
            protected override void WriteChildren(SqlStartField node, SerializerContext ctx)
            {
                // The write order must mirror CreateObject: Keyword first, then IntervalPrecision.
                // The reader casts the first child to SqlNonSecondPrimaryDatetimeFieldKeyword.
                ctx.Write(node.Keyword);
                // The option writes itself, so an absent precision round-trips as absent.
                node.IntervalPrecision.Serialize(ctx);
            }

            /// <inheritdoc/>
            protected override SqlStartField CreateObject(SerializerContext ctx)
                => new SqlStartField(
                    (SqlNonSecondPrimaryDatetimeFieldKeyword)ctx.Read(),
                    Option<SqlDataTypeSize>.Read(ctx),
                    0);
        }

        /// <summary>
        /// Gives access to generate a Builder for this class or one of its descendants.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:Prefix local calls with this", Justification = "Collides with class name.")]
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlStartField, Builder> Factory
            => factory ?? (factory = new Factory695());

        /// <summary>
        /// Inner factory class for typed node creation.
        /// </summary>
        [SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This is how this structure works.")]
        [ExcludeFromCodeCoverage]
        private class Factory695 : Factory<SqlStartField, Builder>
        {
            /// <inheritdoc/>
            protected override SqlStartField CreateErrorNode(ref LocationInfo location)
                => new SqlStartField(ref location);

            /// <inheritdoc/>
            protected override SqlStartField CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlStartField(text);

            /// <inheritdoc/>
            public override Builder CreateBuilder(SqlStartField node)
                => new Builder(node);
        }

        /// <summary>
        /// Builder class for SqlStartField.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:Static elements must appear before instance elements", Justification = "Maintains readibility.")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlStartField>
        {
            /// <summary>
            /// Keyword is mandatory. The setter rejects null, and BuildImpl reads it through
            /// GetValue.
            /// </summary>
            private Member<SqlNonSecondPrimaryDatetimeFieldKeyword> keyword;

            /// <summary>
            /// Optional member. When it is left unset, its default value is passed on at build
            /// time.
            /// </summary>
            private Member<SqlDataTypeSize> intervalPrecision;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">Optional. Original expression to initialize from.</param>
            public Builder(SqlStartField origin = null)
                : base(origin)
            {
                // Without an origin, both members stay at their defaults until they are set.
                if (origin != null)
                {
                    // Keyword is copied unconditionally, because the origin's node requires it.
                    this.keyword.Value = origin.Keyword;
                    // An absent precision leaves the member unset instead of storing an empty
                    // value.
                    if (origin.IntervalPrecision.HasValue)
                    {
                        this.intervalPrecision.Value = origin.IntervalPrecision.Value;
                    }
                }
            }

            /// <inheritdoc/>
            public override int TypeId => SqlConstants.StartField;

#pragma warning disable SA1600
            /// <summary>
            /// Assigning goes through SetValue with this builder as owner.
            /// </summary>
            public SqlNonSecondPrimaryDatetimeFieldKeyword Keyword
            {
                get => this.keyword.Value;
                // Null is refused here, so a missing keyword can only come from never assigning
                // it.
                set => this.keyword.SetValue(value ?? throw new ArgumentNullException(
                    nameof(value), $"{nameof(Keyword)} value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for the keyword, which GetValue resolves at build time.
            /// </summary>
            public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNonSecondPrimaryDatetimeFieldKeyword
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.keyword);

            /// <summary>
            /// Attaches an existing builder for the keyword member.
            /// </summary>
            public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNonSecondPrimaryDatetimeFieldKeyword
                => this.keyword.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the member by ref, so writes through it change this builder's
            /// field.
            /// </summary>
            public MemberProxy<SqlNonSecondPrimaryDatetimeFieldKeyword> GetKeywordSlot() =>
                CreateMemberProxy(this, builder => ref builder.keyword);

            /// <summary>
            /// Assigning goes through SetValue with this builder as owner. Unlike Keyword, this
            /// setter has no null check.
            /// </summary>
            public SqlDataTypeSize IntervalPrecision
            {
                get => this.intervalPrecision.Value;
                set => this.intervalPrecision.SetValue(value, this);
            }

            /// <summary>
            /// Returns a nested builder whose result takes precedence over the plain value at build
            /// time.
            /// </summary>
            public TBuilder GetIntervalPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref this.intervalPrecision);

            /// <summary>
            /// Attaches an existing builder. BuildImpl prefers its result over Value.
            /// </summary>
            public void SetIntervalPrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataTypeSize
                => this.intervalPrecision.SetBuilder(builder, this);

            /// <summary>
            /// The proxy reaches the member by ref, so writes through it change this builder's
            /// field.
            /// </summary>
            public MemberProxy<SqlDataTypeSize> GetIntervalPrecisionSlot() =>
                CreateMemberProxy(this, builder => ref builder.intervalPrecision);
#pragma warning restore SA1600

            /// <summary>
            /// With an origin, the node is copied and the copy is tracked. Without an origin, a
            /// fresh node is emitted.
            /// </summary>
            protected override SqlStartField BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A null keyword from GetValue makes Copy fall back to the origin's Keyword,
                    // so this path keeps the origin's value.
                    return this.Origin.Copy(
                        keyword: this.keyword.GetValue(),
                        intervalPrecision: this.intervalPrecision.Builder?.Build() ?? this.intervalPrecision.Value,
                        trackerTokenSource: this.CopyTrackerToken);
                }

                // Only the fresh-node path can lack a keyword, so only this path is wrapped.
                try
                {
                    return SqlEmit.Instance.StartField(
                        keyword: this.keyword.GetValue(),
                        intervalPrecision: this.intervalPrecision.Builder?.Build() ?? this.intervalPrecision.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // A null mandatory member is rethrown in the builder's missing-member form,
                    // with the original exception passed in.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the SqlStartField class.
        /// </summary>
        /// <param name="keyword">Mandatory. Member 'Keyword'.</param>
        /// <param name="intervalPrecision">Mandatory. Member 'IntervalPrecision'.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [SuppressMessage("Style", "IDE1006:Naming", Justification = "Internal field.")]
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Null will show later as an invalid error node.")]
        [ExcludeFromCodeCoverage]
        internal SqlStartField(
            SqlNonSecondPrimaryDatetimeFieldKeyword keyword,
            Option<SqlDataTypeSize> intervalPrecision)
            : this(
                memberValidation(keyword)
                    ? keyword
                    : null,
                   intervalPrecision,
                   0)
        {
            // No checks performed.
        }

        /// <summary>
        /// Validations for constructor arguments.
        /// </summary>
        /// <param name="keyword">Mandatory. Member 'Keyword'.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [ExcludeFromCodeCoverage]
        private static bool memberValidation(
            SqlNonSecondPrimaryDatetimeFieldKeyword keyword)
        {
            // The cast to object forces a reference comparison, so no overloaded == on the keyword
            // type takes part in the null check.
            var memberName = (object)keyword == null
                ? nameof(Keyword)
                : null;

            // A non-null name means Keyword was null, and it becomes the parameter name of the
            // exception.
            if (memberName != null)
            {
                throw new ArgumentNullException(
                    memberName,
                    "SqlStartField must not contain null members.");
            }

            // Reached only when Keyword is non-null. The bool lets the check run inside the
            // constructor chain, before the base constructor.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the SqlStartField class.
        /// </summary>
        /// <param name="keyword">Mandatory. Member 'Keyword'.</param>
        /// <param name="intervalPrecision">Mandatory. Member 'IntervalPrecision'.</param>
        /// <param name="__filler">Compiler filler to ensure this constructor is different.
        /// Ignore this argument, always set to 0.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [SuppressMessage("Style", "IDE1006:Naming", Justification = "Internal field.")]
        [ExcludeFromCodeCoverage]
        protected SqlStartField(
            SqlNonSecondPrimaryDatetimeFieldKeyword keyword,
            Option<SqlDataTypeSize> intervalPrecision,
            int __filler)
            : base(0)
        {
            // This constructor checks nothing. CreateObject calls it with 0, so deserialized
            // children are stored as read.
            this.Keyword = keyword;
            this.IntervalPrecision = intervalPrecision;
        }

        /// <summary>
        /// Initializes a new instance of the SqlStartField class.
        /// </summary>
        /// <param name="keyword">Mandatory. Member 'Keyword'.</param>
        /// <param name="intervalPrecision">Mandatory. Member 'IntervalPrecision'.</param>
        /// <param name="locationInfo">Mandatory. Original node location and source.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [SuppressMessage("Style", "IDE1006:Naming", Justification = "Internal field.")]
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "Null will show later as an invalid error node.")]
        [ExcludeFromCodeCoverage]
        internal SqlStartField(
            SqlNonSecondPrimaryDatetimeFieldKeyword keyword,
            Option<SqlDataTypeSize> intervalPrecision,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                memberValidation(keyword)
                    ? keyword
                    : null,
                   intervalPrecision)
        {
            // No checks performed.
        }

        /// <summary>
        /// Initializes a new instance of the SqlStartField class.
        /// </summary>
        /// <param name="locationInfo">Mandatory. Original node location and source.</param>
        /// <param name="keyword">Mandatory. Member 'Keyword'.</param>
        /// <param name="intervalPrecision">Mandatory. Member 'IntervalPrecision'.</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "Forms part of node definition.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:Parameter names should begin with lower-case letter", Justification = "Internal field.")]
        [SuppressMessage("Style", "IDE1006:Naming", Justification = "Internal field.")]
        [ExcludeFromCodeCoverage]
        protected SqlStartField(
            ref LocationInfo locationInfo,
            SqlNonSecondPrimaryDatetimeFieldKeyword keyword,
            Option<SqlDataTypeSize> intervalPrecision)
            : base(ref locationInfo, false)
        {
            // The internal overload validated Keyword before chaining here.
            this.Keyword = keyword;
            this.IntervalPrecision = intervalPrecision;
        }

        /// <summary>
        /// Initializes a new instance of the SqlStartField.
        /// This constructor is mostly used to initialize error nodes.
        /// </summary>
        /// <param name="locationInfo">Mandatory. Original node location and source.</param>
        /// <param name="isError">Must be set to 'true'.</param>
        [ExcludeFromCodeCoverage]
        protected SqlStartField(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // This constructor is for error nodes creation.
            // We expect the value to be true.
        }

        /// <summary>
        /// Initializes a new instance of the SqlStartField class.
        /// This method is only intended to preserve the text.
        /// </summary>
        /// <param name="text">Mandatory. Original list of text atoms the parser found
        /// when generating an error node.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlStartField(Sequence<PlainAtom> text)
            : base(text)
        {
            // This constructor is for error nodes creation.
        }

        /// <summary>
        /// Initializes a new instance of the SqlStartField class.
        /// This constructor is intended to preserve location used to form the node.
        /// </summary>
        /// <param name="locationInfo">Mandatory. Original node location and source.</param>
        [ExcludeFromCodeCoverage]
        protected internal SqlStartField(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SqlStartField class.
        /// This constructor is intended to set the error packaged node for an error node.
        /// </summary>
        /// <param name="node">Error package.</param>
        [ExcludeFromCodeCoverage]
        protected SqlStartField(PlainAtom node)
            : base(node)
        {
            // Error package contains the error.
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.StartField;

        /// <summary>
        /// Mandatory. Member 'Keyword'.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:Static elements must appear before instance elements", Justification = "Maintains readibility.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1400:Access modifier should be declared", Justification = "This is how this structure works.")]
        public readonly SqlNonSecondPrimaryDatetimeFieldKeyword Keyword;

        /// <summary>
        /// Mandatory. Member 'IntervalPrecision'.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1204:Static elements must appear before instance elements", Justification = "Maintains readibility.")]
        public readonly Option<SqlDataTypeSize> IntervalPrecision;

        /// <inheritdoc/>
        [SuppressMessage("Style", "IDE0046:Convert to conditional expression", Justification = "This is generated code.")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Keyword and slot 1 is IntervalPrecision. The indexes must stay in step
            // with SlotCount, which is 2.
            if (index == 0)
            {
                return slot.Fill(this.Keyword);
            }

            if (index == 1)
            {
                // The option fills the slot itself, even when no precision is present.
                return this.IntervalPrecision.Fill(ref slot);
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
        /// <param name="keyword">Optional. Copy of Keyword.</param>
        /// <param name="intervalPrecision">Optional. Copy of IntervalPrecision.</param>
        /// <param name="trackerTokenSource">Optional. Copy tracker token source.</param>
        /// <returns>New instance of the current location.</returns>
        [ExcludeFromCodeCoverage]
        public SqlStartField Copy(
            SqlNonSecondPrimaryDatetimeFieldKeyword keyword = default,
            Option<SqlDataTypeSize>? intervalPrecision = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword, which is the default, keeps the current one. A null
            // intervalPrecision keeps the current value, while an explicit Option, even an empty
            // one, replaces it.
            var copy = SqlEmit.Instance.CreateStartField(
                keyword: keyword ?? this.Keyword,
                intervalPrecision: intervalPrecision ?? this.IntervalPrecision);
            // Links the copy to this node through the given token source, or through none when it
            // is null.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to both children and a new node is built, so the replacement
            // is never this instance.
            return SqlEmit.Instance.CreateStartField(
                keyword: ctx.Apply(this.Keyword),
                intervalPrecision: ctx.Apply(this.IntervalPrecision));
        }
    }
}
