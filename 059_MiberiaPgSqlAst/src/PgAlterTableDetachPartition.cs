/*
 * Defines an immutable syntax-tree node that reuses the members of SqlAlterTableAttachPartition
 * (Attach, Partition and an optional PartitionName) and adds one optional Keyword. The internal
 * constructors check the two required keywords before chaining to protected constructors that only
 * store values, while the serializer and the error paths call unchecked or error constructors
 * directly. GetSlot, the Serializer, Replace and Copy all handle the four children in one fixed
 * order, so a change to one of them must be made in all. The nested Builder collects the optional
 * members and, on build, either copies an origin node or asks PgEmit for a new one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgAlterTableDetachPartition : SqlAlterTableAttachPartition, IPgAst
    {
        public const string NodeName = "AlterTableDetachPartition";

        /// <summary>
        /// Reported by the nested Serializer as its Key, which ties serialized records to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723731451235L;

        /// <summary>
        /// Optional extra child and the only member this class adds to the base node; the
        /// error-node constructors leave it unassigned.
        /// </summary>
        public readonly Option<PgConcurrentlyFinalizeKeyword> Keyword;

        #region Static initializer

        /// <summary>
        /// Set from PgLanguageServices.InitToken in the static constructor, so the first use of
        /// this class also runs the type initialization of PgLanguageServices; every instance
        /// constructor reads it with a discard, which keeps that dependency on each construction
        /// path.
        /// </summary>
        private static readonly Nil InitToken;
        static PgAlterTableDetachPartition()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation sits inside the constructor initializer because no statement may run
        /// before the chained call, and since it either throws or returns true, attach is passed on
        /// unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgAlterTableDetachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, Option<PgConcurrentlyFinalizeKeyword> keyword)
            : this(MemberValidation(attach, partition) ? attach : null, partition, partitionName, keyword, 0)
        {
        }
        /// <summary>
        /// Throws for the first null required member, and Attach is tested first, so when both are
        /// null the exception names Attach. Returning true lets it sit in a conditional expression.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword attach, SqlKeyword partition)
        {
            string __ArgumentName = ((attach == null) ? "Attach" : (partition == null) ? "Partition" : null);
            if (__ArgumentName != null)
            {
                throw new global::System.ArgumentNullException((__ArgumentName), "PgAlterTableDetachPartition must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Unchecked constructor: the int parameter only separates its signature from the
        /// validating one, and the Serializer calls it with 0, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterTableDetachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, Option<PgConcurrentlyFinalizeKeyword> keyword, int __filler)
            : base(attach, partition, partitionName, 0)
        {
            _ = InitToken;
            Keyword = keyword;
        }

        /// <summary>
        /// Runs the same check as the first constructor and hands the source location to the base
        /// by reference.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgAlterTableDetachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, Option<PgConcurrentlyFinalizeKeyword> keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(attach, partition) ? attach : null, partition, partitionName, keyword)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterTableDetachPartition(ref LocationInfo locationInfo, SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, Option<PgConcurrentlyFinalizeKeyword> keyword)
            : base(ref locationInfo, attach, partition, partitionName)
        {
            _ = InitToken;
            Keyword = keyword;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterTableDetachPartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgAlterTableDetachPartition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds an error node with only a location by passing isError as true to the base;
        /// NodeFactory uses it for position-based errors, and Keyword stays unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgAlterTableDetachPartition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterTableDetachPartition(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Properties

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => PgConstants.AlterTableDetachPartition; }
        /// <summary>
        /// Exposes the children in the order Attach, Partition, PartitionName, Keyword. The
        /// optional ones fill the slot through their Option, and any index outside 0 to 3 throws,
        /// so SlotCount must equal the number of cases.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(Attach),
                1 => slot.Fill(Partition),
                2 => PartitionName.Fill(ref slot),
                3 => Keyword.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds")
            };
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion

        #region Factory

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterTableDetachPartition, Builder>
        {
            protected override PgAlterTableDetachPartition CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableDetachPartition(ref location);
            }

            protected override PgAlterTableDetachPartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableDetachPartition(text);
            }

            public override Builder CreateBuilder(PgAlterTableDetachPartition node)
            {
                return new Builder(node);
            }
        }

        private static Factory<PgAlterTableDetachPartition, Builder> factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgAlterTableDetachPartition, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate.
        /// WriteChildren and CreateObject must handle the four children in the same order, or
        /// values would be read back into the wrong members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableDetachPartition>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PgAlterTableDetachPartition node, SerializerContext ctx)
            {
                ctx.Write(node.Attach);
                ctx.Write(node.Partition);
                node.PartitionName.Serialize(ctx);
                node.Keyword.Serialize(ctx);
            }

            protected override PgAlterTableDetachPartition CreateObject(SerializerContext ctx)
            {
                return new PgAlterTableDetachPartition((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), Option<PgConcurrentlyFinalizeKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// A null argument keeps the current value, while a supplied Option replaces it, even when
        /// that Option is empty. For example, Copy(keyword: k) keeps PartitionName and uses k.
        /// Attach and Partition are always carried over, and the new node is passed to TrackCopy
        /// along with the token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgAlterTableDetachPartition Copy(Option<SqlName>? partitionName = null, Option<PgConcurrentlyFinalizeKeyword>? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgAlterTableDetachPartition node = PgEmit.Instance.CreateAlterTableDetachPartition(Attach, Partition, (partitionName.HasValue ? partitionName.Value : PartitionName), (keyword.HasValue ? keyword.Value : Keyword));

            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Rebuilds the node from each child after ctx.Apply, in the same member order as GetSlot.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterTableDetachPartition(ctx.Apply(Attach), ctx.Apply(Partition), ctx.Apply(PartitionName), ctx.Apply(Keyword));

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get => PgLanguageServices.Instance; }

        #endregion

        #region Builder

        /// <summary>
        /// Mutable counterpart of the node. partitionName is a Member that can hold either a
        /// finished SqlName or a child builder, while keyword is a plain field whose setter calls
        /// SetModified.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAlterTableDetachPartition>
        {
            private Member<SqlName> partitionName;
            private PgConcurrentlyFinalizeKeyword keyword;
            public Builder(PgAlterTableDetachPartition origin = null)
                : base(origin)
            {
                // Only optional values that are present are copied; an empty Option on the origin
                // leaves the field at its default.
                if (origin != null)
                {
                    if (origin.PartitionName.HasValue)
                    {
                        partitionName.Value = origin.PartitionName.Value;
                    }
                    if (origin.Keyword.HasValue)
                    {
                        keyword = origin.Keyword.Value;
                    }
                }
            }
            public override int TypeId { get { return PgConstants.AlterTableDetachPartition; } }
            public SqlName PartitionName
            {
                get { return partitionName.Value; }

                set { partitionName.SetValue(value, this); }
            }
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref partitionName);
            }
            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                partitionName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }
            public MemberProxy<SqlName> GetPartitionNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's partitionName directly without capturing anything.
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.partitionName);
            }
            public PgConcurrentlyFinalizeKeyword Keyword
            {
                get { return keyword; }

                set
                {
                    keyword = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, the result is a Copy that keeps Attach and Partition and takes the
            /// builder's PartitionName and Keyword, and a pending child builder takes precedence
            /// over a stored name. Without an origin, PgEmit builds a new node with the collected
            /// Comments, and an ArgumentNullException from that call is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override PgAlterTableDetachPartition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New(partitionName.Builder?.Build() ?? partitionName.Value), keyword, CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.AlterTableDetachPartition(partitionName.Builder?.Build() ?? partitionName.Value, keyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
