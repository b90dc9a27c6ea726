/*
 * Finds CURRENT_TIME calls whose trailing interval qualifier names TIME as its precision, and
 * replaces each with an explicit cast of the plain call to TIME. The qualifier qualifies only when
 * it has no TO part and does not start with SECOND. Its precision must be either the name TIME or
 * a TIME(...) call. When the first argument of TIME(...) is a signed numeric literal, that literal
 * becomes the cast type's size. So TIME(2) gives TIME sized 2, while a bare TIME gives an unsized
 * TIME.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.SymbolTable.Extensions;
using System;

namespace Miberia.Snow.T12ToSnow
{
  [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
  public class TdCurrentTimeFunctionCastedToTimeReplacer : TdSingleReplaceAstDelegate<SqlCompositeFunction, SqlExplicitCast, T12ToSnowReplacerContext>
  {
    private const string Seconds = "SECOND";

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override object SelectionKey => "CURRENT_TIME";

    protected override bool IsApplicable(SqlCompositeFunction node, T12ToSnowReplacerContext context) =>
      IsCastedToTime(node);

    protected override SqlExplicitCast NewNode(SqlCompositeFunction node, T12ToSnowReplacerContext ctx)
    {
      // The call is rebuilt from its name and arguments only, so the interval qualifier is dropped
      // and its meaning moves to the cast's type.
      var castedNode = Sql.FunctionExpr(node.Name, node.ArgumentList);
      return
        Sql.ExplicitCast(
          castedNode,
          Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.TIME),
            dataTypeSize: GetCastArgument(node) is SqlSignedNumericLiteral expr ? Sql.DataTypeSize(Sql.LiteralPrecision(expr.Literal)) : null));
    }

    private static bool IsCastedToTime(SqlCompositeFunction node)
    {
      var precision = GetPrecisionValue(node.PostFunctions.First as SqlIntervalQualifier);

      if (precision is null)
      {
        return false;
      }

      var isFunctionNamed = precision.Value is SqlFunctionExpr functionParam && FunctionArgumentUtils.GetFunctionName(functionParam).Equals("TIME", StringComparison.OrdinalIgnoreCase);

      return (precision.Value is SqlSingleNameExpr singleNameParam && singleNameParam.GetName().Equals("TIME", StringComparison.OrdinalIgnoreCase))
        || isFunctionNamed;
    }

    private static SqlExpr GetCastArgument(SqlCompositeFunction node)
    {
      SqlExpr expr = null;
      // Only the first argument of a TIME(...) precision is read. A bare-name precision leaves
      // expr null.
      if (GetPrecisionValue(node.PostFunctions.First as SqlIntervalQualifier)?.Value is SqlFunctionExpr func)

        expr = FunctionArgumentUtils.GetExpression(func.ArgumentList.Arguments.First);

      return expr;
    }

    private static TdPrecisionNonNumericLiteral GetPrecisionValue(SqlIntervalQualifier qualifier)
    {
      // A missing qualifier falls back to an empty keyword, but isApplicable is false in that case
      // anyway.
      var keyword = qualifier?.Start.Keyword.Value.Text ?? string.Empty;
      var isApplicable = qualifier is not null && !qualifier.To.HasValue && !keyword.Equals(Seconds, StringComparison.OrdinalIgnoreCase);
      // A precision of any other literal kind also becomes null through the as cast, which makes
      // IsCastedToTime return false.
      return isApplicable
        ? qualifier.Start.IntervalPrecision.Value?.Precision.Value as TdPrecisionNonNumericLiteral
        : null;
    }
  }
}
