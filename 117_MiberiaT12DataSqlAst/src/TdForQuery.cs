/*
 * Represents a FOR QUERY clause as an immutable syntax-tree node with three required children: the
 * FOR keyword, the QUERY keyword and a query name. The internal constructors reject a null in any
 * of them, while the serializer and error-node constructors skip that check. Copy, Replace and the
 * nested Builder all rebuild nodes through TdEmit. The Builder exposes only the query name, so
 * when it builds from an origin, For and Query carry over unchanged.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdForQuery : TdCompound
	{
		public readonly SqlKeyword For;
		public readonly SqlKeyword Query;
		public readonly SqlName QueryId;
		public const string NodeName = "ForQuery";
		private static TdForQuery.NodeFactory factory;
		private const long uniqueKey = 639276723624281357L;
		[ExcludeFromCodeCoverage]
		internal TdForQuery(SqlKeyword @for, SqlKeyword query, SqlName queryId) : this((MemberValidation(@for, query, queryId) ? @for : null), query, queryId, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @for, SqlKeyword query, SqlName queryId)
		{
			string text;
			if ((text = ((@for == null) ? "For" : ((query == null) ? "Query" : ((queryId == null) ? "QueryId" : null)))) != null)
			{
				throw new ArgumentNullException(text, "TdForQuery must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected TdForQuery(SqlKeyword @for, SqlKeyword query, SqlName queryId, int __filler) : base(0)
		{
			this.For = @for;
			this.Query = query;
			this.QueryId = queryId;
		}
		[ExcludeFromCodeCoverage]
		internal TdForQuery(SqlKeyword @for, SqlKeyword query, SqlName queryId, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(@for, query, queryId) ? @for : null), query, queryId)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdForQuery(ref LocationInfo locationInfo, SqlKeyword @for, SqlKeyword query, SqlName queryId) : base(ref locationInfo, false)
		{
			this.For = @for;
			this.Query = query;
			this.QueryId = queryId;
		}
		[ExcludeFromCodeCoverage]
		protected TdForQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdForQuery(Sequence<PlainAtom> text) : base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdForQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdForQuery(PlainAtom node) : base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.ForQuery;
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(this.For);
			case 1:
				return slot.Fill(this.Query);
			case 2:
				return slot.Fill(this.QueryId);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		[ExcludeFromCodeCoverage]
		public static Factory<TdForQuery, TdForQuery.Builder> Factory
		{
			get
			{
				// Creates the NodeFactory on first access and returns the cached instance
				// afterwards.
				return TdForQuery.factory = (TdForQuery.factory ?? new TdForQuery.NodeFactory());
			}
		}
		[ExcludeFromCodeCoverage]
		public TdForQuery Copy(SqlName queryId = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdForQuery @new = TdEmit.Instance.CreateForQuery(this.For, this.Query, queryId ?? this.QueryId);
			base.TrackCopy(@new, trackerTokenSource);
			return @new;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes all three children through the replacer context and builds a new node from
			// the results via TdEmit.
			return TdEmit.Instance.CreateForQuery(ctx.Apply<SqlKeyword>(this.For), ctx.Apply<SqlKeyword>(this.Query), ctx.Apply<SqlName>(this.QueryId));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdForQuery, TdForQuery.Builder>
		{
			protected override TdForQuery CreateErrorNode(ref LocationInfo location)
			{
				return new TdForQuery(ref location);
			}
			protected override TdForQuery CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdForQuery(text);
			}
			public override TdForQuery.Builder CreateBuilder(TdForQuery node)
			{
				return new TdForQuery.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdForQuery>
		{

			public override long Key
			{
				get
				{
					return TdForQuery.uniqueKey;
				}
			}
			protected override void WriteChildren(TdForQuery node, SerializerContext ctx)
			{
				// The write order For, Query, QueryId must match the positional reads in
				// CreateObject.
				ctx.Write<SqlKeyword>(node.For);
				ctx.Write<SqlKeyword>(node.Query);
				ctx.Write<SqlName>(node.QueryId);
			}
			protected override TdForQuery CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads follow the write order, and
				// the 0 selects the non-validating constructor.
				return new TdForQuery((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdForQuery>
		{
			private BaseBuilder.Member<SqlName> queryId;
			public override int TypeId
			{
				get
				{
					return TdConstants.ForQuery;
				}
			}
			public SqlName QueryId
			{
				get
				{
					return this.queryId.Value;
				}
				set
				{
					// Rejects null, because QueryId is a required child of the node.
					this.queryId.SetValue(value ?? throw new ArgumentNullException("value", "QueryId value can't be null."), this);
				}
			}
			public TBuilder GetQueryIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.queryId);
			}
			public void SetQueryIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.queryId.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetQueryIdSlot()
			{
				return BaseBuilder.CreateMemberProxy<TdForQuery.Builder, SqlName>(this, builder => ref builder.queryId);
			}
			protected override TdForQuery BuildImpl()
			{
				// With an origin, Copy keeps the origin's For and Query and takes the builder's
				// QueryId along with the copy-tracker token.
				if (Origin != null)
				{
					return Origin.Copy(this.queryId.GetValue(), base.CopyTrackerToken);
				}
				TdForQuery result;
				try
				{
					// Without an origin, TdEmit builds the node from QueryId and the comments. An
					// ArgumentNullException is rethrown as the builder's missing-member exception.
					result = TdEmit.Instance.ForQuery(this.queryId.GetValue(), base.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw base.GetMissingMemberException(e);
				}
				return result;
			}
			public Builder(TdForQuery origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds QueryId from the origin so the builder starts with the node's current
					// name.
					this.queryId.Value = origin.QueryId;
				}
			}
		}
	}
}
