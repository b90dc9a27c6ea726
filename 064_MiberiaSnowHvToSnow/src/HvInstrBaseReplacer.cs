using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.HvToSnow
{
  /// <summary>
  /// Base class for handling Hive's INSTR function transformations to Snowflake.
  /// Contains shared logic for negative position handling and common functionality.
  /// </summary>
  public abstract class HvInstrBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, HvToSnowContext>
  {
    /// <summary>
    /// Every INSTR replacer deriving from this class is selected by this key.
    /// </summary>
    protected override object SelectionKey => "INSTR";

    /// <summary>
    /// Checks if the position argument is a negative literal number.
    /// </summary>
    protected bool HasNegativePosition(SqlFunctionExpr node)
    {
      // These helpers assume ArgumentList is not null.
      var args = node.ArgumentList.Arguments;
      if (args.Count < 3) return false;

      // Argument index 2 is Hive's third INSTR argument, the start position.
      var positionArg = args[2];
      var regularArg = FunctionArgumentUtils.ToRegularArgument(positionArg);
      // A negative position is recognised only as a negate node, such as -1, and not as a computed
      // negative value.
      return regularArg?.Expr is SqlNegate;
    }

    /// <summary>
    /// Checks if the position argument is not a literal.
    /// </summary>
    protected bool HasNonLiteralPosition(SqlFunctionExpr node)
    {
      var args = node.ArgumentList.Arguments;
      if (args.Count < 3) return false;

      var positionArg = args[2];
      var regularArg = FunctionArgumentUtils.ToRegularArgument(positionArg);
      var positionExpr = regularArg?.Expr;

      // Literals, negations and NULL count as known positions; anything else is treated as
      // computed at runtime.
      return !(positionExpr is SqlLiteralExpr || positionExpr is SqlNegate ||
               ExpressionUtils.IsNullExpression(positionExpr));
    }

    /// <summary>
    /// Checks if the pattern argument is not a literal.
    /// </summary>
    protected bool IsPatternNonLiteral(SqlFunctionExpr node)
    {
      var args = node.ArgumentList.Arguments;
      if (args.Count < 2) return false;

      var patternArg = args[1];
      var regularArg = FunctionArgumentUtils.ToRegularArgument(patternArg);
      var patternExpr = regularArg?.Expr;

      return !(patternExpr is SqlLiteralExpr);
    }

    /// <summary>
    /// Applies appropriate warnings based on position argument type.
    /// </summary>
    protected void ApplyPositionWarnings(SqlFunctionExpr originalNode, SqlFunctionExpr newNode, HvToSnowContext ctx)
    {
      if (HasNegativePosition(originalNode))
      {
        // Negative positions get an error marker rather than a rewrite, and the non-literal check
        // is then skipped.
        ctx.EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.ConversionError);
      }
      else if (HasNonLiteralPosition(originalNode))
      {
        var positionDesc = "position";
        // The "position" text is passed to the performance warning as its argument.
        ctx.EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.MayEffectToPerformance, CommentPos.Left, positionDesc);
      }
    }
  }
}
