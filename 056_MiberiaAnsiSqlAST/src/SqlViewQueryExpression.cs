/*
 * Wraps the query expression of a view definition as a syntax-tree node with one readonly child.
 * Internal constructors reject a null query and then chain to protected constructors that only
 * assign the field. Error constructors build placeholder nodes from a location or raw text.
 * GetSlot exposes the single child to tree walkers, and the nested serializer writes and reads it.
 * Copy, Replace and the Builder produce new nodes through SqlEmit instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


namespace Miberia.AnsiSql.AST
{
	public class SqlViewQueryExpression : SqlViewQuery
	{
		/// <summary>
		/// Slot 0 and the only serialized child; any ISqlQuery implementation is accepted.
		/// </summary>
		public readonly ISqlQuery QueryExpression;
		public const string NodeName = nameof(SqlConstants.ViewQueryExpression);

		#region Construction and Factory
		private static NodeFactory factory;
		private const long uniqueKey = 639276723485444725L;

		/// <summary>
		/// MemberValidation throws or returns true, so the ternary always forwards queryExpression;
		/// it is used to run the check before the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlViewQueryExpression(ISqlQuery queryExpression)
			: this(MemberValidation(queryExpression) ? (queryExpression) : (null), 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlQuery queryExpression)
		{
			if (queryExpression == null) { throw new ArgumentNullException("QueryExpression", "SqlViewQueryExpression must not contain null members."); }
			return true;
		}

		/// <summary>
		/// The unused `__filler` argument tells this non-validating overload apart from the
		/// internal one; the serializer uses it, so deserialized nodes are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewQueryExpression(ISqlQuery queryExpression, int __filler)
			: base(0)
		{
			QueryExpression = queryExpression;
		}

		/// <summary>
		/// Same null check as the plain constructor, but also records the source location on a
		/// non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlViewQueryExpression(ISqlQuery queryExpression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(queryExpression) ? (queryExpression) : (null))
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlViewQueryExpression(ref LocationInfo locationInfo, ISqlQuery queryExpression)
			: base(ref locationInfo, false)
		{
			QueryExpression = queryExpression;
		}

		[ExcludeFromCodeCoverage]
		protected SqlViewQueryExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected internal SqlViewQueryExpression(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Location-only constructor: isError is true and QueryExpression stays null; NodeFactory
		/// uses it for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlViewQueryExpression(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlViewQueryExpression(PlainAtom node)
			: base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.ViewQueryExpression;

		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1; every other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(QueryExpression);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlViewQueryExpression, SqlViewQueryExpression.Builder> Factory
		{
			// Built on first read and then reused through the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlViewQueryExpression, SqlViewQueryExpression.Builder>
		{
			protected override SqlViewQueryExpression CreateErrorNode(ref LocationInfo location)
			{
				return new SqlViewQueryExpression(ref location);
			}

			protected override SqlViewQueryExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlViewQueryExpression(text);
			}

			public override Builder CreateBuilder(SqlViewQueryExpression node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlViewQueryExpression>
		{
			public override long Key => SqlViewQueryExpression.uniqueKey;

			protected override void WriteChildren(SqlViewQueryExpression node,
												  SerializerContext ctx)
			{
				ctx.Write(node.QueryExpression);
			}

			/// <summary>
			/// Reads back the single child written by WriteChildren and casts it to ISqlQuery.
			/// </summary>
			protected override SqlViewQueryExpression CreateObject(SerializerContext ctx)
			{
				return new SqlViewQueryExpression((ISqlQuery)ctx.Read(), 0);
			}
		}
		#endregion

		#region Copy

		/// <summary>
		/// Passing null keeps the current query, so this cannot clear it. The copy is registered
		/// through TrackCopy before it is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlViewQueryExpression Copy(ISqlQuery queryExpression = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SqlEmit.Instance.CreateViewQueryExpression(
				(queryExpression != null) ? queryExpression : QueryExpression);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// The context may swap the query for another one; a new node is built from the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateViewQueryExpression(
				ctx.Apply(QueryExpression));
		}

		#endregion

		#region Builder

		/// <summary>
		/// Holds the query as an editable member, seeded from the origin node when one is given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlViewQueryExpression>
		{
			private BaseBuilder.Member<ISqlQuery> queryExpression;

			public Builder(SqlViewQueryExpression origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					queryExpression.Value = origin.QueryExpression;
				}
			}

			public override int TypeId => SqlConstants.ViewQueryExpression;

			public ISqlQuery QueryExpression
			{
				get { return queryExpression.Value; }
				// Null throws ArgumentNullException rather than being stored.
				set { queryExpression.SetValue(value ?? throw new ArgumentNullException("value", "QueryExpression value can't be null."), this); }
			}

			public TBuilder GetQueryExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ISqlQuery
				where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
				=> GetBuilder(factory, ref queryExpression);

			public void SetQueryExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : class, ISqlQuery
				=> queryExpression.SetBuilder<TNode>(builder, this);

			public MemberProxy<ISqlQuery> GetQueryExpressionSlot()
				=> CreateMemberProxy<Builder, ISqlQuery>(this, _ => ref _.queryExpression);

			/// <summary>
			/// With an origin, the origin is copied with the current query, which keeps copy
			/// tracking. Without one, a new node is emitted through SqlEmit.ViewQueryExpression. An
			/// ArgumentNullException from an unset member is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override SqlViewQueryExpression BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						queryExpression.GetValue(), CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.ViewQueryExpression(
							queryExpression.GetValue());
					}
					catch (ArgumentNullException argumentNullException)
					{
						throw GetMissingMemberException(argumentNullException);
					}
				}
			}
		}
		#endregion

		#region Members

		#endregion
	}
}
