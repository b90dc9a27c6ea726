/*
 * Represents an Oracle table partitioning clause of the form PARTITION BY HASH (columns) as an
 * immutable syntax-tree node: an optional subpartition option follows the columns, then either
 * individual hash partitions or a partition quantity. The internal constructors null-check every
 * required child before storing it. The protected constructors and the serializer store children
 * without that check. The tree base class sees the children through eight numbered slots, and the
 * serializer writes and reads them in that same order. Edits go through the nested Builder, which
 * holds the columns, subpartition option and partition choice and rebuilds the node through Copy
 * or OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Derives from OraTablePartitioningClause, so it can stand wherever that clause is expected.
    /// Each keyword and parenthesis is kept as its own child node next to the column list.
    /// </summary>
    public class OraCompositeHashPartition : OraTablePartitioningClause
    {
        public readonly OraKeyword Partition;

        public readonly SqlKeyword By;

        public readonly SqlKeyword Hash;

        public readonly SqlPunctuator Lpar;

        public readonly SqlNameList Columns;

        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Optional, and the only child that MemberValidation does not check, so it may be empty.
        /// </summary>
        public readonly Option<OraSubPartitionOption> SubPartitionByRangeOrListOrHash;

        /// <summary>
        /// Required and holds one of the two alternatives; validation rejects it when its Value is
        /// null.
        /// </summary>
        public readonly Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> IndividualHashPartitionsOrHashPartitionsByQuantity;

        public const string NodeName = "CompositeHashPartition";

        /// <summary>
        /// Filled by the Factory property on first access.
        /// </summary>
        private static OraCompositeHashPartition.NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778801548L;

        /// <summary>
        /// Validates before chaining. The conditional passes partition through unchanged because
        /// MemberValidation either returns true or throws, so its null branch is never taken. The
        /// trailing 0 selects the protected overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCompositeHashPartition(OraKeyword partition, SqlKeyword by, SqlKeyword hash, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<OraSubPartitionOption> subPartitionByRangeOrListOrHash, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity)
        : this(MemberValidation(partition, by, hash, lpar, columns, rpar, individualHashPartitionsOrHashPartitionsByQuantity) ? partition : null, by, hash, lpar, columns, rpar, subPartitionByRangeOrListOrHash, individualHashPartitionsOrHashPartitionsByQuantity, 0) { }

        /// <summary>Once validated, the node children members will be assigned to its belonging fields.</summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword partition, SqlKeyword by, SqlKeyword hash, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity)
        {
            // Checks the children in declaration order and reports only the first null. For
            // example, with both By and Columns null, the exception names By.
            // SubPartitionByRangeOrListOrHash is skipped because it is optional.
            string paramName = !(partition != null) ? "Partition" : !(by != null) ? "By" : !(hash != null) ? "Hash" : !(lpar != null) ? "Lpar" : !(columns != null) ? "Columns" : !(rpar != null) ? "Rpar" : !(individualHashPartitionsOrHashPartitionsByQuantity.Value != null) ? "IndividualHashPartitionsOrHashPartitionsByQuantity" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraCompositeHashPartition must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns children without any null check. The filler argument is never read; it only
        /// gives this overload a signature distinct from the validating internal constructor. The
        /// serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCompositeHashPartition(OraKeyword partition, SqlKeyword by, SqlKeyword hash, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<OraSubPartitionOption> subPartitionByRangeOrListOrHash, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity, int __filler)
        : base(0)
        {
            this.Partition = partition;
            this.By = by;
            this.Hash = hash;
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
            this.SubPartitionByRangeOrListOrHash = subPartitionByRangeOrListOrHash;
            this.IndividualHashPartitionsOrHashPartitionsByQuantity = individualHashPartitionsOrHashPartitionsByQuantity;
        }

        /// <summary>
        /// Uses the same validate-then-chain conditional as the first constructor, and also hands
        /// the source location info to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCompositeHashPartition(OraKeyword partition, SqlKeyword by, SqlKeyword hash, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<OraSubPartitionOption> subPartitionByRangeOrListOrHash, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(partition, by, hash, lpar, columns, rpar, individualHashPartitionsOrHashPartitionsByQuantity) ? partition : null, by, hash, lpar, columns, rpar, subPartitionByRangeOrListOrHash, individualHashPartitionsOrHashPartitionsByQuantity) { }

        /// <summary>
        /// Counterpart of the filler constructor that also carries location info; it passes false
        /// as the base's error flag, which the error-node constructors below set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCompositeHashPartition(ref LocationInfo locationInfo, OraKeyword partition, SqlKeyword by, SqlKeyword hash, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<OraSubPartitionOption> subPartitionByRangeOrListOrHash, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity)
        : base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.By = by;
            this.Hash = hash;
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
            this.SubPartitionByRangeOrListOrHash = subPartitionByRangeOrListOrHash;
            this.IndividualHashPartitionsOrHashPartitionsByQuantity = individualHashPartitionsOrHashPartitionsByQuantity;
        }

        /// <summary>
        /// Lets subclasses choose the error flag themselves; no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCompositeHashPartition(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text, as NodeFactory creates it. No children are assigned, so
        /// every child field stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCompositeHashPartition(Sequence<PlainAtom> text)
        : base(text) { }

        /// <summary>
        /// Error node at a location; it passes true as the error flag and leaves all children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCompositeHashPartition(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraCompositeHashPartition(PlainAtom node)
        : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CompositeHashPartition;

        /// <summary>
        /// Maps slot indexes to children in source order. Slots 0 to 5 are the fixed tokens and the
        /// column list, slot 6 is the optional subpartition option and slot 7 is the partition
        /// choice. The optional and choice members fill the slot themselves, so each can handle
        /// absence or its chosen alternative. The serializer writes the children in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Partition);
                case 1:
                    return slot.Fill(this.By);
                case 2:
                    return slot.Fill(this.Hash);
                case 3:
                    return slot.Fill(this.Lpar);
                case 4:
                    return slot.Fill(this.Columns);
                case 5:
                    return slot.Fill(this.Rpar);
                case 6:
                    return this.SubPartitionByRangeOrListOrHash.Fill(ref slot);
                case 7:
                    return this.IndividualHashPartitionsOrHashPartitionsByQuantity.Fill(ref slot);
                // Any index outside 0 to 7 is rejected, in line with SlotCount.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// Created lazily and kept in the static field, so later calls return the same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCompositeHashPartition, OraCompositeHashPartition.Builder> Factory => OraCompositeHashPartition.factory ?? (OraCompositeHashPartition.factory = new OraCompositeHashPartition.NodeFactory());

        /// <summary>
        /// An argument left at its default keeps the current child: a null columns list, a null
        /// nullable Option, or a Choice whose Kind is 0. Passing an Option that is present but
        /// empty therefore replaces the subpartition option with an empty one, which null alone
        /// cannot express. The keyword and parenthesis children are always reused from this node.
        /// The new node is linked to this one through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCompositeHashPartition Copy(SqlNameList columns = null, Option<OraSubPartitionOption>? subPartitionByRangeOrListOrHash = null, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraCompositeHashPartition node1 = OraEmit.Instance.CreateCompositeHashPartition(this.Partition, this.By, this.Hash, this.Lpar, columns ?? this.Columns, this.Rpar, subPartitionByRangeOrListOrHash.HasValue ? subPartitionByRangeOrListOrHash.Value : this.SubPartitionByRangeOrListOrHash, individualHashPartitionsOrHashPartitionsByQuantity.Kind == 0 ? this.IndividualHashPartitionsOrHashPartitionsByQuantity : individualHashPartitionsOrHashPartitionsByQuantity);
            this.TrackCopy(node1, trackerTokenSource);
            return node1;
        }

        /// <summary>
        /// Rebuilds the node after the context has been applied to every child in slot order. The
        /// optional and choice children go through their own Apply overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateCompositeHashPartition(ctx.Apply<OraKeyword>(this.Partition), ctx.Apply<SqlKeyword>(this.By), ctx.Apply<SqlKeyword>(this.Hash), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlNameList>(this.Columns), ctx.Apply<SqlPunctuator>(this.Rpar), ctx.Apply<OraSubPartitionOption>(this.SubPartitionByRangeOrListOrHash), ctx.Apply<OraIndividualHashPartitions, OraHashPartitionByQuantity>(this.IndividualHashPartitionsOrHashPartitionsByQuantity));

        /// <summary>
        /// Supplies error nodes and builders for the public Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCompositeHashPartition, OraCompositeHashPartition.Builder>
        {
            protected override OraCompositeHashPartition CreateErrorNode(ref LocationInfo location)
            {
                return new OraCompositeHashPartition(ref location);
            }

            protected override OraCompositeHashPartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCompositeHashPartition(text);
            }

            public override OraCompositeHashPartition.Builder CreateBuilder(
              OraCompositeHashPartition node)
            {
                return new OraCompositeHashPartition.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraCompositeHashPartition>
        {
            public override long Key => OraCompositeHashPartition.uniqueKey;

            /// <summary>
            /// Writes the six fixed children, then the optional member and the choice, in slot
            /// order.
            /// </summary>
            protected override void WriteChildren(
              OraCompositeHashPartition node,
              SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Partition);
                ctx.Write<SqlKeyword>(node.By);
                ctx.Write<SqlKeyword>(node.Hash);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlNameList>(node.Columns);
                ctx.Write<SqlPunctuator>(node.Rpar);
                node.SubPartitionByRangeOrListOrHash.Serialize(ctx);
                node.IndividualHashPartitionsOrHashPartitionsByQuantity.Serialize(ctx);
            }

            protected override OraCompositeHashPartition CreateObject(
              SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so each Read consumes values in the order
                // WriteChildren wrote them. The filler overload stores them without the null
                // checks that the internal constructors run.
                return new OraCompositeHashPartition((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlNameList)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<OraSubPartitionOption>.Read(ctx), Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable editor for the node. The columns, subpartition option and partition choice are
        /// set here, and the fixed tokens come from the origin or from OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCompositeHashPartition>
        {
            private BaseBuilder.Member<SqlNameList> columns;

            private BaseBuilder.Member<OraSubPartitionOption> subPartitionByRangeOrListOrHash;

            private Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity;

            private ChoiceBuilder<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantityBuilder;

            /// <summary>
            /// With an origin, starts from its current children. An empty subpartition option
            /// leaves that member unset rather than storing anything in it.
            /// </summary>
            public Builder(OraCompositeHashPartition origin = null)
            : base(origin)
            {
                if (origin == null)
                    return;
                this.columns.Value = origin.Columns;
                if (origin.SubPartitionByRangeOrListOrHash.HasValue)
                    this.subPartitionByRangeOrListOrHash.Value = origin.SubPartitionByRangeOrListOrHash.Value;
                this.individualHashPartitionsOrHashPartitionsByQuantity = origin.IndividualHashPartitionsOrHashPartitionsByQuantity;
            }

            public override int TypeId => OraConstants.CompositeHashPartition;

            public SqlNameList Columns
            {
                get => this.columns.Value;
                // Null is rejected here, so this setter cannot clear the column list.
                set => this.columns.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Columns value can't be null."), this);
            }

            public TBuilder GetColumnsBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlNameList
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a child builder stored in the columns member. BuildImpl prefers
                // that builder's output over the plain value.
                return ((IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref this.columns);
            }

            public SqlNameList.Builder GetColumnsBuilder()
            {
                return this.GetColumnsBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
            }

            public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlNameList
            {
                this.columns.SetBuilder((IAstBuilder<SqlNameList>)builder, this);
            }

            /// <summary>
            /// Exposes the columns member by reference, so outside code can read or replace it
            /// through the proxy.
            /// </summary>
            public MemberProxy<SqlNameList> GetColumnsSlot() => BaseBuilder.CreateMemberProxy<OraCompositeHashPartition.Builder, SqlNameList>(this, (OraCompositeHashPartition.Builder b) => ref b.columns);

            public OraSubPartitionOption SubPartitionByRangeOrListOrHash
            {
                get => this.subPartitionByRangeOrListOrHash.Value;
                // Unlike Columns, this setter accepts null, since the option is optional.
                set => this.subPartitionByRangeOrListOrHash.SetValue(value, this);
            }

            public TBuilder GetSubPartitionByRangeOrListOrHashBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraSubPartitionOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OraSubPartitionOption, TNode, TBuilder>(factory, ref this.subPartitionByRangeOrListOrHash);
            }

            public OraSubPartitionOption.Builder GetSubPartitionByRangeOrListOrHashBuilder()
            {
                return this.GetSubPartitionByRangeOrListOrHashBuilder<OraSubPartitionOption, OraSubPartitionOption.Builder>(OraSubPartitionOption.Factory);
            }

            public void SetSubPartitionByRangeOrListOrHashBuilder<TNode>(
              IAstBuilder<TNode> builder)
            where TNode : OraSubPartitionOption
            {
                this.subPartitionByRangeOrListOrHash.SetBuilder((IAstBuilder<OraSubPartitionOption>)builder, this);
            }

            public MemberProxy<OraSubPartitionOption> GetSubPartitionByRangeOrListOrHashSlot() => BaseBuilder.CreateMemberProxy<OraCompositeHashPartition.Builder, OraSubPartitionOption>(this, (OraCompositeHashPartition.Builder b) => ref b.subPartitionByRangeOrListOrHash);

            /// <summary>
            /// Created on first use from the current choice and cached until the choice is set
            /// again.
            /// </summary>
            public ChoiceBuilder<OraIndividualHashPartitions, OraHashPartitionByQuantity> IndividualHashPartitionsOrHashPartitionsByQuantityBuilder => this.individualHashPartitionsOrHashPartitionsByQuantityBuilder ?? (this.individualHashPartitionsOrHashPartitionsByQuantityBuilder = this.CreateChoiceBuilder<OraIndividualHashPartitions, OraHashPartitionByQuantity>(this.individualHashPartitionsOrHashPartitionsByQuantity));

            public Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> IndividualHashPartitionsOrHashPartitionsByQuantity
            {
                get => this.individualHashPartitionsOrHashPartitionsByQuantity;
                set
                {
                    // Null is refused only when there is no origin; with an origin, a Choice with
                    // a null Value is stored as given.
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof(value), "IndividualHashPartitionsOrHashPartitionsByQuantity value can't be null.");
                    this.individualHashPartitionsOrHashPartitionsByQuantity = value;
                    this.SetModified();
                    // Drops the cached choice builder so that BuildImpl uses the value just set
                    // instead of the old builder's state.
                    this.individualHashPartitionsOrHashPartitionsByQuantityBuilder = null;
                }
            }

            /// <summary>
            /// For each member, a child builder's output wins over the stored value. With an
            /// origin, the node comes from Copy, so the untouched fixed tokens carry over and the
            /// copy is tracked with CopyTrackerToken. Without an origin, OraEmit builds a new node
            /// from the editable members and the builder's comments.
            /// </summary>
            protected override OraCompositeHashPartition BuildImpl()
            {
                try
                {
                    // When a choice builder exists, its result is also written back into the
                    // choice field, so the IndividualHashPartitionsOrHashPartitionsByQuantity
                    // getter then returns the built choice.
                    if (this.Origin != null)
                        return this.Origin.Copy(this.columns.Builder?.Build() ?? this.columns.Value, Option.New<OraSubPartitionOption>(this.subPartitionByRangeOrListOrHash.Builder?.Build() ?? this.subPartitionByRangeOrListOrHash.Value), this.individualHashPartitionsOrHashPartitionsByQuantityBuilder == null ? this.individualHashPartitionsOrHashPartitionsByQuantity : (this.individualHashPartitionsOrHashPartitionsByQuantity = this.individualHashPartitionsOrHashPartitionsByQuantityBuilder.Build()), this.CopyTrackerToken);
                    return OraEmit.Instance.CompositeHashPartition(this.individualHashPartitionsOrHashPartitionsByQuantityBuilder == null ? this.individualHashPartitionsOrHashPartitionsByQuantity : (this.individualHashPartitionsOrHashPartitionsByQuantity = this.individualHashPartitionsOrHashPartitionsByQuantityBuilder.Build()), this.columns.Builder?.Build() ?? this.columns.Value, this.subPartitionByRangeOrListOrHash.Builder?.Build() ?? this.subPartitionByRangeOrListOrHash.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null-argument failure raised while creating the node is turned into the
                    // builder's missing-member error.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
