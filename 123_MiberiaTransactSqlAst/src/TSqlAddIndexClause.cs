/*
 * Represents a T-SQL ALTER TABLE action that adds an index, holding the ADD and INDEX keywords, a
 * required index name and an optional body. Internal constructors reject null required members
 * before anything is stored. Protected constructors, used by deserialization and error recovery,
 * skip that check. Tree walkers read the children through GetSlot in a fixed order, and
 * serialization writes them in that same order. New or changed nodes come from Copy, Replace or
 * the nested Builder, each of which creates its result through TSqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
	/*
	 * AST Node: TSqlAddIndexClause
	 */
    public class TSqlAddIndexClause : SqlAlterTableAction, ITSqlAst
	{
		public readonly SqlKeyword Add;
		public readonly SqlKeyword Index;
		public readonly SqlName IndexName;
		public readonly Option<TSqlAddIndexBody> IndexBody;
		new public const string NodeName = "AddIndexClause";
		/// <summary>
		/// Returned as the Serializer's Key, which identifies this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723842021717L;
		
		private static readonly Nil InitToken;

		static TSqlAddIndexClause()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		#region Constructor
		[ExcludeFromCodeCoverage]
		internal TSqlAddIndexClause(SqlKeyword add, SqlKeyword index, SqlName indexName, Option<TSqlAddIndexBody> indexBody) : this(MemberValidation(add, index, indexName) ? add : default, index, indexName, indexBody, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword add, SqlKeyword index, SqlName indexName)
		{
			// Only the first null member is reported, checked in the order Add, Index, IndexName;
			// with both Index and IndexName null, the exception names "Index". IndexBody is an
			// Option and is never checked.
			var _arg = add == null ? "Add" : index == null ? "Index" : indexName == null ? "IndexName" : null;
			if (_arg != null)
				throw new ArgumentNullException(_arg, "TSqlAddIndexClause must not contain null members.");
			
			// The method returns true whenever it does not throw, which lets it serve as the
			// condition of the ternary in the chained constructor call.
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddIndexClause(SqlKeyword add, SqlKeyword index, SqlName indexName, Option<TSqlAddIndexBody> indexBody, int __filler) : base(default(int))
		{
			// Each constructor reads the static token, so every construction path goes through the
			// type's static state copied from TSqlLanguageServices.
			_ = InitToken;
			this.Add = add;
			this.Index = index;
			this.IndexName = indexName;
			this.IndexBody = indexBody;
		}
		#endregion
		#region Constructor LocationInfo
		[ExcludeFromCodeCoverage]
		internal TSqlAddIndexClause(SqlKeyword add, SqlKeyword index, SqlName indexName, Option<TSqlAddIndexBody> indexBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(add, index, indexName) ? add : default, index, indexName, indexBody)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddIndexClause(ref LocationInfo locationInfo, SqlKeyword add, SqlKeyword index, SqlName indexName, Option<TSqlAddIndexBody> indexBody) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Add = add;
			this.Index = index;
			this.IndexName = indexName;
			this.IndexBody = indexBody;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddIndexClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAddIndexClause(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAddIndexClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddIndexClause(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		#endregion
		#region Abstract Members Implementations
		[ExcludeFromCodeCoverage]
		protected sealed override int AstType { get { return TSqlConstants.AddIndexClause; } }
		[ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Add);
				case 1:
					return slot.Fill(Index);
				case 2:
					return slot.Fill(IndexName);
				case 3:
					return IndexBody.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected sealed override int SlotCount { get { return 4; } }
		#endregion
		
		/*
		 * NodeFactory Class
		 */
		
		#region NodeFactory
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlAddIndexClause, TSqlAddIndexClause.Builder>
		{
			protected sealed override TSqlAddIndexClause CreateErrorNode(ref LocationInfo location) { return new TSqlAddIndexClause(ref location);}
			protected sealed override TSqlAddIndexClause CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlAddIndexClause(text);}

			public override Builder CreateBuilder(TSqlAddIndexClause node) { return new Builder(node); }
			
		}
		#endregion
		
		#region Factory
		[ExcludeFromCodeCoverage]
		public static new Factory<TSqlAddIndexClause, TSqlAddIndexClause.Builder> Factory
		{
			// The factory is created on first access, and the same instance is returned
			// afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion
		
		/*
		 * NodeCopy Implementations
		 */
		
		#region Copy
		[ExcludeFromCodeCoverage]
		public TSqlAddIndexClause Copy(SqlName indexName = null, Option<TSqlAddIndexBody>? indexBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Add and Index always come from this node. A null indexName keeps the current name. A
			// null indexBody keeps the current body, while any supplied Option replaces it.
			var copy = TSqlEmit.Instance.CreateAddIndexClause(Add, Index, indexName ?? IndexName, indexBody == null ? IndexBody : indexBody.Value);
			// Links the copy to this node using the given token source, which defaults to null.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion
		
		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every child, including both keywords, passes through the replacer
			// context, so a replacement can change the keywords as well.
			return TSqlEmit.Instance.CreateAddIndexClause(ctx.Apply(Add), ctx.Apply(Index), ctx.Apply(IndexName), ctx.Apply(IndexBody));
		}
		#endregion
		
		#region Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get{ return TSqlLanguageServices.Instance; } }
		#endregion

		
		/*
		 * Serializer Class
		 */
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlAddIndexClause>
		{
			public sealed override long Key { get { return uniqueKey; } }

			protected sealed override void WriteChildren(TSqlAddIndexClause node, SerializerContext ctx)
			{
				// Children are written in slot order, and CreateObject reads them back in that
				// order, so the two methods must change together.
				ctx.Write(node.Add);
				ctx.Write(node.Index);
				ctx.Write(node.IndexName);
				node.IndexBody.Serialize(ctx);
			}
			protected sealed override TSqlAddIndexClause CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor, so a stream holding a null required member
				// yields a node with that member null rather than an exception.
				return new TSqlAddIndexClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TSqlAddIndexBody>.Read(ctx),0);
			}
		}
		#endregion
		
		/*
		 * Builder Class
		 */
		
		#region Builder
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlAddIndexClause>
		{
			/// <summary>
			/// The builder holds only the name and the body; the ADD and INDEX keywords come either
			/// from the origin node or from TSqlEmit.
			/// </summary>
			Member<SqlName> indexName;
			Member<TSqlAddIndexBody> indexBody;

			public Builder(TSqlAddIndexClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// The body is copied only when present, so a builder made from a node without
					// a body starts with an empty body member.
					indexName.Value = origin.IndexName;
					if (origin.IndexBody.HasValue)
						indexBody.Value = origin.IndexBody.Value;
				}
			}
			public override int TypeId { get { return TSqlConstants.AddIndexClause; } }

			
			/// <summary>
			/// This setter rejects null, while the IndexBody setter below accepts it.
			/// </summary>
			public SqlName IndexName { get { return indexName.Value; } set { indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexName value can't be null."), this); } }
			public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref indexName);
			}
			public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				indexName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetIndexNameSlot()
			{
				// The static accessor returns a reference to this builder's own field, so writes
				// through the proxy land in the same Member storage the property uses.
				return CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(static builder => ref builder.indexName));
			}

			public TSqlAddIndexBody IndexBody { get { return indexBody.Value; } set { indexBody.SetValue(value, this); } }
			public TBuilder GetIndexBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlAddIndexBody
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref indexBody);
			}
			public void SetIndexBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlAddIndexBody
			{
				indexBody.SetBuilder(builder, this);
			}
			public MemberProxy<TSqlAddIndexBody> GetIndexBodySlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<TSqlAddIndexBody, Builder>(static builder => ref builder.indexBody));
			}
			protected override TSqlAddIndexClause BuildImpl()
			{
				// With an origin, only the name and body are rebuilt, and the origin's keywords
				// are kept through Copy. A nested body builder takes precedence over a directly
				// set value.
				if (Origin != null)
					return Origin.Copy(indexName.GetValue(), (Option<TSqlAddIndexBody>)(indexBody.Builder?.Build() ?? indexBody.Value), CopyTrackerToken);
				try
				{
					// Without an origin, the node is created from scratch along with the builder's
					// Comments. A missing name surfaces as an ArgumentNullException, which is
					// converted into the builder's missing-member error.
					return TSqlEmit.Instance.AddIndexClause(indexName.GetValue(), indexBody.Builder?.Build() ?? indexBody.Value, Comments);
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
