/*
 * Represents one pivot or unpivot operation as a syntax-tree node: it extends the ANSI
 * SqlPivotOperation with a single extra optional child, DefaultOnNull. Its nine children have a
 * fixed order that GetSlot, the nested Serializer and CreateObject all share, with DefaultOnNull
 * sitting between WithAggregateFunctionList and Rpar. The internal constructors validate the
 * required members and then hand off to protected constructors, which store DefaultOnNull and pass
 * everything else to the base. Copy, Replace and Builder.BuildImpl all produce new nodes through
 * SfEmit.Instance rather than calling a constructor directly. The Builder holds mutable member
 * state, either as finished nodes or as nested builders, and turns it into an immutable node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
	public partial class SfPivotOperation : AnsiSql.AST.SqlPivotOperation
	{
	    /// <summary>
	    /// Optional child that GetSlot exposes at index 5, directly after
	    /// WithAggregateFunctionList, and that the Serializer writes in the same position.
	    /// </summary>
	    [AfterAttribute("WithAggregateFunctionList")]
	    public readonly Zenletia.Common.AST.Option< SfPivotDefaultOnNull > DefaultOnNull;
	        public const string NodeName = "PivotOperation";
	        static readonly Nil InitToken;
	        static NodeFactory factory = null;
        /// <summary>
        /// Returned as Key by the nested Serializer below.
        /// </summary>
        const long uniqueKey = 639276724022939052;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so the null check happens
		/// before any base constructor code executes. It either throws or returns true, so the
		/// conditional always forwards pivotUnpivot unchanged. The trailing 0 selects the protected
		/// overload that takes the unused int.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal SfPivotOperation(AnsiSql.AST.SqlPivotUnpivotKeyword pivotUnpivot, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> aggregateFunctionList, AnsiSql.AST.SqlPivotForClause @for, Option<AnsiSql.AST.SqlWithAggregateFunctionList> withAggregateFunctionList, Option< SfPivotDefaultOnNull > defaultOnNull, AnsiSql.AST.SqlPunctuator rpar, Option<AnsiSql.AST.SqlAsClause> asDerivedTableName, Option<AnsiSql.AST.SqlColumnNameList> derivedColumnList) 
			: this(MemberValidation(pivotUnpivot, lpar, aggregateFunctionList, @for, rpar) ? pivotUnpivot : null, lpar, aggregateFunctionList, @for, withAggregateFunctionList, defaultOnNull
			, rpar, asDerivedTableName, derivedColumnList, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(AnsiSql.AST.SqlPivotUnpivotKeyword pivotUnpivot, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> aggregateFunctionList, AnsiSql.AST.SqlPivotForClause @for, AnsiSql.AST.SqlPunctuator rpar)
		{
			// The nested conditionals report only the first null required member, in parameter
			// order; for example, if lpar and rpar are both null, the name is "Lpar". Option
			// parameters are not checked, because an absent optional child is a legal state.
			String name =
				(  pivotUnpivot == null ? "PivotUnpivot" : 
				(  lpar == null ? "Lpar" : 
				(  aggregateFunctionList == null ? "AggregateFunctionList" : 
				(  @for == null ? "For" : 
				(  rpar == null ? "Rpar" :
                   null))))); 
			
			// The member name becomes the exception's parameter name, so callers can see which
			// required child was missing.
			if (name != null) 
				throw new ArgumentNullException(name, "SfPivotOperation must not contain null members.");

			return true;
		}

		/// <summary>
		/// Performs no null validation of its own. The Serializer's CreateObject calls it directly,
		/// and the int parameter exists only to give this signature a shape distinct from the
		/// internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfPivotOperation(AnsiSql.AST.SqlPivotUnpivotKeyword pivotUnpivot, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> aggregateFunctionList, AnsiSql.AST.SqlPivotForClause @for, Option<AnsiSql.AST.SqlWithAggregateFunctionList> withAggregateFunctionList, Option< SfPivotDefaultOnNull > defaultOnNull, AnsiSql.AST.SqlPunctuator rpar, Option<AnsiSql.AST.SqlAsClause> asDerivedTableName, Option<AnsiSql.AST.SqlColumnNameList> derivedColumnList, int __filler)
			: base(pivotUnpivot, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList, 0)
		{
			// Reading InitToken ties every construction path to the static field that the static
			// constructor fills from SfLanguageServices.InitToken.
			_ = InitToken;
			// DefaultOnNull is the only member this class stores itself; all the other children
			// live in the base class.
			DefaultOnNull = defaultOnNull;
		}

		/// <summary>
		/// Location-carrying counterpart of the validating constructor above, using the same
		/// validate-then-forward pattern before the protected constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfPivotOperation(AnsiSql.AST.SqlPivotUnpivotKeyword pivotUnpivot, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> aggregateFunctionList, AnsiSql.AST.SqlPivotForClause @for, Option<AnsiSql.AST.SqlWithAggregateFunctionList> withAggregateFunctionList, Option< SfPivotDefaultOnNull > defaultOnNull, AnsiSql.AST.SqlPunctuator rpar, Option<AnsiSql.AST.SqlAsClause> asDerivedTableName, Option<AnsiSql.AST.SqlColumnNameList> derivedColumnList, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(pivotUnpivot, lpar, aggregateFunctionList, @for, rpar) ? pivotUnpivot : null, lpar, aggregateFunctionList, @for, withAggregateFunctionList, defaultOnNull, rpar, asDerivedTableName, derivedColumnList)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfPivotOperation(ref LocationInfo locationInfo, AnsiSql.AST.SqlPivotUnpivotKeyword pivotUnpivot, AnsiSql.AST.SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> aggregateFunctionList, AnsiSql.AST.SqlPivotForClause @for, Option<AnsiSql.AST.SqlWithAggregateFunctionList> withAggregateFunctionList, Option< SfPivotDefaultOnNull > defaultOnNull, AnsiSql.AST.SqlPunctuator rpar, Option<AnsiSql.AST.SqlAsClause> asDerivedTableName, Option<AnsiSql.AST.SqlColumnNameList> derivedColumnList)
			: base(ref locationInfo, pivotUnpivot, lpar, aggregateFunctionList, @for, withAggregateFunctionList, rpar, asDerivedTableName, derivedColumnList)
		{
			_ = InitToken;
			DefaultOnNull = defaultOnNull;
		}

		/// <summary>
		/// Error-node path: only the location and the error flag reach the base, so DefaultOnNull
		/// keeps its default Option value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfPivotOperation(ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory to build an error node from raw text; no structured children are
		/// set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfPivotOperation(Sequence<PlainAtom> text)
			:base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode for a located error; it always passes isError as
		/// true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfPivotOperation(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfPivotOperation(PlainAtom node)
			:base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{
			get { return SfConstants.PivotOperation; }
		}

		/// <summary>
		/// Maps indices 0 through 8 to the children in source order. Required single children are
		/// filled after a cast to Atom or ICompound, while sequence and optional members fill
		/// themselves through their own Fill. Any other index throws, so SlotCount must stay equal
		/// to the number of cases here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return slot.Fill((Atom)PivotUnpivot);
			case 1: return slot.Fill((Atom)Lpar);
			case 2: return AggregateFunctionList.Fill(ref slot);
			case 3: return slot.Fill((ICompound)For);
			case 4: return WithAggregateFunctionList.Fill(ref slot);
			// The only slot this class adds; it shifts Rpar and the following members one index
			// later than their neighbours in the order.
			case 5: return DefaultOnNull.Fill(ref slot);
			case 6: return slot.Fill((Atom)Rpar);
			case 7: return AsDerivedTableName.Fill(ref slot);
			case 8: return DerivedColumnList.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 9; }
		}

		/// <summary>
		/// The factory is created on first access and then reused for all later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<SfPivotOperation, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Base-class copy hook. It passes null for the aggregate list and default (no value) for
		/// the two Option? arguments, so Copy keeps this node's current values for those. Only the
		/// keyword, the For clause, the derived table name and the column list can change through
		/// this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlPivotUnpivotClause CopyPivotUnpivotClause(SqlPivotUnpivotKeyword pivotUnpivot, SqlPivotForClause @for, Option<AnsiSql.AST.SqlAsClause>? asDerivedTableName, Option<SqlColumnNameList>? derivedColumnList, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(pivotUnpivot: pivotUnpivot, null, @for: @for, default(Option<AnsiSql.AST.SqlWithAggregateFunctionList>?), default(Option< SfPivotDefaultOnNull >?), asDerivedTableName: asDerivedTableName, derivedColumnList: derivedColumnList, trackerTokenSource: trackerTokenSource);
		}

		/// <summary>
		/// A null argument means keep the current member. For the Option? parameters, a non-null
		/// wrapper replaces the member with its contained Option, even if that Option is empty.
		/// Lpar and Rpar are always taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new SfPivotOperation Copy(AnsiSql.AST.SqlPivotUnpivotKeyword pivotUnpivot = null, Sequence<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> aggregateFunctionList = null, AnsiSql.AST.SqlPivotForClause @for = null, Option<AnsiSql.AST.SqlWithAggregateFunctionList>? withAggregateFunctionList = null, Option< SfPivotDefaultOnNull >? defaultOnNull = null, Option<AnsiSql.AST.SqlAsClause>? asDerivedTableName = null, Option<AnsiSql.AST.SqlColumnNameList>? derivedColumnList = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = SfEmit.Instance.CreatePivotOperation(pivotUnpivot ?? PivotUnpivot, Lpar, aggregateFunctionList ?? AggregateFunctionList, @for ?? For, withAggregateFunctionList != null ? withAggregateFunctionList.Value : WithAggregateFunctionList, defaultOnNull != null ? defaultOnNull.Value : DefaultOnNull, Rpar, asDerivedTableName != null ? asDerivedTableName.Value : AsDerivedTableName, derivedColumnList != null ? derivedColumnList.Value : DerivedColumnList);

			// Records the replacement against this node using the given token source, so callers
			// can relate the copy to its origin.
			TrackCopy(replacement, trackerTokenSource);

			return replacement;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Rebuilds the node from each child after the context has transformed it, passing the
			// children in the same order as the slots.
			return SfEmit.Instance.CreatePivotOperation(ctx.Apply(PivotUnpivot), ctx.Apply(Lpar), ctx.Apply(AggregateFunctionList), ctx.Apply(For), ctx.Apply(WithAggregateFunctionList), ctx.Apply(DefaultOnNull), ctx.Apply(Rpar), ctx.Apply(AsDerivedTableName), ctx.Apply(DerivedColumnList));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SfLanguageServices.Instance; }
		}

		/// <summary>
		/// Copies the shared token once per type; the constructors then read this field.
		/// </summary>
		static SfPivotOperation()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		/// <summary>
		/// Supplies error nodes (from a location or from raw text) and builders seeded from an
		/// existing node, so the generic factory API can produce this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfPivotOperation, Builder>
		{
			protected override SfPivotOperation CreateErrorNode(ref LocationInfo location)
			{
				return new SfPivotOperation(ref location);
			}

			protected override SfPivotOperation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfPivotOperation(text);
			}

			public override Builder CreateBuilder(SfPivotOperation node) 
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfPivotOperation>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject exactly, since each child
			/// is read back positionally.
			/// </summary>
			protected override void WriteChildren(SfPivotOperation node, SerializerContext ctx)
			{
				ctx.Write(node.PivotUnpivot);
				ctx.Write(node.Lpar);
				SequenceExt.Serialize(node.AggregateFunctionList, ctx);
				ctx.Write(node.For);
				node.WithAggregateFunctionList.Serialize(ctx);
				node.DefaultOnNull.Serialize(ctx);
				ctx.Write(node.Rpar);
				node.AsDerivedTableName.Serialize(ctx);
				node.DerivedColumnList.Serialize(ctx);
			}

			protected override SfPivotOperation CreateObject(SerializerContext ctx)
			{
				// Reads the children in the written order and uses the unvalidated protected
				// constructor, with 0 selecting that overload.
				return new SfPivotOperation((SqlPivotUnpivotKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma>.Read(ctx), (SqlPivotForClause)ctx.Read(), Option<SqlWithAggregateFunctionList>.Read(ctx), Option<SfPivotDefaultOnNull>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<SqlAsClause>.Read(ctx), Option<SqlColumnNameList>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new partial class Builder : CompoundBuilder<SfPivotOperation>
		{
			/// <summary>
			/// Seeds the builder's fields from origin. Optional members are copied only when they
			/// hold a value. Lpar and Rpar are not kept here; BuildImpl's Copy path takes them from
			/// Origin.
			/// </summary>
			public Builder(SfPivotOperation origin = null) : base(origin)
			{
				if (origin != null)
				{
					pivotUnpivot = origin.PivotUnpivot;
					aggregateFunctionList = origin.AggregateFunctionList;
					@for.Value = origin.For;
					if (origin.WithAggregateFunctionList.HasValue)
						withAggregateFunctionList.Value = origin.WithAggregateFunctionList.Value;
					if (origin.DefaultOnNull.HasValue)
						defaultOnNull.Value = origin.DefaultOnNull.Value;
					if (origin.AsDerivedTableName.HasValue)
						asDerivedTableName.Value = origin.AsDerivedTableName.Value;
					if (origin.DerivedColumnList.HasValue)
						derivedColumnList.Value = origin.DerivedColumnList.Value;
				}
			}

			public override int TypeId 
			{
				get { return SfConstants.PivotOperation; }
			}

			SqlPivotUnpivotKeyword pivotUnpivot;

			public new AnsiSql.AST.SqlPivotUnpivotKeyword PivotUnpivot
			{
				get {
					return pivotUnpivot;
				}
				set
				{
					// A null value is allowed only when the builder has an Origin, because Copy
					// then falls back to the origin's keyword through its ?? operator.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "PivotUnpivot value can't be null.");
					pivotUnpivot = value;
					SetModified();
				}
			}

			Sequence<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> aggregateFunctionList;
			SequenceBuilder<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> aggregateFunctionListBuilder;

			public SequenceBuilder<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> AggregateFunctionListBuilder
			{
				// Created lazily from the current list. Once it exists, BuildImpl uses its output
				// in place of the stored aggregateFunctionList.
				get { return aggregateFunctionListBuilder ?? (aggregateFunctionListBuilder = CreateSequenceBuilder(aggregateFunctionList)); }
			}

			public new Sequence<AnsiSql.AST.SqlAggregateExpressionAs, AnsiSql.AST.SqlComma> AggregateFunctionList
			{
				get { return aggregateFunctionList; }
				set 
				{ 
					aggregateFunctionList = value;
					SetModified();
					// Clearing the cached sequence builder makes the newly assigned list win at
					// build time.
					aggregateFunctionListBuilder = null;
				}
			}

			BaseBuilder.Member<AnsiSql.AST.SqlPivotForClause> @for;

			public new AnsiSql.AST.SqlPivotForClause For
			{
				get { return @for.Value; }
				// Unlike the optional members, For rejects null straight away.
				set { @for.SetValue(value ?? throw new ArgumentNullException("value", "For value can't be null."), this); }
			}

			public TBuilder GetForBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AnsiSql.AST.SqlPivotForClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands out a nested builder bound to the @for member; from then on, the member's
				// value at build time comes from that builder.
				return GetBuilder(factory, ref @for);
			}

			public new AnsiSql.AST.SqlPivotForClause.Builder GetForBuilder()
			{
				return GetForBuilder<
					AnsiSql.AST.SqlPivotForClause,
					AnsiSql.AST.SqlPivotForClause.Builder>(AnsiSql.AST.SqlPivotForClause.Factory);
			}

            public void SetForBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlPivotForClause
			{
				@for.SetBuilder(builder, this);
			}

            public MemberProxy<AnsiSql.AST.SqlPivotForClause> GetForSlot()
            {
                // The lambda returns the member by reference, so the proxy reads and writes this
                // builder's field rather than a copy.
                return CreateMemberProxy<Builder, AnsiSql.AST.SqlPivotForClause>(this, (Builder @this) => ref @this.@for);
            }

			BaseBuilder.Member<AnsiSql.AST.SqlWithAggregateFunctionList> withAggregateFunctionList;

			public new AnsiSql.AST.SqlWithAggregateFunctionList WithAggregateFunctionList
			{
				get { return withAggregateFunctionList.Value; }
				// Null is accepted here because this child is optional in the node.
				set { withAggregateFunctionList.SetValue(value, this); }
			}

			public TBuilder GetWithAggregateFunctionListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AnsiSql.AST.SqlWithAggregateFunctionList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref withAggregateFunctionList);
			}

			public new AnsiSql.AST.SqlWithAggregateFunctionList.Builder GetWithAggregateFunctionListBuilder()
			{
				return GetWithAggregateFunctionListBuilder<
					AnsiSql.AST.SqlWithAggregateFunctionList,
					AnsiSql.AST.SqlWithAggregateFunctionList.Builder>(AnsiSql.AST.SqlWithAggregateFunctionList.Factory);
			}

            public void SetWithAggregateFunctionListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlWithAggregateFunctionList
			{
				withAggregateFunctionList.SetBuilder(builder, this);
			}

            public MemberProxy<AnsiSql.AST.SqlWithAggregateFunctionList> GetWithAggregateFunctionListSlot()
            {
                return CreateMemberProxy<Builder, AnsiSql.AST.SqlWithAggregateFunctionList>(this, (Builder @this) => ref @this.withAggregateFunctionList);
            }

			BaseBuilder.Member< SfPivotDefaultOnNull > defaultOnNull;

			public SfPivotDefaultOnNull DefaultOnNull
			{
				get { return defaultOnNull.Value; }
				// Null is accepted, which leaves DefaultOnNull without a value unless a nested
				// builder supplies one.
				set { defaultOnNull.SetValue(value, this); }
			}

			public TBuilder GetDefaultOnNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SfPivotDefaultOnNull
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Like the other Get...Builder methods, this gives the member's nested builder
				// priority over its plain value when BuildImpl runs.
				return GetBuilder(factory, ref defaultOnNull);
			}
            public void SetDefaultOnNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfPivotDefaultOnNull
			{
				defaultOnNull.SetBuilder(builder, this);
			}

            public MemberProxy< SfPivotDefaultOnNull > GetDefaultOnNullSlot()
            {
                // Ref-returning lambda, the same pattern as the other slot proxies, so edits made
                // through the proxy land on this builder's field.
                return CreateMemberProxy<Builder, SfPivotDefaultOnNull>(this, (Builder @this) => ref @this.defaultOnNull);
            }

			BaseBuilder.Member<AnsiSql.AST.SqlAsClause> asDerivedTableName;

			public new AnsiSql.AST.SqlAsClause AsDerivedTableName
			{
				get { return asDerivedTableName.Value; }
				set { asDerivedTableName.SetValue(value, this); }
			}

			public TBuilder GetAsDerivedTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AnsiSql.AST.SqlAsClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Binds a nested builder to the derived table name; BuildImpl then calls its Build
				// instead of reading the stored value.
				return GetBuilder(factory, ref asDerivedTableName);
			}
            public void SetAsDerivedTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlAsClause
			{
				asDerivedTableName.SetBuilder(builder, this);
			}

            public MemberProxy<AnsiSql.AST.SqlAsClause> GetAsDerivedTableNameSlot()
            {
                return CreateMemberProxy<Builder, AnsiSql.AST.SqlAsClause>(this, (Builder @this) => ref @this.asDerivedTableName);
            }

			BaseBuilder.Member<AnsiSql.AST.SqlColumnNameList> derivedColumnList;

			public new AnsiSql.AST.SqlColumnNameList DerivedColumnList
			{
				get { return derivedColumnList.Value; }
				set { derivedColumnList.SetValue(value, this); }
			}

			public TBuilder GetDerivedColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AnsiSql.AST.SqlColumnNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Binds a nested builder to the derived column list, which takes precedence over
				// the stored value at build time.
				return GetBuilder(factory, ref derivedColumnList);
			}

			public new AnsiSql.AST.SqlColumnNameList.Builder GetDerivedColumnListBuilder()
			{
				return GetDerivedColumnListBuilder<
					AnsiSql.AST.SqlColumnNameList,
					AnsiSql.AST.SqlColumnNameList.Builder>(AnsiSql.AST.SqlColumnNameList.Factory);
			}

            public void SetDerivedColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlColumnNameList
			{
				derivedColumnList.SetBuilder(builder, this);
			}

            public MemberProxy<AnsiSql.AST.SqlColumnNameList> GetDerivedColumnListSlot()
            {
                return CreateMemberProxy<Builder, AnsiSql.AST.SqlColumnNameList>(this, (Builder @this) => ref @this.derivedColumnList);
            }

			/// <summary>
			/// With an Origin, the builder goes through Copy, so unset required members fall back
			/// to the origin and the copy is tracked with CopyTrackerToken. Each member prefers its
			/// nested builder's Build output over its stored value. Without an Origin, the node
			/// comes from SfEmit.Instance.PivotOperation, which takes For before the aggregate list
			/// and also receives the builder's comments.
			/// </summary>
			protected override SfPivotOperation BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(pivotUnpivot, aggregateFunctionListBuilder != null ? aggregateFunctionListBuilder.Build() : aggregateFunctionList, @for.GetValue(), Option.New(withAggregateFunctionList.Builder != null ? withAggregateFunctionList.Builder.Build() : withAggregateFunctionList.Value), Option.New(defaultOnNull.Builder != null ? defaultOnNull.Builder.Build() : defaultOnNull.Value), Option.New(asDerivedTableName.Builder != null ? asDerivedTableName.Builder.Build() : asDerivedTableName.Value), Option.New(derivedColumnList.Builder != null ? derivedColumnList.Builder.Build() : derivedColumnList.Value), trackerTokenSource: base.CopyTrackerToken);
				try
				{
					return SfEmit.Instance.PivotOperation(pivotUnpivot, @for.GetValue(), aggregateFunctionListBuilder != null ? aggregateFunctionListBuilder.Build() : aggregateFunctionList, withAggregateFunctionList.Builder != null ? withAggregateFunctionList.Builder.Build() : withAggregateFunctionList.Value, defaultOnNull.Builder != null ? defaultOnNull.Builder.Build() : defaultOnNull.Value, asDerivedTableName.Builder != null ? asDerivedTableName.Builder.Build() : asDerivedTableName.Value, derivedColumnList.Builder != null ? derivedColumnList.Builder.Build() : derivedColumnList.Value, base.Comments);
				}
				catch (ArgumentNullException e)
				{
					// Turns a null-argument failure from node creation into the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
