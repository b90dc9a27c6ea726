/*
 * Models an index partitioning clause as a syntax-tree node with four children: a partition
 * keyword, an optional partition name, a range-values clause, and a sequence of segment-attribute
 * or index-compression items. The internal constructors reject null required members and then
 * delegate to protected constructors that only assign fields. Other constructors create error
 * nodes from a location or from raw text. GetSlot and the Serializer visit the children in the
 * same fixed order. Copy, Replace and the nested Builder all produce new nodes through OraEmit
 * rather than changing an existing node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast {
	public class OraIndexPartitioningClause: OraCompound {
		public readonly OraKeyword Partition;
		public readonly Option<SqlName> PartitionName;
		public readonly OraRangeValuesClause RangeValuesClause;
		public readonly Sequence<OraSegmentAttrOrIndexCompression> SegmentAttributeClause;
		public const string NodeName = "IndexPartitioningClause";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which is the value that links serialized data to this
		/// node type.
		/// </summary>
		private const long uniqueKey = 639276723778823569L;

		[ExcludeFromCodeCoverage]
		internal OraIndexPartitioningClause(OraKeyword @partition, Option<SqlName> @partitionName, OraRangeValuesClause @rangeValuesClause, Sequence<OraSegmentAttrOrIndexCompression> @segmentAttributeClause) : this(MemberValidation(@partition, @rangeValuesClause, @segmentAttributeClause)? @partition : null, @partitionName, @rangeValuesClause, @segmentAttributeClause, 0) {}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword @partition, OraRangeValuesClause @rangeValuesClause, Sequence<OraSegmentAttrOrIndexCompression> @segmentAttributeClause) {
			// Reports the first null in the order Partition, RangeValuesClause,
			// SegmentAttributeClause. For example, a non-null partition with a null range clause
			// reports "RangeValuesClause". PartitionName is an Option and is not checked.
			var __missingMember = @partition == null? "Partition" : @rangeValuesClause == null? "RangeValuesClause" : @segmentAttributeClause == null? "SegmentAttributeClause" : null;
			if (__missingMember != null) {
				throw new ArgumentNullException(__missingMember, "OraIndexPartitioningClause must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraIndexPartitioningClause(OraKeyword @partition, Option<SqlName> @partitionName, OraRangeValuesClause @rangeValuesClause, Sequence<OraSegmentAttrOrIndexCompression> @segmentAttributeClause, int _filler) : base(0) {
			Partition = @partition;
			PartitionName = @partitionName;
			RangeValuesClause = @rangeValuesClause;
			SegmentAttributeClause = @segmentAttributeClause;
		}

		/// <summary>
		/// Runs the same null checks as the overload without a location, then attaches the location
		/// info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraIndexPartitioningClause(OraKeyword @partition, Option<SqlName> @partitionName, OraRangeValuesClause @rangeValuesClause, Sequence<OraSegmentAttrOrIndexCompression> @segmentAttributeClause, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(@partition, @rangeValuesClause, @segmentAttributeClause)? @partition : null, @partitionName, @rangeValuesClause, @segmentAttributeClause) {}

		[ExcludeFromCodeCoverage]
		protected OraIndexPartitioningClause(ref LocationInfo locationInfo, OraKeyword @partition, Option<SqlName> @partitionName, OraRangeValuesClause @rangeValuesClause, Sequence<OraSegmentAttrOrIndexCompression> @segmentAttributeClause): base(ref locationInfo, false) {
			Partition = @partition;
			PartitionName = @partitionName;
			RangeValuesClause = @rangeValuesClause;
			SegmentAttributeClause = @segmentAttributeClause;
		}

		[ExcludeFromCodeCoverage]
		protected OraIndexPartitioningClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal OraIndexPartitioningClause(Sequence<PlainAtom> text): base(text) {}
		[ExcludeFromCodeCoverage]
		protected internal OraIndexPartitioningClause(ref LocationInfo locationInfo): base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraIndexPartitioningClause(PlainAtom node): base(node) {}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.IndexPartitioningClause; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
				case 0:
					return slot.Fill(Partition);
				case 1:
					return PartitionName.Fill(ref slot);
				case 2:
					return slot.Fill(RangeValuesClause);
				case 3:
					return SegmentAttributeClause.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage]
		public static Factory<OraIndexPartitioningClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public OraIndexPartitioningClause Copy(Option<SqlName>? @partitionName = default, OraRangeValuesClause @rangeValuesClause = null, Sequence<OraSegmentAttrOrIndexCompression> @segmentAttributeClause = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var @copy = OraEmit.Instance.CreateIndexPartitioningClause(Partition, @partitionName.HasValue? @partitionName.Value: PartitionName, @rangeValuesClause ?? RangeValuesClause, @segmentAttributeClause ?? SegmentAttributeClause);
			TrackCopy(@copy, trackerTokenSource);
			return @copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateIndexPartitioningClause(ctx.Apply(Partition), ctx.Apply(PartitionName), ctx.Apply(RangeValuesClause), ctx.Apply(SegmentAttributeClause));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraIndexPartitioningClause, Builder> {
			protected override OraIndexPartitioningClause CreateErrorNode(ref LocationInfo location) {
				return new OraIndexPartitioningClause(ref location);
			}
			protected override OraIndexPartitioningClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraIndexPartitioningClause(text);
			}
			public override Builder CreateBuilder(OraIndexPartitioningClause node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<OraIndexPartitioningClause> {
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order must match the read order in CreateObject: keyword, optional name,
			/// range clause, sequence.
			/// </summary>
			protected override void WriteChildren(OraIndexPartitioningClause node, SerializerContext ctx) {
				ctx.Write(node.Partition);
				node.PartitionName.Serialize(ctx);
				ctx.Write(node.RangeValuesClause);
				node.SegmentAttributeClause.Serialize(ctx);
			}
			protected override OraIndexPartitioningClause CreateObject(SerializerContext ctx) {
				// The trailing 0 picks the field-assigning constructor, so null members read from
				// the stream are not rejected here.
				return new OraIndexPartitioningClause((OraKeyword)ctx.Read(), Option<SqlName>.Read(ctx), (OraRangeValuesClause)ctx.Read(), Sequence<OraSegmentAttrOrIndexCompression>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraIndexPartitioningClause> {
			/// <summary>
			/// The builder has no field for the Partition keyword. With an origin the keyword comes
			/// from Copy; without one, none is passed to OraEmit.
			/// </summary>
			private Member<SqlName> partitionName;
			private Member<OraRangeValuesClause> rangeValuesClause;
			private Sequence<OraSegmentAttrOrIndexCompression> segmentAttributeClause;
			private SequenceBuilder<OraSegmentAttrOrIndexCompression> segmentAttributeClauseBuilder;
			/// <summary>
			/// Seeds the fields from an existing node. The name is only set when the origin has
			/// one, so a missing name stays unset.
			/// </summary>
			public Builder(OraIndexPartitioningClause origin = null): base(origin) {
				if(origin != null) {
					if(origin.PartitionName.HasValue) {
						partitionName.Value = origin.PartitionName.Value;
					}
					rangeValuesClause.Value = origin.RangeValuesClause;
					segmentAttributeClause = origin.SegmentAttributeClause;
				}
			}
			public override int TypeId {
				get { return OraConstants.IndexPartitioningClause; }
			}
			public SqlName PartitionName {
				get { return partitionName.Value; }
				set { partitionName.SetValue(value, this); }
			}
			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> {
				return ((IBaseBuilder)this).GetBuilder(factory, ref partitionName);
			}
			public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName {
				partitionName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetPartitionNameSlot() {
				return CreateMemberProxy(this, _ => ref _.partitionName);
			}
			public OraRangeValuesClause RangeValuesClause {
				get { return rangeValuesClause.Value; }
				set {
					// A null range clause is rejected when it is set, unlike PartitionName, which
					// accepts any value.
					rangeValuesClause.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "RangeValuesClause value can't be null."), this);
				}
			}
			public TBuilder GetRangeValuesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraRangeValuesClause where TBuilder: BaseBuilder, IAstBuilder<TNode> {
				return ((IBaseBuilder)this).GetBuilder(factory, ref rangeValuesClause);
			}
			public OraRangeValuesClause.Builder GetRangeValuesClauseBuilder() {
				return GetRangeValuesClauseBuilder<OraRangeValuesClause, OraRangeValuesClause.Builder>(OraRangeValuesClause.Factory);
			}
			public void SetRangeValuesClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraRangeValuesClause {
				rangeValuesClause.SetBuilder(builder, this);
			}
			public MemberProxy<OraRangeValuesClause> GetRangeValuesClauseSlot() {
				return CreateMemberProxy(this, _ => ref _.rangeValuesClause);
			}
			public SequenceBuilder<OraSegmentAttrOrIndexCompression> SegmentAttributeClauseBuilder {
				// Built lazily from the current sequence and reused until SegmentAttributeClause
				// is assigned again.
				get { return segmentAttributeClauseBuilder ?? (segmentAttributeClauseBuilder = CreateSequenceBuilder(segmentAttributeClause)); }
			}
			public Sequence<OraSegmentAttrOrIndexCompression> SegmentAttributeClause {
				get { return segmentAttributeClause; }
				set {
					// The cached sequence builder is dropped after the assignment. Otherwise
					// BuildImpl would prefer the stale builder's output over the new sequence.
					segmentAttributeClause = value;
					SetModified();
					segmentAttributeClauseBuilder = null;
				}
			}
			protected override OraIndexPartitioningClause BuildImpl() {
				// For each member, a child builder's output takes precedence over the stored
				// value. With an origin, the node is rebuilt through Copy, which keeps the
				// origin's Partition and passes the copy tracker token.
				if(Origin != null)
					return Origin.Copy(
						Option.New(partitionName.Builder?.Build() ?? partitionName.Value),
						rangeValuesClause.Builder?.Build() ?? rangeValuesClause.Value,
						segmentAttributeClauseBuilder?.Build() ?? segmentAttributeClause,
						CopyTrackerToken
					);
				// A null required member raised inside OraEmit is turned into the builder's
				// missing-member exception.
				try {
					return OraEmit.Instance.IndexPartitioningClause(
						partitionName: partitionName.Builder?.Build() ?? partitionName.Value,
						rangeValuesClause: rangeValuesClause.Builder?.Build() ?? rangeValuesClause.Value,
						segmentAttributeClause: segmentAttributeClauseBuilder?.Build() ?? segmentAttributeClause,
						comments: Comments
					);
				}
				catch(ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
