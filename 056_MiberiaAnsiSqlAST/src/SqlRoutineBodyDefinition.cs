using Zenletia.Common.AST;
using System;
using System.Linq;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// AST node for defining SQL routine body</summary>
    public class SqlRoutineBodyDefinition : SqlRoutineBody
    {
        #region Constants and Fields

        /// <summary>The name of the syntax node.</summary>
        public const string NodeName = "RoutineBodyDefinition";

        /// <summary>The RoutineStart</summary>
        public readonly Zenletia.Common.AST.Option<SqlRoutineBodyStart> RoutineStart;

        /// <summary>The RoutineOptions</summary>
        public readonly SqlRoutineBodyOptions RoutineOptions;

        #endregion

        #region Factory Methods

        #region USE WITH CAUTION: PERFORM NO VALIDATION

        /// <summary>
        /// The trailing 0 selects the protected overload, and the arguments are stored unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRoutineBodyDefinition(Zenletia.Common.AST.Option<SqlRoutineBodyStart> routineStart, SqlRoutineBodyOptions routineOptions)
            : this(routineStart, routineOptions, 0) { /* nothing to do */ }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlRoutineBodyOptions routineOptions)
        {
            var name = (null == routineOptions) ? "RoutineOptions" :
                                                          null;


            if (null == name)
                return true;
            throw new ArgumentNullException(name, "SqlRoutineBodyDefinition must not contain null members.");
        }
        #endregion virtual constructors
        #endregion Factory Methods

        #region Constructors

        #region protected constructors

        /// <summary>
        /// The unused int parameter only gives this overload a signature distinct from the internal
        /// two-argument constructor. Members are stored as given, with no null check.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRoutineBodyDefinition(Zenletia.Common.AST.Option<SqlRoutineBodyStart> routineStart, SqlRoutineBodyOptions routineOptions, int __filler)
            : base(0)
        {

            this.RoutineStart = routineStart;
            this.RoutineOptions = routineOptions;
        }

        /// <summary>
        /// Passes false as the error flag, so this builds a regular node tied to the given source
        /// location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRoutineBodyDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlRoutineBodyStart> routineStart, SqlRoutineBodyOptions routineOptions)
            : base(ref locationInfo, false)
        {

            this.RoutineStart = routineStart;
            this.RoutineOptions = routineOptions;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRoutineBodyDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// The factory uses this to build an error node from raw text. Both members keep their
        /// defaults.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRoutineBodyDefinition(Sequence<PlainAtom> text)
            : base(text)
        { /* nothing to do */ }
        #endregion

        #region private constructors

        /// <summary>
        /// Always passes true as the error flag. The node factory uses this for error nodes, which
        /// leaves RoutineStart at its default and RoutineOptions null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRoutineBodyDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRoutineBodyDefinition(PlainAtom node) : base(node) { }
        #endregion

        #endregion Constructors

        #region Properties

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match Builder.TypeId so that a builder and the node it builds report the same
            // type id.
            get { return SqlConstants.RoutineBodyDefinition; }

        }

        #endregion

        #region Methods

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow declaration order: 0 is the optional start and 1 is the options.
            // Any other index, including a negative one, throws. Keep this switch, SlotCount and
            // the serializer order in step.
            switch (index)
            {
                case 0:
                    // The Option fills the slot itself, which also covers the case where no start
                    // is present.
                    return RoutineStart.Fill(ref slot);
                case 1:
                    return slot.Fill(this.RoutineOptions);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot. A larger value makes slot walks hit the
        /// out-of-bounds throw.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Copy/Transformation

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlRoutineBodyDefinition Copy(System.Nullable<Zenletia.Common.AST.Option<SqlRoutineBodyStart>> routineStart = null, SqlRoutineBodyOptions routineOptions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy takes a nullable Option so that "not given" differs from "given but empty".
            // Null keeps this.RoutineStart, while a supplied Option with no value replaces the
            // start with an absent one. RoutineOptions works differently: null always means keep
            // the current options, so Copy can never clear them.
            SqlRoutineBodyDefinition result = SqlEmit.Instance.CreateRoutineBodyDefinition(routineStart.HasValue ? routineStart.Value : this.RoutineStart, routineOptions ?? this.RoutineOptions);


            // Records result as a copy of this node. trackerTokenSource may be null, as it is by
            // default.
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx, in slot order.
            return SqlEmit.Instance.CreateRoutineBodyDefinition(ctx.Apply(this.RoutineStart), ctx.Apply(this.RoutineOptions));
        }
        #endregion Copy/Transformation

        #region Factory

        /// <summary>
        ///   Singleton used for creation</summary>
        private static NodeFactory factory;

        /// <summary>
        ///    Factory Class for creation</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRoutineBodyDefinition, Builder>
        {
            protected override SqlRoutineBodyDefinition CreateErrorNode(ref LocationInfo location) { return new SqlRoutineBodyDefinition(ref location); }
            protected override SqlRoutineBodyDefinition CreateErrorNode(Sequence<PlainAtom> text) { return new SqlRoutineBodyDefinition(text); }
            public override Builder CreateBuilder(SqlRoutineBodyDefinition node) { return new Builder(node); }
        }

        /// <summary>
        ///   Gets the Factory singleton.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<SqlRoutineBodyDefinition, Builder> Factory =>
                                   factory ?? (factory = new NodeFactory());

        #endregion

        #region Serialization
        /// <summary>
        /// The unique key used for serialization, based on the node's full name.
        /// </summary>
        private const long uniqueKey = 639276723486380439L;
        /// <summary>
        ///   <code>Serializer</code> class, for serializing an deserializing instances.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : SqlRoutineBody.CompoundSerializer<SqlRoutineBodyDefinition>
        {
            /// <summary>
            /// The unique key used for serialization, based on the node's full name.
            /// </summary>
            public override long Key => SqlRoutineBodyDefinition.uniqueKey;

            /// <summary>
            ///   Writes the children nodes from the <paramref name="node" /> to the <paramref name="ctx">SerializerContext</paramref>.</summary>
            /// <param name="node">   The node instance.</param>
            /// <param name="ctx">    The <code>SerializerContext</code> to write to.</param>
            protected override void WriteChildren(SqlRoutineBodyDefinition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: the start Option
                // first, then the options node. Changing one side without the other misreads every
                // stored node of this type.
                node.RoutineStart.Serialize(ctx);
                ctx.Write(node.RoutineOptions);
            }
            /// <summary>
            ///   Creates an instance of <code>SqlRoutineBodyDefinition</code> from an <code>ctx</code>.</summary>
            /// <param name="ctx">    The <code>SerializerContext</code> from which to read.</param>
            /// <returns>
            ///   An instance of <code>SqlRoutineBodyDefinition</code>.</returns>
            protected override SqlRoutineBodyDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in the same order as WriteChildren. This goes through the filler
                // constructor, so nothing read from the stream is checked for null.
                return new SqlRoutineBodyDefinition(Option<SqlRoutineBodyStart>.Read(ctx), (SqlRoutineBodyOptions)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        ///   Builder for nodes of type <code>SqlRoutineBodyDefinition</code>.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlRoutineBodyDefinition>
        {
            #region Constructors
            /// <summary>
            ///   Initializes a new instance of the <code>Builder</code> class for
            ///   the specified origin.</summary>
            /// <param name="origin">The <code>SqlRoutineBodyDefinition</code> to build from or revert to. May be <code>null</code>.</param>
            public Builder(SqlRoutineBodyDefinition origin = null) : base(origin)
            {
                // With no origin, both members stay unset until assigned, and BuildImpl takes its
                // no-origin path.
                if (null != origin)
                {
                    // An absent start is left unset rather than stored as a value.
                    if (origin.RoutineStart.HasValue)
                        this.routineStart.Value = origin.RoutineStart.Value;
                    this.routineOptions.Value = origin.RoutineOptions;
                }
            }
            #endregion

            #region Properties/Members

            /// <summary>
            ///   Gets the type identifier of the node to be built.</summary>
            public override int TypeId => SqlConstants.RoutineBodyDefinition;

            /// <summary>
            ///   Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlRoutineBodyDefinition.RoutineStart">RoutineStart</see> member.
            public SqlRoutineBodyStart RoutineStart
            {
                get => this.routineStart.Value;
                // Unlike RoutineOptions, this setter accepts null, because the start is optional.
                set => this.routineStart.SetValue(value, this);
            }

            /// <summary>
            ///   Gets the <see cref="Miberia.AnsiSql.AST.SqlRoutineBodyDefinition.RoutineStart">RoutineStart</see> <see cref="Zenletia.Common.AST.IBuilder" /> given <paramref name="factory" />.</summary>
            /// <remarks>
            ///   This property lazily initializes the <see cref="Zenletia.Common.AST.IBuilder" /> using the <paramref name="factory" />.</remarks>
            /// <param name="factory">The <code>IBuilderFactory&lt;SqlRoutineBodyStart&gt;</code> to use when constructing the <see cref="Zenletia.Common.AST.IBuilder" />.</param>
            /// <returns>
            ///   An instance of the specialized <code>IBuilder</code> given the <paramref name="factory" />.</returns>
            public TBuilder GetRoutineStartBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineBodyStart
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> =>
                                                                    this.GetBuilder<SqlRoutineBodyStart, TNode, TBuilder>(factory, ref this.routineStart);

            /// <summary>
            ///   Sets the RoutineStart <see cref="Builder" />.</summary>
            /// <remarks>
            ///   This member is called by the current <code>Builder</code> instances, so
            ///   that member getters return that builder.</remarks>
            public void SetRoutineStartBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlRoutineBodyStart => this.routineStart.SetBuilder(builder, this);

            /// <summary>
            ///   Gets the <see cref="MemberProxy{SqlRoutineBodyStart}" /> that represents the <see cref="Zenletia.Common.AST.BaseBuilder.Member{SqlRoutineBodyStart}">routineStart</see> slot.</summary>
            /// <returns>
            ///   A new <see cref="MemberProxy{SqlRoutineBodyStart}" /> instance of the <see cref="Zenletia.Common.AST.BaseBuilder.Member{SqlRoutineBodyStart}">routineStart</see> slot.</returns>
            public MemberProxy<SqlRoutineBodyStart> GetRoutineStartSlot()
                => CreateMemberProxy<Builder, SqlRoutineBodyStart>(this, routineStartAccessor ?? (routineStartAccessor = new MemberAccessor<SqlRoutineBodyStart, Builder>(RoutineStartAccessor)));

            /// <summary>
            ///   The <see cref="Zenletia.Common.AST.BaseBuilder.MemberAccessor{SqlRoutineBodyStart, Builder}" /> delegate for the <paramref name="builder" />.</summary>
            /// <param name="builder">The specialized <code>Builder</code> for this node.</param>
            /// <returns>
            ///   A reference to the <see cref="Zenletia.Common.AST.BaseBuilder.Member{SqlRoutineBodyStart}">routineStart</see> member.</returns>
            private static ref Member<SqlRoutineBodyStart> RoutineStartAccessor(Builder builder) { return ref builder.routineStart; }


            /// <summary>
            ///   Gets or sets the <see cref="Miberia.AnsiSql.AST.SqlRoutineBodyDefinition.RoutineOptions">RoutineOptions</see> member.</summary>
            /// <exception cref="System.ArgumentNullException">In a set operation, the given <code>value</code> is null.</exception>
            public SqlRoutineBodyOptions RoutineOptions
            {
                get => this.routineOptions.Value;
                // Null is rejected here, unlike RoutineStart. The options member has no absent
                // form in this builder.
                set => this.routineOptions.SetValue(value ?? throw new System.ArgumentNullException("value", "RoutineOptions value can't be null."), this);
            }

            /// <summary>
            ///   Gets the <see cref="Miberia.AnsiSql.AST.SqlRoutineBodyDefinition.RoutineOptions">RoutineOptions</see> <see cref="Zenletia.Common.AST.IBuilder" /> given <paramref name="factory" />.</summary>
            /// <remarks>
            ///   This property lazily initializes the <see cref="Zenletia.Common.AST.IBuilder" /> using the <paramref name="factory" />.</remarks>
            /// <param name="factory">The <code>IBuilderFactory&lt;SqlRoutineBodyOptions&gt;</code> to use when constructing the <see cref="Zenletia.Common.AST.IBuilder" />.</param>
            /// <returns>
            ///   An instance of the specialized <code>IBuilder</code> given the <paramref name="factory" />.</returns>
            public TBuilder GetRoutineOptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineBodyOptions
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> =>
                                                                    this.GetBuilder<SqlRoutineBodyOptions, TNode, TBuilder>(factory, ref this.routineOptions);

            /// <summary>
            ///   Sets the RoutineOptions <see cref="Builder" />.</summary>
            /// <remarks>
            ///   This member is called by the current <code>Builder</code> instances, so
            ///   that member getters return that builder.</remarks>
            public void SetRoutineOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlRoutineBodyOptions => this.routineOptions.SetBuilder(builder, this);

            /// <summary>
            ///   Gets the <see cref="MemberProxy{SqlRoutineBodyOptions}" /> that represents the <see cref="Zenletia.Common.AST.BaseBuilder.Member{SqlRoutineBodyOptions}">routineOptions</see> slot.</summary>
            /// <returns>
            ///   A new <see cref="MemberProxy{SqlRoutineBodyOptions}" /> instance of the <see cref="Zenletia.Common.AST.BaseBuilder.Member{SqlRoutineBodyOptions}">routineOptions</see> slot.</returns>
            public MemberProxy<SqlRoutineBodyOptions> GetRoutineOptionsSlot()
                => CreateMemberProxy<Builder, SqlRoutineBodyOptions>(this, routineOptionsAccessor ?? (routineOptionsAccessor = new MemberAccessor<SqlRoutineBodyOptions, Builder>(RoutineOptionsAccessor)));

            /// <summary>
            ///   The <see cref="Zenletia.Common.AST.BaseBuilder.MemberAccessor{SqlRoutineBodyOptions, Builder}" /> delegate for the <paramref name="builder" />.</summary>
            /// <param name="builder">The specialized <code>Builder</code> for this node.</param>
            /// <returns>
            ///   A reference to the <see cref="Zenletia.Common.AST.BaseBuilder.Member{SqlRoutineBodyOptions}">routineOptions</see> member.</returns>
            private static ref Member<SqlRoutineBodyOptions> RoutineOptionsAccessor(Builder builder) { return ref builder.routineOptions; }


            #endregion Properties/Visitor

            #region Build
            /// <summary>
            /// Builds an instance of type <code>SqlRoutineBodyDefinition</code>.
            /// <remarks>
            /// If the builder was constructed with an origin and no members were changed,
            /// the origin instance is returned.</remarks></summary>
            protected override SqlRoutineBodyDefinition BuildImpl()
            {
                // With an origin, the start is always wrapped in Option.New, so the Nullable
                // always HasValue and Copy takes the builder's start, never the origin's. A nested
                // start builder wins over the stored value. A null from routineOptions.GetValue()
                // falls back to the origin's options inside Copy.
                if (null != this.Origin)
                    return this.Origin.Copy(routineStart: Option.New(this.routineStart.Builder?.Build() ?? this.routineStart.Value), routineOptions: this.routineOptions.GetValue(), trackerTokenSource: base.CopyTrackerToken);

                // Without an origin, SqlEmit receives options first and start second, the reverse
                // of the constructor order. Any ArgumentNullException it raises is rethrown
                // through GetMissingMemberException, so callers see a missing-member error instead
                // of a bare null argument.
                try { return SqlEmit.Instance.RoutineBodyDefinition(this.routineOptions.GetValue(), this.routineStart.Builder?.Build() ?? this.routineStart.Value); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
            #endregion Build

            #region Fields
            /// <summary>
            ///   The builder for the member <see cref="Miberia.AnsiSql.AST.SqlRoutineBodyDefinition.RoutineStart">RoutineStart</see>.</summary>
            private BaseBuilder.Member<SqlRoutineBodyStart> routineStart;
            /// <summary>
            ///   The builder for the member <see cref="Miberia.AnsiSql.AST.SqlRoutineBodyDefinition.RoutineOptions">RoutineOptions</see>.</summary>
            private BaseBuilder.Member<SqlRoutineBodyOptions> routineOptions;
            /// <summary>
            ///   The cached accessor for the <code>routineStart</code> member.</summary>
            private static MemberAccessor<SqlRoutineBodyStart, Builder> routineStartAccessor;
            /// <summary>
            ///   The cached accessor for the <code>routineOptions</code> member.</summary>
            private static MemberAccessor<SqlRoutineBodyOptions, Builder> routineOptionsAccessor;
            #endregion Fields

            #region Constructor


            #endregion
        }
        #endregion Builder

    }


}
