namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Syntax node for a catch clause: catch keyword, braces, and the case clauses between them.
    /// Immutable; use Copy, Replace or the Builder to change it.
    /// </summary>
    public class SclCatchClause : SclCompound
    {
        public readonly Snowflake.SnowConvert.Scala.AST.SclKeyword Catch;
        public readonly Snowflake.SnowConvert.Scala.AST.SclPunctuator Lbrace;
        public readonly Snowflake.SnowConvert.Scala.AST.SclCaseClauses CaseClauses;
        public readonly Snowflake.SnowConvert.Scala.AST.SclPunctuator Rbrace;
        public const string NodeName = "CatchClause";
        private static Factory118 factory;
        /// <summary>
        /// Serializer key for this node type. Changing it breaks reading of data written with the
        /// old key.
        /// </summary>
        private const long uniqueKey = 637648332104499516L;
        /// <summary>
        /// Creates a new node instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclCatchClause(Snowflake.SnowConvert.Scala.AST.SclKeyword @catch, Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Snowflake.SnowConvert.Scala.AST.SclCaseClauses caseClauses, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace) : this(
            MemberValidation(@catch, lbrace, caseClauses, rbrace) ? @catch : null, lbrace, caseClauses, rbrace, 0)
        {
        }
        /// <summary>
        /// Checks the constraints defined for the node phylum.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Snowflake.SnowConvert.Scala.AST.SclKeyword @catch, Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Snowflake.SnowConvert.Scala.AST.SclCaseClauses caseClauses, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace)
        {
            // Checks members in declaration order and reports only the first null one. If Catch
            // and Rbrace are both null, the exception names "Catch".
            var emptyMember = (@catch == null
                ? "Catch"
                : lbrace == null
                    ? "Lbrace"
                    : caseClauses == null
                        ? "CaseClauses"
                        : rbrace == null
                            ? "Rbrace"
                            : null);
            if (emptyMember != null)
            {
                // The parameter name of the exception is the member name. BuildImpl catches this
                // type to produce the missing-member error.
                throw new System.ArgumentNullException(emptyMember, "SclCatchClause must not contain null members.");
            }
            // Always true. The bool lets validation run inside the constructor initializer.
            return true;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclCatchClause" /> class.
        /// </summary>
        /// <param name="__filler">Dummy parameter to create new ctor signature</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclCatchClause(Snowflake.SnowConvert.Scala.AST.SclKeyword @catch, Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Snowflake.SnowConvert.Scala.AST.SclCaseClauses caseClauses, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace, int __filler) :
            base(0)
        {
            // No null check. Only the internal constructors validate; the deserializer and derived
            // classes bypass validation.
            this.Catch = @catch;
            this.Lbrace = lbrace;
            this.CaseClauses = caseClauses;
            this.Rbrace = rbrace;
        }
        /// <summary>
        /// Creates a new node instance with source location information.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclCatchClause(Snowflake.SnowConvert.Scala.AST.SclKeyword @catch, Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Snowflake.SnowConvert.Scala.AST.SclCaseClauses caseClauses, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace, ref Zenletia.Common.AST.LocationInfo locationInfo) :
            this(
                ref locationInfo, MemberValidation(@catch, lbrace, caseClauses, rbrace) ? @catch : null, lbrace, caseClauses, rbrace)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclCatchClause" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclCatchClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Snowflake.SnowConvert.Scala.AST.SclKeyword @catch, Snowflake.SnowConvert.Scala.AST.SclPunctuator lbrace, Snowflake.SnowConvert.Scala.AST.SclCaseClauses caseClauses, Snowflake.SnowConvert.Scala.AST.SclPunctuator rbrace) :
            base(ref locationInfo, false)
        {
            this.Catch = @catch;
            this.Lbrace = lbrace;
            this.CaseClauses = caseClauses;
            this.Rbrace = rbrace;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclCatchClause" /> class.
        /// </summary>
        /// <param name="isError">Indicates if this node contains errors.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclCatchClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclCatchClause" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclCatchClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) :
            base(text)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclCatchClause" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclCatchClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclCatchClause" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclCatchClause(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        /// <summary>
        /// Gets the numeric type of the node. Every node type has an unique associated number.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must match the Builder's TypeId.
                return Snowflake.SnowConvert.Scala.AST.SclConstants.CatchClause;
            }
        }
        /// <summary>
        /// Returns the child node at given slot position.
        /// </summary>
        /// <param name="index">The child node position (zero-based).</param>
        /// <param name="slot">Node or a list of nodes or null in case of error.</param>
        /// <returns>The number of slots filled by this call.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot order must match the serializer order and the Replace argument order.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Catch);
                case 1:
                    return slot.Fill(this.Lbrace);
                case 2:
                    return slot.Fill(this.CaseClauses);
                case 3:
                    return slot.Fill(this.Rbrace);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// The number of available slots.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot, which accepts indexes 0 to 3.
                return 4;
            }
        }
        /// <summary>
        /// The factory of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclCatchClause, SclCatchClause.Builder> Factory
        {
            get
            {
                // Lazy creation without a lock. A race only builds a redundant factory.
                return factory ?? (factory = new Factory118());
            }
        }
        /// <summary>
        /// Replaces children nodes with new nodes.
        /// </summary>
        /// <param name="caseClauses">The new CaseClauses member value or null for nothing.</param>
        /// <param name="trackerTokenSource">The copy tracker token sourceCopy of the node tracker, that is, the respective copy tracker of the original node. For nodes that when copied need to get a new copy tracker pass copyTrackerTokenSource value to the constructor of the TrackerSource of the node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclCatchClause Copy(Snowflake.SnowConvert.Scala.AST.SclCaseClauses caseClauses = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only CaseClauses can be replaced. A null argument keeps the current clauses, and the
            // catch keyword and braces are reused.
            var copy = Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateCatchClause(Catch, Lbrace, caseClauses ?? this.CaseClauses, Rbrace);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Applies replacements to children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child goes through the replacer, in constructor parameter order.
            return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateCatchClause(ctx.Apply<Snowflake.SnowConvert.Scala.AST.SclKeyword>(this.Catch), ctx.Apply<Snowflake.SnowConvert.Scala.AST.SclPunctuator>(this.Lbrace), ctx.Apply<Snowflake.SnowConvert.Scala.AST.SclCaseClauses>(this.CaseClauses), ctx.Apply<Snowflake.SnowConvert.Scala.AST.SclPunctuator>(this.Rbrace));
        }
        /// <summary>
        /// Factory of this instance node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory118 : Zenletia.Common.AST.Factory<SclCatchClause, SclCatchClause.Builder>
        {
            protected override SclCatchClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclCatchClause(ref location);
            }
            protected override SclCatchClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclCatchClause(text);
            }
            public override SclCatchClause.Builder CreateBuilder(SclCatchClause node)
            {
                return new SclCatchClause.Builder(node);
            }
        }
        /// <summary>
        /// Represents the node's serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclCatchClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(SclCatchClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject.
                ctx.Write<Snowflake.SnowConvert.Scala.AST.SclKeyword>(node.Catch);
                ctx.Write<Snowflake.SnowConvert.Scala.AST.SclPunctuator>(node.Lbrace);
                ctx.Write<Snowflake.SnowConvert.Scala.AST.SclCaseClauses>(node.CaseClauses);
                ctx.Write<Snowflake.SnowConvert.Scala.AST.SclPunctuator>(node.Rbrace);
            }
            protected override SclCatchClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The filler constructor skips validation, so stored nulls load without an error.
                return new SclCatchClause(
                    (Snowflake.SnowConvert.Scala.AST.SclKeyword)ctx.Read(), (Snowflake.SnowConvert.Scala.AST.SclPunctuator)ctx.Read(), (Snowflake.SnowConvert.Scala.AST.SclCaseClauses)ctx.Read(), (Snowflake.SnowConvert.Scala.AST.SclPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents the builder of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclCatchClause>
        {
            /// <summary>
            /// Only CaseClauses is editable. The keyword and braces come from Origin or from
            /// SclEmit.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclCaseClauses> caseClauses;
            public Builder(SclCatchClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.caseClauses.Value = origin.CaseClauses;
                }
            }
            public override int TypeId
            {
                get { return Snowflake.SnowConvert.Scala.AST.SclConstants.CatchClause; }
            }
            /// <summary>
            /// Gets or sets the member value.
            /// </summary>
            public Snowflake.SnowConvert.Scala.AST.SclCaseClauses CaseClauses
            {
                get { return this.caseClauses.Value; }
                set { this.caseClauses.SetValue(value ?? throw new System.ArgumentNullException("value", "CaseClauses value can't be null."), this); }
            }

            /// <summary>
            /// Sets the member value with a builder value.
            /// </summary>
            /// <typeparam name="TBuilder">The type of the builder.</typeparam>
            /// <returns>The value of the CaseClauses node builder.</returns>
            public TBuilder GetCaseClausesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclCaseClauses
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.caseClauses);
            }
            /// <summary>
            /// Sets the member value with a builder value.
            /// </summary>
            public Snowflake.SnowConvert.Scala.AST.SclCaseClauses.Builder GetCaseClausesBuilder()
            {
                // Shortcut that uses the CaseClauses node's own factory. The cast picks the
                // builder factory interface the generic overload expects.
                return GetCaseClausesBuilder((Zenletia.Common.AST.IBuilderFactory<Snowflake.SnowConvert.Scala.AST.SclCaseClauses, Snowflake.SnowConvert.Scala.AST.SclCaseClauses.Builder>) SclCaseClauses.Factory);
            }
            /// <summary>
            /// Sets the member value with a builder value.
            /// </summary>
            /// <param name="builder">The builder to use.</param>
            public void SetCaseClausesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclCaseClauses
            {
                this.caseClauses.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets the slot that contains the member value within its unbuilt builder (if any).
            /// If the member currently holds a built value (instead of a builder), attempts to
            /// modify the returned slot will invalidate it.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Scala.AST.SclCaseClauses> GetCaseClausesSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.caseClauses);
            }
            protected override SclCatchClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A pending child builder is built first and wins over the stored value. If
                    // both are null, Copy keeps the original clauses.
                    return this.Origin.Copy((this.caseClauses.Builder?.Build() ?? this.caseClauses.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an Origin, SclEmit supplies the keyword and braces. A null
                    // CaseClauses throws ArgumentNullException, which is converted below.
                    return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CatchClause((this.caseClauses.Builder?.Build() ?? this.caseClauses.Value), this.Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
