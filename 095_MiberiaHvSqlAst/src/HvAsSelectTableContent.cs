// Added: the first commit uses this node class (HvEmit.CreateAsSelectTableContent, HvConstants.AsSelectTableContent, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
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
	/// <summary>
	/// CREATE TABLE ... [(columns)] [table options] AS subquery: the ANSI AS-subquery clause with the
	/// table options Hive allows between the column list and AS.
	/// </summary>
	public class HvAsSelectTableContent : SqlAsSubqueryClause, IHvAst
	{
		/// <summary>
		/// The one member this node adds to the ANSI AS-subquery clause. It sits in slot 1, between
		/// the column list and AS. The validating constructors reject null, but the error-node
		/// constructors leave it null.
		/// </summary>
		public readonly Sequence<ISqlCreateTableOption> TableOptions;

		public new const string NodeName = "AsSelectTableContent";

		/// <summary>
		/// Reading HvLanguageServices.InitToken here ties this type's static setup to the dialect's
		/// language services.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = HvLanguageServices.InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value, so it identifies this node type's serializer
		/// delegate. It must not match the key of any other serializer, such as the keyword nodes'
		/// neighbouring values.
		/// </summary>
		private const long uniqueKey = 639276723799000021L;

		/// <summary>
		/// MemberValidation runs inside the this() argument list, so the check happens before any
		/// base constructor. It either throws or returns true, which means columnNameList is passed
		/// on as given and the default branch is never used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvAsSelectTableContent(Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData)
			: this(MemberValidation(tableOptions, tableSubquery) ? columnNameList : default, tableOptions, aas, tableSubquery, withOrWithoutData, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<ISqlCreateTableOption> tableOptions, SqlSubQuery tableSubquery)
		{
			// Only the first null member is named. For example, with both members null the message
			// names "TableOptions".
			string missing =
				tableOptions == null ? "TableOptions" :
				tableSubquery == null ? "TableSubquery" :
				null;
			if (missing != null)
			{
				// The parameter name is the member name, which is how BuildImpl's catch can report
				// the missing member.
				throw new ArgumentNullException(missing, "HvAsSelectTableContent must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only gives this overload a signature distinct from the validating
		/// five-argument constructor. Callers such as the serializer reach member assignment
		/// without MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvAsSelectTableContent(Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData, int __filler)
			: base(columnNameList, aas, tableSubquery, withOrWithoutData, 0)
		{
			// The class has no static constructor, so its static initializers need not run until a
			// static field is read. This read makes them run before the node is used.
			_ = InitToken;
			TableOptions = tableOptions;
		}

		/// <summary>
		/// Same validation trick as the first constructor. The target overload takes locationInfo
		/// first only so that the two signatures differ.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvAsSelectTableContent(Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(tableOptions, tableSubquery) ? columnNameList : default, tableOptions, aas, tableSubquery, withOrWithoutData)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvAsSelectTableContent(ref LocationInfo locationInfo, Option<SqlColumnNameList> columnNameList, Sequence<ISqlCreateTableOption> tableOptions, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData)
			: base(ref locationInfo, columnNameList, aas, tableSubquery, withOrWithoutData)
		{
			// Forces the static initialization, as in the filler constructor.
			_ = InitToken;
			TableOptions = tableOptions;
		}

		/// <summary>
		/// Error node: TableOptions is not assigned and stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvAsSelectTableContent(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; TableOptions stays null here too.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvAsSelectTableContent(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always builds an error node, passing isError as true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvAsSelectTableContent(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvAsSelectTableContent(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.AsSelectTableContent;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 5.
			switch (index)
			{
				case 0:
					// Optional members fill the slot through their Option, so each decides how an
					// absent value appears.
					return ColumnNameList.Fill(ref slot);
				case 1:
					return TableOptions.Fill(ref slot);
				case 2:
					return Aas.Fill(ref slot);
				case 3:
					// TableSubquery is a plain required reference, not an Option, so the slot is
					// filled with it directly.
					return slot.Fill(TableSubquery);
				case 4:
					return WithOrWithoutData.Fill(ref slot);
				default:
					// Any index outside 0 to 4 throws, matching SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Hides the base factory so callers get builders typed for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<HvAsSelectTableContent, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvAsSelectTableContent Copy(Option<SqlColumnNameList>? columnNameList = null, Sequence<ISqlCreateTableOption> tableOptions = null, bool? aas = null, SqlSubQuery tableSubquery = null, Option<SqlDataFillingOption>? withOrWithoutData = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// aas is three-state. Null keeps the current Aas, true makes a new AS keyword through
			// SqlEmit, and false gives an empty Option. For example, Copy(aas: false) drops AS.
			// Because null means keep, tableOptions and tableSubquery cannot be cleared through
			// Copy.
			var copy = HvEmit.Instance.CreateAsSelectTableContent(columnNameList.HasValue ? columnNameList.Value : ColumnNameList, tableOptions ?? TableOptions, aas.HasValue ? aas.Value ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas) : Option<SqlKeyword>.Empty : Aas, tableSubquery ?? TableSubquery, withOrWithoutData.HasValue ? withOrWithoutData.Value : WithOrWithoutData);
			// Links the copy to this node using the tracker token source, when one is given.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from the five members in slot order after the context has
			// transformed each one.
			return HvEmit.Instance.CreateAsSelectTableContent(ctx.Apply(ColumnNameList), ctx.Apply(TableOptions), ctx.Apply(Aas), ctx.Apply(TableSubquery), ctx.Apply(WithOrWithoutData));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvAsSelectTableContent, Builder>
		{
			/// <summary>
			/// Location-only error node; see the constructor that forces isError.
			/// </summary>
			protected override HvAsSelectTableContent CreateErrorNode(ref LocationInfo location)
			{
				return new HvAsSelectTableContent(ref location);
			}

			protected override HvAsSelectTableContent CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvAsSelectTableContent(text);
			}

			public override Builder CreateBuilder(HvAsSelectTableContent node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<HvAsSelectTableContent>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvAsSelectTableContent node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.ColumnNameList.Serialize(ctx);
				// Written as a sequence, even when it is empty.
				node.TableOptions.Serialize(ctx);
				node.Aas.Serialize(ctx);
				// The required subquery goes through the context directly, with no Option wrapper.
				ctx.Write(node.TableSubquery);
				node.WithOrWithoutData.Serialize(ctx);
			}

			/// <summary>
			/// Reads members in the write order above: column list, options, AS, subquery, data
			/// option.
			/// </summary>
			protected override HvAsSelectTableContent CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvAsSelectTableContent(Option<SqlColumnNameList>.Read(ctx), Sequence<ISqlCreateTableOption>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlSubQuery)ctx.Read(), Option<SqlDataFillingOption>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<HvAsSelectTableContent>
		{
			/// <summary>
			/// Each Member holds either a value or a child builder for that member.
			/// </summary>
			private Member<SqlColumnNameList> columnNameList;
			private Sequence<ISqlCreateTableOption> tableOptions;
			/// <summary>
			/// Holds only whether AS is present, not the keyword node itself.
			/// </summary>
			private bool? aas;
			private Member<SqlSubQuery> tableSubquery;
			private Member<SqlDataFillingOption> withOrWithoutData;

			/// <summary>
			/// Copies the origin's members. Optional members are set only when present, so absent
			/// ones stay unset.
			/// </summary>
			public Builder(HvAsSelectTableContent origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.ColumnNameList.HasValue)
					{
						columnNameList.Value = origin.ColumnNameList.Value;
					}
					tableOptions = origin.TableOptions;
					// With an origin, aas is always true or false, never null. BuildImpl's Copy
					// call therefore always recreates AS from the flag instead of keeping the
					// original keyword.
					aas = origin.Aas.HasValue;
					tableSubquery.Value = origin.TableSubquery;
					if (origin.WithOrWithoutData.HasValue)
					{
						withOrWithoutData.Value = origin.WithOrWithoutData.Value;
					}
				}
			}

			public override int TypeId => HvConstants.AsSelectTableContent;

			public SqlColumnNameList ColumnNameList
			{
				get => columnNameList.Value;
				set => columnNameList.SetValue(value, this);
			}

			public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlColumnNameList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnNameList);
			}

			public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList
			{
				columnNameList.SetBuilder(builder, this);
			}

			public MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.columnNameList);
			}

			public Sequence<ISqlCreateTableOption> TableOptions
			{
				get => tableOptions;
				set
				{
					tableOptions = value;
					// Marks the builder modified, as the Member setters do through SetValue.
					SetModified();
				}
			}

			public bool? Aas
			{
				get => aas;
				set
				{
					aas = value;
					SetModified();
				}
			}

			public SqlSubQuery TableSubquery
			{
				get => tableSubquery.Value;
				// TableSubquery is required, so null is rejected at once rather than at build
				// time.
				set => tableSubquery.SetValue(value ?? throw new ArgumentNullException("value", "TableSubquery value can't be null."), this);
			}

			public TBuilder GetTableSubqueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSubQuery
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref tableSubquery);
			}

			public void SetTableSubqueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery
			{
				tableSubquery.SetBuilder(builder, this);
			}

			public MemberProxy<SqlSubQuery> GetTableSubquerySlot()
			{
				return CreateMemberProxy(this, builder => ref builder.tableSubquery);
			}

			public SqlDataFillingOption WithOrWithoutData
			{
				get => withOrWithoutData.Value;
				set => withOrWithoutData.SetValue(value, this);
			}

			public TBuilder GetWithOrWithoutDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataFillingOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref withOrWithoutData);
			}

			public void SetWithOrWithoutDataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataFillingOption
			{
				withOrWithoutData.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataFillingOption> GetWithOrWithoutDataSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.withOrWithoutData);
			}

			protected override HvAsSelectTableContent BuildImpl()
			{
				// With an origin, the build goes through Copy. There a null tableOptions keeps the
				// origin's options.
				if (Origin != null)
				{
					return Origin.Copy(Option.New(columnNameList.GetValue()), tableOptions, aas, tableSubquery.GetValue(), Option.New(withOrWithoutData.GetValue()), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter takes the subquery first and also receives
					// the builder's comments.
					return HvEmit.Instance.AsSelectTableContent(tableSubquery.GetValue(), columnNameList.GetValue(), tableOptions, aas, withOrWithoutData.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// A null-argument failure from construction is rethrown as the exception
					// GetMissingMemberException builds from it.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
