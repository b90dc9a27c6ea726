/*
 * Abstract base for T-SQL binary operations of the evaluation kind. It adds a copy entry point and
 * constructors that forward to TSqlBinaryOperation. A derived node such as TSqlLegacyNotGt
 * overrides CopyEvaluationOperation, so a Copy called through this type yields a node of the
 * concrete type.
 */
namespace Miberia.Transact.Sql.Ast
{
	using Miberia.Transact;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;

	public abstract class TSqlEvaluationOperation : TSqlBinaryOperation
	{
		public const string NodeName = "EvaluationOperation";
		#region Constructor

		[ExcludeFromCodeCoverage]
		protected abstract TSqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);
		[ExcludeFromCodeCoverage]
		public TSqlEvaluationOperation Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			return CopyEvaluationOperation(left, right, trackerTokenSource); }

		[ExcludeFromCodeCoverage]
		protected TSqlEvaluationOperation(SqlExpr left, TSqlOperator @operator, SqlExpr right, int __filler)
			: base(left, @operator, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlEvaluationOperation(ref LocationInfo locationInfo, SqlExpr left, TSqlOperator @operator, SqlExpr right)
			: base(ref locationInfo, left, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlEvaluationOperation(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlEvaluationOperation(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// This location-only form builds an error node by passing isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlEvaluationOperation(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlEvaluationOperation(PlainAtom node)
			: base(node)
		{
		}

		#endregion
	}
}
