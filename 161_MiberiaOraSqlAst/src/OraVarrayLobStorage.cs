/*
 * Defines an Oracle SQL syntax-tree node that stores either a LOB storage clause or varray column
 * properties, plus an optional LOB partition storage. Nodes are built through OraEmit, by the
 * nested Builder, by Copy and Replace, or by the Serializer when a tree is read back, and every
 * normal path checks that the chosen alternative is not null. GetSlot exposes the two members as
 * slots 0 and 1 in the same order the Serializer writes them. The Builder holds either plain
 * values or child builders for each member and resolves them in BuildImpl: it copies from an
 * origin node when it has one, and emits a fresh node otherwise.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    ///<summary><para>Represents <c>VarrayLobStorage</c> Ast node in Sql</para></summary>
    public class OraVarrayLobStorage : OraColumnProperty
    {
        /// <summary>
        /// Gets the <c>VarrayOrLob</c> Choice member.
        /// </summary>
        public readonly Choice<
            Miberia.Ora.Sql.Ast.OraLobStorageClause
            , Miberia.Ora.Sql.Ast.OraVarrayColProperties
        > VarrayOrLob;
        /// <summary>
        /// Gets the <c>Partition</c> Option member.
        /// </summary>
        public readonly Option<OraLobPartitionStorage> Partition;
        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "VarrayLobStorage";
        /// <summary>
        /// Only the value inside the choice is checked; Partition is optional, so an empty Option
        /// is allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]        private static bool MemberValidation(Choice<
            Miberia.Ora.Sql.Ast.OraLobStorageClause
            , Miberia.Ora.Sql.Ast.OraVarrayColProperties
        > varrayOrLob)
        {
            // A Choice is never null itself, so the check looks at its wrapped Value: a choice
            // with no alternative set fails here.
            var _error_ = varrayOrLob.Value == null ? nameof(VarrayOrLob) : null;
            if (_error_ != null)
                throw new ArgumentNullException(_error_, "OraVarrayLobStorage must not contain null members.");
            // Returns true only so that it can sit inside a conditional expression or an
            // assertion; a failure always throws instead of returning false.
            return true;
        }

        #region Constructor
        /// <summary>
        /// Calling MemberValidation in the conditional makes the check run before chaining to the
        /// protected constructor; because it returns true or throws, the default branch is never
        /// taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraVarrayLobStorage(Choice<
            Miberia.Ora.Sql.Ast.OraLobStorageClause
            , Miberia.Ora.Sql.Ast.OraVarrayColProperties
        > varrayOrLob, Option<OraLobPartitionStorage> partition) : this(MemberValidation(varrayOrLob) ? varrayOrLob : default, partition, 0) { }

        /// <summary>
        /// Same pre-check as the constructor above, but the location info is passed on so the node
        /// keeps its source position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraVarrayLobStorage(Choice<
            Miberia.Ora.Sql.Ast.OraLobStorageClause
            , Miberia.Ora.Sql.Ast.OraVarrayColProperties
        > varrayOrLob, Option<OraLobPartitionStorage> partition, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(varrayOrLob) ? varrayOrLob : default, partition) { }

        /// <summary>
        /// The unused int parameter only separates this overload from the public-facing one; this
        /// path has no pre-check and relies on the assertion after assignment.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected OraVarrayLobStorage(Choice<
            Miberia.Ora.Sql.Ast.OraLobStorageClause
            , Miberia.Ora.Sql.Ast.OraVarrayColProperties
        > varrayOrLob, Option<OraLobPartitionStorage> partition, int __filler) : base(0)
        {
            this.VarrayOrLob = varrayOrLob;
            this.Partition = partition;
            Contract.Assert(MemberValidation(varrayOrLob));
        }

        [ExcludeFromCodeCoverage]        protected OraVarrayLobStorage(ref LocationInfo locationInfo, Choice<
            Miberia.Ora.Sql.Ast.OraLobStorageClause
            , Miberia.Ora.Sql.Ast.OraVarrayColProperties
        > varrayOrLob, Option<OraLobPartitionStorage> partition) : base(ref locationInfo, false)
        {
            this.VarrayOrLob = varrayOrLob;
            this.Partition = partition;
            Contract.Assert(MemberValidation(varrayOrLob));
        }

        /// <summary>
        /// Leaves both members at their default values, so code reading such a node must not assume
        /// that VarrayOrLob holds a value.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected OraVarrayLobStorage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text atoms; no members are set and no validation runs.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected internal OraVarrayLobStorage(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only overload that always marks the node as an error; NodeFactory uses it for
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected internal OraVarrayLobStorage(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]        protected OraVarrayLobStorage(PlainAtom node) : base(node)
        {
        }
        #endregion Constructor

        #region Fields
        /// <summary>
        /// This <c>AstType</c> field allow cast a generic <c>TagNode</c> to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override int AstType => OraConstants.VarrayLobStorage;
        /// <summary>
        /// Slot 0 is the choice and slot 1 the partition option; any index outside 0..1, matching
        /// SlotCount, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return VarrayOrLob.Fill(ref slot);
                case 1: return Partition.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]        protected override int SlotCount => 2;
        #endregion Fields

        #region Factory
        /// <summary>
        /// Supplies error nodes and builders for this type to the generic Factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]        private class NodeFactory : Factory<OraVarrayLobStorage, Builder>
        {
            protected override OraVarrayLobStorage CreateErrorNode(ref LocationInfo location)
            {
                return new OraVarrayLobStorage(ref location);
            }

            protected override OraVarrayLobStorage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraVarrayLobStorage(text);
            }

            public override Builder CreateBuilder(OraVarrayLobStorage node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Export registers this serializer as an ISerializerDelegate; Key ties the serialized
        /// records to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraVarrayLobStorage>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                OraVarrayLobStorage node,
                SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, first the choice and
                // then the partition, or deserialization reads the wrong fields.
                node.VarrayOrLob.Serialize(ctx);
                node.Partition.Serialize(ctx);
            }

            protected override OraVarrayLobStorage CreateObject(
                SerializerContext ctx)
            {
                // Goes through the filler constructor, so a choice read with no value fails only
                // at the assertion, not at the internal pre-check.
                return new OraVarrayLobStorage(
                    /* Choice */ Choice<
                        Miberia.Ora.Sql.Ast.OraLobStorageClause
                        , Miberia.Ora.Sql.Ast.OraVarrayColProperties
                    >.Read(ctx), 
                    /* OraLobPartitionStorage Partition */ Option<OraLobPartitionStorage>.Read(ctx),
                    0);
            }
        }
        private const long uniqueKey = 639276723778416928L;
        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        private static OraVarrayLobStorage.NodeFactory factory = null;
        /// <summary>
        /// Gets the <c>OraVarrayLobStorage</c> Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]        public static Factory<OraVarrayLobStorage, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// For the choice, a Kind of 0 keeps this node's VarrayOrLob and any other Kind replaces
        /// it. For the partition, null keeps the current Partition, while a non-null but empty
        /// Option clears it. For example, Copy(partition:
        /// default(Option&lt;OraLobPartitionStorage&gt;)) returns a node with the same choice and
        /// no partition.
        /// </summary>
        [ExcludeFromCodeCoverage]        public OraVarrayLobStorage Copy(Choice<
            Miberia.Ora.Sql.Ast.OraLobStorageClause
            , Miberia.Ora.Sql.Ast.OraVarrayColProperties
        > varrayOrLob = default, Option<OraLobPartitionStorage>? partition = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraVarrayLobStorage node = OraEmit.Instance.CreateVarrayLobStorage(
                varrayOrLob.Kind == 0 ? this.VarrayOrLob : varrayOrLob,
                partition.HasValue ? partition.Value : this.Partition);
            // Links the new node to this one via the optional token source, so copy tracking can
            // map originals to copies.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer context to each member and rebuilds the node through OraEmit, so
        /// replaced children produce a new node instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateVarrayLobStorage(
                ctx.Apply<Miberia.Ora.Sql.Ast.OraLobStorageClause, Miberia.Ora.Sql.Ast.OraVarrayColProperties>(this.VarrayOrLob),
                ctx.Apply<Miberia.Ora.Sql.Ast.OraLobPartitionStorage>(this.Partition));
        }

        #endregion Factory
        #region Builders

        [ExcludeFromCodeCoverage]        public class Builder : CompoundBuilder<OraVarrayLobStorage>
        {
            /// <summary>
            /// Unlike Partition, the choice is kept as a raw Choice value rather than in a Member
            /// wrapper, with a separate builder field alongside it.
            /// </summary>
            private Choice<
                Miberia.Ora.Sql.Ast.OraLobStorageClause
                , Miberia.Ora.Sql.Ast.OraVarrayColProperties
            > varrayOrLob;
            /// <summary>
            /// Stays null until VarrayOrLobBuilder is first read; while set, BuildImpl uses its
            /// result instead of the raw varrayOrLob.
            /// </summary>
            private  ChoiceBuilder<
                Miberia.Ora.Sql.Ast.OraLobStorageClause
                , Miberia.Ora.Sql.Ast.OraVarrayColProperties
            > varrayOrLobBuilder;

            public Builder(OraVarrayLobStorage origin = null) : base(origin)
            {

                if (origin != null)
                {
                    this.varrayOrLob = origin.VarrayOrLob;
                    if (origin.Partition.HasValue)
                        this.partition.Value = origin.Partition.Value;

                }
            }

            public override int TypeId => OraConstants.VarrayLobStorage;

            /// <summary>
            /// Creates the choice builder lazily, seeded with the current choice, and returns the
            /// same instance on later reads.
            /// </summary>
            public ChoiceBuilder<
                Miberia.Ora.Sql.Ast.OraLobStorageClause
                , Miberia.Ora.Sql.Ast.OraVarrayColProperties
            > VarrayOrLobBuilder => this.varrayOrLobBuilder ?? (this.varrayOrLobBuilder = CreateChoiceBuilder(varrayOrLob));

            public  Choice<
                Miberia.Ora.Sql.Ast.OraLobStorageClause
                , Miberia.Ora.Sql.Ast.OraVarrayColProperties
            > VarrayOrLob
            {
                get
                {
                    return this.varrayOrLob;
                }

                set
                {
                    // A null alternative is rejected only when there is no origin node; with an
                    // origin, BuildImpl goes through Copy, where the choice's Kind decides whether
                    // the origin's value is kept.
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof(value), "VarrayOrLob value can't be null.");

                    this.varrayOrLob = value;
                    SetModified();
                    // Dropping the choice builder makes BuildImpl use the value just assigned;
                    // otherwise an older builder would override it.
                    this.varrayOrLobBuilder = null;
                }
            }
            public  Miberia.Ora.Sql.Ast.OraLobPartitionStorage Partition
            {
                get
                {
                    return this.partition.Value;
                }

                set
                {
                    this.partition.SetValue(value, this);
                }
            }
        
            /// <param name="factory">Factory used to create new nodes.</param>
            /// <returns>The builder used by the <see cref="Partition"/> member.</returns>
            public TBuilder GetPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraLobPartitionStorage
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the builder attached to the partition member, creating it through the
                // given factory where needed.
                return GetBuilder<
                    Miberia.Ora.Sql.Ast.OraLobPartitionStorage,
                    TNode, TBuilder>(factory, ref this.partition);
            }

            /// <returns>The builder used by the <see cref="Partition"/> member.</returns>
            public  Miberia.Ora.Sql.Ast.OraLobPartitionStorage.Builder GetPartitionBuilder()
            {
                return GetPartitionBuilder(OraLobPartitionStorage.Factory);
            }
        
            public void SetPartitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.Ora.Sql.Ast.OraLobPartitionStorage
            {
                this.partition.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the node member via a proxy that allows to change the member even when <see cref="BaseBuilder{T}.Readonly"/>
            /// is set to <c>true</c>. It also provides access to default values for optional members in case of using a <c>null</c> node.
            /// </summary>
            /// <returns>A member proxy.</returns>
            /// <remarks>
            /// Note that the returned member proxy is not taking into account any Builder attached to this member, so, if
            /// you are using a member builder proxy via this method you cannot use any attached member builder. You should use
            /// one or the other.
            /// </remarks>
            public Zenletia.Common.AST.MemberProxy<Miberia.Ora.Sql.Ast.OraLobPartitionStorage> GetPartitionSlot()
            {
                // The accessor returns the partition field by reference, so the proxy can read and
                // write it directly on this builder.
                return CreateMemberProxy(this, new MemberAccessor<Miberia.Ora.Sql.Ast.OraLobPartitionStorage, Builder>((Builder builder) => ref builder.partition));
            }

            protected override OraVarrayLobStorage BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The conditional also assigns the built choice back into varrayOrLob, so
                    // after building, the VarrayOrLob getter returns the built value. The
                    // partition comes from its builder when one is attached, otherwise from the
                    // stored value, and is wrapped with Option.New before being passed to Copy.
                    return this.Origin.Copy(
                        this.varrayOrLobBuilder != null ? varrayOrLob = this.varrayOrLobBuilder.Build() : varrayOrLob,
                        Option.New(((IBuilder<Miberia.Ora.Sql.Ast.OraLobPartitionStorage>)this.partition.Builder)?.Build() ?? this.partition.Value),
                        this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, members are resolved the same way and the node is emitted
                    // fresh; a null choice surfaces here as an ArgumentNullException from
                    // validation.
                    return  OraEmit.Instance.VarrayLobStorage(this.varrayOrLobBuilder != null ? varrayOrLob = this.varrayOrLobBuilder.Build() : varrayOrLob, ((IBuilder<Miberia.Ora.Sql.Ast.OraLobPartitionStorage>)this.partition.Builder)?.Build() ?? this.partition.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member exception,
                    // so callers learn which member was left unset.
                    throw GetMissingMemberException(ex);
                }
            }

            /// <summary>
            /// Holds either a plain partition value or an attached child builder, which
            /// GetPartitionBuilder and SetPartitionBuilder work with.
            /// </summary>
            private Member<Miberia.Ora.Sql.Ast.OraLobPartitionStorage> partition;
        }
        #endregion
    }
}
