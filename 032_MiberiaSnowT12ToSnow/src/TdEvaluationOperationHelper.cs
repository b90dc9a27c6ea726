/*
 * Shared comparison rewriting for both ANSI and T12 evaluation nodes. BeforeChildren records
 * session-mode and record-field decorations on the operands. IsApplicable filters comparisons out
 * by parent and by decoration. ReplaceEvaluationOperation picks a SqlEmit builder for the node
 * kind and hands it to CompareByHeldType, which wraps it with case-sensitivity handling read from
 * decorations before TdForLoopRecordField chooses the final expression. The three collaborators
 * arrive through MEF constructor injection.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Enums;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Common;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.Decorations; 

namespace Miberia.Snow.T12ToSnow
{
	[Export]
	public class TdEvaluationOperationHelper
	{
		private readonly TdCaseSensitivityReplacerHelper tdCaseSensitivityReplacerHelper;
		private readonly TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper;
		private readonly TdSessionModeConversionService TdSessionModeConversionService;

		private static SqlEmit Sql
		{ get { return SqlEmit.Instance; } }
		
		[ImportingConstructor]
		public TdEvaluationOperationHelper(
			[Import(AllowDefault = true)]
			TdCaseSensitivityReplacerHelper tdCaseSensitivityReplacerHelper,
			[Import(AllowDefault = true)]
			TdSessionModeDecorationsHelper tdSessionModeDecorationsHelper,
			[Import(AllowDefault = true)]
			TdSessionModeConversionService tdSessionModeConversionService
		)
		{
			this.tdCaseSensitivityReplacerHelper = tdCaseSensitivityReplacerHelper;
			this.tdSessionModeDecorationsHelper = tdSessionModeDecorationsHelper;
			this.TdSessionModeConversionService = tdSessionModeConversionService;
		}


		/// <summary>
		/// Runs before the operands are visited. MarkComparedFields sits between the two decoration
		/// calls, so its marks are in place before the record-field decoration is added.
		/// </summary>
		public void BeforeChildren(ICompound node, SqlExpr left, SqlExpr right, T12ToSnowReplacerContext ctx)
		{
			tdSessionModeDecorationsHelper.AddDecorationForRegularComparison(left, right, node, ctx);
			TdForLoopRecordField.MarkComparedFields(node, left, right, ctx);
			tdSessionModeDecorationsHelper.AddDecorationForRecordFieldComparison(left, right, node, ctx);
		}

		/// <summary>
		/// Only the left operand and the context are consulted. Comparisons directly under an
		/// UPDATE SET element, a MERGE update specification or a T12 expression sequence are left
		/// untouched. So are comparisons whose left operand carries the partition-to-Iceberg
		/// decoration.
		/// </summary>
		public bool IsApplicable(SqlExpr left, T12ToSnowReplacerContext context)
		{
			if (context.Parent is SqlUpdateSetExprElement || context.Parent is SqlMergeUpdateSpecification
			                                              || context.Parent is TdExpressionSequence)
				return false;

			var forceComparationWithoutReplacers = GetDecorationDontBind(left, context.ItemInstance) && context.Parent is SqlUpdateSetExprElement;
			var isPartitionIceberg = TdDecorations.IsPartitionByExprToIceberg(left, context.ItemInstance);

			return !forceComparationWithoutReplacers && !isPartitionIceberg;
		}

		public SqlExpr ReplaceEvaluationOperation(SqlEvaluationOperation node, T12ToSnowReplacerContext ctx)
		{
			// Maps each ANSI comparison kind to the builder of the same kind, and SqlDifferent and
			// SqlNotEq keep distinct builders. Any other kind maps to null, and the node is
			// returned unchanged.
			Func<SqlExpr, SqlExpr, SqlExpr> compare = node switch
			{
				SqlGtEq =>
					(l, r) => Sql.GtEq(l, r),
				SqlLtEq =>
					(l, r) => Sql.LtEq(l, r),
				SqlEql =>
					(l, r) => Sql.Eql(l, r),
				SqlLt =>
					(l, r) => Sql.Lt(l, r),
				SqlGt =>
					(l, r) => Sql.Gt(l, r),
				SqlDifferent =>
					(l, r) => Sql.Different(l, r),
				SqlNotEq =>
					(l, r) => Sql.NotEq(l, r),
				_ => null
			};

			return compare == null ? node : CompareByHeldType(node, node.Left, node.Right, compare, ctx);
		}

		public SqlExpr ReplaceEvaluationOperation(TdEvaluationOperation node, T12ToSnowReplacerContext ctx)
		{
			var eqNode = node as TdEql;
			var notEqNode = node as TdNotEq;

			// TdEql and TdNotEq are matched first through the casts above and pass the node's
			// Alias.Value as a third argument. The ordering kinds build a plain comparison.
			Func<SqlExpr, SqlExpr, SqlExpr> compare = node switch
			{
				not null when eqNode is not null =>
					(l, r) => Sql.Eql(l, r, eqNode.Alias.Value),
				not null when notEqNode is not null =>
					(l, r) => Sql.Different(l, r, notEqNode.Alias.Value),
				TdGt =>
					(l, r) => Sql.Gt(l, r),
				TdLt =>
					(l, r) => Sql.Lt(l, r),
				TdLtEq =>
					(l, r) => Sql.LtEq(l, r),
				TdGtEq =>
					(l, r) => Sql.GtEq(l, r),
				_ => null
			};

			return compare == null ? node : CompareByHeldType(node, node.Left, node.Right, compare, ctx);
		}

		private SqlExpr CompareByHeldType(ICompound node,
			SqlExpr left, SqlExpr right,
			Func<SqlExpr, SqlExpr, SqlExpr> compare,
			T12ToSnowReplacerContext ctx)
		{
			// The general comparer comes from the node's case-sensitivity decoration. A
			// record-field comparer is built only when the record text sensitivity is not None;
			// otherwise null is passed on.
			var sensitivityCompare = CompareAsCharacters(TdDecorations.GetCaseSensitivity(node, ctx.ItemInstance), compare, ctx);
			var recordCaseSensitivity = TdDecorations.GetRecordFieldTextCaseSensitivity(node, ctx.ItemInstance);
			Func<SqlExpr, SqlExpr, SqlExpr> sensitivityCompareRecord = null;
			if (recordCaseSensitivity != CaseSensitivityEnum.None)
			{
				sensitivityCompareRecord = CompareAsCharacters(recordCaseSensitivity, compare, ctx);
			}

			return TdForLoopRecordField.CompareByHeldType(node, left, right, compare, sensitivityCompare, sensitivityCompareRecord, ctx.ItemInstance);
		}


		/// <summary>
		/// Returns compare as is for None. Otherwise it wraps compare so that both operands are
		/// rewritten by the case-sensitivity helper at call time, using the captured context.
		/// </summary>
		private Func<SqlExpr, SqlExpr, SqlExpr> CompareAsCharacters(CaseSensitivityEnum caseSensitivity, Func<SqlExpr, SqlExpr, SqlExpr> compare, T12ToSnowReplacerContext ctx)
		{
			if (caseSensitivity == CaseSensitivityEnum.None)
			{
				return compare;
			}

			return (left, right) =>
			{
				var (leftReplace, rightReplace) = tdCaseSensitivityReplacerHelper.ReplaceComparisonOperands(
					left, right, caseSensitivity, ctx);

				return compare(leftReplace, rightReplace);
			};
		}
	}
}
