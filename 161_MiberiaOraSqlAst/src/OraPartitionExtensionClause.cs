/*
 * Models an Oracle SQL partition extension clause as a syntax tree node with five children: a
 * PARTITION/SUBPARTITION keyword, an optional FOR, a left parenthesis, a name list and a right
 * parenthesis. The internal constructors validate required members and then chain to protected
 * constructors that only assign them. Error and text constructors build nodes without children.
 * GetSlot, the serializer and Replace all handle the children in the same source order. The nested
 * Builder collects edits and produces a node either by copying its origin through Copy or by
 * emitting a new clause through OraEmit.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <syntax-def>
	/// PartitionExtensionClause : (<see cref="OraPartitionSubpartitionKeyword"/>) ['FOR'] '(' NameList ')'
	/// </syntax-def>
	public class OraPartitionExtensionClause : OraCompound
	{
		public readonly OraPartitionSubpartitionKeyword Partition;

		/// <summary>
		/// FOR is held as an Option because it is optional in the syntax, and IsPartitionFor
		/// reports whether it is present.
		/// </summary>
		public readonly Option<SqlKeyword> For;

		public readonly SqlPunctuator Lpar;

		public readonly SqlNameList Partitions;

		public readonly SqlPunctuator Rpar;

		public const string NodeName = "PartitionExtensionClause";

		// Helpers
		public bool IsSubpartition => this.Partition.Kind == Keyword.Subpartition;

		public bool IsPartitionFor => this.For.HasValue;

		/// <summary>
		/// A simple name is returned only when the list holds exactly one name; a list such as (p1,
		/// p2) yields null.
		/// </summary>
		public string SinglePartitionName => this.Partitions.Names.Count == 1

			? this.Partitions.Names.First.GetName(NameFormat.Simple)

			: null;

		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always forwards
		/// partition; it exists to run the check inside the constructor chain, and the trailing 0
		/// selects the assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPartitionExtensionClause(OraPartitionSubpartitionKeyword partition, Option<SqlKeyword> @for, SqlPunctuator lpar, SqlNameList partitions, SqlPunctuator rpar)
		: this(MemberValidation(partition, lpar, partitions, rpar) ? partition : null, @for, lpar, partitions, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraPartitionSubpartitionKeyword partition, SqlPunctuator lpar, SqlNameList partitions, SqlPunctuator rpar)
		{
			// The first null member is reported, checked in the order Partition, Lpar, Partitions,
			// Rpar; For is not checked.
			string emptyMember =
				partition is null ? nameof(OraPartitionExtensionClause.Partition) :
				lpar is null ? nameof(OraPartitionExtensionClause.Lpar) :
				partitions is null ? nameof(OraPartitionExtensionClause.Partitions) :
				rpar is null ? nameof(OraPartitionExtensionClause.Rpar) : null;

			if (emptyMember != null)
				throw new ArgumentNullException(emptyMember, nameof(OraPartitionExtensionClause) + " must not contain null members.");
			return true;
		}

		/// <summary>
		/// __filler only distinguishes this overload from the validating one; it assigns without
		/// checks and is what deserialization calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPartitionExtensionClause(OraPartitionSubpartitionKeyword partition, Option<SqlKeyword> @for, SqlPunctuator lpar, SqlNameList partitions, SqlPunctuator rpar, int __filler)
		: base(0)
		{
			this.Partition = partition;
			this.For = @for;
			this.Lpar = lpar;
			this.Partitions = partitions;
			this.Rpar = rpar;
		}
		/// <summary>
		/// This is the location-aware path: the same null validation runs, then the base receives
		/// the location with isError set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPartitionExtensionClause(OraPartitionSubpartitionKeyword partition, Option<SqlKeyword> @for, SqlPunctuator lpar, SqlNameList partitions, SqlPunctuator rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(partition, lpar, partitions, rpar) ? partition : null, @for, lpar, partitions, rpar)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraPartitionExtensionClause(ref LocationInfo locationInfo, OraPartitionSubpartitionKeyword partition, Option<SqlKeyword> @for, SqlPunctuator lpar, SqlNameList partitions, SqlPunctuator rpar)
		: base(ref locationInfo, false)
		{
			this.Partition = partition;
			this.For = @for;
			this.Lpar = lpar;
			this.Partitions = partitions;
			this.Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		protected OraPartitionExtensionClause(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal OraPartitionExtensionClause(Sequence<PlainAtom> text)
		: base(text) { }
		/// <summary>
		/// Creates an error node with every child left at its default; NodeFactory uses it for
		/// error nodes built from a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPartitionExtensionClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true) { }
		[ExcludeFromCodeCoverage]
		protected OraPartitionExtensionClause(PlainAtom node)
		: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PartitionExtensionClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow the syntax order; index 1 goes through the Option's own Fill so
			// an absent FOR is handled there.
			switch(index){
			case 0: return slot.Fill(this.Partition);
			case 1: return this.For.Fill(ref slot);
			case 2: return slot.Fill(this.Lpar);
			case 3: return slot.Fill(this.Partitions);
			case 4: return slot.Fill(this.Rpar);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// This count must match the cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPartitionExtensionClause, Builder>
		{
			protected override OraPartitionExtensionClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraPartitionExtensionClause(ref location);
			}
			protected override OraPartitionExtensionClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPartitionExtensionClause(text);
			}
			public override Builder CreateBuilder(OraPartitionExtensionClause node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraPartitionExtensionClause, Builder> Factory => factory ??= new NodeFactory();
		[ExcludeFromCodeCoverage]
		public OraPartitionExtensionClause Copy(OraPartitionSubpartitionKeyword partition = null, bool? @for = default, SqlNameList partitions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child. @for has three states: null keeps this.For,
			// true inserts a FOR keyword and false removes it. For example, Copy(@for: false)
			// gives the same partition and names without FOR. Lpar and Rpar are always reused from
			// this node.
			var replacement = OraEmit.Instance.CreatePartitionExtensionClause(partition ?? this.Partition, @for.HasValue ? @for.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.For : Option<SqlKeyword>.Empty : this.For, this.Lpar, partitions ?? this.Partitions, this.Rpar);
            // This links the replacement to this node, using the given token source when one is
            // passed.
            this.TrackCopy(replacement, trackerTokenSource);
			return replacement;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to every child, including the optional For, before a new
			// clause is emitted.
			return OraEmit.Instance.CreatePartitionExtensionClause(ctx.Apply(this.Partition), ctx.Apply(this.For), ctx.Apply(this.Lpar), ctx.Apply(this.Partitions), ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraPartitionExtensionClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraPartitionExtensionClause node, SerializerContext ctx)
			{
				ctx.Write(node.Partition);
				// The write order must match the read order in CreateObject.
				node.For.Serialize(ctx);
				ctx.Write(node.Lpar);
				ctx.Write(node.Partitions);
				ctx.Write(node.Rpar);
			}

			protected override OraPartitionExtensionClause CreateObject(SerializerContext ctx)
			{
				// The filler overload is used, so deserialized children are assigned without the
				// null check.
				return new OraPartitionExtensionClause((OraPartitionSubpartitionKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlPunctuator)ctx.Read(), (SqlNameList)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723780806045L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPartitionExtensionClause>
		{
			private OraPartitionSubpartitionKeyword partition;

			/// <summary>
			/// A null value here means FOR is left unspecified, which Copy treats as keeping the
			/// origin's For.
			/// </summary>
			private bool? @for;

			private BaseBuilder.Member<SqlNameList> partitions;

			public Builder(OraPartitionExtensionClause origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.partition = origin.Partition;
					// The field is set only when the origin has FOR, so an origin without it
					// leaves @for null and Copy keeps its absent For.
					if (origin.For.HasValue)
						this.@for = origin.For.HasValue;
					this.partitions.Value = origin.Partitions;
				}
			}

			public override int TypeId => OraConstants.PartitionExtensionClause;

			public OraPartitionSubpartitionKeyword Partition
			{
				get => this.partition;
				set
				{
					// Null is accepted only when an origin exists, because Copy then falls back to
					// the origin's Partition.
					if (this.Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), nameof(Builder.Partition) +" value can't be null.");
					this.partition = value;
					this.SetModified();
				}
			}

			public bool? For
			{
				get => this.@for;
				set
				{
					this.@for = value;
					this.SetModified();
				}
			}

			public SqlNameList Partitions
			{
				get => this.partitions.Value;
				// Partitions rejects null in every case, with or without an origin.
				set => this.partitions.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(Builder.Partitions) +" value can't be null."), this);
			}

			/// <summary>
			/// The nested builder is kept in the partitions member; BuildImpl builds it in
			/// preference to the stored value.
			/// </summary>
			public TBuilder GetPartitionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlNameList
			where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref this.partitions);

			public SqlNameList.Builder GetPartitionsBuilder() => this.GetPartitionsBuilder(SqlNameList.Factory);

			public void SetPartitionsBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlNameList => this.partitions.SetBuilder(builder, this);

			public MemberProxy<SqlNameList> GetPartitionsSlot() => BaseBuilder.CreateMemberProxy<Builder, SqlNameList>(this, builder => ref builder.partitions);

			protected override OraPartitionExtensionClause BuildImpl()
			{
				// With an origin, the build is a Copy, and a pending nested builder overrides the
				// stored name list.
				if (this.Origin is not null)
					return this.Origin.Copy(this.partition, this.@for, this.partitions.Builder?.Build() ?? this.partitions.Value, this.CopyTrackerToken);
				try
				{
					// Without an origin, a new clause is emitted together with the builder's
					// comments. A null required member surfaces as an ArgumentNullException, which
					// is turned into a missing-member exception.
					return OraEmit.Instance.PartitionExtensionClause(this.partition, this.@for, this.partitions.Builder?.Build() ?? this.partitions.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
