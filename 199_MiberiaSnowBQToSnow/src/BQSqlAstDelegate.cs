/*
 * Each exported class rewrites one kind of BigQuery AST node into its Snowflake form. The
 * selection key and IsApplicable decide which nodes a class handles, and NewNode builds the
 * replacement node. INSTR, STRPOS, REGEXP_CONTAINS and REGEXP_INSTR calls are turned into
 * POSITION, a CASE expression or REGEXP_INSTR, with EWI warnings attached where behaviour may
 * differ. Identifier replacers quote names that start with a digit or collide with Snowflake
 * reserved column names. The array insert replacer uses a local context: it records indexes in
 * BeforeChildren, and NewNode reads them back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Snow.Issues;
namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Picks one of three rewrites. Two arguments become POSITION with the arguments swapped. Three
/// arguments with position -1 become a CASE expression that finds the last occurrence. Every other
/// form becomes REGEXP_INSTR.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQInstrReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
  /// <summary>
  /// Passed as the parameter name in the PatternNotResolved warning.
  /// </summary>
  private const string SearchParameterName = "search";

  protected override object SelectionKey => "INSTR";

  protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
  {
    // Calls with fewer than two arguments are left alone, so NewNode can always index arguments 0
    // and 1.
    return node.ArgumentList.Arguments.Count >= 2;
  }

  protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
  {
    var bqArguments = node.ArgumentList.Arguments;
    if (bqArguments.Count == 2)
    {
      // INSTR takes (source, search), and POSITION takes the search string first, so the order is
      // reversed.
      var oldArguments = new List<SqlArgumentBase> { bqArguments[1], bqArguments[0] };
      var newNode = node.Copy(
           Sql.SingleNameExpr("POSITION"),
           Sql.ArgumentList(oldArguments),
            ctx
          );
      return newNode;
    }
    else if (bqArguments.Count == 3 && IsNegativeOnePosition(bqArguments[2]))
    {
      return BuildFindLastOccurrence(bqArguments[0], bqArguments[1]);
    }

    return BuildRegexpInstr(node, ctx);
  }

  private static SqlCaseExpr BuildFindLastOccurrence(SqlArgumentBase sourceArg, SqlArgumentBase searchArg)
  {
    var source = FunctionArgumentUtils.ToRegularArgument(sourceArg).Expr;
    var search = FunctionArgumentUtils.ToRegularArgument(searchArg).Expr;
    // The CASE yields 0 when the search string never occurs in the source.
    var notFound = Sql.Eql(BuildFunctionCall("POSITION", search, source), Sql.SignedNumericLiteral(0, null));
    // Example: source 'abcabc' (length 6), search 'bc' (length 2). The reversed search 'cb' is at
    // position 1 of 'cbacba', so 6 - 1 - 2 + 2 = 5, the 1-based start of the last 'bc'.
    var lastPosition = Sql.Plus(
      Sql.Minus(
        Sql.Minus(
          BuildFunctionCall("LENGTH", source),
          BuildFunctionCall("POSITION", BuildFunctionCall("REVERSE", search), BuildFunctionCall("REVERSE", source))),
        BuildFunctionCall("LENGTH", search)),
      Sql.SignedNumericLiteral(2, null));
    // A null operand produces the searched form CASE WHEN ... ELSE ... END.
    return Sql.CaseExpr(
      null,
      Sequence.Create<SqlCaseOption>(
        Sql.CaseWhen(notFound, Sql.SignedNumericLiteral(0, null)),
        Sql.CaseElse(lastPosition)));
  }

  /// <summary>
  /// Wraps each expression as a plain argument and keeps the given order.
  /// </summary>
  private static SqlFunctionExpr BuildFunctionCall(string functionName, params SqlExpr[] arguments)
  {
    var args = new List<SqlArgumentBase>();
    foreach (var arg in arguments)
    {
      args.Add(Sql.Argument(arg));
    }
    return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(args));
  }

  /// <summary>
  /// Only a literal search pattern can be escaped. Any other pattern is copied under the
  /// REGEXP_INSTR name and marked with PatternNotResolved. Afterwards at most one of the position
  /// and occurrence warnings is added.
  /// </summary>
  private SqlExpr BuildRegexpInstr(SqlFunctionExpr node, BQToSnowContext ctx)
  {
    var args = node.ArgumentList.Arguments;
    var snowFlakeFn = Sql.SingleNameExpr("REGEXP_INSTR");
    // The ?. lets a null regular argument fall through to the unresolved-pattern branch.
    var searchExpr = FunctionArgumentUtils.ToRegularArgument(args[1])?.Expr;
    SqlFunctionExpr result;

    if (searchExpr is SqlLiteralExpr srcPattern)
    {
      // Escaping makes the BigQuery substring match literally when it is used as a regular
      // expression.
      var escapedSrcPattern = RegexUtils.EscapeRegexForSnowflake(srcPattern.Literal.Text);

      var copyArgs = new List<SqlArgumentBase> { args[0], Sql.Argument(Sql.LiteralExpr(escapedSrcPattern)) };

      // The position, occurrence and any later arguments are appended unchanged after the escaped
      // pattern.
      for (var index = 2; index < args.Count; index++)
      {
        copyArgs.Add(args[index]);
      }

      result = Sql.FunctionExpr(snowFlakeFn, Sql.ArgumentList(copyArgs));

    }
    else
    {
      result = node.Copy(snowFlakeFn, null, ctx);
      EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PatternNotResolved, CommentPos.Left, SearchParameterName);
    }

    // The negative-position warning takes precedence, so the overlap warning is checked only when
    // there is no negation.
    if (HasNegativePosition(node))
    {
      EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NegativePositionArgument, CommentPos.Right);
    }
    else if (OccurrenceOverlapMayDiffer(node, searchExpr))
    {
      EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OccurrenceOverlapMayDiffer, CommentPos.Left);
    }

    return result;
  }

  private static bool HasNegativePosition(SqlFunctionExpr node)
  {
    var args = node.ArgumentList.Arguments;
    if (args.Count < 3)
    {
      return false;
    }

    // Only a SqlNegate expression counts as negative; a column or a computed value is not
    // inspected.
    var pos = FunctionArgumentUtils.ToRegularArgument(args[2])?.Expr;
    return pos is SqlNegate;
  }

  /// <summary>
  /// Returns true only when there are at least four arguments, the search is a literal of two or
  /// more characters, and the occurrence is not a literal below 2. Example: INSTR(s, 'aa', 1, 2)
  /// gives true, and occurrence 1 gives false.
  /// </summary>
  private static bool OccurrenceOverlapMayDiffer(SqlFunctionExpr node, SqlExpr searchExpr)
  {
    var args = node.ArgumentList.Arguments;
    if (args.Count < 4 || searchExpr is not SqlLiteralExpr srcPattern)
    {
      return false;
    }

    // Surrounding quotes are trimmed so that the length counts only pattern characters; a single
    // character cannot overlap itself.
    var searchText = srcPattern.Literal.Text.Trim('\'', '"');
    if (searchText.Length < 2)
    {
      return false;
    }

    var occ = FunctionArgumentUtils.ToRegularArgument(args[3])?.Expr;
    // A non-literal or unparsable occurrence is treated as possibly 2 or more.
    return occ is not SqlSignedNumericLiteral numeric || !int.TryParse(numeric.Literal.Text, out var occValue) || occValue >= 2;
  }

  private static bool IsNegativeOnePosition(SqlArgumentBase positionArgument)
  {
    var expr = FunctionArgumentUtils.ToRegularArgument(positionArgument)?.Expr;
    if (expr is SqlNegate negate && negate.Expr is SqlSignedNumericLiteral numeric)
    {
      // The text must be exactly "1", so forms such as "01" do not take the last-occurrence path.
      return numeric.Literal.Text == "1";
    }

    return false;
  }

}

/// <summary>
/// Rewrites REGEXP_CONTAINS(s, p) as REGEXP_INSTR(...) &gt; 0 so that the result stays boolean.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQRegexContainsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
  private const string FunctionName = "REGEXP_CONTAINS";
  protected override object SelectionKey => FunctionName;

  protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
  {
    // The pattern argument is unwrapped from SqlArgument when needed. There is no IsApplicable
    // override, so a second argument is assumed to exist.
    var secondArgument = node.ArgumentList.Arguments[1].GetExpr();
    secondArgument = secondArgument is SqlArgument ? ((SqlArgument)secondArgument).Expr : secondArgument;

    var regExpInstrCall = node.Copy(
      Sql.SingleNameExpr("REGEXP_INSTR"),
      null,
      ctx
    );

    var bqResult = Sql.Gt(regExpInstrCall, Sql.LiteralExpr(0));

    // Compatibility warnings go on the comparison, which is the node that replaces the original
    // call.
    BQRegexCompatibilityUtils.ApplyCompatibilityDecorations(bqResult, secondArgument, ctx, EwiProcessor, "REGEXP_INSTR");

    return bqResult;
  }
}

/// <summary>
/// Keeps the REGEXP_INSTR name and only adds compatibility warnings based on the pattern argument.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQRegexpInstrReplacer
       : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
  private const string FunctionName = "REGEXP_INSTR";
  protected override object SelectionKey => FunctionName;

  protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
  {
    var secondArgument = node.ArgumentList.Arguments[1].GetExpr();
    secondArgument = secondArgument is SqlArgument ? ((SqlArgument)secondArgument).Expr : secondArgument;

    var bqResult = node.Copy(
      Sql.SingleNameExpr(FunctionName),
      null,
      ctx
    );

    BQRegexCompatibilityUtils.ApplyCompatibilityDecorations(bqResult, secondArgument, ctx, EwiProcessor, FunctionName);

    return bqResult;
  }
}

/// <summary>
/// STRPOS with exactly two arguments becomes POSITION with its arguments swapped, the same way
/// two-argument INSTR is handled.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQStrposReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
{
  protected override object SelectionKey => "STRPOS";

  protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
  {
    return node.ArgumentList.Arguments.Count == 2;
  }

  protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
  {
    var oldArguments = new List<SqlArgumentBase>
    {
      node.ArgumentList.Arguments[1],
      node.ArgumentList.Arguments[0]
    };

    var newNode = node.Copy(
                Sql.SingleNameExpr("POSITION"),
                Sql.ArgumentList(oldArguments),
                ctx
          );
    return newNode;
  }
}

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQNumericIdentReplacer : SingleReplaceAstDelegate<SqlIdent, SqlIdent, BQToSnowContext>
{
  protected override bool IsApplicable(SqlIdent node, BQToSnowContext context)
  {
    // Only identifiers whose first character is a digit are rewritten.
    return char.IsDigit(node.Text[0]);
  }

  protected override SqlIdent NewNode(SqlIdent node, BQToSnowContext ctx)
  {
    // Example: 1col becomes "1col".
    var columnText = @"""" + node.Text + @"""";
    return Sql.Ident(columnText);
  }
}

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQReservedColumnKeywordsReplacer : SingleReplaceAstDelegate<SqlIdent, SqlIdent, BQToSnowContext>
{
  protected override bool IsApplicable(SqlIdent node, BQToSnowContext context)
  {
    // The identifier must resolve to a column symbol, must not already be quoted, and must be a
    // Snowflake reserved column name.
    var symbol = context.GetSymbol<ISymbol>(node.Text);
    return symbol is IColumnSymbol && !node.Text.StartsAndEndsWithDoubleQuotes() &&
           SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(node.Text);
  }

  protected override SqlIdent NewNode(SqlIdent node, BQToSnowContext ctx)
  {
    // The quoted form is lower-cased, so Foo becomes "foo".
    return Sql.Ident(@"""" + node.Text.ToLower() + @"""");
  }
}

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQReservedColumnKeywordsSpecialCasesReplacer
       : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlSingleNameExpr, BQToSnowContext>
{
  /// <summary>
  /// Comparison ignores case, so current_date also matches.
  /// </summary>
  private HashSet<string> BigQueryNamesSpecialScenarios = new(StringComparer.OrdinalIgnoreCase)
                                                    {
                                                      "CURRENT_DATE",
                                                      "CURRENT_TIMESTAMP"
                                                    };

  protected override void BeforeChildren(SqlSingleNameExpr node, BQToSnowContext ctx)
  {
    // Tells the visitor to skip this name node's children before the base handling runs.
    ctx.Visitor.SkipChildren();
    base.BeforeChildren(node, ctx);
  }

  protected override bool IsApplicable(SqlSingleNameExpr node, BQToSnowContext context)
  {
    var nodeText = node.Name.Text;
    // Matches only a reserved name from the special set that appears directly under a function
    // expression.
    return context.Parent is SqlFunctionExpr &&
           SnowflakeReservedKeywords.Instance.IsReservedKeyword(nodeText) &&
           BigQueryNamesSpecialScenarios.Contains(nodeText);
  }

  protected override SqlSingleNameExpr NewNode(SqlSingleNameExpr node, BQToSnowContext ctx)
  {
    // Returns the node unchanged, so a matched name keeps its original form.
    return node;
  }
}

// Adds null validation to the values inserted into array columns.
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQArrayValuesValidationReplacer : SingleReplaceAstDelegate<SqlParenthesizedExpr, SqlParenthesizedExpr, BQToSnowContext, BQArrayInsertValuesLocalContext>
{

  public override PriorityLevel SCPriority => PriorityLevel.High;

  protected override bool IsApplicable(SqlParenthesizedExpr node, BQToSnowContext context, out BQArrayInsertValuesLocalContext localCtx)
  {
    localCtx = default;
    // Applies only to a parenthesized row directly under an INSERT VALUES constructor while the
    // context flags an array insert.
    return context != null && context.Parent is SqlInsertValuesConstructor && context.InsideArrayInsert;
  }

  protected override void BeforeChildren(SqlParenthesizedExpr node, BQToSnowContext ctx, ref BQArrayInsertValuesLocalContext localCtx)
  {
    // Indexes are computed from the original expressions before the children are visited and are
    // stored for NewNode.
    localCtx.ExpressionsRequiringNullValidation = BQArrayTransformationUtils.GetExpressionsRequiringNullValidationIndexes(node.Expr, ctx.SymbolResolver);
  }

  protected override SqlParenthesizedExpr NewNode(SqlParenthesizedExpr node, BQToSnowContext ctx, ref BQArrayInsertValuesLocalContext localCtx)
  {
    // Rebuilds the expression list, adding validation at the indexes stored in BeforeChildren.
    var updatedExpr = BQArrayTransformationUtils.AddIfNullValidationToExpressionsAtIndexes(node.Expr.ToList(), localCtx.ExpressionsRequiringNullValidation);
    return Sql.ParenthesizedExpr(updatedExpr);
  }
}
