/*
 * Removes WINDOW clauses from the Dr->Snow output through the base removal delegate. It also
 * supplies window helpers that take the first function expression found among the context's
 * parents and compare its name, with repeated quotes stripped, case-insensitively against
 * FIRST_VALUE or LAST_VALUE. Another helper builds a ROWS BETWEEN CURRENT ROW AND CURRENT ROW
 * frame.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
	[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
	public class DrWindowClauseReplacer : BaseRemoveNodeReplacer<SqlWindowClause, DrToSnowContext>
	{
		public DrWindowClauseReplacer()
		{
		}
	}

	internal static class DrWindowFunctionParent
	{
		internal static SqlFunctionExpr TryGetFunction(DrToSnowContext ctx)
		{
			return ctx.GetParents().FirstOfType<SqlFunctionExpr>(ctx);
		}

		/// <summary>
		/// Returns false when no function expression is found among the parents.
		/// </summary>
		internal static bool IsFunction(DrToSnowContext ctx, string functionName)
		{
			var function = TryGetFunction(ctx);
			return function != null &&
			       LiteralEmitterUtils.RemoveMultipleQuotes(FunctionArgumentUtils.GetFunctionName(function)).Equals(
				       functionName,
				       System.StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// True only for a window with ORDER BY but no frame inside a LAST_VALUE call. For example,
		/// LAST_VALUE(x) OVER (ORDER BY d) qualifies, but the same window with a ROWS frame does
		/// not.
		/// </summary>
		internal static bool NeedsCurrentRowFrame(SqlWindowSpecification specification, DrToSnowContext ctx)
		{
			return !specification.FrameClause.HasValue &&
			       specification.OrderByClause.HasValue &&
			       IsFunction(ctx, "LAST_VALUE");
		}

		internal static SqlWindowFrameClause CurrentRowFrame()
		{
			return SqlEmit.Instance.WindowFrameClause(
				SqlEmit.Instance.RowsUnit(),
				SqlEmit.Instance.WindowFrameExtent(
					SqlEmit.Instance.WindowFrameBetween(
						SqlEmit.Instance.WindowCurrentRow(),
						SqlEmit.Instance.WindowCurrentRow())));
		}

		internal static bool IsFirstOrLastValue(DrToSnowContext ctx)
		{
			var function = TryGetFunction(ctx);
			if (function == null)
			{
				return false;
			}

			var functionName = LiteralEmitterUtils.RemoveMultipleQuotes(FunctionArgumentUtils.GetFunctionName(function));
			return string.Equals(functionName, "FIRST_VALUE", System.StringComparison.OrdinalIgnoreCase) ||
			       string.Equals(functionName, "LAST_VALUE", System.StringComparison.OrdinalIgnoreCase);
		}
	}
}
