/*
 * Defines an immutable syntax tree node for an Oracle LOB partition storage clause. The node holds
 * a PARTITION keyword, a partition name, a sequence of LOB storage or varray column property items
 * and an optional subpartition. The public constructors check that the three required members are
 * non-null, while deserialization goes through an unvalidated constructor. The four members are
 * handled in one fixed order by slot matching, serialization and replacement, so GetSlot,
 * WriteChildren, CreateObject and Replace must stay aligned. New variants come from Copy or from
 * the nested Builder, which either copies an origin node or asks OraEmit to create one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region OraLobPartitionStorage

    public class OraLobPartitionStorage : OraCompound
    {
        public const string NodeName = "LobPartitionStorage";

        public readonly OraKeyword Partition;
        public readonly SqlName PartitionName;
        /// <summary>
        /// Required member; only the validating constructors check that it is non-null, not the
        /// protected ones used by the serializer.
        /// </summary>
        public readonly Sequence<OraLobStorageClauseOrVarrayColProperties> LobOrVarrayItems;
        /// <summary>
        /// Optional member that is never validated, so it may hold no value.
        /// </summary>
        public readonly Option<OraLobSubpartition> Subpartition;


        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer argument, so a null member
        /// throws before any field is assigned. The trailing 0 selects the protected overload that
        /// does the assignment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLobPartitionStorage(OraKeyword partition, SqlName partitionName, Sequence<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItems, Option<OraLobSubpartition> subpartition) : this(MemberValidation(partition, partitionName, lobOrVarrayItems) ? partition : default, partitionName, lobOrVarrayItems, subpartition, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, so it can sit in the callers' conditional expressions, whose
        /// default branch is never reached. It reports the first null in the order Partition,
        /// PartitionName, LobOrVarrayItems; for example, a null name and null items give ParamName
        /// "PartitionName".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword partition, SqlName partitionName, Sequence<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItems)
        {
            var memberName = partition == null ? "Partition" : partitionName == null ? "PartitionName" : lobOrVarrayItems == null ? "LobOrVarrayItems" : null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraLobPartitionStorage must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler parameter only separates this unvalidated overload from the internal
        /// validated one with the same four member types. Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobPartitionStorage(OraKeyword partition, SqlName partitionName, Sequence<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItems, Option<OraLobSubpartition> subpartition, int __filler) : base(0)
        {
            Partition = partition;
            PartitionName = partitionName;
            LobOrVarrayItems = lobOrVarrayItems;
            Subpartition = subpartition;
        }

        /// <summary>
        /// Same validation as the first constructor, then forwards the location information to the
        /// base through the protected overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLobPartitionStorage(OraKeyword partition, SqlName partitionName, Sequence<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItems, Option<OraLobSubpartition> subpartition, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partition, partitionName, lobOrVarrayItems) ? partition : default, partitionName, lobOrVarrayItems, subpartition)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraLobPartitionStorage(ref LocationInfo locationInfo, OraKeyword partition, SqlName partitionName, Sequence<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItems, Option<OraLobSubpartition> subpartition) : base(ref locationInfo, false)
        {
            Partition = partition;
            PartitionName = partitionName;
            LobOrVarrayItems = lobOrVarrayItems;
            Subpartition = subpartition;
        }

        [ExcludeFromCodeCoverage]
        protected OraLobPartitionStorage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw atoms, which NodeFactory uses; all members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobPartitionStorage(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError true to the base and leaves every member at its default; NodeFactory
        /// creates error nodes from a location this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobPartitionStorage(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraLobPartitionStorage(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.LobPartitionStorage;

        #region Match

        /// <summary>
        /// Maps slot indexes 0 to 3 onto the members in declaration order, with Sequence and Option
        /// filling the slot themselves. Any index outside 0..3 throws ArgumentException, in line
        /// with SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Partition);
                case 1: return slot.Fill(PartitionName);
                case 2: return LobOrVarrayItems.Fill(ref slot);
                case 3: return Subpartition.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        #endregion

        #region Factory support

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraLobPartitionStorage, Builder>
        {
            protected override OraLobPartitionStorage CreateErrorNode(ref LocationInfo location)
            {
                return new OraLobPartitionStorage(ref location);
            }

            protected override OraLobPartitionStorage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLobPartitionStorage(text);
            }

            public override Builder CreateBuilder(OraLobPartitionStorage node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraLobPartitionStorage, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;
        #endregion

        #region Copy

        /// <summary>
        /// A null argument keeps the current member. Subpartition is a nullable Option so that null
        /// means keep, while a supplied Option, even one without a value, replaces the current one.
        /// The Partition keyword is always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLobPartitionStorage Copy(
            SqlName partitionName = null,
            Sequence<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItems = null,
            Option<OraLobSubpartition>? subpartition = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraLobPartitionStorage result = OraEmit.Instance.CreateLobPartitionStorage(
                Partition,
                partitionName ?? PartitionName,
                lobOrVarrayItems ?? LobOrVarrayItems,
                subpartition == null ? Subpartition : subpartition.Value);

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this passes every member, the Partition keyword included, through the
        /// replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLobPartitionStorage(
                ctx.Apply(Partition),
                ctx.Apply(PartitionName),
                ctx.Apply(LobOrVarrayItems),
                ctx.Apply(Subpartition));
        }
        #endregion

        #region Serialization support

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraLobPartitionStorage>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword, name, sequence,
            /// option.
            /// </summary>
            protected override void WriteChildren(OraLobPartitionStorage node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.PartitionName);
                node.LobOrVarrayItems.Serialize(ctx);
                node.Subpartition.Serialize(ctx);
            }

            protected override OraLobPartitionStorage CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, so null members read from the stream
                // are not rejected here.
                return new OraLobPartitionStorage((OraKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<OraLobStorageClauseOrVarrayColProperties>.Read(ctx), Option<OraLobSubpartition>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Reported as the serializer Key.
        /// </summary>
        const long uniqueKey = 639276723778608165L; // Auto generated key

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLobPartitionStorage>
        {
            /// <summary>
            /// Seeds the builder members from origin. The Partition keyword has no builder member
            /// and survives only through Origin.Copy in BuildImpl.
            /// </summary>
            public Builder(OraLobPartitionStorage origin = null) : base(origin)
            {
                if (origin != null)
                {
                    partitionName.Value = origin.PartitionName;
                    lobOrVarrayItems = origin.LobOrVarrayItems;
                    if (origin.Subpartition.HasValue)
                    {
                        subpartition.Value = origin.Subpartition.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.LobPartitionStorage;

            Member<SqlName> partitionName;
            /// <summary>
            /// Rejects null, unlike the Subpartition setter.
            /// </summary>
            public SqlName PartitionName { get => partitionName.Value; set => partitionName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PartitionName value can't be null."), this); }
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref partitionName);
            }

            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                partitionName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetPartitionNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.partitionName);
            }

            SequenceBuilder<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItemsBuilder;
            /// <summary>
            /// Created lazily from the current sequence; once it exists, BuildImpl builds from it
            /// instead of from the field.
            /// </summary>
            public SequenceBuilder<OraLobStorageClauseOrVarrayColProperties> LobOrVarrayItemsBuilder => lobOrVarrayItemsBuilder ?? (lobOrVarrayItemsBuilder = CreateSequenceBuilder(lobOrVarrayItems));

            Sequence<OraLobStorageClauseOrVarrayColProperties> lobOrVarrayItems;
            /// <summary>
            /// Dropping the sequence builder makes a later build use the newly assigned sequence,
            /// discarding edits made through the old builder.
            /// </summary>
            public Sequence<OraLobStorageClauseOrVarrayColProperties> LobOrVarrayItems { get => lobOrVarrayItems; set { lobOrVarrayItems = value; SetModified(); lobOrVarrayItemsBuilder = null; } }


            Member<OraLobSubpartition> subpartition;
            public OraLobSubpartition Subpartition { get => subpartition.Value; set => subpartition.SetValue(value, this); }
            public TBuilder GetSubpartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraLobSubpartition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref subpartition);
            }

            public OraLobSubpartition.Builder GetSubpartitionBuilder()
            {
                return GetSubpartitionBuilder(OraLobSubpartition.Factory);
            }

            public void SetSubpartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraLobSubpartition
            {
                subpartition.SetBuilder(builder, this);
            }

            public MemberProxy<OraLobSubpartition> GetSubpartitionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.subpartition);
            }

            /// <summary>
            /// With an origin, this copies it, so the keyword and unchanged members are kept.
            /// Without one, it asks OraEmit to create a node from the builder members and the
            /// collected Comments. In both paths a member builder's result takes precedence over
            /// the plain value.
            /// </summary>
            protected override OraLobPartitionStorage BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        partitionName.GetValue(),
                        lobOrVarrayItemsBuilder?.Build() ?? lobOrVarrayItems,
                        Option.New(subpartition.Builder?.Build() ?? subpartition.Value),
                        CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.LobPartitionStorage(
                        partitionName.GetValue(),
                        lobOrVarrayItemsBuilder?.Build() ?? lobOrVarrayItems,
                        subpartition.Builder?.Build() ?? subpartition.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A required member that OraEmit finds null is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }

    #endregion
}
