/*
 * Represents a CREATE VIEW statement as an immutable syntax-tree node with six children: the view
 * start, the view name, a sequence of view specifications, an optional AS keyword, an optional
 * query and a sequence of view options. Nodes are made through the internal constructors, which
 * reject null members, or through Copy, Replace, the serializer and the nested Builder, which all
 * route through SqlEmit or the protected constructors. The child order 0 to 5 is shared by
 * GetSlot, Replace, the serializer and the copy path, so the members must stay in step across all
 * of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
	[Category("DDL", true, false)]
	public class SqlCreateView : SqlDataDefinitionLanguage, ISqlCodeUnit, IScriptTopLevelElement, ICompound, IAst, IVisitable<IAst>, ILocatable, ISqlReferencingElement, ISqlNamedElement, IDynamicGrammarElement, ISqlTopLevelObject, ISqlTopLevelStatement, ISqlStatement, IStatement, ISqlCompound, ISql, ISqlObjectWithOptions, ISqlMineableObject, ISqlRowLocatorUseScope
	{
		public readonly SqlViewStart ViewStart;
		public readonly SqlName ViewName;
		/// <summary>
		/// Holds both the column-name list and other specification clauses; ColumnNameListClause
		/// picks the column list out of it.
		/// </summary>
		public readonly Sequence<ISqlViewSpecification> ViewSpecification;
		/// <summary>
		/// Present when the source had the AS keyword; the Builder and Copy model it as a bool?
		/// rather than as the keyword itself.
		/// </summary>
		public readonly Option<SqlKeyword> Aas;
		public readonly Option<SqlViewQuery> QueryExpression;
		public readonly Sequence<ISqlViewOption> ViewOptions;

		public const string NodeName = "CreateView";

		/// <summary>
		/// Cached on first access to Factory.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Identifies this node type's serializer through its Key property.
		/// </summary>
		private const long uniqueKey = 639276723485608245L;

		public virtual string CodeUnitCategory
		{
			get { return "VIEW"; }
		}

		/// <summary>
		/// Returns the first SqlColumnNameList in ViewSpecification, or null when no element is
		/// one; an empty sequence also gives null.
		/// </summary>
		public SqlColumnNameList ColumnNameListClause
		{
			get { return ViewSpecification.FirstOrDefault(clause => clause is SqlColumnNameList) as SqlColumnNameList; }
		}

		/// <summary>
		/// Same pattern as ColumnNameListClause, but searching ViewOptions for the first
		/// SqlViewWith.
		/// </summary>
		public SqlViewWith ViewWithClause
		{
			get { return ViewOptions.FirstOrDefault(clause => clause is SqlViewWith) as SqlViewWith; }
		}

		/// <summary>
		/// Delegates entirely to the view start, so the grammar element depends only on how the
		/// statement opens.
		/// </summary>
		public string GetGrammarElement(IElementsContext elementsContext)
		{
			return ViewStart.GetPartialGrammarElement(elementsContext);
		}

		public ISqlName GetName()
		{
			return ViewName;
		}

		public virtual ElementKind GetElementKind()
		{
			return ElementKind.CreateView;
		}

		/// <summary>
		/// Exposes the specification sequence, not ViewOptions, as this statement's configuration
		/// options.
		/// </summary>
		public IEnumerable<ISqlDdlOption> GetConfigurationOptions()
		{
			return ViewSpecification;
		}

		[ExcludeFromCodeCoverage]
		public SqlCreateView Copy(SqlViewStart viewStart = null, SqlName viewName = null, Sequence<ISqlViewSpecification> viewSpecification = null, bool? aas = null, Option<SqlViewQuery>? queryExpression = null, Sequence<ISqlViewOption> viewOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyCreateView(viewStart, viewName, viewSpecification, aas, queryExpression, viewOptions, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected virtual SqlCreateView CopyCreateView(SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification> viewSpecification, bool? aas, Option<SqlViewQuery>? queryExpression, Sequence<ISqlViewOption> viewOptions, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Each null argument keeps the current member. The aas flag is three-valued: null
			// keeps Aas as is, true puts in the Aas keyword, false gives an empty option; for
			// example Copy(aas: false) drops AS but keeps every other child.
			var copy = SqlEmit.Instance.CreateCreateView(
				viewStart ?? ViewStart,
				viewName ?? ViewName,
				viewSpecification ?? ViewSpecification,
				aas.HasValue ? (aas.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Aas : (Option<SqlKeyword>)Option.Empty) : Aas,
				queryExpression ?? QueryExpression,
				viewOptions ?? ViewOptions);
			// Links the new node to this one through the tracker token, if one is given.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// MemberValidation runs inside the argument list of the chained call, so null members are
		/// rejected before the base constructor runs; it returns true or throws, so viewStart is
		/// always what gets passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCreateView(SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification> viewSpecification, Option<SqlKeyword> aas, Option<SqlViewQuery> queryExpression, Sequence<ISqlViewOption> viewOptions)
			: this(MemberValidation(viewStart, viewName, viewSpecification, viewOptions) ? viewStart : null, viewName, viewSpecification, aas, queryExpression, viewOptions, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification> viewSpecification, Sequence<ISqlViewOption> viewOptions)
		{
			// Checks members in a fixed order and reports only the first null one; with viewStart
			// set and viewName null the exception names ViewName. Aas and QueryExpression are
			// options and are not checked.
			string missing = viewStart == null ? "ViewStart"
				: viewName == null ? "ViewName"
				: viewSpecification == null ? "ViewSpecification"
				: viewOptions == null ? "ViewOptions"
				: null;
			if (missing != null)
				throw new ArgumentNullException(missing, "SqlCreateView must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns members without validation, which is why the serializer uses it; __filler only
		/// tells this overload apart from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateView(SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification> viewSpecification, Option<SqlKeyword> aas, Option<SqlViewQuery> queryExpression, Sequence<ISqlViewOption> viewOptions, int __filler)
			: base(0)
		{
			ViewStart = viewStart;
			ViewName = viewName;
			ViewSpecification = viewSpecification;
			Aas = aas;
			QueryExpression = queryExpression;
			ViewOptions = viewOptions;
		}

		/// <summary>
		/// Same validation trick as the location-free internal constructor, with source location
		/// attached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCreateView(SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification> viewSpecification, Option<SqlKeyword> aas, Option<SqlViewQuery> queryExpression, Sequence<ISqlViewOption> viewOptions, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(viewStart, viewName, viewSpecification, viewOptions) ? viewStart : null, viewName, viewSpecification, aas, queryExpression, viewOptions)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCreateView(ref LocationInfo locationInfo, SqlViewStart viewStart, SqlName viewName, Sequence<ISqlViewSpecification> viewSpecification, Option<SqlKeyword> aas, Option<SqlViewQuery> queryExpression, Sequence<ISqlViewOption> viewOptions)
			: base(ref locationInfo, false)
		{
			ViewStart = viewStart;
			ViewName = viewName;
			ViewSpecification = viewSpecification;
			Aas = aas;
			QueryExpression = queryExpression;
			ViewOptions = viewOptions;
		}

		/// <summary>
		/// Error-node constructors leave every member at its default, so ViewStart and ViewName can
		/// be null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateView(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; the factory uses it when parsing fails.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateView(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlCreateView(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCreateView(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.CreateView; }
		}

		/// <summary>
		/// Exposes the children by position; index 2 to 5 delegate to the sequence or option so
		/// they can fill the slot themselves, and any index outside 0 to 5 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((ICompound)ViewStart);
				case 1:
					return slot.Fill((ICompound)ViewName);
				case 2:
					return ViewSpecification.Fill(ref slot);
				case 3:
					return Aas.Fill(ref slot);
				case 4:
					return QueryExpression.Fill(ref slot);
				case 5:
					return ViewOptions.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must match the number of cases handled in GetSlot.
			get { return 6; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlCreateView, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Builds a new node from the results the replacer context gives for each child, in slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateCreateView(
				ctx.Apply<SqlViewStart>(ViewStart),
				ctx.Apply<SqlName>(ViewName),
				ctx.Apply<ISqlViewSpecification>(ViewSpecification),
				ctx.Apply<SqlKeyword>(Aas),
				ctx.Apply<SqlViewQuery>(QueryExpression),
				ctx.Apply<ISqlViewOption>(ViewOptions));
		}

		/// <summary>
		/// Supplies error nodes and builders to the generic factory machinery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlCreateView, Builder>
		{
			protected override SqlCreateView CreateErrorNode(ref LocationInfo location)
			{
				return new SqlCreateView(ref location);
			}

			protected override SqlCreateView CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlCreateView(text);
			}

			public override Builder CreateBuilder(SqlCreateView node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlCreateView>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in exactly this
			/// order or the casts will fail or misplace values.
			/// </summary>
			protected override void WriteChildren(SqlCreateView node, SerializerContext ctx)
			{
				ctx.Write<SqlViewStart>(node.ViewStart);
				ctx.Write<SqlName>(node.ViewName);
				SequenceExt.Serialize<ISqlViewSpecification>(node.ViewSpecification, ctx);
				node.Aas.Serialize(ctx);
				node.QueryExpression.Serialize(ctx);
				SequenceExt.Serialize<ISqlViewOption>(node.ViewOptions, ctx);
			}

			/// <summary>
			/// Passes 0 as the filler argument so the non-validating constructor is chosen.
			/// </summary>
			protected override SqlCreateView CreateObject(SerializerContext ctx)
			{
				return new SqlCreateView(
					(SqlViewStart)ctx.Read(),
					(SqlName)ctx.Read(),
					Sequence<ISqlViewSpecification>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlViewQuery>.Read(ctx),
					Sequence<ISqlViewOption>.Read(ctx),
					0);
			}
		}

		/// <summary>
		/// Collects member changes and builds either a copy of an origin node or a new node from
		/// scratch.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlCreateView>
		{
			/// <summary>
			/// Each Member holds either a value or a child builder, whichever was set last.
			/// </summary>
			private BaseBuilder.Member<SqlViewStart> viewStart;
			private BaseBuilder.Member<SqlName> viewName;
			/// <summary>
			/// A sequence value and its lazily created builder; BuildImpl prefers the builder's
			/// output when one exists.
			/// </summary>
			private Sequence<ISqlViewSpecification> viewSpecification;
			private SequenceBuilder<ISqlViewSpecification> viewSpecificationBuilder;
			private bool? aas;
			private BaseBuilder.Member<SqlViewQuery> queryExpression;
			private Sequence<ISqlViewOption> viewOptions;
			private SequenceBuilder<ISqlViewOption> viewOptionsBuilder;

			/// <summary>
			/// With an origin, aas is set to true only when the origin has AS and is otherwise left
			/// null, which Copy reads as keep the origin's value.
			/// </summary>
			public Builder(SqlCreateView origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					viewStart.Value = origin.ViewStart;
					viewName.Value = origin.ViewName;
					viewSpecification = origin.ViewSpecification;
					if (origin.Aas.HasValue)
						aas = origin.Aas.HasValue;
					if (origin.QueryExpression.HasValue)
						queryExpression.Value = origin.QueryExpression.Value;
					viewOptions = origin.ViewOptions;
				}
			}

			public override int TypeId
			{
				get { return SqlConstants.CreateView; }
			}

			public SqlViewStart ViewStart
			{
				get { return viewStart.Value; }
				// Required member: null is rejected here rather than at build time.
				set { viewStart.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ViewStart value can't be null."), this); }
			}

			public TBuilder GetViewStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlViewStart
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlViewStart, TNode, TBuilder>(factory, ref viewStart);
			}

			public void SetViewStartBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlViewStart
			{
				viewStart.SetBuilder((IAstBuilder<SqlViewStart>)builder, this);
			}

			public MemberProxy<SqlViewStart> GetViewStartSlot()
			{
				// Hands out a by-ref accessor to the backing member so callers can read or replace
				// it later through the proxy.
				return BaseBuilder.CreateMemberProxy<Builder, SqlViewStart>(this, builder => ref builder.viewStart);
			}

			public SqlName ViewName
			{
				get { return viewName.Value; }
				set { viewName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ViewName value can't be null."), this); }
			}

			public TBuilder GetViewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref viewName);
			}

			public void SetViewNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				viewName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetViewNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.viewName);
			}

			public SequenceBuilder<ISqlViewSpecification> ViewSpecificationBuilder
			{
				// Seeded from the current sequence on first access; later access returns the same
				// builder until ViewSpecification is set again.
				get { return viewSpecificationBuilder ?? (viewSpecificationBuilder = CreateSequenceBuilder<ISqlViewSpecification>(viewSpecification)); }
			}

			public Sequence<ISqlViewSpecification> ViewSpecification
			{
				get { return viewSpecification; }
				set
				{
					viewSpecification = value;
					SetModified();
					// Discards the pending builder so its edits cannot override the sequence just
					// assigned.
					viewSpecificationBuilder = null;
				}
			}

			/// <summary>
			/// Null means leave as is when copying; true or false asks for AS to be added or
			/// removed.
			/// </summary>
			public bool? Aas
			{
				get { return aas; }
				set
				{
					aas = value;
					SetModified();
				}
			}

			public SqlViewQuery QueryExpression
			{
				get { return queryExpression.Value; }
				// No null check, since the query is optional.
				set { queryExpression.SetValue(value, this); }
			}

			public TBuilder GetQueryExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlViewQuery
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlViewQuery, TNode, TBuilder>(factory, ref queryExpression);
			}

			public void SetQueryExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlViewQuery
			{
				queryExpression.SetBuilder((IAstBuilder<SqlViewQuery>)builder, this);
			}

			public MemberProxy<SqlViewQuery> GetQueryExpressionSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlViewQuery>(this, builder => ref builder.queryExpression);
			}

			public SequenceBuilder<ISqlViewOption> ViewOptionsBuilder
			{
				get { return viewOptionsBuilder ?? (viewOptionsBuilder = CreateSequenceBuilder<ISqlViewOption>(viewOptions)); }
			}

			public Sequence<ISqlViewOption> ViewOptions
			{
				get { return viewOptions; }
				set
				{
					viewOptions = value;
					SetModified();
					viewOptionsBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, builds through Copy so unchanged members are kept and the copy is
			/// tracked; without one, builds a fresh node through SqlEmit.
			/// </summary>
			protected override SqlCreateView BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						viewStart.GetValue(),
						viewName.GetValue(),
						viewSpecificationBuilder?.Build() ?? viewSpecification,
						aas,
						Option.New<SqlViewQuery>(queryExpression.Builder?.Build() ?? queryExpression.Value),
						viewOptionsBuilder?.Build() ?? viewOptions,
						CopyTrackerToken);
				}
				// Only this path catches ArgumentNullException; a null required member on the
				// origin path is not rewritten.
				try
				{
					return SqlEmit.Instance.CreateView(
						viewStart.GetValue(),
						viewName.GetValue(),
						viewSpecificationBuilder?.Build() ?? viewSpecification,
						aas,
						queryExpression.Builder?.Build() ?? queryExpression.Value,
						viewOptionsBuilder?.Build() ?? viewOptions,
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Turns the null-argument exception into the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
