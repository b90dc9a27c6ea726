/*
 * Models one parsed table reference made of an optional library-prefix node, a keyword,
 * parentheses around an ON clause and an optional USING name/values node, and a required AS
 * clause. The generic tree machinery reaches the seven children by index, in one fixed order
 * shared by GetSlot, the serializer, Replace and Copy. Nodes come from the validating internal
 * constructors, from the serializer, from Copy and Replace (both through TdEmit), or from the
 * nested Builder, which holds editable members and either copies its origin or emits a new node.
 * Error nodes carry only a location or raw text and are made through NodeFactory.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdJsonPublishTableOperator : SqlTableReference, IT12DataAst
	{
		/// <summary>
		/// The two Option fields may be empty; the other five are checked for null by
		/// MemberValidation on the internal constructors, but the protected constructors store
		/// whatever they are given.
		/// </summary>
		public readonly Option<TdSysFnLibDot> TdSysfnlibDot;
		public readonly TdKeyword Json_Publish;
		public readonly SqlPunctuator Lpar;
		public readonly TdTableOperatorOnClause OnClause;
		public readonly Option<TdUsingNameValues> UsingNameValues;
		public readonly SqlPunctuator Rpar;
		public readonly SqlAsClause AsClause;

		public const string NodeName = "JsonPublishTableOperator";


		/// <summary>
		/// Checks the required members in declaration order and reports only the first null one, so
		/// with both lpar and rpar null the exception names "Lpar". It returns true so it can run
		/// inside a constructor-initializer expression.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TdKeyword json_Publish,
			SqlPunctuator lpar,
			TdTableOperatorOnClause onClause,
			SqlPunctuator rpar,
			SqlAsClause asClause)
		{
			var missing = json_Publish == null ? "Json_Publish" :
				lpar == null ? "Lpar" :
				onClause == null ? "OnClause" :
				rpar == null ? "Rpar" :
				asClause == null ? "AsClause" : null;
			if (missing != null)
				throw new System.ArgumentNullException(
					missing,
					"TdJsonPublishTableOperator must not contain null members.");
			return true;
		}


		/// <summary>
		/// MemberValidation either returns true or throws, so the ternary always passes
		/// tdSysfnlibDot on; this runs the checks before chaining. The trailing 0 selects the
		/// filler overload, which builds with base(0).
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdJsonPublishTableOperator(Option<TdSysFnLibDot> tdSysfnlibDot, TdKeyword json_Publish, SqlPunctuator lpar, TdTableOperatorOnClause onClause, Option<TdUsingNameValues> usingNameValues, SqlPunctuator rpar, SqlAsClause asClause) : this(MemberValidation(json_Publish, lpar, onClause, rpar, asClause) ? tdSysfnlibDot : default, json_Publish, lpar, onClause, usingNameValues, rpar, asClause, 0) { }

		/// <summary>
		/// Same validation as above, then chains to the location-carrying constructor, which marks
		/// the node as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdJsonPublishTableOperator(Option<TdSysFnLibDot> tdSysfnlibDot, TdKeyword json_Publish, SqlPunctuator lpar, TdTableOperatorOnClause onClause, Option<TdUsingNameValues> usingNameValues, SqlPunctuator rpar, SqlAsClause asClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(json_Publish, lpar, onClause, rpar, asClause) ? tdSysfnlibDot : default, json_Publish, lpar, onClause, usingNameValues, rpar, asClause) { }

		/// <summary>
		/// __filler only tells this signature apart from the others and is ignored. No validation
		/// happens here, and CreateObject relies on that when rebuilding from serialized data.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdJsonPublishTableOperator(
			Option<TdSysFnLibDot> tdSysfnlibDot,
			TdKeyword json_Publish,
			SqlPunctuator lpar,
			TdTableOperatorOnClause onClause,
			Option<TdUsingNameValues> usingNameValues,
			SqlPunctuator rpar,
			SqlAsClause asClause, int __filler)
			: base(0)
		{
			_ = InitToken;
			TdSysfnlibDot = tdSysfnlibDot;
			Json_Publish = json_Publish;
			Lpar = lpar;
			OnClause = onClause;
			UsingNameValues = usingNameValues;
			Rpar = rpar;
			AsClause = asClause;
		}

		/// <summary>
		/// Records the given location and passes isError as false, unlike the location-only
		/// constructor below, which passes true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdJsonPublishTableOperator(ref LocationInfo locationInfo, Option<TdSysFnLibDot> tdSysfnlibDot, TdKeyword json_Publish, SqlPunctuator lpar, TdTableOperatorOnClause onClause, Option<TdUsingNameValues> usingNameValues, SqlPunctuator rpar, SqlAsClause asClause)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			TdSysfnlibDot = tdSysfnlibDot;
			Json_Publish = json_Publish;
			Lpar = lpar;
			OnClause = onClause;
			UsingNameValues = usingNameValues;
			Rpar = rpar;
			AsClause = asClause;
		}

		/// <summary>
		/// Leaves every child field at its default; only the base node state and the error flag are
		/// set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdJsonPublishTableOperator(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds a node from raw text alone, with no children set; NodeFactory uses it for error
		/// nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdJsonPublishTableOperator(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Location-only error node: isError is true and every child field stays null or an empty
		/// Option.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdJsonPublishTableOperator(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdJsonPublishTableOperator(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Fills InitToken from TdLanguageServices; each instance constructor reads this field.
		/// </summary>
		static TdJsonPublishTableOperator()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.JsonPublishTableOperator;

		/// <summary>
		/// Index order here (0 library prefix through 6 AS clause) must match SlotCount,
		/// WriteChildren, CreateObject and Replace. The optional members fill the slot through
		/// their Option, and any index outside 0 to 6 throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return TdSysfnlibDot.Fill(ref slot);
				case 1: return slot.Fill(Json_Publish);
				case 2: return slot.Fill(Lpar);
				case 3: return slot.Fill(OnClause);
				case 4: return UsingNameValues.Fill(ref slot);
				case 5: return slot.Fill(Rpar);
				case 6: return slot.Fill(AsClause);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		/// <summary>
		/// Gives the generic AST code a way to make error nodes and Builders for this type without
		/// calling its protected constructors.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdJsonPublishTableOperator, Builder>
		{
			protected override TdJsonPublishTableOperator CreateErrorNode(ref LocationInfo location) =>
				new TdJsonPublishTableOperator(ref location);

			protected override TdJsonPublishTableOperator CreateErrorNode(Sequence<PlainAtom> text) =>
				new TdJsonPublishTableOperator(text);

			public override Builder CreateBuilder(TdJsonPublishTableOperator node) => new Builder(node);
		}

		/// <summary>
		/// Creates the factory on first access and reuses it after that.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdJsonPublishTableOperator, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer Key so serialized data can be routed back to this Serializer.
		/// </summary>
		private const long uniqueKey = 639312568287574252L;

		[ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<TdJsonPublishTableOperator>
		{
			public override long Key => TdJsonPublishTableOperator.uniqueKey;

			/// <summary>
			/// Writes children in slot order, with Option members writing through their own
			/// Serialize; CreateObject must read back in exactly this order.
			/// </summary>
			protected override void WriteChildren(TdJsonPublishTableOperator node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.TdSysfnlibDot.Serialize(ctx);
				ctx.Write(node.Json_Publish);
				ctx.Write(node.Lpar);
				ctx.Write(node.OnClause);
				node.UsingNameValues.Serialize(ctx);
				ctx.Write(node.Rpar);
				ctx.Write(node.AsClause);
			}

			/// <summary>
			/// Reads the seven children in write order and uses the filler constructor, so no null
			/// check runs on deserialized members.
			/// </summary>
			protected override TdJsonPublishTableOperator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TdJsonPublishTableOperator(
					Option<TdSysFnLibDot>.Read(ctx),
					(TdKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(TdTableOperatorOnClause)ctx.Read(),
					Option<TdUsingNameValues>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					(SqlAsClause)ctx.Read(),
					__filler : 0);
			}
		}

		/// <summary>
		/// A null argument keeps the current member, so to clear an Option member pass an empty
		/// Option, not null. Json_Publish, Lpar and Rpar are always reused from this node. The new
		/// node is made through TdEmit, and TrackCopy then records its link to this one using
		/// trackerTokenSource.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdJsonPublishTableOperator Copy(
			Option<TdSysFnLibDot>? tdSysfnlibDot = null,
			TdTableOperatorOnClause onClause = null,
			Option<TdUsingNameValues>? usingNameValues = null,
			SqlAsClause asClause = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var nodeToReturn = TdEmit.Instance.CreateJsonPublishTableOperator(
				tdSysfnlibDot ?? TdSysfnlibDot,
				Json_Publish,
				Lpar,
				onClause ?? OnClause,
				usingNameValues ?? UsingNameValues,
				Rpar,
				asClause ?? AsClause);

			this.TrackCopy(nodeToReturn, trackerTokenSource);
			return nodeToReturn;
		}

		/// <summary>
		/// Applies the replacer context to every child in slot order and emits a new node from the
		/// results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			TdEmit.Instance.CreateJsonPublishTableOperator(
				ctx.Apply(TdSysfnlibDot),
				ctx.Apply(Json_Publish),
				ctx.Apply(Lpar),
				ctx.Apply(OnClause),
				ctx.Apply(UsingNameValues),
				ctx.Apply(Rpar),
				ctx.Apply(AsClause));

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services => TdLanguageServices.Instance;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdJsonPublishTableOperator>
		{
			/// <summary>
			/// Each Member holds either a finished child value or a child builder; BuildImpl
			/// prefers the builder's output when one is set.
			/// </summary>
			Zenletia.Common.AST.BaseBuilder.Member<TdSysFnLibDot> tdSysfnlibDot;
			Zenletia.Common.AST.BaseBuilder.Member<TdTableOperatorOnClause> onClause;
			Zenletia.Common.AST.BaseBuilder.Member<TdUsingNameValues> usingNameValues;
			Zenletia.Common.AST.BaseBuilder.Member<SqlAsClause> asClause;

			/// <summary>
			/// Optional members are copied only when the origin's Option has a value, so an absent
			/// one stays unset here; the required ones are copied directly.
			/// </summary>
			public Builder(TdJsonPublishTableOperator origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.TdSysfnlibDot.HasValue) tdSysfnlibDot.Value = origin.TdSysfnlibDot.Value;
					onClause.Value = origin.OnClause;
					if (origin.UsingNameValues.HasValue) usingNameValues.Value = origin.UsingNameValues.Value;
					asClause.Value = origin.AsClause;
				}
			}

			public override int TypeId => TdConstants.JsonPublishTableOperator;

			public TdSysFnLibDot TdSysfnlibDot
			{
				get { return tdSysfnlibDot.Value; }
				set { tdSysfnlibDot.SetValue(value, this); }
			}

			public TBuilder GetTdSysfnlibDotBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdSysFnLibDot where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return (this as Zenletia.Common.AST.BaseBuilder.IBaseBuilder).GetBuilder<TdSysFnLibDot, TNode, TBuilder>(factory, ref tdSysfnlibDot); }

			public void SetTdSysfnlibDotBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdSysFnLibDot { tdSysfnlibDot.SetBuilder(builder, this); }

			/// <summary>
			/// The ref accessor lambda is created on first use and cached in a static field shared
			/// by all builders.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<TdSysFnLibDot> GetTdSysfnlibDotSlot() { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TdSysFnLibDot>(this, Accessor_tdSysfnlibDot ?? (Accessor_tdSysfnlibDot = b => ref b.tdSysfnlibDot)); }
			private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<TdSysFnLibDot, Builder> Accessor_tdSysfnlibDot;

			public TdTableOperatorOnClause OnClause
			{
				get { return onClause.Value; }
				set
				{
					// Required member: null is rejected here, while the optional setters accept
					// any value.
					if (value == null) throw new System.ArgumentNullException("value", "OnClause value can't be null."); onClause.SetValue(value, this);
				}
			}

			public TBuilder GetOnClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTableOperatorOnClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return (this as Zenletia.Common.AST.BaseBuilder.IBaseBuilder).GetBuilder<TdTableOperatorOnClause, TNode, TBuilder>(factory, ref onClause); }

			public void SetOnClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdTableOperatorOnClause { onClause.SetBuilder(builder, this); }

			public Zenletia.Common.AST.MemberProxy<TdTableOperatorOnClause> GetOnClauseSlot() { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TdTableOperatorOnClause>(this, Accessor_onClause ?? (Accessor_onClause = b => ref b.onClause)); }
			private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<TdTableOperatorOnClause, Builder> Accessor_onClause;

			public TdUsingNameValues UsingNameValues
			{
				get { return usingNameValues.Value; }
				set { usingNameValues.SetValue(value, this); }
			}

			public TBuilder GetUsingNameValuesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdUsingNameValues where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return (this as Zenletia.Common.AST.BaseBuilder.IBaseBuilder).GetBuilder<TdUsingNameValues, TNode, TBuilder>(factory, ref usingNameValues); }
			/// <summary>
			/// Shortcut that gets the child builder through TdUsingNameValues.Factory, so the
			/// caller needs no factory.
			/// </summary>
			public TdUsingNameValues.Builder GetUsingNameValuesBuilder() { return GetUsingNameValuesBuilder<TdUsingNameValues, TdUsingNameValues.Builder>(TdUsingNameValues.Factory); }

			public void SetUsingNameValuesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdUsingNameValues { usingNameValues.SetBuilder(builder, this); }

			public Zenletia.Common.AST.MemberProxy<TdUsingNameValues> GetUsingNameValuesSlot() { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TdUsingNameValues>(this, Accessor_usingNameValues ?? (Accessor_usingNameValues = b => ref b.usingNameValues)); }
			private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<TdUsingNameValues, Builder> Accessor_usingNameValues;

			public AnsiSql.AST.SqlAsClause AsClause
			{
				get { return asClause.Value; }
				set
				{
					// Required member, rejected when null like OnClause.
					if (value == null) throw new System.ArgumentNullException("value", "AsClause value can't be null."); asClause.SetValue(value, this);
				}
			}

			public TBuilder GetAsClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.AST.SqlAsClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return (this as Zenletia.Common.AST.BaseBuilder.IBaseBuilder).GetBuilder<AnsiSql.AST.SqlAsClause, TNode, TBuilder>(factory, ref asClause); }

			public void SetAsClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlAsClause { asClause.SetBuilder(builder, this); }

			public Zenletia.Common.AST.MemberProxy<AnsiSql.AST.SqlAsClause> GetAsClauseSlot() { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, AnsiSql.AST.SqlAsClause>(this, Accessor_asClause ?? (Accessor_asClause = b => ref b.asClause)); }
			private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<AnsiSql.AST.SqlAsClause, Builder> Accessor_asClause;

			/// <summary>
			/// With an origin, builds through Copy, so the keyword and punctuators come from the
			/// origin; each optional member takes its child builder's output if one is set,
			/// otherwise its stored value, and is wrapped with Option.New. Without an origin, a new
			/// node is emitted through TdEmit with the required members first and the builder's
			/// Comments last.
			/// </summary>
			protected override TdJsonPublishTableOperator BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						Option.New<TdSysFnLibDot>(tdSysfnlibDot.Builder?.Build() ?? tdSysfnlibDot.Value),
						onClause.GetValue(),
						Option.New<TdUsingNameValues>(usingNameValues.Builder?.Build() ?? usingNameValues.Value),
						asClause.GetValue(), CopyTrackerToken);
				}
				// A null required member surfaces from TdEmit as ArgumentNullException and is
				// rethrown as the exception from GetMissingMemberException.
				try
				{
					return TdEmit.Instance.JsonPublishTableOperator(
						onClause.GetValue(),
						asClause.GetValue(),
						tdSysfnlibDot.Builder?.Build() ?? tdSysfnlibDot.Value,
						usingNameValues.Builder?.Build() ?? usingNameValues.Value, Comments);
				}
				catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
