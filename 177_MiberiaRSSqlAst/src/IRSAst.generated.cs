/*
 * Defines two syntax tree node types for an RS SQL dialect: an ANALYZE statement that extends the
 * Pg form with an all-or-predicate keyword and a columns keyword, and an APPROXIMATE COUNT
 * function expression. Once built, a node's children are exposed through numbered slots and are
 * recreated through Copy and Replace via RSEmit. A nested serializer writes the children and reads
 * them back in a fixed order. A nested Builder collects edits and produces a new node, either by
 * copying an origin node or by asking RSEmit for a fresh one. Validating constructors reject null
 * children, while the filler-taking constructors that the serializer uses skip that check.
 */
#pragma warning disable
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
	#region RSAnalyzeStatement
	[GrammarElement("ANALYZE", true, false), Category("Statement", true, false)]
	public class RSAnalyzeStatement : PgAnalyzeStatement
	{
		public const string NodeName = "AnalyzeStatement";
		public readonly RSAllOrPredicateKeyword AllOrPredicate;
		public readonly SqlKeyword Columns;
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723832960092L;

		/// <summary>
		/// Runs MemberValidation inside the constructor initializer, so a null child throws before
		/// the base constructor runs. Validation returns true, so the first argument passes
		/// unchanged into the protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSAnalyzeStatement(PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn, RSAllOrPredicateKeyword allOrPredicate, SqlKeyword columns) : this(MemberValidation(analyze, analyzeOptions, tableColumn, allOrPredicate, columns) ? analyze : null, analyzeOptions, tableColumn, allOrPredicate, columns, 0) { }

		/// <summary>
		/// Checks children in declaration order and names only the first null one. For example,
		/// with analyze set but tableColumn and columns both null, the exception names TableColumn.
		/// It never returns false; its bool result only lets it sit inside a constructor
		/// initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn, RSAllOrPredicateKeyword allOrPredicate, SqlKeyword columns)
		{
			var name = analyze == null ? "Analyze" :
						analyzeOptions == null ? "AnalyzeOptions" :
						tableColumn == null ? "TableColumn" :
						allOrPredicate == null ? "AllOrPredicate" :
						columns == null ? "Columns" :
			null as string;
			if (name != null) throw new ArgumentNullException(name, "RSAnalyzeStatement must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns children without any null check. The trailing int only makes this signature
		/// differ from the validating internal constructor, and the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSAnalyzeStatement(PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn, RSAllOrPredicateKeyword allOrPredicate, SqlKeyword columns, int __filler) : base(analyze, analyzeOptions, tableColumn, 0)
		{
			_ = InitToken;
			this.AllOrPredicate = allOrPredicate;
			this.Columns = columns;
		}

		/// <summary>
		/// Applies the same validation as the other internal constructor, but passes the source
		/// location through to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSAnalyzeStatement(PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn, RSAllOrPredicateKeyword allOrPredicate, SqlKeyword columns, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(analyze, analyzeOptions, tableColumn, allOrPredicate, columns) ? analyze : null, analyzeOptions, tableColumn, allOrPredicate, columns) { }

		[ExcludeFromCodeCoverage]
		protected RSAnalyzeStatement(ref LocationInfo locationInfo, PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn, RSAllOrPredicateKeyword allOrPredicate, SqlKeyword columns) : base(ref locationInfo, analyze, analyzeOptions, tableColumn)
		{
			_ = InitToken;
			this.AllOrPredicate = allOrPredicate;
			this.Columns = columns;
		}

		/// <summary>
		/// These constructors never assign AllOrPredicate or Columns, so both stay null. They back
		/// the error nodes made by NodeFactory and text-only nodes, so code that reads these fields
		/// must allow for null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSAnalyzeStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal RSAnalyzeStatement(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal RSAnalyzeStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected RSAnalyzeStatement(PlainAtom node) : base(node) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType => RSConstants.AnalyzeStatement;

		/// <summary>
		/// Maps slot indexes to children in source order: 0 Analyze, 1 AnalyzeOptions, 2
		/// TableColumn, 3 AllOrPredicate, 4 Columns. The two sequences fill the slot through their
		/// own Fill. Any other index throws, so SlotCount must stay equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Analyze);
				case 1: return this.AnalyzeOptions.Fill(ref slot);
				case 2: return this.TableColumn.Fill(ref slot);
				case 3: return slot.Fill(this.AllOrPredicate);
				case 4: return slot.Fill(Columns);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;
		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<RSAnalyzeStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument means keep this node's current child, so Copy cannot clear a child.
		/// Columns has no parameter and is always carried over. RSEmit builds the result, which is
		/// then registered with TrackCopy against the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSAnalyzeStatement Copy(PgAnalyseOrAnalyzeKeyword analyze = null, Sequence<IPgAnalyzeOption> analyzeOptions = null, Sequence<IPgAnalyzeTableColumn> tableColumn = null, RSAllOrPredicateKeyword allOrPredicate = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var translated = RSEmit.Instance.CreateAnalyzeStatement(
				analyze: analyze == null ? Analyze : analyze,
				analyzeOptions: analyzeOptions == null ? AnalyzeOptions : analyzeOptions,
				tableColumn: tableColumn == null ? TableColumn : tableColumn,
				allOrPredicate: allOrPredicate == null ? AllOrPredicate : allOrPredicate,
				columns: Columns);
			TrackCopy(translated, trackerTokenSource);
			return translated;
		}

		/// <summary>
		/// Rebuilds the node with every child passed through the replacer context, including
		/// Columns, which Copy cannot change. Columns is applied with an explicit SqlKeyword type
		/// argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var translated = RSEmit.Instance.CreateAnalyzeStatement(
				analyze: ctx.Apply(Analyze),
				analyzeOptions: ctx.Apply(AnalyzeOptions),
				tableColumn: ctx.Apply(TableColumn),
				allOrPredicate: ctx.Apply(AllOrPredicate),
				columns: ctx.Apply<SqlKeyword>(Columns));
			return translated;
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => RSLanguageServices.Instance;

		/// <summary>
		/// Copies the language's shared InitToken once for this type; each instance constructor
		/// reads the field.
		/// </summary>
		static RSAnalyzeStatement()
		{
			InitToken = RSLanguageServices.InitToken;
		}

		/// <summary>
		/// Error nodes built here carry no child values, only a location or raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSAnalyzeStatement, Builder>
		{
			protected override RSAnalyzeStatement CreateErrorNode(ref LocationInfo location) => new RSAnalyzeStatement(ref location);
			protected override RSAnalyzeStatement CreateErrorNode(Sequence<PlainAtom> text) => new RSAnalyzeStatement(text);
			public override Builder CreateBuilder(RSAnalyzeStatement node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSAnalyzeStatement>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Write order must match the read order in CreateObject exactly: Analyze,
			/// AnalyzeOptions, TableColumn, AllOrPredicate, Columns. Swapping two writes would hand
			/// the wrong child to each cast on reading.
			/// </summary>
			protected override void WriteChildren(RSAnalyzeStatement node, SerializerContext ctx)
			{
				ctx.Write(node.Analyze);
				node.AnalyzeOptions.Serialize(ctx);
				node.TableColumn.Serialize(ctx);
				ctx.Write(node.AllOrPredicate);
				ctx.Write(node.Columns);
			}

			/// <summary>
			/// Reads the children back in write order and calls the filler constructor, so
			/// deserialized nodes skip null validation.
			/// </summary>
			protected override RSAnalyzeStatement CreateObject(SerializerContext ctx) => new RSAnalyzeStatement(
				(PgAnalyseOrAnalyzeKeyword)ctx.Read(),
				Sequence<IPgAnalyzeOption>.Read(ctx),
				Sequence<IPgAnalyzeTableColumn>.Read(ctx),
				(RSAllOrPredicateKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				0);
		}

		/// <summary>
		/// Columns has no member here. On an origin it comes through Copy, and a fresh build
		/// through RSEmit.AnalyzeStatement receives no columns argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSAnalyzeStatement>
		{
			/// <summary>
			/// Fields start from the origin's values when one is given; otherwise they start null.
			/// </summary>
			PgAnalyseOrAnalyzeKeyword analyze;
			Sequence<IPgAnalyzeOption> analyzeOptions;
			SequenceBuilder<IPgAnalyzeOption> analyzeOptionsBuilder;
			Sequence<IPgAnalyzeTableColumn> tableColumn;
			SequenceBuilder<IPgAnalyzeTableColumn> tableColumnBuilder;
			RSAllOrPredicateKeyword allOrPredicate;

			public Builder(RSAnalyzeStatement origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.analyze = origin.Analyze;
					this.analyzeOptions = origin.AnalyzeOptions;
					this.tableColumn = origin.TableColumn;
					this.allOrPredicate = origin.AllOrPredicate;
				}
			}
			public override int TypeId => RSConstants.AnalyzeStatement;

			public PgAnalyseOrAnalyzeKeyword Analyze
			{
				get => this.analyze;
				set
				{
					// Null is rejected only on a fresh builder. With an origin, null is allowed
					// and means keep the origin's keyword, because BuildImpl hands it to Copy,
					// which treats null as unchanged.
					if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Analyze value can't be null.");
					this.analyze = value;
					SetModified();
				}
			}

			/// <summary>
			/// Created lazily from the current sequence. Once created, its Build result takes
			/// precedence over the stored sequence in BuildImpl.
			/// </summary>
			public SequenceBuilder<IPgAnalyzeOption> AnalyzeOptionsBuilder => this.analyzeOptionsBuilder ?? (this.analyzeOptionsBuilder = CreateSequenceBuilder(this.analyzeOptions));

			public Sequence<IPgAnalyzeOption> AnalyzeOptions
			{
				get => this.analyzeOptions;
				set
				{
					this.analyzeOptions = value;
					SetModified();
					// Dropping the sequence builder makes BuildImpl use the sequence just assigned
					// instead of edits made through an earlier builder.
					this.analyzeOptionsBuilder = null;
				}
			}

			public SequenceBuilder<IPgAnalyzeTableColumn> TableColumnBuilder => this.tableColumnBuilder ?? (this.tableColumnBuilder = CreateSequenceBuilder(this.tableColumn));

			public Sequence<IPgAnalyzeTableColumn> TableColumn
			{
				get => this.tableColumn;
				set
				{
					this.tableColumn = value;
					SetModified();
					// As with AnalyzeOptions, discarding the builder lets the newly assigned
					// sequence win at build time.
					this.tableColumnBuilder = null;
				}
			}

			public RSAllOrPredicateKeyword AllOrPredicate
			{
				get => this.allOrPredicate;
				set
				{
					if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "AllOrPredicate value can't be null.");
					this.allOrPredicate = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, edits go through Copy, so unset or null members keep the origin's
			/// values; for example, setting Analyze to null still yields the origin's keyword.
			/// Without an origin, RSEmit.AnalyzeStatement builds a fresh node with the builder's
			/// comments. A null required member then becomes the builder's missing-member exception
			/// rather than the raw ArgumentNullException.
			/// </summary>
			protected override RSAnalyzeStatement BuildImpl()
			{
				if (Origin != null) return Origin.Copy(
					analyze: this.analyze,
					analyzeOptions: this.analyzeOptionsBuilder?.Build() ?? analyzeOptions,
					tableColumn: this.tableColumnBuilder?.Build() ?? tableColumn,
					allOrPredicate: this.allOrPredicate,
					trackerTokenSource: CopyTrackerToken);
				try
				{
					return RSEmit.Instance.AnalyzeStatement(
						analyze: this.analyze,
						allOrPredicate: this.allOrPredicate,
						analyzeOptions: this.analyzeOptionsBuilder?.Build() ?? analyzeOptions,
						tableColumn: this.tableColumnBuilder?.Build() ?? tableColumn,
						comments: Comments);
	}
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}

	#endregion

	#region RSApproximateCountFunction
	[GrammarElement("APPROXIMATE COUNT", true, false), Category("Functions & Expressions", true, false)]
	public class RSApproximateCountFunction : SqlExpr, IRSAst
	{
		public const string NodeName = "ApproximateCountFunction";
		public readonly RSKeyword Approximate;
		public readonly SqlKeyword Count;
		public readonly SqlArgumentList ArgumentList;
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723832962274L;

		/// <summary>
		/// Marks the call as atomic in precedence, since it is a keyword pair followed by its own
		/// argument list.
		/// </summary>
		protected override Precedence Precedence => Precedence.Atomic;
		/// <summary>
		/// Validation runs first in the initializer chain. The first null among Approximate, Count
		/// and ArgumentList, in that order, is named in the exception.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSApproximateCountFunction(RSKeyword approximate, SqlKeyword count, SqlArgumentList argumentList) : this(MemberValidation(approximate, count, argumentList) ? approximate : null, count, argumentList, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(RSKeyword approximate, SqlKeyword count, SqlArgumentList argumentList)
		{
			var name = approximate == null ? "Approximate" :
						count == null ? "Count" :
						argumentList == null ? "ArgumentList" :
			null as string;
			if (name != null) throw new ArgumentNullException(name, "RSApproximateCountFunction must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated constructor. The int only separates its signature from the validating one,
		/// and the serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSApproximateCountFunction(RSKeyword approximate, SqlKeyword count, SqlArgumentList argumentList, int __filler) : base(0)
		{
			_ = InitToken;
			this.Approximate = approximate;
			this.Count = count;
			this.ArgumentList = argumentList;
		}

		[ExcludeFromCodeCoverage]
		internal RSApproximateCountFunction(RSKeyword approximate, SqlKeyword count, SqlArgumentList argumentList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(approximate, count, argumentList) ? approximate : null, count, argumentList) { }

		[ExcludeFromCodeCoverage]
		protected RSApproximateCountFunction(ref LocationInfo locationInfo, RSKeyword approximate, SqlKeyword count, SqlArgumentList argumentList) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Approximate = approximate;
			this.Count = count;
			this.ArgumentList = argumentList;
		}

		/// <summary>
		/// These constructors leave all three child fields null; NodeFactory uses them for error
		/// nodes and text-only nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSApproximateCountFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal RSApproximateCountFunction(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal RSApproximateCountFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected RSApproximateCountFunction(PlainAtom node) : base(node) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType => RSConstants.ApproximateCountFunction;

		/// <summary>
		/// Slots 0 to 2 hold Approximate, Count and ArgumentList. Any other index throws, so
		/// SlotCount must stay 3 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Approximate);
				case 1: return slot.Fill(Count);
				case 2: return slot.Fill(ArgumentList);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		[ExcludeFromCodeCoverage]
		public static Factory<RSApproximateCountFunction, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only the argument list can be swapped. Both keywords are reused, and a null argumentList
		/// keeps the current list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSApproximateCountFunction Copy(SqlArgumentList argumentList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var translated = RSEmit.Instance.CreateApproximateCountFunction(
				approximate: Approximate,
				count: Count,
				argumentList: argumentList == null ? ArgumentList : argumentList);
			TrackCopy(translated, trackerTokenSource);
			return translated;
		}

		/// <summary>
		/// Unlike Copy, this passes every child, the keywords included, through the replacer
		/// context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var translated = RSEmit.Instance.CreateApproximateCountFunction(
				approximate: ctx.Apply(Approximate),
				count: ctx.Apply<SqlKeyword>(Count),
				argumentList: ctx.Apply(ArgumentList));
			return translated;
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => RSLanguageServices.Instance;

		static RSApproximateCountFunction()
		{
			InitToken = RSLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSApproximateCountFunction, Builder>
		{
			protected override RSApproximateCountFunction CreateErrorNode(ref LocationInfo location) => new RSApproximateCountFunction(ref location);
			protected override RSApproximateCountFunction CreateErrorNode(Sequence<PlainAtom> text) => new RSApproximateCountFunction(text);
			public override Builder CreateBuilder(RSApproximateCountFunction node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSApproximateCountFunction>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Must stay in the same order as the casts in CreateObject: Approximate, Count,
			/// ArgumentList.
			/// </summary>
			protected override void WriteChildren(RSApproximateCountFunction node, SerializerContext ctx)
			{
				ctx.Write(node.Approximate);
				ctx.Write(node.Count);
				ctx.Write(node.ArgumentList);
			}

			/// <summary>
			/// Reads the children back in write order and uses the filler constructor, so null
			/// validation is skipped.
			/// </summary>
			protected override RSApproximateCountFunction CreateObject(SerializerContext ctx) => new RSApproximateCountFunction(
				(RSKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlArgumentList)ctx.Read(),
				0);
		}

		/// <summary>
		/// Only ArgumentList is editable. On an origin the keywords come through Copy; a fresh
		/// build gives RSEmit.ApproximateCountFunction only the argument list and comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSApproximateCountFunction>
		{
			/// <summary>
			/// Holds either a plain value or a nested builder. BuildImpl prefers the nested
			/// builder's result when one is present.
			/// </summary>
			BaseBuilder.Member<SqlArgumentList> argumentList;

			public Builder(RSApproximateCountFunction origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.argumentList.Value = origin.ArgumentList;
				}
			}
			public override int TypeId => RSConstants.ApproximateCountFunction;

			public SqlArgumentList ArgumentList
			{
				get => this.argumentList.Value;
				set
				{
					// Unlike the Analyze builder's setters, this rejects null even when an origin
					// is present.
					this.argumentList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ArgumentList value can't be null."), this);
				}
			}
			/// <summary>
			/// Obtains a nested builder for the argument list from the given factory, passing the
			/// member by reference. The parameterless overload below uses SqlArgumentList.Factory.
			/// </summary>
			public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref this.argumentList);
			public SqlArgumentList.Builder GetArgumentListBuilder() => GetArgumentListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
			public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList => this.argumentList.SetBuilder(builder, this);
			/// <summary>
			/// Exposes the member through a ref-returning accessor, so the slot can be read or set
			/// through a proxy.
			/// </summary>
			public MemberProxy<SqlArgumentList> GetArgumentListSlot() => CreateMemberProxy(this, (builder) => ref builder.argumentList);

			/// <summary>
			/// With an origin, builds through Copy, so the keywords are kept. Otherwise RSEmit
			/// builds a fresh node from the argument list and comments, and a missing member
			/// becomes the builder's missing-member exception.
			/// </summary>
			protected override RSApproximateCountFunction BuildImpl()
			{
				if (Origin != null) return Origin.Copy(
					argumentList: this.argumentList.Builder?.Build() ?? this.argumentList.Value,
					trackerTokenSource: CopyTrackerToken);
				try
				{
					return RSEmit.Instance.ApproximateCountFunction(
						argumentList: this.argumentList.Builder?.Build() ?? this.argumentList.Value,
						comments: Comments);
	}
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}

	#endregion

}
