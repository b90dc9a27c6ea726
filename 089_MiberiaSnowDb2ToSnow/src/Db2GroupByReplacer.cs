/*
 * Scans each GROUP BY for grouping expressions it flags as unsupported: the RID and RID_BIT
 * functions and ROW CHANGE TIMESTAMP or TOKEN. For each hit it attaches a ColumnNotSupported issue
 * after the clause and comments the clause out. The node itself is returned unchanged, so the
 * effect comes only through these decorations.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2GroupByReplacer : SingleReplaceAstDelegate<SqlGroupBy, SqlGroupBy, Db2ToSnowContext>
{
	private const string RidKeyword = "RID";
	private const string RidBitKeyword = "RID_BIT";
	private const string TimestampKeyword = "TIMESTAMP";
	private const string TokenKeyword = "TOKEN";

	protected override void EnterNode(SqlGroupBy node, Db2ToSnowContext ctx)
	{
		// Avoid visit all child nodes
		ctx.Visitor.SkipChildren(false);
	}

	protected override SqlGroupBy NewNode(SqlGroupBy node, Db2ToSnowContext ctx)
	{
		SqlGroupBy retNode = (node);
		LookForUnsupportedChildren(node, ctx);
		return retNode;
	}

	/// <summary>
	/// Only SqlGroupingExpr elements are inspected and other element types are skipped; every
	/// offending element adds its own issue and comment-out on the same GROUP BY node.
	/// </summary>
	private void LookForUnsupportedChildren(SqlGroupBy node, Db2ToSnowContext ctx)
	{
		foreach (var groupingElement in node.Columns)
		{
			if (groupingElement is SqlGroupingExpr groupingExpr)
			{
				string ewiMessage = GetEwiMessage(groupingExpr);
				if (!string.IsNullOrEmpty(ewiMessage))
				{
					EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ColumnNotSupported, CommentPos.After, ewiMessage);
					PrettyPrinter.CommentOut(ctx.ItemInstance, node);
				}
			}
		}
	}

	/// <summary>
	/// Builds the issue text, or returns empty when the expression is allowed; e.g. GROUP BY
	/// RID(T1) yields "GROUP BY scalar function" followed by the name as GetFunctionName returns
	/// it, and ROW CHANGE TOKEN FOR T yields "GROUP BY ROW CHANGE TOKEN FOR".
	/// </summary>
	private string GetEwiMessage(SqlGroupingExpr groupingExpr)
	{
		if (groupingExpr.Expr is SqlFunctionExpr functionExpr)
		{
			// Both comparisons ignore case, so rid(...) and Rid_Bit(...) also match.
			bool isRidFunction = RidKeyword.Equals(FunctionArgumentUtils.GetFunctionName(functionExpr), StringComparison.OrdinalIgnoreCase);
			bool isRidBitFunction = RidBitKeyword.Equals(FunctionArgumentUtils.GetFunctionName(functionExpr), StringComparison.OrdinalIgnoreCase);
			if (isRidFunction || isRidBitFunction)
			{
				return $"GROUP BY scalar function {FunctionArgumentUtils.GetFunctionName(functionExpr)}";
			}
		}

		if (groupingExpr.Expr is Db2RowChangeExpression rowChangeExpr)
		{
			bool isTimestampCase = TimestampKeyword.Equals(rowChangeExpr.Keyword.Text, StringComparison.OrdinalIgnoreCase);
			bool isTokenCase = TokenKeyword.Equals(rowChangeExpr.Keyword.Text, StringComparison.OrdinalIgnoreCase);

			if (isTimestampCase || isTokenCase)
			{
				return $"GROUP BY ROW CHANGE {rowChangeExpr.Keyword.Text} FOR";
			}
		}

		// The empty string tells the caller's IsNullOrEmpty check that no issue applies.
		return string.Empty;
	}
}
