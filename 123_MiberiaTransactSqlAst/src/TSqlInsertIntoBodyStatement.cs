/*
 * Represents a T-SQL INSERT INTO body as an immutable syntax-tree node. It extends the ANSI SQL
 * insert body with an optional table hint, column list, OUTPUT clause and DEFAULT VALUES member.
 * Its seven children keep one fixed order, and GetSlot, the serializer's write and read, Copy and
 * Replace all follow it. Nodes come from the constructors (ordinary, located, error or raw-text
 * forms), from Copy and Replace through TSqlEmit, or from the nested Builder. The Builder collects
 * values or nested builders and then calls Copy when it started from an existing node, or TSqlEmit
 * otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	/// Base class for all TSQL-specific INSERT INTO ... statements.
	/// Reference: http://msdn.microsoft.com/en-us/library/ms174335.aspx
	/// </summary>
	public class TSqlInsertIntoBodyStatement : SqlInsertIntoBody
	{

		[After("InsertionTarget")]
		public readonly Option<TSqlWithTableHintClause> WithTableHint;
		/// <summary>
		/// Optional parenthesized column list; when present, GetInsertColumnList reads its inner
		/// expression sequence instead of the base result.
		/// </summary>
		public readonly Option<SqlParenthesizedExpr> ColumnList;
		public readonly Option<SqlOutputClause> OutputClause;
		/// <summary>
		/// Optional DEFAULT VALUES member; it is kept in addition to InsertBody, and nothing in
		/// this class makes the two exclusive.
		/// </summary>
		public readonly Option<SqlInsertValuesDefaultValues> DefaultValues;

		public const string NodeName = "InsertIntoBodyStatement";
		/// <summary>
		/// Reading this field in every constructor forces the type's static initializer to run, so
		/// TSqlLanguageServices.InitToken is evaluated before any node exists.
		/// </summary>
		private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		/// <summary>
		/// Cached NodeFactory, created on first read of the Factory property.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key, pairing serialized data with this node type.
		/// </summary>
		private const long uniqueKey = 639276723842347450L;

		/// <summary>
		/// Returns the inner comma-separated expressions of ColumnList when it is present; for
		/// example, `INSERT INTO t (a, b) ...` yields the sequence a, b, and with no column list
		/// the base class decides.
		/// </summary>
		public override Sequence<SqlExpr, SqlComma> GetInsertColumnList() {
			if (ColumnList.HasValue) {
				return ColumnList.Value.Expr;
			}
			return base.GetInsertColumnList();
		}

		#region Protected specializations

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlInsertionTarget insertionTarget)
		{
			if (insertionTarget == null)
				throw new ArgumentNullException(nameof(InsertionTarget), $"{nameof(TSqlInsertIntoBodyStatement)} must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Convenience overload without location info; it forwards to the protected overload with a
		/// filler of 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlInsertIntoBodyStatement(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<TSqlWithTableHintClause> withTableHint, Option<SqlParenthesizedExpr> columnList, Option<SqlOutputClause> outputClause, Option<SqlInsertValuesDefaultValues> defaultValues, Option<SqlInsertIntoValues> insertBody) : this(into, insertionTarget, withTableHint, columnList, outputClause, defaultValues, insertBody, 0) { }

		/// <summary>
		/// Reorders the arguments so the location info comes first, matching the protected located
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlInsertIntoBodyStatement(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<TSqlWithTableHintClause> withTableHint, Option<SqlParenthesizedExpr> columnList, Option<SqlOutputClause> outputClause, Option<SqlInsertValuesDefaultValues> defaultValues, Option<SqlInsertIntoValues> insertBody, ref LocationInfo locationInfo) : this(ref locationInfo, into, insertionTarget, withTableHint, columnList, outputClause, defaultValues, insertBody) { }

		/// <summary>
		/// Core unlocated constructor; the base receives only the INTO keyword, the target and the
		/// body, and the T-SQL-only members are stored here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlInsertIntoBodyStatement(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<TSqlWithTableHintClause> withTableHint, Option<SqlParenthesizedExpr> columnList, Option<SqlOutputClause> outputClause, Option<SqlInsertValuesDefaultValues> defaultValues, Option<SqlInsertIntoValues> insertBody, int __filler)
			: base(into, insertionTarget, insertBody, 0)
		{
			_ = InitToken;
			WithTableHint = withTableHint;
			ColumnList = columnList;
			OutputClause = outputClause;
			DefaultValues = defaultValues;
		}
		/// <summary>
		/// Located counterpart of the constructor above; it stores the same four T-SQL members
		/// after the base records the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlInsertIntoBodyStatement(ref LocationInfo locationInfo, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<TSqlWithTableHintClause> withTableHint, Option<SqlParenthesizedExpr> columnList, Option<SqlOutputClause> outputClause, Option<SqlInsertValuesDefaultValues> defaultValues, Option<SqlInsertIntoValues> insertBody)
			: base(ref locationInfo, into, insertionTarget, insertBody)
		{
			_ = InitToken;
			WithTableHint = withTableHint;
			ColumnList = columnList;
			OutputClause = outputClause;
			DefaultValues = defaultValues;
		}
		/// <summary>
		/// Builds a node carrying only location info and the given error flag, with every T-SQL
		/// member left at its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlInsertIntoBodyStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
		/// <summary>
		/// Wraps raw text atoms as a node; NodeFactory uses it to create error nodes from text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlInsertIntoBodyStatement(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
		/// <summary>
		/// Always passes true as the error flag; NodeFactory uses this overload for located error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlInsertIntoBodyStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected TSqlInsertIntoBodyStatement(PlainAtom node) : base(node) { _ = InitToken; }

		/// <summary>
		/// Same constant the Builder reports as TypeId, so nodes and builders agree on the node
		/// kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.InsertIntoBodyStatement; } }

		/// <summary>
		/// Exposes the children by position: 0 INTO, 1 target, 2 table hint, 3 column list, 4
		/// OUTPUT, 5 DEFAULT VALUES, 6 body. Indexes outside 0..6 throw, and SlotCount must stay 7
		/// to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index)
			{
				case 0: return Into.Fill(ref slot);
				// The insertion target is not an Option, so the slot is filled directly rather
				// than through Option.Fill.
				case 1: return slot.Fill(InsertionTarget);
				case 2: return WithTableHint.Fill(ref slot);
				case 3: return ColumnList.Fill(ref slot);
				case 4: return OutputClause.Fill(ref slot);
				case 5: return DefaultValues.Fill(ref slot);
				case 6: return InsertBody.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 7; } }

		/// <summary>
		/// Hides the base Factory so callers get builders and error nodes typed for this class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<TSqlInsertIntoBodyStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

		/// <summary>
		/// Supplies this class's error-node constructors and builders to the generic factory
		/// machinery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlInsertIntoBodyStatement, Builder>
		{
			protected override TSqlInsertIntoBodyStatement CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlInsertIntoBodyStatement(ref location);
			}

			protected override TSqlInsertIntoBodyStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlInsertIntoBodyStatement(text);
			}

			public override Builder CreateBuilder(TSqlInsertIntoBodyStatement node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization system can discover
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlInsertIntoBodyStatement> {
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in exactly the
			/// same sequence, or values would land in the wrong members.
			/// </summary>
			protected override void WriteChildren(TSqlInsertIntoBodyStatement node, SerializerContext ctx) {
				node.Into.Serialize(ctx);
				ctx.Write(node.InsertionTarget);
				node.WithTableHint.Serialize(ctx);
				node.ColumnList.Serialize(ctx);
				node.OutputClause.Serialize(ctx);
				node.DefaultValues.Serialize(ctx);
				node.InsertBody.Serialize(ctx);
			}

			protected override TSqlInsertIntoBodyStatement CreateObject(SerializerContext ctx) {
				// Uses the unlocated constructor with filler 0, so deserialized nodes carry no
				// location info.
				return new TSqlInsertIntoBodyStatement(
					Option<SqlKeyword>.Read(ctx),
					(SqlInsertionTarget)ctx.Read(),
					Option<TSqlWithTableHintClause>.Read(ctx),
					Option<SqlParenthesizedExpr>.Read(ctx),
					Option<SqlOutputClause>.Read(ctx),
					Option<SqlInsertValuesDefaultValues>.Read(ctx),
					Option<SqlInsertIntoValues>.Read(ctx),
					0);
			}
		}
		#endregion

		#region Copy

		/// <summary>
		/// Each null argument keeps the current member, and a supplied value replaces it. For into,
		/// true forces an INTO keyword and false removes it; for example, Copy(into: false) returns
		/// the same statement without INTO. The result is registered with TrackCopy using the
		/// optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlInsertIntoBodyStatement Copy(bool? into = null, SqlInsertionTarget insertionTarget = null, Option<TSqlWithTableHintClause>? withTableHint = null, Option<SqlParenthesizedExpr>? columnList = null, Option<SqlOutputClause>? outputClause = null, Option<SqlInsertValuesDefaultValues>? defaultValues = null, Option<SqlInsertIntoValues>? insertBody = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// A supplied Option value, even an empty one, replaces the member, so passing an empty
			// Option clears that clause.
			var copy = TSqlEmit.Instance.CreateInsertIntoBodyStatement(into.HasValue ? (into.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Into : (Option<SqlKeyword>)Option.Empty) : Into, insertionTarget ?? InsertionTarget, withTableHint.HasValue ? withTableHint.Value : WithTableHint, columnList.HasValue ? columnList.Value : ColumnList, outputClause.HasValue ? outputClause.Value : OutputClause, defaultValues.HasValue ? defaultValues.Value : DefaultValues, insertBody.HasValue ? insertBody.Value : InsertBody);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to every child in slot order and rebuilds the node through
		/// TSqlEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TSqlEmit.Instance.CreateInsertIntoBodyStatement(ctx.Apply(Into), ctx.Apply(InsertionTarget), ctx.Apply(WithTableHint), ctx.Apply(ColumnList), ctx.Apply(OutputClause), ctx.Apply(DefaultValues), ctx.Apply(InsertBody));
		}
		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlInsertIntoBodyStatement> {

			/// <summary>
			/// Null means no choice was made; BuildImpl passes it unchanged, so Copy keeps the
			/// origin's INTO.
			/// </summary>
			private bool? into;
			/// <summary>
			/// Each Member holds either a plain value or a nested builder; BuildImpl prefers the
			/// builder's Build() result over the value.
			/// </summary>
			private Member<SqlInsertionTarget> insertionTarget;
			private Member<TSqlWithTableHintClause> withTableHint;
			private Member<SqlParenthesizedExpr> columnList;
			private Member<SqlOutputClause> outputClause;
			private Member<SqlInsertValuesDefaultValues> defaultValues;
			private Member<SqlInsertIntoValues> insertBody;

			/// <summary>
			/// Seeds the members from an existing node so that Build can return a modified copy of
			/// it.
			/// </summary>
			public Builder(TSqlInsertIntoBodyStatement origin = null)
				: base(origin) {
				if (origin != null) {
					// Set to true only when the origin has INTO; otherwise into stays null, which
					// leaves the keyword absent through Copy.
					if (origin.Into.HasValue) into = origin.Into.HasValue;
					insertionTarget.Value = origin.InsertionTarget;
					if (origin.WithTableHint.HasValue) withTableHint.Value = origin.WithTableHint.Value;
					if (origin.ColumnList.HasValue) columnList.Value = origin.ColumnList.Value;
					if (origin.OutputClause.HasValue) outputClause.Value = origin.OutputClause.Value;
					if (origin.DefaultValues.HasValue) defaultValues.Value = origin.DefaultValues.Value;
					if (origin.InsertBody.HasValue) insertBody.Value = origin.InsertBody.Value;
				}
			}

			public override int TypeId {
				get { return TSqlConstants.InsertIntoBodyStatement; }
			}

			/// <summary>
			/// Hides the base Into with a nullable flag, because the builder records a keyword
			/// choice rather than a keyword node.
			/// </summary>
			public new bool? Into {
				get { return into; }
				set {
					into = value;
					SetModified();
				}
			}

			public SqlInsertionTarget InsertionTarget {
				get { return insertionTarget.Value; }
				// Rejects null because the insertion target is the one required member; the
				// optional setters accept null.
				set { insertionTarget.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InsertionTarget value can't be null."), this); }
			}
			/// <summary>
			/// Returns a nested builder stored in the member, so later edits made through it are
			/// picked up when BuildImpl runs.
			/// </summary>
			public TBuilder GetInsertionTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertionTarget where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return base.GetBuilder(factory, ref this.insertionTarget);
			}
			public void SetInsertionTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertionTarget {
				this.insertionTarget.SetBuilder(builder, this);
			}
			public MemberProxy<SqlInsertionTarget> GetInsertionTargetSlot() {
				// The ref-returning lambda lets the proxy read and write this builder's own member
				// storage rather than a copy.
				return CreateMemberProxy<Builder, SqlInsertionTarget>(this, builder => ref builder.insertionTarget);
			}
			public TSqlWithTableHintClause WithTableHint {
				get { return withTableHint.Value; }
				set { withTableHint.SetValue(value, this); }
			}
			public TBuilder GetWithTableHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlWithTableHintClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return base.GetBuilder(factory, ref this.withTableHint);
			}
			public void SetWithTableHintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithTableHintClause {
				this.withTableHint.SetBuilder(builder, this);
			}
			public MemberProxy<TSqlWithTableHintClause> GetWithTableHintSlot() {
				return CreateMemberProxy<Builder, TSqlWithTableHintClause>(this, builder => ref builder.withTableHint);
			}
			public SqlParenthesizedExpr ColumnList {
				get { return columnList.Value; }
				set { columnList.SetValue(value, this); }
			}
			public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return base.GetBuilder(factory, ref this.columnList);
			}

			/// <summary>
			/// Convenience overload that uses SqlParenthesizedExpr's default factory.
			/// </summary>
			public SqlParenthesizedExpr.Builder GetColumnListBuilder() { return GetColumnListBuilder(SqlParenthesizedExpr.Factory); }
			public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr {
				this.columnList.SetBuilder(builder, this);
			}
			public MemberProxy<SqlParenthesizedExpr> GetColumnListSlot() {
				return CreateMemberProxy<Builder, SqlParenthesizedExpr>(this, builder => ref builder.columnList);
			}
			public SqlOutputClause OutputClause {
				get { return outputClause.Value; }
				set { outputClause.SetValue(value, this); }
			}
			public TBuilder GetOutputClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlOutputClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return base.GetBuilder(factory, ref this.outputClause);
			}

			/// <summary>
			/// Convenience overload that uses SqlOutputClause's default factory.
			/// </summary>
			public SqlOutputClause.Builder GetOutputClauseBuilder() { return GetOutputClauseBuilder(SqlOutputClause.Factory); }
			public void SetOutputClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOutputClause {
				this.outputClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlOutputClause> GetOutputClauseSlot() {
				return CreateMemberProxy<Builder, SqlOutputClause>(this, builder => ref builder.outputClause);
			}
			public SqlInsertValuesDefaultValues DefaultValues {
				get { return defaultValues.Value; }
				set { defaultValues.SetValue(value, this); }
			}
			public TBuilder GetDefaultValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertValuesDefaultValues where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return base.GetBuilder(factory, ref this.defaultValues);
			}
			public void SetDefaultValuesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertValuesDefaultValues {
				this.defaultValues.SetBuilder(builder, this);
			}
			public MemberProxy<SqlInsertValuesDefaultValues> GetDefaultValuesSlot() {
				return CreateMemberProxy<Builder, SqlInsertValuesDefaultValues>(this, builder => ref builder.defaultValues);
			}

			/// <summary>
			/// Hides the base InsertBody so it shares storage with this builder's insertBody
			/// member, the one BuildImpl reads.
			/// </summary>
			public new SqlInsertIntoValues InsertBody {
				get { return insertBody.Value; }
				set { insertBody.SetValue(value, this); }
			}
			public new TBuilder GetInsertBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertIntoValues where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return base.GetBuilder(factory, ref this.insertBody);
			}
			public new void SetInsertBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertIntoValues {
				this.insertBody.SetBuilder(builder, this);
			}
			public new MemberProxy<SqlInsertIntoValues> GetInsertBodySlot() {
				return CreateMemberProxy<Builder, SqlInsertIntoValues>(this, builder => ref builder.insertBody);
			}

			/// <summary>
			/// Starting from an origin, it builds through Copy, so untouched members keep the
			/// origin's values and the copy is tracked with CopyTrackerToken. Without an origin, it
			/// builds from scratch with TSqlEmit and attaches the builder's comments.
			/// </summary>
			protected override TSqlInsertIntoBodyStatement BuildImpl()
			{
				if (base.Origin != null) {
					// A null target from GetValue falls back to the origin's target inside Copy,
					// so an origin-based build cannot lose it.
					return base.Origin.Copy(into, insertionTarget.GetValue(), withTableHint.Builder?.Build() ?? withTableHint.Value, columnList.Builder?.Build() ?? columnList.Value, outputClause.Builder?.Build() ?? outputClause.Value, defaultValues.Builder?.Build() ?? defaultValues.Value, insertBody.Builder?.Build() ?? insertBody.Value, base.CopyTrackerToken);
				}
				try {
					// TSqlEmit takes the target before the INTO flag; an ArgumentNullException
					// raised while building is rethrown as the exception GetMissingMemberException
					// produces.
					return TSqlEmit.Instance.InsertIntoBodyStatement(insertionTarget.GetValue(), into, withTableHint.Builder?.Build() ?? withTableHint.Value, columnList.Builder?.Build() ?? columnList.Value, outputClause.Builder?.Build() ?? outputClause.Value, defaultValues.Builder?.Build() ?? defaultValues.Value, insertBody.Builder?.Build() ?? insertBody.Value, base.Comments);
				} catch (ArgumentNullException e) { throw base.GetMissingMemberException(e); }
			}
		}
		#endregion
	}
}
