// Added: the other half of the partial node class HvOpenStatement (its first half, HvNodesTypes.cs, declares only
// its members); the first commit uses it (HvEmit.CreateOpenStatement, HvConstants.OpenStatement, the delegate provider, the
// matchers and the parser) but does not hold this half; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	public partial class HvOpenStatement
	{
		/// <summary>
		/// Required. Copy and the Builder never change it; only Replace can.
		/// </summary>
		public readonly HvKeyword For;
		/// <summary>
		/// Required, and checked for null alongside the base members Open and CursorName.
		/// </summary>
		public readonly HvQueryOrExpression QueryOrExpr;

		/// <summary>
		/// `new` hides the base statement's NodeName, so this node reports its own name.
		/// </summary>
		public new const string NodeName = "OpenStatement";

		/// <summary>
		/// Reading this in the constructors makes sure the static initializer, and with it
		/// HvLanguageServices.InitToken, has run before any node is built.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = HvLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799000033L;

		/// <summary>
		/// Validates Open, CursorName, For and QueryOrExpr before chaining. Using is optional and
		/// not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvOpenStatement(SqlKeyword open, SqlName cursorName, HvKeyword @for, HvQueryOrExpression queryOrExpr, Option<SqlUsing> @using)
			: this(MemberValidation(open, cursorName, @for, queryOrExpr) ? open : null, cursorName, @for, queryOrExpr, @using, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword open, SqlName cursorName, HvKeyword @for, HvQueryOrExpression queryOrExpr)
		{
			// For example, open present, cursorName null and @for null gives "CursorName". Only
			// that first gap is reported.
			string missing =
				open == null ? "Open" :
				cursorName == null ? "CursorName" :
				@for == null ? "For" :
				queryOrExpr == null ? "QueryOrExpr" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "HvOpenStatement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Open, CursorName and Using are handed to the base constructor; only the two added
		/// members are stored here. No validation, for Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvOpenStatement(SqlKeyword open, SqlName cursorName, HvKeyword @for, HvQueryOrExpression queryOrExpr, Option<SqlUsing> @using, int __filler)
			: base(open, cursorName, @using, 0)
		{
			_ = InitToken;
			For = @for;
			QueryOrExpr = queryOrExpr;
		}

		[ExcludeFromCodeCoverage]
		internal HvOpenStatement(SqlKeyword open, SqlName cursorName, HvKeyword @for, HvQueryOrExpression queryOrExpr, Option<SqlUsing> @using, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(open, cursorName, @for, queryOrExpr) ? open : null, cursorName, @for, queryOrExpr, @using)
		{
		}

		/// <summary>
		/// Location-aware counterpart of the filler constructor; the base receives the location
		/// along with Open, CursorName and Using.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvOpenStatement(ref LocationInfo locationInfo, SqlKeyword open, SqlName cursorName, HvKeyword @for, HvQueryOrExpression queryOrExpr, Option<SqlUsing> @using)
			: base(ref locationInfo, open, cursorName, @using)
		{
			_ = InitToken;
			For = @for;
			QueryOrExpr = queryOrExpr;
		}

		/// <summary>
		/// Sets no members, so For and QueryOrExpr stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvOpenStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvOpenStatement(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvOpenStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvOpenStatement(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.OpenStatement;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		/// <summary>
		/// Base and added members are interleaved in statement order: 0 Open, 1 CursorName, 2 For,
		/// 3 QueryOrExpr, 4 Using. Only Using is optional and fills the slot itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 5.
			switch (index)
			{
				case 0:
					return slot.Fill(Open);
				case 1:
					return slot.Fill(CursorName);
				case 2:
					return slot.Fill(For);
				case 3:
					return slot.Fill(QueryOrExpr);
				case 4:
					return Using.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Hides the base statement's Factory, so callers on this type get a factory for
		/// HvOpenStatement and its Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<HvOpenStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new HvOpenStatement Copy(SqlName cursorName = null, HvQueryOrExpression queryOrExpr = null, Option<SqlUsing>? @using = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Open and For are always reused. @using is a nullable Option: null keeps Using,
			// Option<SqlUsing>.Empty removes the USING part, and a filled Option replaces it.
			var copy = HvEmit.Instance.CreateOpenStatement(Open, cursorName ?? CursorName, For, queryOrExpr ?? QueryOrExpr, @using.HasValue ? @using.Value : Using);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All five members pass through the replacer, so Open and For can change here but not
			// in Copy.
			return HvEmit.Instance.CreateOpenStatement(ctx.Apply(Open), ctx.Apply(CursorName), ctx.Apply(For), ctx.Apply(QueryOrExpr), ctx.Apply(Using));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvOpenStatement, Builder>
		{
			protected override HvOpenStatement CreateErrorNode(ref LocationInfo location)
			{
				return new HvOpenStatement(ref location);
			}

			protected override HvOpenStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvOpenStatement(text);
			}

			public override Builder CreateBuilder(HvOpenStatement node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<HvOpenStatement>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvOpenStatement node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Open);
				ctx.Write(node.CursorName);
				ctx.Write(node.For);
				ctx.Write(node.QueryOrExpr);
				node.Using.Serialize(ctx);
			}

			/// <summary>
			/// Reads back in WriteChildren order and uses the filler constructor, so null members
			/// are not rejected here.
			/// </summary>
			protected override HvOpenStatement CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvOpenStatement((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (HvKeyword)ctx.Read(), (HvQueryOrExpression)ctx.Read(), Option<SqlUsing>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<HvOpenStatement>
		{
			/// <summary>
			/// Open and For have no builder fields; they come from the origin or from HvEmit.
			/// </summary>
			private Member<SqlName> cursorName;
			private Member<HvQueryOrExpression> queryOrExpr;
			private Member<SqlUsing> @using;

			public Builder(HvOpenStatement origin = null) : base(origin)
			{
				if (origin != null)
				{
					cursorName.Value = origin.CursorName;
					queryOrExpr.Value = origin.QueryOrExpr;
					// An absent Using leaves the member unset.
					if (origin.Using.HasValue)
					{
						@using.Value = origin.Using.Value;
					}
				}
			}

			public override int TypeId => HvConstants.OpenStatement;

			public SqlName CursorName
			{
				get => cursorName.Value;
				set => cursorName.SetValue(value ?? throw new ArgumentNullException("value", "CursorName value can't be null."), this);
			}

			public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref cursorName);
			}

			public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				cursorName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetCursorNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.cursorName);
			}

			public HvQueryOrExpression QueryOrExpr
			{
				get => queryOrExpr.Value;
				set => queryOrExpr.SetValue(value ?? throw new ArgumentNullException("value", "QueryOrExpr value can't be null."), this);
			}

			public TBuilder GetQueryOrExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : HvQueryOrExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref queryOrExpr);
			}

			public void SetQueryOrExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvQueryOrExpression
			{
				queryOrExpr.SetBuilder(builder, this);
			}

			public MemberProxy<HvQueryOrExpression> GetQueryOrExprSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.queryOrExpr);
			}

			public SqlUsing Using
			{
				get => @using.Value;
				// Unlike CursorName and QueryOrExpr, null is accepted, since USING is optional.
				set => @using.SetValue(value, this);
			}

			public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlUsing
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref @using);
			}

			public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
			{
				@using.SetBuilder(builder, this);
			}

			public MemberProxy<SqlUsing> GetUsingSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.@using);
			}

			protected override HvOpenStatement BuildImpl()
			{
				if (Origin != null)
				{
					// The Option is always passed with HasValue true, so Copy takes the builder's
					// Using instead of keeping the origin's.
					return Origin.Copy(cursorName.GetValue(), queryOrExpr.GetValue(), Option.New(@using.GetValue()), CopyTrackerToken);
				}
				try
				{
					// Only CursorName, QueryOrExpr, Using and Comments are passed; Open and For
					// are not.
					return HvEmit.Instance.OpenStatement(cursorName.GetValue(), queryOrExpr.GetValue(), @using.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
