/*
 * Models a Spark DDL drop action that removes one or more partitions. The node holds three
 * children: the optional if-exists clause inherited from SparkDropAction, a comma-separated
 * sequence of partition clauses, and an optional PURGE keyword. Nodes are immutable, so every
 * change goes through Copy, Replace or the nested Builder, and each of these creates the new node
 * through SparkEmit.Instance. GetSlot, WriteChildren and CreateObject all handle the children in
 * one order (IfExist, PartitionClauses, Purge), and these three orderings must stay aligned. The
 * Factory supplies error nodes and builders seeded from an existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST {
	[GrammarElement("DROP PARTITION", true, false), Category("DDL Content", true, false)]
	public class SparkDropPartition : SparkDropAction {
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<SparkPartitionClause, SqlComma> partitionClauses) {
			String memberName = null;
			if (partitionClauses == null) {
				memberName = "PartitionClauses";
			}
			if (memberName != null) {
				throw new ArgumentNullException(memberName, "SparkDropPartition must not contain null members.");
			}
			return true;
		}
		public readonly Sequence<SparkPartitionClause, SqlComma> PartitionClauses;
		public readonly Option<SqlKeyword> Purge;
		public const string NodeName = "DropPartition";
		private static Factory1099 factory;
		/// <summary>
		/// The Serializer reports this constant as its Key. Together with the write and read order
		/// in WriteChildren and CreateObject, it fixes the stored form of this node.
		/// </summary>
		private const long uniqueKey = 638403895412014730L;
		// The internal constructors SparkEmit calls (as the other nodes have), forwarding to the protected ones.
		internal SparkDropPartition(Option<SqlIfNotExists> ifExist, Sequence<SparkPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge) : this(ifExist, partitionClauses, purge, 0) { }
		internal SparkDropPartition(Option<SqlIfNotExists> ifExist, Sequence<SparkPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge, ref LocationInfo locationInfo) : this(ref locationInfo, ifExist, partitionClauses, purge) { }
		/// <summary>
		/// This constructor is used when no source location is known. The int argument only selects
		/// this overload and is passed on to the base; the Serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkDropPartition(Option<SqlIfNotExists> ifExist, Sequence<SparkPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge, int __filler) : base(ifExist, __filler) {
			PartitionClauses = partitionClauses;
			Purge = purge;
		}
		/// <summary>
		/// Assigns the same fields as the overload above but forwards the location to the base. It
		/// is reached from the internal constructor that takes ref LocationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkDropPartition(ref LocationInfo locationInfo, Option<SqlIfNotExists> ifExist, Sequence<SparkPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge) : base(ref locationInfo, ifExist) {
			PartitionClauses = partitionClauses;
			Purge = purge;
		}
		[ExcludeFromCodeCoverage]
		protected SparkDropPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal SparkDropPartition(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// Error-node constructor that passes isError true to the base and leaves PartitionClauses
		/// and Purge unassigned. Factory1099 uses it in CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkDropPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected SparkDropPartition(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SparkConstants.DropPartition; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return this.IfExist.Fill(ref slot);
				case 1:
					return this.PartitionClauses.Fill(ref slot);
				case 2:
					return this.Purge.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}
		[ExcludeFromCodeCoverage]
		public static Factory<SparkDropPartition, SparkDropPartition.Builder> Factory {
			get { return factory ?? (factory = new Factory1099()); }
		}
		[ExcludeFromCodeCoverage]
		protected override SparkDropAction CopyDropAction(Option<SqlIfNotExists>? ifExist, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(ifExist, null, null, trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		public SparkDropPartition Copy(Option<SqlIfNotExists>? ifExist = null, Sequence<SparkPartitionClause, SqlComma> partitionClauses = null, Boolean? purge = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// Each null argument keeps the current value. For purge, true produces the PURGE
			// keyword, false produces an empty option, and null keeps the existing Purge. For
			// example, Copy(purge: false) on a node with PURGE yields one without it.
			var result = SparkEmit.Instance.CreateDropPartition(ifExist ?? IfExist, partitionClauses ?? PartitionClauses, purge.HasValue ? purge.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Purge : (Option<SqlKeyword>)Option.Empty : Purge);
			// Records the copy relation through the optional token source before the new node is
			// returned.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Builds a fresh node with each child passed through the replacer context, in slot
			// order.
			return SparkEmit.Instance.CreateDropPartition(ctx.Apply(IfExist), ctx.Apply(PartitionClauses), ctx.Apply(Purge));
		}
		[ExcludeFromCodeCoverage]
		private class Factory1099 : Zenletia.Common.AST.Factory<SparkDropPartition, SparkDropPartition.Builder> {
			protected override SparkDropPartition CreateErrorNode(ref LocationInfo location) {
				return new SparkDropPartition(ref location);
			}
			protected override SparkDropPartition CreateErrorNode(Sequence<PlainAtom> text) {
				return new SparkDropPartition(text);
			}
			public override SparkDropPartition.Builder CreateBuilder(SparkDropPartition node) {
				return new SparkDropPartition.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkDropPartition> {
			public override long Key {
				get { return uniqueKey; }
			}
			protected override void WriteChildren(SparkDropPartition node, SerializerContext ctx) {
				// The order here must match the reads in CreateObject below.
				node.IfExist.Serialize(ctx);
				node.PartitionClauses.Serialize(ctx);
				node.Purge.Serialize(ctx);
			}
			protected override SparkDropPartition CreateObject(SerializerContext ctx) {
				// Reads the children in the order WriteChildren wrote them and calls the protected
				// constructor with filler 0.
				return new SparkDropPartition(
					Option<SqlIfNotExists>.Read(ctx),
					Sequence<SparkPartitionClause, SqlComma>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					0);
			}
		}
		[ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<SparkDropPartition> {
			/// <summary>
			/// Holds either a plain value or a nested builder for the if-exists clause. BuildImpl
			/// prefers the nested builder's result when one is set.
			/// </summary>
			private BaseBuilder.Member<SqlIfNotExists> ifExist;
			private Sequence<SparkPartitionClause, SqlComma> partitionClauses;
			private SequenceBuilder<SparkPartitionClause, SqlComma> partitionClausesBuilder;
			/// <summary>
			/// Tri-state value: when building from an origin, null keeps the origin's Purge, true
			/// adds PURGE and false removes it.
			/// </summary>
			private Boolean? purge;
			public Builder(SparkDropPartition origin = null)
				: base(origin) {
				if (origin != null) {
					if (origin.IfExist.HasValue) {
						this.ifExist.Value = origin.IfExist.Value;
					}
					this.partitionClauses = origin.PartitionClauses;
					if (origin.Purge.HasValue) {
						// This line is only reached when PURGE is present, so it stores true. When
						// PURGE is absent, purge stays null and BuildImpl keeps the origin's empty
						// option.
						this.purge = origin.Purge.HasValue;
					}
				}
			}
			public override int TypeId {
				get { return SparkConstants.DropPartition; }
			}
			public SqlIfNotExists IfExist {
				get { return this.ifExist.Value; }
				set { this.ifExist.SetValue(value, this); }
			}
			public TBuilder GetIfExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExist);
			}
			public void SetIfExistBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists {
				this.ifExist.SetBuilder(builder, this);
			}
			public MemberProxy<SqlIfNotExists> GetIfExistSlot() {
				return CreateMemberProxy<SparkDropPartition.Builder, SqlIfNotExists>(this, (SparkDropPartition.Builder builder) => ref builder.ifExist);
			}
			public SequenceBuilder<SparkPartitionClause, SqlComma> PartitionClausesBuilder {
				// The sequence builder is created lazily from the current sequence on first
				// access. Once it exists, BuildImpl uses its Build result instead of the stored
				// sequence.
				get { return this.partitionClausesBuilder ?? (this.partitionClausesBuilder = base.CreateSequenceBuilder(this.partitionClauses)); }
			}
			public Sequence<SparkPartitionClause, SqlComma> PartitionClauses {
				get { return this.partitionClauses; }
				set {
					this.partitionClauses = value;
					// Drops any existing sequence builder so that BuildImpl uses the newly
					// assigned sequence rather than edits made to the old one.
					base.SetModified();
					this.partitionClausesBuilder = null;
				}
			}
			public Boolean? Purge {
				get { return this.purge; }
				set {
					this.purge = value;
					base.SetModified();
				}
			}
			/// <summary>
			/// With an origin, the node is rebuilt via Copy so the copy is tracked with the
			/// builder's token. Without an origin, SparkEmit creates the node with the collected
			/// comments, and a null required member surfaces as the base class's missing-member
			/// exception.
			/// </summary>
			protected override SparkDropPartition BuildImpl() {
				if (base.Origin != null) {
					return base.Origin.Copy((Option<SqlIfNotExists>)(((IBuilder<SqlIfNotExists>)this.ifExist.Builder)?.Build() ?? this.ifExist.Value), this.partitionClausesBuilder?.Build() ?? this.partitionClauses, this.purge, base.CopyTrackerToken);
				} else {
					try {
						return SparkEmit.Instance.DropPartition(((IBuilder<SqlIfNotExists>)this.ifExist.Builder)?.Build() ?? this.ifExist.Value, this.partitionClausesBuilder?.Build() ?? this.partitionClauses, this.purge, base.Comments);
					} catch (ArgumentNullException ex) {
						throw base.GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
