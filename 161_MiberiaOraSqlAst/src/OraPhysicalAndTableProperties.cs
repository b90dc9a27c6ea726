namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;

    /// <summary>
    /// Syntax node for physical and table properties: an optional starting physical property, a
    /// sequence of clauses, and an optional exchange-or-subquery clause, in that order as child
    /// slots 0, 1 and 2.
    /// </summary>
    public class OraPhysicalAndTableProperties : OraCompound
    {
        /// <summary>
        /// The name of this construct.
        /// </summary>
        public const string NodeName = "PhysicalAndTableProperties";

        /// <summary>
        /// The class factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The key that identifies this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778427826L;

        /// <summary>
        /// <see cref="OraStartingPhysicalProperty" />
        /// </summary>
        public readonly Option<OraStartingPhysicalProperty> PhysicalPropertiesStart;

        /// <summary>
        /// <see cref="SqlClause" />
        /// </summary>
        public readonly Sequence<Miberia.AnsiSql.AST.SqlClause> Properties;

        /// <summary>
        /// <see cref="OraForExchangeOrSubquery" />
        /// </summary>
        public readonly Option<OraForExchangeOrSubquery> ExchangeOrSubquery;

        /// <summary>
        /// Constructs <see cref="OraPhysicalAndTableProperties"/> objects and initializes its component members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPhysicalAndTableProperties, Builder>
        {
            /// <summary>
            /// Error nodes leave all three members at their defaults; Properties may then be null
            /// rather than an empty sequence.
            /// </summary>
            protected override OraPhysicalAndTableProperties CreateErrorNode(ref LocationInfo location)
            {
                return new OraPhysicalAndTableProperties(ref location);
            }

            /// <summary>
            /// This error node keeps the raw tokens instead of parsed members, so all three members
            /// stay at their defaults here too.
            /// </summary>
            protected override OraPhysicalAndTableProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPhysicalAndTableProperties(text);
            }

            public override Builder CreateBuilder(OraPhysicalAndTableProperties node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Determines whether all members of this constuct are not null.
        /// </summary>
        /// <param name="properties">A <see cref="Sequence{SqlClause}"/>, specifying the member to set.</param>
        /// <returns>
        /// true if construct is valid; otherwise, it throws ArgumentNullException.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<Miberia.AnsiSql.AST.SqlClause> properties)
        {
            // Only Properties is checked because the two Option members carry their absence in the
            // Option itself; an empty sequence passes.
            if (properties == null)
            {
                throw new System.ArgumentNullException("Properties", "OraPhysicalAndTableProperties must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a OraPhysicalAndTableProperties, specifying some object members.
        /// </summary>
        /// <param name="physicalPropertiesStart">An <see cref="Option{OraStartingPhysicalProperty}"/>, specifying the PhysicalPropertiesStart member.</param>
        /// <param name="properties">A <see cref="Sequence{SqlClause}"/>, specifying the Properties member.</param>
        /// <param name="exchangeOrSubquery">An <see cref="Option{OraForExchangeOrSubquery}"/>, specifying the ExchangeOrSubquery member.</param>
        /// <param name="__filler">An <see langword="int"/> that will be ignored. This argument is required due to an issue in the c# compiler.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPhysicalAndTableProperties(Option<OraStartingPhysicalProperty> physicalPropertiesStart, Sequence<Miberia.AnsiSql.AST.SqlClause> properties, Option<OraForExchangeOrSubquery> exchangeOrSubquery) : this(physicalPropertiesStart, properties, exchangeOrSubquery, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPhysicalAndTableProperties(Option<OraStartingPhysicalProperty> physicalPropertiesStart, Sequence<Miberia.AnsiSql.AST.SqlClause> properties, Option<OraForExchangeOrSubquery> exchangeOrSubquery, ref LocationInfo locationInfo) : this(ref locationInfo, physicalPropertiesStart, properties, exchangeOrSubquery) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPhysicalAndTableProperties(
            Option<OraStartingPhysicalProperty> physicalPropertiesStart,
            Sequence<Miberia.AnsiSql.AST.SqlClause> properties,
            Option<OraForExchangeOrSubquery> exchangeOrSubquery,
            int __filler)
        : base(0)
        { 
            // Assigned without MemberValidation; the serializer relies on this path, so a null
            // sequence read from data is stored as is.
            this.PhysicalPropertiesStart = physicalPropertiesStart;
            this.Properties = properties;
            this.ExchangeOrSubquery = exchangeOrSubquery;
        }

        /// <summary>
        /// Initializes a new OraPhysicalAndTableProperties, specifying some object members.
        /// </summary>
        /// <param name="locationInfo">A <see cref="LocationInfo" />, specifying location of the new node.</param>
        /// <param name="physicalPropertiesStart">An <see cref="Option{OraStartingPhysicalProperty}"/>, specifying the PhysicalPropertiesStart member.</param>
        /// <param name="properties">A <see cref="Sequence{SqlClause}"/>, specifying the Properties member.</param>
        /// <param name="exchangeOrSubquery">An <see cref="Option{OraForExchangeOrSubquery}"/>, specifying the ExchangeOrSubquery member.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPhysicalAndTableProperties(
            ref LocationInfo locationInfo,
            Option<OraStartingPhysicalProperty> physicalPropertiesStart,
            Sequence<Miberia.AnsiSql.AST.SqlClause> properties,
            Option<OraForExchangeOrSubquery> exchangeOrSubquery)
        : base(ref locationInfo, false)
        { 
            this.PhysicalPropertiesStart = physicalPropertiesStart;
            this.Properties = properties;
            this.ExchangeOrSubquery = exchangeOrSubquery;
        }

        /// <summary>
        /// Initializes a new OraPhysicalAndTableProperties, specifying whether it is a specific error node.
        /// </summary>
        /// <param name="locationInfo">A <see cref="LocationInfo" />, specifying location of the new node.</param>
        /// <param name="isError">Specifies if this is an error node (to be taken <see langword="true"/>).</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPhysicalAndTableProperties(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new OraPhysicalAndTableProperties, specifying some text tokens.
        /// </summary>
        /// <param name="text">A <see cref="Sequence{PlainAtom}" />, contains the original tokens that were converted into AST elements.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPhysicalAndTableProperties(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Initializes a new error OraPhysicalAndTableProperties.
        /// </summary>
        /// <param name="locationInfo">A <see cref="LocationInfo" />, specifying location of the new node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPhysicalAndTableProperties(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new OraPhysicalAndTableProperties, its just needed for the serializer.
        /// </summary>
        /// <param name="node"><see cref="PlainAtom"/>, containing node info.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPhysicalAndTableProperties(PlainAtom node)
        : base(node)
        {
        }

        /// <summary>
        /// Specifies the type of Ast.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType =>
                OraConstants.PhysicalAndTableProperties;

        /// <summary>
        /// Returns children of this node.
        /// </summary>
        /// <param name="index">Index of children to retrieve.</param>
        /// <param name="slot">Slot to initialize with children.</param>
        /// <returns>A new order starting at.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0, 1, 2 follows member order; it has to agree with SlotCount of 3.
            switch(index)
            {
                case 0: 
                    return this.PhysicalPropertiesStart.Fill(ref slot);
                case 1: 
                    return this.Properties.Fill(ref slot);
                case 2: 
                    return this.ExchangeOrSubquery.Fill(ref slot);
                default:
                    // Any index other than 0, 1 or 2 throws instead of returning a slot.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Specifies how many children this elements has.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Gets an instance of <see cref="OraPhysicalAndTableProperties" /> factory. This Factory creates new instances
        ///  of <see cref="OraPhysicalAndTableProperties" />  nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraPhysicalAndTableProperties, Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Copy methods
        /// <summary>
        /// Makes a copy of this <see cref="OraPhysicalAndTableProperties" /> but using the specified parameters.
        /// This should be faster than construct useing the normal builder, since each iteracion will not copy intermediate values.
        /// </summary>
        /// <param name="physicalPropertiesStart">An <see cref="Option{OraStartingPhysicalProperty}"/>, that if specified, will replace the original PhysicalPropertiesStart member.</param>
        /// <param name="properties">A <see cref="Sequence{SqlClause}"/>, that if specified, will replace the original Properties member.</param>
        /// <param name="exchangeOrSubquery">An <see cref="Option{OraForExchangeOrSubquery}"/>, that if specified, will replace the original ExchangeOrSubquery member.</param>
        /// <param name="trackerTokenSource">A copy tracker token source to assign to the copied node.</param>
        /// <returns>A new instance of <see cref="OraPhysicalAndTableProperties" />, containing the specified changes.</returns>
        /// <exception cref="ArgumentNullException">Is thrown if any of the specified object members are null.</exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPhysicalAndTableProperties Copy(
            Option<OraStartingPhysicalProperty>? physicalPropertiesStart = null,
            Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> properties = null,
            Option<OraForExchangeOrSubquery>? exchangeOrSubquery = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Nullable Option arguments tell "not given", which keeps the current member, apart
            // from "given as empty", which clears it. Passing an empty Option removes the member,
            // while passing null keeps it. Properties uses null for "keep", so a copy cannot be
            // made with a null sequence.
            OraPhysicalAndTableProperties copy = OraEmit.Instance.CreatePhysicalAndTableProperties(physicalPropertiesStart.HasValue ? physicalPropertiesStart.Value : this.PhysicalPropertiesStart, properties ?? this.Properties, exchangeOrSubquery.HasValue ? exchangeOrSubquery.Value : this.ExchangeOrSubquery);
            // The copy is handed to the tracker so it stays linked to this node when a token
            // source is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        /// <summary>
        /// All three members pass through the replacer and a new node is emitted from the results,
        /// leaving this node unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePhysicalAndTableProperties(
                ctx.Apply(PhysicalPropertiesStart),
                ctx.Apply(Properties),
                ctx.Apply(ExchangeOrSubquery));
        }
        
        /// <summary>
        /// Class to serialize
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<OraPhysicalAndTableProperties>
        {
            /// <summary>
            /// This key marks the node type in serialized data, so changing it stops data already
            /// written from being read back as this type.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes children of given node.
            /// </summary>
            protected override void WriteChildren(OraPhysicalAndTableProperties node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order is start, properties, exchange; CreateObject reads in that same
                // order, so the two must change together.
                node.PhysicalPropertiesStart.Serialize(ctx);
                node.Properties.Serialize(ctx);
                node.ExchangeOrSubquery.Serialize(ctx);
            }

            protected override OraPhysicalAndTableProperties CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads must follow the write order exactly, or members would be filled from the
                // wrong data.
                return new OraPhysicalAndTableProperties(
                    Option<OraStartingPhysicalProperty>.Read(ctx),
                    Sequence<Miberia.AnsiSql.AST.SqlClause>.Read(ctx),
                    Option<OraForExchangeOrSubquery>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Builder class for node <see cref="OraPhysicalAndTableProperties" />.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPhysicalAndTableProperties>
        {
            /// <summary>
            /// The Member holders keep either a value or a child builder for each optional member,
            /// so the builder can edit a nested node in place.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<OraStartingPhysicalProperty> physicalPropertiesStart;
            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> properties;
            private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlClause> propertiesBuilder;
            private Zenletia.Common.AST.BaseBuilder.Member<OraForExchangeOrSubquery> exchangeOrSubquery;

            /// <summary>
            /// Initializes a new builder.
            /// </summary>
            /// <param name="origin">The node that the builder will use as origin. <see langword="null"/>, if the builder will be empty.</param>
            public Builder(OraPhysicalAndTableProperties? origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    // Only present Options are copied in; an absent one leaves the Member empty,
                    // which builds back to an absent Option.
                    if (origin.PhysicalPropertiesStart.HasValue)
                    {
                        this.physicalPropertiesStart.Value = origin.PhysicalPropertiesStart.Value;
                    }

                    // The sequence is always copied from the origin, even when it is empty.
                    this.properties = origin.Properties;
                    if (origin.ExchangeOrSubquery.HasValue)
                    {
                        this.exchangeOrSubquery.Value = origin.ExchangeOrSubquery.Value;
                    }
                }
            }

            /// <summary>
            /// Gets a value that represents the type of node that this builder creates.
            /// </summary>
            public override int TypeId =>
                OraConstants.PhysicalAndTableProperties;

            #region PhysicalPropertiesStart Methods
            /// <summary>
            /// Gets or set the value for the PhysicalPropertiesStart member.
            /// </summary>
            /// <value>An AST for the PhysicalPropertiesStart member.</value>
            public OraStartingPhysicalProperty PhysicalPropertiesStart
            {
                get
                {
                    return this.physicalPropertiesStart.Value;
                }
                set
                {
                    // SetValue hands the builder to the Member, which the shown code leaves to
                    // record the change.
                    this.physicalPropertiesStart.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the value being built for the PhysicalPropertiesStart member.
            /// </summary>
            /// <desc>
            /// Uses <see cref="Zenletia.Common.AST.BaseBuilder.GetBuilder{TNode,TBuilder}" /> to create
            /// the builder for the PhysicalPropertiesStart if it wasn't previously created.
            /// </desc>
            /// <returns>An AST builder for the PhysicalPropertiesStart member.</returns>
            public TBuilder GetPhysicalPropertiesStartBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: OraStartingPhysicalProperty
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // The child builder is made through the given factory on first use and kept in the
                // Member, so later calls return the same builder.
                return this.GetBuilder(factory, ref this.physicalPropertiesStart);
            }

            /// <summary>
            /// Set a new child builder for the PhysicalPropertiesStart member.
            /// </summary>
            /// <param name="builder">The builder for the PhysicalPropertiesStart member.</param>
            public void SetPhysicalPropertiesStartBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: OraStartingPhysicalProperty
            {
                // The cast narrows the builder to the member's base node type, which holds for any
                // TNode that satisfies the constraint.
                this.physicalPropertiesStart.SetBuilder((Zenletia.Common.AST.IAstBuilder<OraStartingPhysicalProperty>)builder, this);
            }

            /// <summary>
            /// Returns a member proxy for the PhysicalPropertiesStart member.
            /// </summary>
            /// <returns>A <see cref="MemberProxy{OraStartingPhysicalProperty}" />, containing the member information.</returns>
            public Zenletia.Common.AST.MemberProxy<OraStartingPhysicalProperty> GetPhysicalPropertiesStartSlot() =>
                CreateMemberProxy<OraPhysicalAndTableProperties.Builder, OraStartingPhysicalProperty>(this, static (builder) => ref builder.physicalPropertiesStart);
            #endregion

            #region Properties Methods
            /// <summary>
            /// Gets the value being built for the Properties member.
            /// </summary>
            /// <desc>
            /// Uses <see cref="Zenletia.Common.AST.BaseBuilder.CreateSequenceBuilder{TNode}" /> to create
            /// the builder for the Properties if it wasn't previously created.
            /// </desc>
            /// <returns>An AST sequence builder for the Properties member.</returns>
            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlClause> PropertiesBuilder
            {
                get
                {
                    // The sequence builder starts from the current sequence on first access and is
                    // kept until Properties is set again.
                    return this.propertiesBuilder ?? (this.propertiesBuilder = this.CreateSequenceBuilder<Miberia.AnsiSql.AST.SqlClause>(this.properties));
                }
            }

            /// <summary>
            /// Gets or set the value for the Properties member.
            /// </summary>
            /// <value>An AST for the Properties member.</value>
            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlClause> Properties
            {
                get
                {
                    return this.properties;
                }
                set
                {
                    // Null is accepted here with no check; a fresh builder then fails at build
                    // time through the emitter's null check.
                    this.properties = value;
                    this.SetModified();
                    // Dropping the cached builder makes the new sequence win at build time over
                    // any earlier edits.
                    this.propertiesBuilder = null;
                }
            }
            #endregion

            #region ExchangeOrSubquery Methods
            /// <summary>
            /// Gets or set the value for the ExchangeOrSubquery member.
            /// </summary>
            /// <value>An AST for the ExchangeOrSubquery member.</value>
            public OraForExchangeOrSubquery ExchangeOrSubquery
            {
                get
                {
                    return this.exchangeOrSubquery.Value;
                }
                set
                {
                    this.exchangeOrSubquery.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the value being built for the ExchangeOrSubquery member.
            /// </summary>
            /// <desc>
            /// Uses <see cref="Zenletia.Common.AST.BaseBuilder.GetBuilder{TNode,TBuilder}" /> to create
            /// the builder for the ExchangeOrSubquery if it wasn't previously created.
            /// </desc>
            /// <returns>An AST builder for the ExchangeOrSubquery member.</returns>
            public TBuilder GetExchangeOrSubqueryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: OraForExchangeOrSubquery
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.exchangeOrSubquery);
            }

            /// <summary>
            /// Gets the value being built for the ExchangeOrSubquery member.
            /// </summary>
            /// <desc>
            /// Uses <see cref="Zenletia.Common.AST.BaseBuilder.GetBuilder{OraForExchangeOrSubquery,OraForExchangeOrSubquery.Builder}" /> to create
            /// the builder for the ExchangeOrSubquery if it wasn't previously created.
            /// </desc>
            /// <returns>An AST builder for the ExchangeOrSubquery member.</returns>
            public OraForExchangeOrSubquery.Builder GetExchangeOrSubqueryBuilder()
            {
                // The default factory of the child node is used, so the builder returned is an
                // OraForExchangeOrSubquery.Builder.
                return this.GetExchangeOrSubqueryBuilder(OraForExchangeOrSubquery.Factory);
            }

            /// <summary>
            /// Set a new child builder for the ExchangeOrSubquery member.
            /// </summary>
            /// <param name="builder">The builder for the ExchangeOrSubquery member.</param>
            public void SetExchangeOrSubqueryBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: OraForExchangeOrSubquery
            {
                this.exchangeOrSubquery.SetBuilder((Zenletia.Common.AST.IAstBuilder<OraForExchangeOrSubquery>)builder, this);
            }

            /// <summary>
            /// Returns a member proxy for the ExchangeOrSubquery member.
            /// </summary>
            /// <returns>A <see cref="MemberProxy{OraForExchangeOrSubquery}" />, containing the member information.</returns>
            public Zenletia.Common.AST.MemberProxy<OraForExchangeOrSubquery> GetExchangeOrSubquerySlot() =>
                CreateMemberProxy<OraPhysicalAndTableProperties.Builder, OraForExchangeOrSubquery>(this, static (builder) => ref builder.exchangeOrSubquery);
            #endregion

            /// <summary>
            /// Builds an actual <see cref="OraPhysicalAndTableProperties" /> node with the stablished values in the Builder.
            /// </summary>
            /// <returns>The actual <see cref="OraPhysicalAndTableProperties" /> AST node.</returns>
            /// <exception cref="MissingMemberException">A member haven't been initialized.</exception>
            /// <exception cref="InvalidOperationException">
            /// The type of this builder is already sealed. This can only be triggered if this builder
            /// it's constructed from another node.
            /// </exception>
            protected override OraPhysicalAndTableProperties BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Each member prefers its child builder's result over the stored value. The
                    // two optional members are rewrapped with Option.New, which in this copy path
                    // has the value replace the member.
                    return this.Origin.Copy(Option.New<OraStartingPhysicalProperty>(this.physicalPropertiesStart.Builder?.Build() ?? this.physicalPropertiesStart.Value), this.propertiesBuilder?.Build() ?? this.properties, Option.New<OraForExchangeOrSubquery>(this.exchangeOrSubquery.Builder?.Build() ?? this.exchangeOrSubquery.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, the built values are passed straight to the emitter, and
                        // only its null check for Properties can reject them.
                        return OraEmit.Instance.PhysicalAndTableProperties((this.physicalPropertiesStart.Builder?.Build() ?? this.physicalPropertiesStart.Value), this.propertiesBuilder?.Build() ?? this.properties, (this.exchangeOrSubquery.Builder?.Build() ?? this.exchangeOrSubquery.Value));
                    }
                    catch (ArgumentNullException e)
                    {
                        // The emitter's null argument is reported as the builder's missing-member
                        // exception so callers learn which member was never set.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
