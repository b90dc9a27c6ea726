/*
 * Defines a partitioned-table AST node that holds an optional store-in part and a required
 * partition sequence, both as readonly fields. Nodes are made in several ways: internal
 * constructors that reject a null partition sequence, Copy and Replace (which rebuild through
 * OraEmit), or the nested Serializer, which writes and reads the two children in the same order.
 * GetSlot and SlotCount expose the children by index to generic tree code. The Builder holds each
 * child either as a plain value or as a nested child builder. On BuildImpl it builds any nested
 * builder first, then either copies its origin node or emits a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraOnCompPartitionedTable : OraPartitionedTable
    {
        /// <summary>
        /// Throws ArgumentNullException naming PartitionSequence when the sequence is null, and
        /// otherwise returns true so it can sit inside a constructor initializer's conditional.
        /// StoreIn is not checked, so an empty Option passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraOnPartitionedTableSequence partitionSequence)
        {
            string? p = null;
            if (partitionSequence is null)
                p = nameof(PartitionSequence);
            if (p is not null)
                throw new ArgumentNullException(p, "OraOnCompPartitionedTable must not contain null members.");
            return true;
        }

        public readonly Option<OraStoreIn> StoreIn;

        /// <summary>
        /// Required child; the validating constructors and the Builder setter both reject null.
        /// </summary>
        public readonly OraOnPartitionedTableSequence PartitionSequence;

        /// <summary>
        /// The conditional always yields storeIn, because validation either returns true or throws,
        /// so the null check runs before any base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnCompPartitionedTable(Option<OraStoreIn> storeIn, OraOnPartitionedTableSequence partitionSequence) : this(MemberValidation(partitionSequence) ? storeIn : default, partitionSequence, 0) { }

        /// <summary>
        /// Same validation as above, but the node also records a source location through the
        /// location-taking constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnCompPartitionedTable(Option<OraStoreIn> storeIn, OraOnPartitionedTableSequence partitionSequence, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partitionSequence) ? storeIn : default, partitionSequence) { }

        /// <summary>
        /// The unused int only gives this overload a distinct signature. It assigns members with no
        /// null check, and it is the constructor the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnCompPartitionedTable(
            Option<OraStoreIn> storeIn,
            OraOnPartitionedTableSequence partitionSequence,
            int __filler)
            : base(0)
        {
            this.StoreIn = storeIn;
            this.PartitionSequence = partitionSequence;
        }

        /// <summary>
        /// Assigns members without validation and passes false to the base as the error flag,
        /// giving a well-formed node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnCompPartitionedTable(
            ref LocationInfo locationInfo,
            Option<OraStoreIn> storeIn,
            OraOnPartitionedTableSequence partitionSequence)
            : base(ref locationInfo, false)
        {
            this.StoreIn = storeIn;
            this.PartitionSequence = partitionSequence;
        }

        [ExcludeFromCodeCoverage]
        protected OraOnCompPartitionedTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node form built from raw text atoms, used by NodeFactory; both members stay at
        /// their defaults, so PartitionSequence is null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOnCompPartitionedTable(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node form for a location: passes true as the error flag and leaves both members
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOnCompPartitionedTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnCompPartitionedTable(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OnCompPartitionedTable;

        /// <summary>
        /// Index 0 is StoreIn and index 1 is PartitionSequence, matching SlotCount of 2; any other
        /// index, negative included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return StoreIn.Fill(ref slot);
                case 1:
                    return slot.Fill(PartitionSequence);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        public const string NodeName = "OnCompPartitionedTable";

        /// <summary>
        /// Key for this node type, returned by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723779907475L;

        private static NodeFactory? factory;

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraOnCompPartitionedTable, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// A null argument keeps this node's member, so Copy() with no arguments gives an equal new
        /// node. StoreIn is a nullable Option, so passing an explicit empty Option drops the
        /// store-in part, which a null argument would not do.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnCompPartitionedTable Copy(
            Option<OraStoreIn>? storeIn = default,
            OraOnPartitionedTableSequence? partitionSequence = null,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateOnCompPartitionedTable(storeIn ?? StoreIn, partitionSequence ?? PartitionSequence);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds with each child passed through the replacer context, in slot order.
            return OraEmit.Instance.CreateOnCompPartitionedTable(ctx.Apply(StoreIn), ctx.Apply(PartitionSequence));
        }

        /// <summary>
        /// Supplies the generic Factory with error nodes, built by the constructors that leave
        /// members unset, and with builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOnCompPartitionedTable, Builder>
        {
            protected override OraOnCompPartitionedTable CreateErrorNode(ref LocationInfo location)
            {
                return new OraOnCompPartitionedTable(ref location);
            }
            protected override OraOnCompPartitionedTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOnCompPartitionedTable(text);
            }
            public override Builder CreateBuilder(OraOnCompPartitionedTable node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOnCompPartitionedTable>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes StoreIn then PartitionSequence; CreateObject must read them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(OraOnCompPartitionedTable node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.StoreIn.Serialize(ctx);
                ctx.Write(node.PartitionSequence);
            }

            protected override OraOnCompPartitionedTable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so data read back is not checked for a null
                // PartitionSequence.
                return new OraOnCompPartitionedTable(Option<OraStoreIn>.Read(ctx), (OraOnPartitionedTableSequence)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOnCompPartitionedTable>
        {
            /// <summary>
            /// Accessors are static and cached on first use, so all Builder instances share one per
            /// member.
            /// </summary>
            private static MemberAccessor<OraStoreIn, Builder>? storeInAccessor;

            private static MemberAccessor<OraOnPartitionedTableSequence, Builder>? partitionSequenceAccessor;

            /// <summary>
            /// Each member holds either a plain value or a nested child builder; BuildImpl prefers
            /// the builder when one is set.
            /// </summary>
            private Member<OraStoreIn> storeIn;

            private Member<OraOnPartitionedTableSequence> partitionSequence;

            public Builder(OraOnCompPartitionedTable? origin = null)
                : base(origin)
            {
                // Seeds members from the origin. StoreIn is copied only when the origin has one,
                // so an empty Option leaves that member unset.
                if (origin is not null)
                {
                    if (origin.StoreIn.HasValue)
                    {
                        this.storeIn.Value = origin.StoreIn.Value;
                    }
                    this.partitionSequence.Value = origin.PartitionSequence;
                }
            }

            public override int TypeId => OraConstants.OnCompPartitionedTable;

            public OraStoreIn StoreIn
            {
                get => this.storeIn.Value;
                set => this.storeIn.SetValue(value, this);
            }

            /// <summary>
            /// Passes the member by reference so the base GetBuilder can read and update it when
            /// handing out a child builder.
            /// </summary>
            public TBuilder GetStoreInBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraStoreIn
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OraStoreIn, TNode, TBuilder>(factory, ref this.storeIn);
            }

            public OraStoreIn.Builder GetStoreInBuilder()
            {
                return GetStoreInBuilder<OraStoreIn, OraStoreIn.Builder>(OraStoreIn.Factory);
            }

            public void SetStoreInBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraStoreIn
            {
                // The cast to IAstBuilder<OraStoreIn> lets a builder for any OraStoreIn subtype be
                // stored in the member.
                this.storeIn.SetBuilder((IAstBuilder<OraStoreIn>)builder, this);
            }

            public MemberProxy<OraStoreIn> GetStoreInSlot()
            {
                return CreateMemberProxy<Builder, OraStoreIn>(this, storeInAccessor ??= new MemberAccessor<OraStoreIn, Builder>(b => ref b.storeIn));
            }

            public OraOnPartitionedTableSequence PartitionSequence
            {
                get => this.partitionSequence.Value;
                // Null is rejected here even when there is an origin, while the StoreIn setter has
                // no such check.
                set => this.partitionSequence.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PartitionSequence value can't be null."), this);
            }

            public TBuilder GetPartitionSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraOnPartitionedTableSequence
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OraOnPartitionedTableSequence, TNode, TBuilder>(factory, ref this.partitionSequence);
            }

            public OraOnPartitionedTableSequence.Builder GetPartitionSequenceBuilder()
            {
                return GetPartitionSequenceBuilder<OraOnPartitionedTableSequence, OraOnPartitionedTableSequence.Builder>(OraOnPartitionedTableSequence.Factory);
            }

            public void SetPartitionSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraOnPartitionedTableSequence
            {
                this.partitionSequence.SetBuilder((IAstBuilder<OraOnPartitionedTableSequence>)builder, this);
            }

            public MemberProxy<OraOnPartitionedTableSequence> GetPartitionSequenceSlot()
            {
                return CreateMemberProxy<Builder, OraOnPartitionedTableSequence>(this, partitionSequenceAccessor ??= new MemberAccessor<OraOnPartitionedTableSequence, Builder>(b => ref b.partitionSequence));
            }

            /// <summary>
            /// For each member, a nested builder, if any, is built and its result wins over the
            /// stored value. With an origin, the result goes through Copy; StoreIn is always
            /// wrapped with Option.New, so it is never the null that would make Copy keep the
            /// origin's value.
            /// </summary>
            protected override OraOnCompPartitionedTable BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(
                        Option.New(((IBuilder<OraStoreIn>?)storeIn.Builder)?.Build() ?? storeIn.Value),
                        ((IBuilder<OraOnPartitionedTableSequence>?)partitionSequence.Builder)?.Build() ?? partitionSequence.Value,
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    // An ArgumentNullException raised while building a child or emitting the node
                    // is turned into the builder's missing-member exception.
                    try
                    {
                        return OraEmit.Instance.OnCompPartitionedTable(
                            ((IBuilder<OraStoreIn>?)storeIn.Builder)?.Build() ?? storeIn.Value,
                            ((IBuilder<OraOnPartitionedTableSequence>?)partitionSequence.Builder)?.Build() ?? partitionSequence.Value
                        );
                    }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
        }
    }
}
