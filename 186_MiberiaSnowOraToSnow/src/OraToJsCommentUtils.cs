/*
 * Scans a statement sequence and, for each wrapped insert, delete or update, appends an EWI
 * performance-review comment to the caller's list; other statements add nothing.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
	public static class OraToJsCommentUtils
	{
		public static void AddPerformanceReviewComments(SqlStat node, OraToJsContext ctx, List<string> commentsNeeded, Sequence<ISqlStatement> stats)
		{
			foreach (ISqlStatement sqlStatement in stats)
			{
				if (
					sqlStatement is OraStat sqlSt &&
					(
						sqlSt.Stat is SqlInsertStatement ||
						sqlSt.Stat is SqlDelete ||
						sqlSt.Stat is SqlUpdateStatement
					)
				)
				{
					// Each matching statement adds its own entry against the same node, so three
					// DML statements yield three comments.
					string Ewi = " " + ctx.EwiManager.ProcessEWI(node, ctx, IssueName.IssueEWI3I053UPDATE_DELETE_INSERT);
					commentsNeeded.Add(Ewi);
				}	
			}	
		}
	}
}
