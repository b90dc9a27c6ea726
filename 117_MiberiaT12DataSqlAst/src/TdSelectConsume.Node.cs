// Added: the generated half of TdSelectConsume (constructors, slots, factory, serializer, builder), which the
// first commit does not hold (TdSelectConsume.cs holds its fields); written from its callers (the parser, TdEmit,
// the delegate provider and matchers), in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdSelectConsume
	{
		/// <summary>
		/// Each constructor reads this field, so the static initializer, and with it the read of
		/// TdLanguageServices.InitToken, has run before any TdSelectConsume is built.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		/// <summary>
		/// Filled lazily by Factory without locking; concurrent first calls can each build a
		/// NodeFactory, and whichever is assigned last stays stored.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key, tying serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276769155864134L;

		[ExcludeFromCodeCoverage]
		internal TdSelectConsume(SqlKeyword @select, SqlKeyword and, TdKeyword consume, TdKeyword top, SqlExpr one, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause) : this(MemberValidation(@select, and, consume, top, one, selectBody) ? @select : default, and, consume, top, one, selectBody, orderBy, resultOffset, fetchFirstClause, 0)
		{
		}

		/// <summary>
		/// Same validation as the location-free overload, then hands the source location to the
		/// base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSelectConsume(SqlKeyword @select, SqlKeyword and, TdKeyword consume, TdKeyword top, SqlExpr one, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@select, and, consume, top, one, selectBody) ? @select : default, and, consume, top, one, selectBody, orderBy, resultOffset, fetchFirstClause)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @select, SqlKeyword and, TdKeyword consume, TdKeyword top, SqlExpr one, SqlSelectBody selectBody)
		{
			// Only the first null member is reported, checked in Select, And, Consume, Top, One,
			// SelectBody order; for example with both and and top null, the exception names "And".
			string missingMember =
				@select == null ? "Select" :
				and == null ? "And" :
				consume == null ? "Consume" :
				top == null ? "Top" :
				one == null ? "One" :
				selectBody == null ? "SelectBody" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdSelectConsume must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only sets this overload apart from the validating one, so no null check
		/// runs here; the deserializer calls it. The base keeps Select, SelectBody and the three
		/// optional clauses, and this class stores the four remaining members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSelectConsume(SqlKeyword @select, SqlKeyword and, TdKeyword consume, TdKeyword top, SqlExpr one, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, int __filler) : base(select, selectBody, orderBy, resultOffset, fetchFirstClause, 0)
		{
			_ = InitToken;
			And = and;
			Consume = consume;
			Top = top;
			One = one;
		}

		/// <summary>
		/// Stores the same members as the unchecked overload but passes the source location to the
		/// base; it is reached from the validating constructor that takes a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSelectConsume(ref LocationInfo locationInfo, SqlKeyword @select, SqlKeyword and, TdKeyword consume, TdKeyword top, SqlExpr one, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause) : base(ref locationInfo, select, selectBody, orderBy, resultOffset, fetchFirstClause)
		{
			_ = InitToken;
			And = and;
			Consume = consume;
			Top = top;
			One = one;
		}

		/// <summary>
		/// The isError flag decides if the base marks the node as an error; the four members of
		/// this class stay unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSelectConsume(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// NodeFactory uses this to build an error node from raw text; no members are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdSelectConsume(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always builds an error node with no members, for parse recovery through NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdSelectConsume(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdSelectConsume(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.SelectConsume;

		/// <summary>
		/// Slot order must match the serializer and Replace. Optional clauses fill their own slot
		/// through Option.Fill, so an empty clause still takes its index; any index outside 0 to 8
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(Select),
				1 => slot.Fill(And),
				2 => slot.Fill(Consume),
				3 => slot.Fill(Top),
				4 => slot.Fill(One),
				5 => slot.Fill(SelectBody),
				6 => OrderBy.Fill(ref slot),
				7 => ResultOffset.Fill(ref slot),
				8 => FetchFirstClause.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 9;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public static Factory<TdSelectConsume, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps the current value, so a required member cannot be cleared here;
		/// for the options, null keeps the current clause while an explicit empty Option removes
		/// it. The copy is built through TdEmit, so the validating path applies, and TrackCopy
		/// links it to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdSelectConsume Copy(SqlKeyword @select = null, SqlKeyword and = null, TdKeyword consume = null, TdKeyword top = null, SqlExpr one = null, SqlSelectBody selectBody = null, Option<SqlOrderBy>? orderBy = null, Option<SqlResultOffsetClause>? resultOffset = null, Option<SqlFetchFirstClause>? fetchFirstClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdSelectConsume copy = TdEmit.Instance.CreateSelectConsume(@select ?? Select, and ?? And, consume ?? Consume, top ?? Top, one ?? One, selectBody ?? SelectBody, orderBy ?? OrderBy, resultOffset ?? ResultOffset, fetchFirstClause ?? FetchFirstClause);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each child goes through the replacer and the node is rebuilt even when no child changes;
		/// options pass through as options, so an empty clause stays empty unless the replacer
		/// fills it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateSelectConsume(ctx.Apply(Select), ctx.Apply(And), ctx.Apply(Consume), ctx.Apply(Top), ctx.Apply(One), ctx.Apply(SelectBody), ctx.Apply(OrderBy), ctx.Apply(ResultOffset), ctx.Apply(FetchFirstClause));
		}

		/// <summary>
		/// Links the static Factory to the error-node constructors and to Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdSelectConsume, Builder>
		{
			protected override TdSelectConsume CreateErrorNode(ref LocationInfo location)
			{
				return new TdSelectConsume(ref location);
			}

			protected override TdSelectConsume CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSelectConsume(text);
			}

			public override Builder CreateBuilder(TdSelectConsume node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate through MEF, so it is found by composition rather
		/// than by a direct reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdSelectConsume>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Six required children are written with ctx.Write, then each option writes itself;
			/// CreateObject must read them back in exactly this order.
			/// </summary>
			protected override void WriteChildren(TdSelectConsume node, SerializerContext ctx)
			{
				ctx.Write(node.Select);
				ctx.Write(node.And);
				ctx.Write(node.Consume);
				ctx.Write(node.Top);
				ctx.Write(node.One);
				ctx.Write(node.SelectBody);
				node.OrderBy.Serialize(ctx);
				node.ResultOffset.Serialize(ctx);
				node.FetchFirstClause.Serialize(ctx);
			}

			protected override TdSelectConsume CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads follow the write order above.
				// The unchecked overload is used, so deserialized data is taken as is.
				return new TdSelectConsume((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlSelectBody)ctx.Read(), Option<SqlOrderBy>.Read(ctx), Option<SqlResultOffsetClause>.Read(ctx), Option<SqlFetchFirstClause>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Holds one member slot per child. A slot can hold a value or a nested builder, and
		/// BuildImpl reads it back with GetValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdSelectConsume>
		{
			private BaseBuilder.Member<SqlKeyword> selectMember;
			private BaseBuilder.Member<SqlKeyword> andMember;
			private BaseBuilder.Member<TdKeyword> consumeMember;
			private BaseBuilder.Member<TdKeyword> topMember;
			private BaseBuilder.Member<SqlExpr> oneMember;
			private BaseBuilder.Member<SqlSelectBody> selectBodyMember;
			private BaseBuilder.Member<SqlOrderBy> orderByMember;
			private BaseBuilder.Member<SqlResultOffsetClause> resultOffsetMember;
			private BaseBuilder.Member<SqlFetchFirstClause> fetchFirstClauseMember;

			/// <summary>
			/// Starting from an origin preloads every member. Optional clauses are copied only when
			/// present, so an empty clause leaves its member unset.
			/// </summary>
			public Builder(TdSelectConsume origin = null) : base(origin)
			{
				if (origin != null)
				{
					selectMember.Value = origin.Select;
					andMember.Value = origin.And;
					consumeMember.Value = origin.Consume;
					topMember.Value = origin.Top;
					oneMember.Value = origin.One;
					selectBodyMember.Value = origin.SelectBody;
					if (origin.OrderBy.HasValue)
						orderByMember.Value = origin.OrderBy.Value;
					if (origin.ResultOffset.HasValue)
						resultOffsetMember.Value = origin.ResultOffset.Value;
					if (origin.FetchFirstClause.HasValue)
						fetchFirstClauseMember.Value = origin.FetchFirstClause.Value;
				}
			}

			public override int TypeId => TdConstants.SelectConsume;

			public SqlKeyword Select
			{
				get => selectMember.Value;
				// Required members reject null at once; the optional members further down accept
				// null.
				set => selectMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Select value can't be null."), this);
			}

			/// <summary>
			/// Returns a nested builder for this member made through the given factory; the member
			/// is passed by ref so GetBuilder can update the stored slot.
			/// </summary>
			public TBuilder GetSelectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref selectMember);
			}

			/// <summary>
			/// Stores a nested builder in place of a value; it is built when BuildImpl calls
			/// GetValue.
			/// </summary>
			public void SetSelectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				selectMember.SetBuilder(builder, this);
			}

			public SqlKeyword And
			{
				get => andMember.Value;
				set => andMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "And value can't be null."), this);
			}

			public TBuilder GetAndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlKeyword, TNode, TBuilder>(factory, ref andMember);
			}

			public void SetAndBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlKeyword
			{
				andMember.SetBuilder(builder, this);
			}

			public TdKeyword Consume
			{
				get => consumeMember.Value;
				set => consumeMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Consume value can't be null."), this);
			}

			public TBuilder GetConsumeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdKeyword, TNode, TBuilder>(factory, ref consumeMember);
			}

			public void SetConsumeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdKeyword
			{
				consumeMember.SetBuilder(builder, this);
			}

			public TdKeyword Top
			{
				get => topMember.Value;
				set => topMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Top value can't be null."), this);
			}

			public TBuilder GetTopBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdKeyword, TNode, TBuilder>(factory, ref topMember);
			}

			public void SetTopBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdKeyword
			{
				topMember.SetBuilder(builder, this);
			}

			public SqlExpr One
			{
				get => oneMember.Value;
				set => oneMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "One value can't be null."), this);
			}

			public TBuilder GetOneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref oneMember);
			}

			public void SetOneBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				oneMember.SetBuilder(builder, this);
			}

			public SqlSelectBody SelectBody
			{
				get => selectBodyMember.Value;
				set => selectBodyMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SelectBody value can't be null."), this);
			}

			public TBuilder GetSelectBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSelectBody
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSelectBody, TNode, TBuilder>(factory, ref selectBodyMember);
			}

			public void SetSelectBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSelectBody
			{
				selectBodyMember.SetBuilder(builder, this);
			}

			public SqlOrderBy OrderBy
			{
				get => orderByMember.Value;
				// Unlike the required setters there is no null check, so the clause can be cleared
				// before building.
				set => orderByMember.SetValue(value, this);
			}

			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlOrderBy
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref orderByMember);
			}

			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
			{
				orderByMember.SetBuilder(builder, this);
			}

			public SqlResultOffsetClause ResultOffset
			{
				get => resultOffsetMember.Value;
				set => resultOffsetMember.SetValue(value, this);
			}

			public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlResultOffsetClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlResultOffsetClause, TNode, TBuilder>(factory, ref resultOffsetMember);
			}

			public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlResultOffsetClause
			{
				resultOffsetMember.SetBuilder(builder, this);
			}

			public SqlFetchFirstClause FetchFirstClause
			{
				get => fetchFirstClauseMember.Value;
				set => fetchFirstClauseMember.SetValue(value, this);
			}

			public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlFetchFirstClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlFetchFirstClause, TNode, TBuilder>(factory, ref fetchFirstClauseMember);
			}

			public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFetchFirstClause
			{
				fetchFirstClauseMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// With an origin the result comes from Origin.Copy, so copy tracking uses
			/// CopyTrackerToken, and a required member that is still null falls back to the
			/// origin's value, because Copy keeps values passed as null. Without an origin TdEmit
			/// builds the node, and its null checks raise ArgumentNullException.
			/// </summary>
			protected override TdSelectConsume BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(selectMember.GetValue(), andMember.GetValue(), consumeMember.GetValue(), topMember.GetValue(), oneMember.GetValue(), selectBodyMember.GetValue(), Option.New(orderByMember.GetValue()), Option.New(resultOffsetMember.GetValue()), Option.New(fetchFirstClauseMember.GetValue()), CopyTrackerToken);
					return TdEmit.Instance.CreateSelectConsume(selectMember.GetValue(), andMember.GetValue(), consumeMember.GetValue(), topMember.GetValue(), oneMember.GetValue(), selectBodyMember.GetValue(), Option.New(orderByMember.GetValue()), Option.New(resultOffsetMember.GetValue()), Option.New(fetchFirstClauseMember.GetValue()));
				}
				catch (ArgumentNullException exception)
				{
					// Turns the null-argument failure into the builder's missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
