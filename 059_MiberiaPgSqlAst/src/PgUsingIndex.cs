/*
 * Models a node with three children: the USING keyword, the INDEX keyword and an index name. It
 * supports slot access, copying, replacement, serialization and a mutable builder. The internal
 * constructors check for null children inside the argument of the chained constructor call, so
 * they throw before any base-class setup, then hand off to protected overloads that only store
 * fields. The serializer writes the children in slot order and reads them back in that same order.
 * The builder edits only the index name, and it either copies an origin node or asks PgEmit for a
 * new one.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgUsingIndex : PgCompound
	{
		/// <summary>
		/// Children keep the order Using, Index, IndexName, and GetSlot, Replace and the serializer
		/// all follow that order.
		/// </summary>
		public readonly SqlKeyword Using;
		public readonly SqlKeyword Index;
		public readonly SqlName IndexName;
		public new const string NodeName = "UsingIndex";

		[ExcludeFromCodeCoverage]
		internal PgUsingIndex(SqlKeyword @using, SqlKeyword index, SqlName indexName)
			: this(MemberValidation(@using, index, indexName) ? @using : null, index, indexName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @using, SqlKeyword index, SqlName indexName)
		{
			// Only the first null member in the order Using, Index, IndexName is reported; for
			// example, if Index and IndexName are both null, the exception names "Index".
			string paramName = null;
			if (@using is null) paramName = "Using";
			else if (index is null) paramName = "Index";
			else if (indexName is null) paramName = "IndexName";
			if (paramName != null) throw new ArgumentNullException(paramName, "PgUsingIndex must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter only gives this non-validating overload a signature distinct from the
		/// internal one, and the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgUsingIndex(SqlKeyword @using, SqlKeyword index, SqlName indexName, int __filler)
			: base(0)
		{
			Using = @using;
			Index = index;
			IndexName = indexName;
		}
		/// <summary>
		/// Applies the same validation as the other internal constructor, and passes the source
		/// location on to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgUsingIndex(SqlKeyword @using, SqlKeyword index, SqlName indexName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@using, index, indexName) ? @using : null, index, indexName)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PgUsingIndex(ref LocationInfo locationInfo, SqlKeyword @using, SqlKeyword index, SqlName indexName)
			: base(ref locationInfo, false)
		{
			Using = @using;
			Index = index;
			IndexName = indexName;
		}

		/// <summary>
		/// These overloads assign no children, so all three fields stay null; NodeFactory uses two
		/// of them to create error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgUsingIndex(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal PgUsingIndex(Sequence<PlainAtom> text)
			: base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal PgUsingIndex(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected PgUsingIndex(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.UsingIndex;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots 0 to 2 map to the children in declaration order and must agree with SlotCount;
			// any other index throws.
			switch (index)
			{
				case 0 : return slot.Fill(Using);
				case 1 : return slot.Fill(Index);
				case 2 : return slot.Fill(IndexName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgUsingIndex, Builder>
		{
			protected override PgUsingIndex CreateErrorNode(ref LocationInfo location) { return new PgUsingIndex(ref location); }
			protected override PgUsingIndex CreateErrorNode(Sequence<PlainAtom> text) { return new PgUsingIndex(text); }
			public override Builder CreateBuilder(PgUsingIndex node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<PgUsingIndex, Builder> Factory
		{
			[System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
			[SuppressMessage("Style", "IDE1005")]
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null indexName keeps the current name, and both keywords are always reused from this
		/// node. The copy is registered through TrackCopy with the optional tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgUsingIndex Copy(SqlName indexName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var new_node = PgEmit.Instance.CreateUsingIndex(Using, Index, indexName ?? IndexName); TrackCopy(new_node, trackerTokenSource); return new_node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) { return PgEmit.Instance.CreateUsingIndex(ctx.Apply(Using), ctx.Apply(Index), ctx.Apply(IndexName)); }

		[ExcludeFromCodeCoverage][System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgUsingIndex>
		{
			const long uniqueKey = 639276723732144187L;
			public override long Key => uniqueKey;
			protected override void WriteChildren(PgUsingIndex node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Using); ctx.Write(node.Index); ctx.Write(node.IndexName);
			}
			protected override PgUsingIndex CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads the children back in the order WriteChildren writes them, through the
				// overload that skips the null checks.
				return new PgUsingIndex((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgUsingIndex>
		{
			/// <summary>
			/// Only the index name can be edited here; Using and Index come from the origin node
			/// when there is one.
			/// </summary>
			private Member<SqlName> indexName;

			public Builder(PgUsingIndex origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					indexName.Value = origin.IndexName;
				}
			}
			public override int TypeId => PgConstants.UsingIndex;

			public SqlName IndexName
			{
				get { return indexName.Value; }
				// The setter rejects null, so the member can only be unset if it was never
				// assigned.
				set { indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexName value can't be null."), this); }
			}
			public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref indexName); }
			public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{ indexName.SetBuilder(builder, this); }
			public MemberProxy<SqlName> GetIndexNameSlot() => CreateMemberProxy(this, static builder => ref builder.indexName);

			protected override PgUsingIndex BuildImpl()
			{
				// With an origin, the result is a copy that keeps the origin's keywords and takes
				// the builder's index name along with the copy tracker token.
				if (Origin != null) 
					return Origin.Copy(indexName.GetValue(), CopyTrackerToken);
				try
				{
					// Without an origin, PgEmit builds a new node from the index name and the
					// builder's comments. A missing member surfaces as an ArgumentNullException,
					// which GetMissingMemberException rewrites.
					return PgEmit.Instance.UsingIndex(indexName.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
