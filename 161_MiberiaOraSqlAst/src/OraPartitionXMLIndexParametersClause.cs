/*
 * Defines an immutable syntax-tree node made of a PARTITION keyword, a partition name and an
 * optional XML index parameter clause, with its error-node factory, serializer and builder. The
 * keyword and the name are required, but the optional clause is never checked. Copy and the
 * builder can change only the name and the clause, so the keyword always comes from the existing
 * node. When building without an origin, the builder hands the name, clause and Comments to
 * OraEmit.Instance. Each builder member can hold either a finished node or a child builder, and
 * the child builder takes precedence.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#pragma warning disable 109

namespace Miberia.Ora.Sql.Ast
{
	// @AstNode: OraPartitionXMLIndexParametersClause
	public class OraPartitionXMLIndexParametersClause : OraCompound
	{
		public readonly OraKeyword Partition;
		public readonly SqlName PartitionName;
		/// <summary>
		/// May be empty; when it is, slot 2 is filled through the Option itself.
		/// </summary>
		public readonly Option<OraXMLIndexParameterClause> XMLIndexParametersClause;

		public const string NodeName = "PartitionXMLIndexParametersClause";

		private static NodeFactory factory;

		/// <summary>
		/// Validation runs before the chained constructor, so a missing keyword or name throws
		/// before anything is stored.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPartitionXMLIndexParametersClause(OraKeyword partition, SqlName partitionName, Option<OraXMLIndexParameterClause> xMLIndexParametersClause)
			:
			this(MemberValidation(partition, partitionName) ? (partition) : null, partitionName, xMLIndexParametersClause, 0)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword partition, SqlName partitionName)
		{
			// Partition is tested first, so if both the keyword and the name are null the
			// exception names "Partition".
			var missingMember = partition is null ? "Partition" : partitionName is null ? "PartitionName" : null;
			if (missingMember is not null)
				throw new ArgumentNullException(missingMember, "OraPartitionXMLIndexParametersClause must not contain null members.");
			return true;
		}


		/// <summary>
		/// The filler overload, used by the serializer, stores all three members without
		/// validation.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionXMLIndexParametersClause(OraKeyword partition, SqlName partitionName, Option<OraXMLIndexParameterClause> xMLIndexParametersClause, int __filler)
			: base(0)
		{
			this.Partition = partition;
			this.PartitionName = partitionName;
			this.XMLIndexParametersClause = xMLIndexParametersClause;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPartitionXMLIndexParametersClause(OraKeyword partition, SqlName partitionName, Option<OraXMLIndexParameterClause> xMLIndexParametersClause, ref LocationInfo locationInfo)
			:
			this(ref locationInfo, MemberValidation(partition, partitionName) ? (partition) : null, partitionName, xMLIndexParametersClause)
		{ }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionXMLIndexParametersClause(ref LocationInfo locationInfo, OraKeyword partition, SqlName partitionName, Option<OraXMLIndexParameterClause> xMLIndexParametersClause)
			: base(ref locationInfo)
		{
			this.Partition = partition;
			this.PartitionName = partitionName;
			this.XMLIndexParametersClause = xMLIndexParametersClause;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionXMLIndexParametersClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPartitionXMLIndexParametersClause(Sequence<PlainAtom> text)
			: base(text) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPartitionXMLIndexParametersClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionXMLIndexParametersClause(PlainAtom node)
			: base(node) { }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PartitionXMLIndexParametersClause;

		/// <summary>
		/// Slots 0 and 1 are filled directly, and slot 2 is delegated to the Option. Any other
		/// index throws, consistent with SlotCount of 3.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Partition);
				case 1: return slot.Fill(PartitionName);
				case 2: return XMLIndexParametersClause.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraPartitionXMLIndexParametersClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The clause parameter is a nullable Option, so null means keep the current clause, while
		/// a supplied empty Option removes it. A null partitionName keeps the current name, and
		/// Partition is always reused.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraPartitionXMLIndexParametersClause Copy(SqlName partitionName = null, Option<OraXMLIndexParameterClause>? xMLIndexParametersClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPartitionXMLIndexParametersClause copy = OraEmit.Instance.CreatePartitionXMLIndexParametersClause(Partition, (partitionName) ?? PartitionName, (xMLIndexParametersClause.HasValue ? xMLIndexParametersClause.Value : XMLIndexParametersClause));
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Unlike Copy, the replacer context is applied to all three children, including the
		/// keyword.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePartitionXMLIndexParametersClause((ctx.Apply<OraKeyword>(Partition)), (ctx.Apply<SqlName>(PartitionName)), (ctx.Apply<OraXMLIndexParameterClause>(XMLIndexParametersClause)));
		}

		// Nested Factory Class

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPartitionXMLIndexParametersClause, Builder>
		{
			protected override OraPartitionXMLIndexParametersClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraPartitionXMLIndexParametersClause(ref location);
			}

			protected override OraPartitionXMLIndexParametersClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPartitionXMLIndexParametersClause(text);
			}

			public override Builder CreateBuilder(OraPartitionXMLIndexParametersClause node)
			{
				return new OraPartitionXMLIndexParametersClause.Builder(node);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPartitionXMLIndexParametersClause>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the keyword, then the name, then the Option; CreateObject reads them back in
			/// that same order, so the two methods have to change together.
			/// </summary>
			protected override void WriteChildren(OraPartitionXMLIndexParametersClause node, SerializerContext ctx)
			{
				ctx.Write(node.Partition);
				ctx.Write(node.PartitionName);
				node.XMLIndexParametersClause.Serialize(ctx);
			}

			protected override OraPartitionXMLIndexParametersClause CreateObject(SerializerContext ctx)
			{
				// The casts throw InvalidCastException if the stream holds other node types at
				// these positions.
				return new OraPartitionXMLIndexParametersClause((OraKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<OraXMLIndexParameterClause>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723780258485L;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPartitionXMLIndexParametersClause>
		{
			/// <summary>
			/// No member exists for the keyword; an origin-based build takes it from Origin.
			/// </summary>
			private Member<SqlName> partitionName;
			private Member<OraXMLIndexParameterClause> xMLIndexParametersClause;

			public Builder(OraPartitionXMLIndexParametersClause origin = null)
					: base(origin)
			{
				if (origin is null) return;

				this.partitionName.Value = origin.PartitionName;
				// An empty Option on the origin leaves the clause member unset.
				if (origin.XMLIndexParametersClause.HasValue) this.xMLIndexParametersClause.Value = (origin.XMLIndexParametersClause.Value);

			}

			public override int TypeId => OraConstants.PartitionXMLIndexParametersClause;

			public SqlName PartitionName
			{
				get { return this.partitionName.Value; }
				// Null is rejected as soon as it is assigned, not later at build time.
				set { this.partitionName.SetValue((value) ?? throw new ArgumentNullException(nameof(value), "PartitionName value can't be null."), this); }
			}

			/// <summary>
			/// Passes the field by reference so the child builder obtained from the factory is
			/// stored in this builder's member.
			/// </summary>
			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.partitionName);
			}

			public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.partitionName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetPartitionNameSlot()
			{
				// The lambda returns a ref to the field, so the proxy reads and writes this
				// builder's member directly.
				return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.partitionName);
			}

			public OraXMLIndexParameterClause XMLIndexParametersClause
			{
				get { return this.xMLIndexParametersClause.Value; }
				// Unlike PartitionName, null is accepted here because the clause is optional.
				set { this.xMLIndexParametersClause.SetValue(value, this); }
			}

			public TBuilder GetXMLIndexParametersClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
				where TNode : OraXMLIndexParameterClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<OraXMLIndexParameterClause, TNode, TBuilder>(factory, ref this.xMLIndexParametersClause);
			}

			public void SetXMLIndexParametersClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraXMLIndexParameterClause
			{
				this.xMLIndexParametersClause.SetBuilder(builder, this);
			}

			public MemberProxy<OraXMLIndexParameterClause> GetXMLIndexParametersClauseSlot()
			{
				return CreateMemberProxy<Builder, OraXMLIndexParameterClause>(this, (Builder builder) => ref builder.xMLIndexParametersClause);
			}

			/// <summary>
			/// For the clause, a child builder's Build result takes precedence over a stored value.
			/// In the origin branch the clause is always wrapped in a non-null Option, so it
			/// replaces the origin's clause, and Comments is not passed.
			/// </summary>
			protected override OraPartitionXMLIndexParametersClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy((partitionName.GetValue()), (Option.New<OraXMLIndexParameterClause>((xMLIndexParametersClause.Builder)?.Build() ?? (xMLIndexParametersClause.Value))), CopyTrackerToken);
				}
				try
				{
					// An ArgumentNullException from the emitter is turned into the exception from
					// GetMissingMemberException.
					return OraEmit.Instance.PartitionXMLIndexParametersClause(partitionName.GetValue(), (xMLIndexParametersClause.Builder)?.Build() ?? (xMLIndexParametersClause.Value), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
