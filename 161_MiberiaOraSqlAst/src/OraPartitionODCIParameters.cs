using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Partition clause: the PARTITION keyword, a required name, and optional index-engine
    /// parameters held as an Option.
    /// </summary>
    public class OraPartitionODCIParameters : OraCompound
    {
        #region Fields

        public readonly OraKeyword Partition;
        public readonly SqlName PartitionName;
        /// <summary>
        /// An Option rather than a nullable reference. An absent value is None, not null, and it
        /// still takes a slot.
        /// </summary>
        public readonly Option<OraODCIParameters> ODCIParameters;

        /// <summary>
        /// Lazily created, without synchronization, the first time Factory is read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serialization identifier for this node type. Keep it stable so saved trees can still be
        /// read.
        /// </summary>
        private const long uniqueKey = 639276723780253538L;

        #endregion

        #region Constants

        /// <summary>
        ///   Provides a means of accessing the class name that generates this instance through reflection.
        /// </summary>
        public const string NodeName = "PartitionODCIParameters";

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartitionODCIParameters"/> class.
        /// </summary>
        /// <param name="partition">NodeAssigMethod</param>
        /// <param name="partitionName">NodeAssigMethod</param>
        /// <param name="oDCIParameters">NodeAssigMethod</param>
        [ExcludeFromCodeCoverage]
        internal OraPartitionODCIParameters(OraKeyword partition, SqlName partitionName, Option<OraODCIParameters> oDCIParameters)
            : this(
                MemberValidation(partition, partitionName) ? partition : null,
                partitionName,
                oDCIParameters,
                0)
        { }

        /// <summary>
        /// ODCIParameters is not checked, because it is optional and an Option is never null.
        /// Partition is checked before PartitionName, so the first null in that order is the one
        /// reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword partition, SqlName partitionName)
        {
            string argumentName =
                partition == null ? "Partition":
                partitionName == null ? "PartitionName":
                null;
            if (argumentName != null)
                throw new ArgumentNullException(argumentName, "OraPartitionODCIParameters must not contain null members.");
            // Always true when it returns, which lets the check sit inside the constructor
            // initializer.
            return true;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartitionODCIParameters"/> class.
        /// </summary>
        /// <param name="partition">CustomizedFieldNoNameMethod</param>
        /// <param name="partitionName">CustomizedFieldNoNameMethod</param>
        /// <param name="oDCIParameters">CustomizedFieldNoNameMethod</param>
        /// <param name="__filler">Identifier for differentiating constructor overloads.</param>
        [ExcludeFromCodeCoverage]
        protected OraPartitionODCIParameters(OraKeyword partition, SqlName partitionName, Option<OraODCIParameters> oDCIParameters, int __filler): base(0)
        {
            // No validation here; deserialization and the validating overload both arrive at this
            // assignment.
            this.Partition = partition;
            this.PartitionName = partitionName;
            this.ODCIParameters = oDCIParameters;
        }
        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartitionODCIParameters"/> class.
        /// </summary>
        /// <param name="partition">NodeAssigMethod</param>
        /// <param name="partitionName">NodeAssigMethod</param>
        /// <param name="oDCIParameters">NodeAssigMethod</param>
        /// <param name="locationInfo">Original location information.</param>
        [ExcludeFromCodeCoverage]
        internal OraPartitionODCIParameters(OraKeyword partition, SqlName partitionName, Option<OraODCIParameters> oDCIParameters, ref LocationInfo locationInfo): this(
            ref locationInfo,
            MemberValidation(partition, partitionName) ? partition : null,
            partitionName,
            oDCIParameters)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartitionODCIParameters"/> class.
        /// </summary>
        /// <param name="partition">CustomizedFieldNoNameMethod</param>
        /// <param name="partitionName">CustomizedFieldNoNameMethod</param>
        /// <param name="oDCIParameters">CustomizedFieldNoNameMethod</param>
        /// <param name="locationInfo">Original location information.</param>
        [ExcludeFromCodeCoverage]
        protected OraPartitionODCIParameters(ref LocationInfo locationInfo, OraKeyword partition, SqlName partitionName, Option<OraODCIParameters> oDCIParameters) : base(ref locationInfo, false)
        {
            // Location-preserving variant. It marks the node as error-free and does no checking of
            // its own.
            this.Partition = partition;
            this.PartitionName = partitionName;
            this.ODCIParameters = oDCIParameters;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartitionODCIParameters"/> class.
        /// </summary>
        /// <param name="locationInfo">Original location information.</param>
        /// <param name="isError">Whether or not this node contains syntax errors.</param>
        [ExcludeFromCodeCoverage]
        protected OraPartitionODCIParameters(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartitionODCIParameters"/> class.
        /// </summary>
        /// <param name="text">Text from error recovery.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraPartitionODCIParameters(Sequence<PlainAtom> text): base(text)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartitionODCIParameters"/> class.
        /// </summary>
        /// <param name="locationInfo">Original location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraPartitionODCIParameters(ref LocationInfo locationInfo): base(ref locationInfo, true)
        { }

        /// <summary>
        ///   Initializes a new instance of the <see cref="OraPartitionODCIParameters"/> class.
        /// </summary>
        /// <param name="node">Multiple purpose node from which this instance is created</param>
        [ExcludeFromCodeCoverage]
        protected OraPartitionODCIParameters(PlainAtom node): base(node)
        { }

        #endregion

        #region Node Properties

        /// <summary>
        ///   Gets the numerical representation of the class type that derives from
        ///   <see cref="OraPartitionODCIParameters"/>; this belongs to the set defined in the
        ///   <see cref="OraConstants"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PartitionODCIParameters;

        #endregion

        #region Slots

        /// <summary>
        ///   Gets one of the underlying children of this instance.
        /// </summary>
        /// <param name="index">
        ///   The index of the child; it varies from <c>0</c> to <see cref="Compound.SlotCount"> - 1</see>.
        /// </param>
        /// <param name="slot">Contains the child whose index is specified.</param>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order: the keyword, then the name, then the optional parameters.
            // SlotCount stays 3 even when the parameters are absent.
            switch (index) {
                case 0:
                    return slot.Fill(Partition);
                case 1:
                    // The explicit ICompound cast picks the overload of Fill that treats the name
                    // as a compound child.
                    return slot.Fill((ICompound)PartitionName);
                case 2:
                    // The Option fills the slot itself, so an absent value is handled inside
                    // Option rather than passed to Fill as null.
                    return ODCIParameters.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///   Gets the number of underlying children this instance has.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Node Factory

        /// <summary>
        ///   Gets an object that knows how to produce nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OraPartitionODCIParameters, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copier

        /// <summary>
        ///   Returns a copy of this <see cref="OraPartitionODCIParameters"/> instance, replacing
        ///   child nodes and properties with the corresponding specified parameters when needed.
        /// </summary>
        /// <param name="partitionName">The child node to use instead of 
        ///   the current PartitionName child node.</param>
        /// <param name="oDCIParameters">The child node to use instead of 
        ///   the current ODCIParameters child node; for an empty property, use <c>Option.None&lt;OraODCIParameters&gt;()</c>.</param>
        /// <param name="trackerTokenSource">A source for creating copy tracker tokens.
        ///   Can be null.</param>
        /// <returns>A copy of this <see cref="OraPartitionODCIParameters"/> instance.</returns>
        [ExcludeFromCodeCoverage]
        public OraPartitionODCIParameters Copy(
            SqlName partitionName = null,
            Option<OraODCIParameters>? oDCIParameters = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null partitionName keeps the current one. For the parameters, a null nullable
            // means "keep the current value", while an explicit None removes them. Partition is
            // always carried over.
            var copy = OraEmit.Instance.CreatePartitionODCIParameters(
                Partition,
                partitionName ?? PartitionName,
                oDCIParameters ?? ODCIParameters);
            // Links the copy to this node when a token source is given; a null source is allowed.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        ///   Returns a transformed copy of this <see cref="OraPartitionODCIParameters"/> instance,
        ///   with each "non-terminal" child being processed by a transformation map, allowing child nodes
        ///   to be replaced, changed or deleted.
        /// </summary>
        /// <param name="ctx">The ReplacerContext to use.</param>
        /// <returns>A transformed copy of this <see cref="OraPartitionODCIParameters"/> instance.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children go through the replacer, including the keyword that Copy cannot
            // replace.
            return OraEmit.Instance.CreatePartitionODCIParameters(
                ctx.Apply(Partition),
                ctx.Apply(PartitionName),
                ctx.Apply(ODCIParameters));
        }

        #endregion

        #region Builder Factory

        /// <summary>
        /// Builds error nodes with all members unset, and builders seeded from a given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPartitionODCIParameters, Builder>
        {
            /// <summary>
            ///   Instatiates a new error-node from AST parts and location
            /// </summary>
            /// <param name="location">Location information to recover from original source</param>
            protected override OraPartitionODCIParameters CreateErrorNode(ref LocationInfo location)
            {
                return new OraPartitionODCIParameters(ref location);
            }

            /// <summary>
            ///   Instatiates a new error-node from atoms (with no source location info)
            /// </summary>
            /// <param name="text">Text to recover from original source</param>
            protected override OraPartitionODCIParameters CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPartitionODCIParameters(text);
            }
            /// <summary>
            ///    Gets a new AST Builder from node
            /// </summary>
            /// <param name="node">Node copy-from</param>
            public override Builder CreateBuilder(OraPartitionODCIParameters node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF; the infrastructure pairs it with nodes by Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPartitionODCIParameters>
        {
            #region CompoundSerializer Members

            /// <summary>
            ///   Gets the value that is the unique identifier
            ///   for the node type that derives <see cref="OraPartitionODCIParameters"/>.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            ///   Writes the children of an object of type <see cref="OraPartitionODCIParameters"/>
            ///   to the specified context.
            /// </summary>
            /// <param name="node">The node to be serialized.</param>
            /// <param name="ctx">The serialization context to be used.</param>
            protected override void WriteChildren(OraPartitionODCIParameters node, SerializerContext ctx)
            {
                // The order must match CreateObject. The Option writes itself, so the stream can
                // record an absent value.
                ctx.Write(node.Partition);
                ctx.Write(node.PartitionName);
                node.ODCIParameters.Serialize(ctx);
            }

            /// <summary>
            ///   Reads the specified context to recreate an AST node
            ///   corresponding to a <see cref="OraPartitionODCIParameters"/> instance.
            /// </summary>
            /// <param name="ctx">The serialization context to be used.</param>
            /// <returns>An AST node corresponding to the specified deserialization context.</returns>
            protected override OraPartitionODCIParameters CreateObject(SerializerContext ctx)
            {
                // Reads follow the write order: the keyword, the name, then the Option.
                // MemberValidation is skipped.
                return new OraPartitionODCIParameters((OraKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<OraODCIParameters>.Read(ctx), 0);
            }

            #endregion
        }

        #endregion

        #region Builder

        /// <summary>
        ///   Provides means to construct <see cref="OraPartitionODCIParameters"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPartitionODCIParameters>
        {
            /// <summary>
            /// Can hold either a value or a nested builder for the name; the nested builder's
            /// result is taken at build time.
            /// </summary>
            private Member<SqlName> partitionName;
            /// <summary>
            /// Stays empty when the origin has no parameters, so building without setting them
            /// gives a None.
            /// </summary>
            private Member<OraODCIParameters> oDCIParameters;
            /// <summary>
            ///   Initializes a new <see cref="Builder"/> instance.
            /// </summary>
            /// <param name="origin">The node to use as base.</param>
            public Builder(OraPartitionODCIParameters origin = null) : base(origin)  
            {
                // The builder copies only the name and any present parameters. The keyword always
                // comes from the origin at build time.
                if (origin != null) {
                    partitionName.Value = origin.PartitionName;
                    if (origin.ODCIParameters.HasValue) {
                        oDCIParameters.Value = origin.ODCIParameters.Value;
                    }
                }
            }

            /// <summary>
            ///   Gets the typeID for OraPartitionODCIParameters.
            /// </summary>
            public override int TypeId => OraConstants.PartitionODCIParameters;

            /// <summary>
            ///   Gets or sets the new PartitionName for the AST node to build.
            /// </summary>
            public SqlName PartitionName
            {
                get { return partitionName.Value;}
                // A null name is rejected whether or not there is an origin, unlike the optional
                // parameters.
                set { partitionName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PartitionName value can't be null."), this);
                }
            }

            /// <summary>
            ///   Gets a builder for the PartitionName of the 
            ///   OraPartitionODCIParameters node to build, with a known builder type.
            /// </summary>
            /// <typeparam name="TNode">The node type for PartitionName.</typeparam>
            /// <typeparam name="TBuilder">The builder type for PartitionName.</typeparam>
            /// <param name="factory">A builder factory for PartitionName.</param>
            /// <returns>A builder for the PartitionName of the OraPartitionODCIParameters.</returns>
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gives the caller a typed nested builder that is stored in the partitionName
                // member, so later changes are picked up at build time.
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref partitionName);
            }
            /// <summary>
            ///   Sets the builder for the PartitionName of the OraPartitionODCIParameters node to build.
            /// </summary>
            /// <typeparam name="TNode">The node type for PartitionName.</typeparam>
            /// <param name="builder">The builder to set.</param>
            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                // The cast is valid because TNode is constrained to SqlName.
                partitionName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }
            /// <summary>
            ///   Gets the member proxy for the PartitionName of the OraPartitionODCIParameters node to build.
            /// </summary>
            /// <returns>The member proxy for the PartitionName of the OraPartitionODCIParameters.</returns>
            public MemberProxy<SqlName> GetPartitionNameSlot()
            {
                // The accessor is cached in a static field on first use. A race between threads
                // only creates a duplicate accessor.
                return CreateMemberProxy(this, MemberAccessors.PartitionNameAccessor ?? (MemberAccessors.PartitionNameAccessor = new MemberAccessor<SqlName, Builder>(MemberAccessors.Instance.GetPartitionNameMember)));
            }

            /// <summary>
            ///   Gets or sets the new ODCIParameters for the AST node to build.
            /// </summary>
            public OraODCIParameters ODCIParameters
            {
                get { return oDCIParameters.Value;}
                // Accepts null, which leaves the parameters absent when building.
                set { oDCIParameters.SetValue(value, this);}
            }

            /// <summary>
            ///   Gets a builder for the ODCIParameters of the 
            ///   OraPartitionODCIParameters node to build, with a known builder type.
            /// </summary>
            /// <typeparam name="TNode">The node type for ODCIParameters.</typeparam>
            /// <typeparam name="TBuilder">The builder type for ODCIParameters.</typeparam>
            /// <param name="factory">A builder factory for ODCIParameters.</param>
            /// <returns>A builder for the ODCIParameters of the OraPartitionODCIParameters.</returns>
            public TBuilder GetODCIParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraODCIParameters
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores a nested builder for the parameters; its Build result takes precedence
                // over any plain value.
                return ((IBaseBuilder)this).GetBuilder<OraODCIParameters, TNode, TBuilder>(factory, ref oDCIParameters);
            }
            /// <summary>
            ///   Sets the builder for the ODCIParameters of the OraPartitionODCIParameters node to build.
            /// </summary>
            /// <typeparam name="TNode">The node type for ODCIParameters.</typeparam>
            /// <param name="builder">The builder to set.</param>
            public void SetODCIParametersBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraODCIParameters
            {
                oDCIParameters.SetBuilder((IAstBuilder<OraODCIParameters>)builder, this);
            }
            /// <summary>
            ///   Gets the member proxy for the ODCIParameters of the OraPartitionODCIParameters node to build.
            /// </summary>
            /// <returns>The member proxy for the ODCIParameters of the OraPartitionODCIParameters.</returns>
            public MemberProxy<OraODCIParameters> GetODCIParametersSlot()
            {
                // Uses the same lazy static caching as the PartitionName proxy.
                return CreateMemberProxy(this, MemberAccessors.ODCIParametersAccessor ?? (MemberAccessors.ODCIParametersAccessor = new MemberAccessor<OraODCIParameters, Builder>(MemberAccessors.Instance.GetODCIParametersMember)));
            }

            /// <summary>
            ///   Builds the node in this instance.
            /// </summary>
            /// <returns>A new instance (or a copy) of <see cref="OraPartitionODCIParameters"/>.</returns>
            protected override OraPartitionODCIParameters BuildImpl()
            {
                // A nested builder's result takes precedence over a plain value. Option.New wraps
                // the result, so when there is neither, the copy receives the wrapped null rather
                // than keeping the origin's parameters.
                if (Origin != null)
                    return Origin.Copy(
                        partitionName.GetValue(),
                        Option.New(oDCIParameters.Builder?.Build() ?? oDCIParameters.Value),
                        CopyTrackerToken);
                // Without an origin the keyword is not passed, so OraEmit must supply it. A
                // missing name raises the null failure that is converted below.
                try {
                    return OraEmit.Instance.PartitionODCIParameters(
                        partitionName.GetValue(),
                        oDCIParameters.Builder?.Build() ?? oDCIParameters.Value,
                        Comments);
                } catch (ArgumentNullException ex) {
                    // Reports the missing member through the builder's own exception type.
                    throw GetMissingMemberException(ex);
                }
            }

            /// <summary>
            ///   Holds the cached accessors to the members of the builder.
            /// </summary>
            [Serializable]
            internal sealed class MemberAccessors
            {
                /// <summary>
                /// Shared by every builder instance and filled lazily by the Get...Slot methods.
                /// </summary>
                public static MemberAccessor<SqlName, Builder> PartitionNameAccessor;
                public static MemberAccessor<OraODCIParameters, Builder> ODCIParametersAccessor;
                public static readonly MemberAccessors Instance = new MemberAccessors();

                /// <summary>
                /// Returns a ref, so a member proxy writes straight into the builder's field
                /// instead of into a copy of it.
                /// </summary>
                internal ref Member<SqlName> GetPartitionNameMember(Builder builder)
                {
                    return ref builder.partitionName;
                }

                internal ref Member<OraODCIParameters> GetODCIParametersMember(Builder builder)
                {
                    return ref builder.oDCIParameters;
                }
            }
        }

        #endregion
    }
}
