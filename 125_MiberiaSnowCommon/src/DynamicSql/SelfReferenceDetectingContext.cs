/*
 * Wraps another expression evaluation context and forwards every call to it unchanged, recording
 * two facts along the way. It notes whether any resolved name or REPLACE subject matches the
 * target variable name, compared case-insensitively in simple-qualified form, and whether any
 * literal it sees is not a quoted string. Callers evaluate an expression through this wrapper and
 * then read the flags, which only ever turn on.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.DynamicSql;


internal class SelfReferenceDetectingContext(IExpressionEvaluationContext inner, string targetVarName)
  : IExpressionEvaluationContext
{
  public bool FoundSelfReference { get; private set; }

  public bool HasNonStringLiteral { get; private set; }

  /// <summary>
  /// This is true until a non-string literal is seen, so an expression with no literals at all
  /// still counts as concatenation.
  /// </summary>
  public bool IsStringConcatenation => !HasNonStringLiteral;

  public IExpressionEvalResult ResolveName(ISqlName name)
  {
    if (string.Equals(name.GetName(NameFormat.SimpleQualified), targetVarName, StringComparison.OrdinalIgnoreCase))
    {
      FoundSelfReference = true;
    }

    return inner.ResolveName(name);
  }

  public IExpressionEvalResult FromLiteral(string value)
  {
    if (!IsStringLiteral(value))
    {
      HasNonStringLiteral = true;
    }

    return inner.FromLiteral(value);
  }

  public IExpressionEvalResult Concat(IExpressionEvalResult left, IExpressionEvalResult right)
    => inner.Concat(left, right);

  public IExpressionEvalResult CaseResult(System.Collections.Generic.IList<IExpressionEvalResult> branchResults)
    => inner.CaseResult(branchResults);

  public IExpressionEvalResult Cast(IExpressionEvalResult innerResult, SqlType targetType)
    => inner.Cast(innerResult, targetType);

  public IExpressionEvalResult Positive(SqlPositive node, IExpressionEvalResult operand)
    => inner.Positive(node, operand);

  public IExpressionEvalResult? Unresolvable() => inner.Unresolvable();

  public IExpressionEvalResult? Replace(ISqlName subject, string searchLiteral, string replacementLiteral)
  {
    if (string.Equals(subject.GetName(NameFormat.SimpleQualified), targetVarName, StringComparison.OrdinalIgnoreCase))
    {
      FoundSelfReference = true;
    }

    return inner.Replace(subject, searchLiteral, replacementLiteral);
  }

  public bool PlusWithStringLiteralBuildsString => inner.PlusWithStringLiteralBuildsString;

  /// <summary>
  /// For example, 'abc', N'x' and n'x' count as string literals, while 42, a lone ' and N' do not.
  /// </summary>
  private static bool IsStringLiteral(string value)
    => (value.Length >= 2 && value[0] == '\'' && value[^1] == '\'')
       || (value.Length >= 3 && value.StartsWith("N'", StringComparison.OrdinalIgnoreCase) && value[^1] == '\'');
}
