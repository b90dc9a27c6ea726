using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
	/// <summary>
 /// Class used to represent an <c>SqlExprByQuery</c> node that will be used to build a node of this type.
 /// </summary>
	///
	/// <remarks>
 /// The use of this class enforces the creation of trees in a well-structured fashion.
 /// 
 /// Usage example with an instance <c>exprByQueryBuilder</c> of this builder class.:
 /// 
 /// <code>
 /// 
 /// var expr = new SqlExprByQueryBuilder();
 /// expr.Keyword = node1;  //Set node1 to be the Keyword member.
 /// expr.Subquery = node2; //Set node2 to be the Subquery member.
 /// CompoundNode node = expr.Build(); //Call the Build method to get the new node.
 /// 
 /// </code>
 /// The example code is used as pseudo-code to represent the general usage of a builder.
 ///
 /// Find the specific member type <c>example codes</c> at: <see cref="Keyword">Keyword</see>.
 /// Find the specific member type <c>example codes</c> at: <see cref="Subquery">Subquery</see>.
 ///</remarks>
	public class SqlExprByQuery : SqlExpr
	{
		public new const string NodeName = "ExprByQuery";
		public readonly SqlByQueryKeyword Keyword;
		public readonly SqlSubQuery Subquery;
		protected internal override Precedence Precedence { get { return Precedence.Assignment; } }
		[ExcludeFromCodeCoverage]
		internal SqlExprByQuery(SqlByQueryKeyword keyword,SqlSubQuery subquery)
			: this((MemberValidation(keyword,subquery)) ? keyword : null,subquery, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlByQueryKeyword keyword,SqlSubQuery subquery)
		{
			// Keyword is checked before Subquery, so when both are null only Keyword is reported.
			string requiredNodeName =
				keyword == null ? "Keyword" :
				subquery == null ? "Subquery" :
				null;
			if(requiredNodeName != null)
			    throw new ArgumentNullException(requiredNodeName, $"{nameof(SqlExprByQuery)} must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SqlExprByQuery(SqlByQueryKeyword keyword,SqlSubQuery subquery, int __filler)
			: base(0)
		{
			this.Keyword = keyword;
			this.Subquery = subquery;
		}
		[ExcludeFromCodeCoverage]
		internal SqlExprByQuery(SqlByQueryKeyword keyword,SqlSubQuery subquery,ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(keyword,subquery)) ? keyword : null,subquery)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlExprByQuery(ref LocationInfo locationInfo, SqlByQueryKeyword keyword,SqlSubQuery subquery)
			: base(ref locationInfo, false)
		{
			this.Keyword = keyword;
			this.Subquery = subquery;
		}

		[ExcludeFromCodeCoverage]
		protected SqlExprByQuery(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal SqlExprByQuery(Sequence<PlainAtom> text)
			: base(text)
		{}

		[ExcludeFromCodeCoverage]
		protected internal SqlExprByQuery(ref LocationInfo locationInfo)
			: base(ref locationInfo,true)
		{}

		[ExcludeFromCodeCoverage]
		protected SqlExprByQuery(PlainAtom node)
			: base(node)
		{}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ExprByQuery; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is Keyword then Subquery, and it must match SlotCount and the
			// serializer's write and read order.
			if (index == 0)
				return slot.Fill(Keyword);
			if (index == 1)
				return slot.Fill(Subquery);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

	
	

	
		[ExcludeFromCodeCoverage]
		public static Factory<SqlExprByQuery,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		} private static NodeFactory factory;


	

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlExprByQuery>
		{
			/// <summary>
			/// Keyword is a plain field, not a Member, so it has no dependent-builder or slot-proxy
			/// support, unlike Subquery.
			/// </summary>
			SqlByQueryKeyword keyword;
			Member<SqlSubQuery> subquery;

			public Builder(SqlExprByQuery origin= null) : base(origin)
			{
				if (origin == null)
					return;
				this.keyword = origin.Keyword;
				this.subquery.Value = origin.Subquery;
			}

			#region Properties and internal members
			public override int TypeId {get { return SqlConstants.ExprByQuery; } }
			public SqlByQueryKeyword Keyword
			{
				get
				{
					return keyword;
				}
				set
				{
					// Null is rejected only on a fresh builder. With an origin, null is stored and
					// Copy then keeps the origin's Keyword.
					if (Origin == null && value == null)
						throw new System.ArgumentNullException(nameof(value), $"{nameof(Keyword)} value can't be null.");
					keyword = value;
					// The plain field is not tracked by a Member, so the builder must be marked
					// modified here by hand.
					SetModified();
				}
			}
			public SqlSubQuery Subquery
			{
				get
				{
					return subquery.Value;
				}
				set
				{
					this.subquery.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(Subquery)} value can't be null."), this);
				}
			}
			/// <summary>
			/// A builder can be set as source for member <see cref="Miberia.AnsiSql.AST.SqlExprByQuery.Subquery">Subquery</see>.
			/// </summary>
			/// <param name="builder">The <see cref="IBuilderFactory{TNode,TBuilder}">factory</see> for a dependent <see cref="IBuilder{T}">builder</see> to use.</param>
			/// <typeparam name="TNode">The type of the tree's node that the builder will create.</typeparam>
			/// <typeparam name="TBuilder">The type of the builder.</typeparam>
			/// <returns >The builder that has been newly created or was assigned before for member <see cref="Miberia.AnsiSql.AST.SqlExprByQuery.Subquery">Subquery</see>.</returns>
			public TBuilder GetSubqueryBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref subquery);
			}

			/// <summary>
			/// A builder can be set as source for member <see cref="Miberia.AnsiSql.AST.SqlExprByQuery.Subquery">Subquery</see>.
			/// </summary>
			public void SetSubqueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery
			{
				subquery.SetBuilder(builder, this);
			}

			/// <summary>
			/// Get a proxy to the location within this builder's <see cref="Miberia.AnsiSql.AST.SqlExprByQuery.Subquery">Subquery</see> member. Node can not be created until the proxy is effectively assigned to a member.
			/// </summary>
			public MemberProxy<SqlSubQuery> GetSubquerySlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.subquery);
			}
			#endregion

			protected override SqlExprByQuery BuildImpl()
			{
				// With an origin, a null keyword falls back to the origin's Keyword inside Copy.
				if (Origin != null)
					return Origin.Copy(keyword, subquery.GetValue(), CopyTrackerToken);
				try
				{
					// A fresh builder whose Keyword was never set passes null here; the
					// constructor's null check turns it into a missing-member exception.
					return SqlEmit.Instance.ExprByQuery(keyword, subquery.GetValue());
				}
				catch(System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		} // class Builder

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlExprByQuery,Builder>
		{
			protected override SqlExprByQuery CreateErrorNode(ref LocationInfo location)
			{
				return new SqlExprByQuery(ref location);
			}
			protected override SqlExprByQuery CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlExprByQuery(text);
			}

			public override Builder CreateBuilder(SqlExprByQuery node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlExprByQuery>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlExprByQuery node, SerializerContext ctx)
			{
				// Order must match CreateObject's reads: Keyword first, then Subquery.
				ctx.Write(node.Keyword);
				ctx.Write(node.Subquery);
			}
			protected override SqlExprByQuery CreateObject(SerializerContext ctx)
			{
				return new SqlExprByQuery((Miberia.AnsiSql.AST.SqlByQueryKeyword)ctx.Read(),(Miberia.AnsiSql.AST.SqlSubQuery)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Serializer key for this node type; it must stay unique and must not change while
		/// serialized data made with it is still read.
		/// </summary>
		private const long uniqueKey = 639276723485736680L;
		[ExcludeFromCodeCoverage]
		public SqlExprByQuery Copy(SqlByQueryKeyword keyword = null,SqlSubQuery subquery = null,ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateExprByQuery(
				keyword == null ? this.Keyword : keyword
				, subquery ?? Subquery
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateExprByQuery(
				ctx.Apply(Keyword)
				, ctx.Apply(Subquery)
			);
		}

	
	} // class SqlExprByQuery
}
