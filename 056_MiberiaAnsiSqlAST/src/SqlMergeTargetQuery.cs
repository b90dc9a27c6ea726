using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Names the MERGE target by a subquery, not by a plain name.
	/// </summary>
	public class SqlMergeTargetQuery : SqlMergeTarget
	{
		public readonly SqlSubQuery TargetQuery;

		public const string NodeName = "MergeTargetQuery";

		/// <summary>
		/// The factory.
		/// </summary>
		private static SqlMergeTargetQuery.NodeFactory factory;

		private class NodeFactory : Factory<SqlMergeTargetQuery, Builder>
		{
			protected override SqlMergeTargetQuery CreateErrorNode(ref LocationInfo location)
			{
				return new SqlMergeTargetQuery(ref location);
			}
			protected override SqlMergeTargetQuery CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlMergeTargetQuery(text);
			}
			public override Builder CreateBuilder(SqlMergeTargetQuery node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// The serialization unique key identifier.
		/// All the classes must have a different one.
		/// It cannot be changed between versions.
		/// </summary>
		private const long uniqueKey = 639276723486051745L;

		/// <summary>
		/// The serializer class.
		/// It is in charge of writing and reading the nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlMergeTargetQuery>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlMergeTargetQuery node, SerializerContext ctx)
			{
				ctx.Write<SqlSubQuery>(node.TargetQuery);
			}
			protected override SqlMergeTargetQuery CreateObject(SerializerContext ctx)
			{
				// Reads the single subquery child back in the order it was written, without
				// running the null check.
				return new SqlMergeTargetQuery((SqlSubQuery)ctx.Read(), __filler: 0);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetQuery"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlMergeTargetQuery(SqlSubQuery targetQuery)
			: this(
				MemberValidation(targetQuery) ? targetQuery : null,
				__filler:
					0)
		{ }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlSubQuery targetQuery)
		{
			// A null subquery throws ArgumentNullException naming "TargetQuery".
			string memberName = targetQuery is null ? "TargetQuery" : null;
			if (memberName != null)
				throw new ArgumentNullException(
					memberName,
					"SqlMergeTargetQuery must not contain null members.");
			return true;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetQuery"/> class.
		/// Use only for manually creating constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeTargetQuery(SqlSubQuery targetQuery, int __filler)
			: base(0)
		{
			TargetQuery = targetQuery;
		}
		[ExcludeFromCodeCoverage]
		internal SqlMergeTargetQuery(SqlSubQuery targetQuery, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(targetQuery) ? targetQuery : null)
		{ }
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetQuery"/> class.
		/// Use only for manually creating constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeTargetQuery(ref LocationInfo locationInfo, SqlSubQuery targetQuery)
			: base(ref locationInfo, isError: false)
		{
			TargetQuery = targetQuery;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetQuery"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeTargetQuery(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetQuery"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMergeTargetQuery(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetQuery"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMergeTargetQuery(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetQuery"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeTargetQuery(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return (int)SqlConstants.MergeTargetQuery; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Exactly one slot, index 0, holds the subquery.
			switch(index) 
			{
			case 0:
				return slot.Fill(TargetQuery);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlMergeTargetQuery, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public SqlMergeTargetQuery Copy(
			bool? lpar = default, ISqlQuery queryExpression = default, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateMergeTargetQuery(
				TargetQuery.Copy(lpar, queryExpression, rpar, trackerTokenSource));
			TrackCopy(result, trackerTokenSource);
			return result;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateMergeTargetQuery( ctx.Apply<SqlSubQuery>(TargetQuery));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlMergeTargetQuery>
		{
			public Builder(SqlMergeTargetQuery origin = null)
				: base(origin)
			{
				if (origin is object)
				{
					this.targetQuery.Value = origin.TargetQuery;
				}
			}

			public override int TypeId { get { return (int)SqlConstants.MergeTargetQuery; } }

			public SqlSubQuery TargetQuery
			{
				get { return this.targetQuery.Value; }
				set
				{
					// Null is rejected here, so TargetQuery can only be missing when nothing was
					// ever assigned.
					this.targetQuery.SetValue(value ?? throw new ArgumentNullException("value", "TargetQuery value can't be null."), this);
				}
			}
			public TBuilder GetTargetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSubQuery
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as BaseBuilder.IBaseBuilder).GetBuilder<SqlSubQuery, TNode, TBuilder>(factory, ref this.targetQuery);
			}
			public void SetTargetQueryBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSubQuery
			{
				this.targetQuery.SetBuilder(builder, this);
			}
			public MemberProxy<SqlSubQuery> GetTargetQuerySlot()
			{
				return CreateMemberProxy<Builder, SqlSubQuery>(this, new BaseBuilder.MemberAccessor<SqlSubQuery, Builder>((Builder builder) => ref builder.targetQuery));
			}

			private BaseBuilder.Member<SqlSubQuery> targetQuery;


			/// <summary>
			/// Unlike the other builders this one ignores Origin and always emits a new node, so
			/// the origin's copy tracking is not applied.
			/// </summary>
			protected override SqlMergeTargetQuery BuildImpl()
			{
				try
				{
					return SqlEmit.Instance.MergeTargetQuery(
						this.targetQuery.GetValue());
				}
				catch (ArgumentNullException e)
				{ throw this.GetMissingMemberException(e); }
			}
		}
	}
}
