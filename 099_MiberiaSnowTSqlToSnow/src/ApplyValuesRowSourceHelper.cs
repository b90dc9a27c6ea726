/*
 * Decides whether a T-SQL VALUES table factor can be kept as a row source, and rewrites it into a
 * lateral subquery whose rows are chained with UNION ALL. Admission works on string keys: literals
 * and exact-decimal casts of literals are classified into keys, and within each column every
 * non-NULL cell must share one key. For the lateral path, each source cell must pass a recursive
 * rule over literals, variables, outside column reads, arithmetic, CASE, casts and a short list of
 * functions. That rule uses a scope of the factor's own alias and column names, so a cell that
 * reads those names is declined. Multi-row sources must also agree on column types resolved
 * through the type solver and must hold no CONCAT, and BuildLateralFactor does all of the
 * emission.
 */
using Zenletia.Common.AST;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
  /// <summary>
  /// Decides whether a VALUES table value constructor can be carried as a
  /// row source - a table factor decorated with a correlation name and a
  /// declared column list, every row spelled as one parenthesized expression
  /// list - and builds its lateral union rendering.
  /// </summary>
  public static class ApplyValuesRowSourceHelper
  {
    /// <summary>
    /// Classification keys returned by ClassifyLiteral; a NULL cell keys as "null" and is skipped
    /// when column types are compared, so it never pins or breaks a column's type.
    /// </summary>
    private const string NullCellClass = "null";
    private const string StringCellClass = "string";
    private const string IntegerCellClass = "integer";
    /// <summary>
    /// Shared key for a name read whose type the solver cannot resolve, so two such reads in one
    /// column count as agreeing.
    /// </summary>
    private const string UnresolvedColumnTypeKey = "unresolved-column";
    /// <summary>
    /// A variable name starting with this prefix is a system variable, which IsLocalVariableName
    /// declines.
    /// </summary>
    private const string SystemVariablePrefix = "@@";

    /// <summary>
    /// Emitter used by BuildLateralFactor to build the SELECT, UNION ALL, subquery and lateral
    /// nodes.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Whether the table factor is a decorated TSQL VALUES constructor whose
    /// rows mutually agree on admitted cell types and parse cleanly.
    /// </summary>
    public static bool IsAdmittedValuesRowSource(SqlTableReference tableReference, IDecorable instance)
    {
      // Unwrap looks through parenthesized joined tables; a missing or empty row list declines.
      TSqlTableValueConstructor constructor = Unwrap(tableReference)?.TableValueConstructor;
      if (constructor?.ExpressionList is null || constructor.ExpressionList.Count == 0)
      {
        return false;
      }
      // A parse error recorded for the constructor through the decorable instance declines before
      // any cell is classified.
      if (TSqlDecorations.HasValuesConstructorParseError(constructor, instance))
      {
        return false;
      }
      // One slot per column of the first row; a slot stays null until a non-NULL cell pins its
      // key.
      List<string> columnTypes = new List<string>();
      bool firstRow = true;
      foreach (SqlParenthesizedExpr row in constructor.ExpressionList)
      {
        if (row?.Expr is null || row.Expr.Count == 0)
        {
          return false;
        }
        List<SqlExpr> cells = row.Expr.ToList();
        // The first row fixes the column count, and each later row must have the same count or the
        // factor is declined.
        if (firstRow)
        {
          for (int index = 0; index < cells.Count; index++)
          {
            columnTypes.Add(null);
          }
          firstRow = false;
        }
        else if (columnTypes.Count != cells.Count)
        {
          return false;
        }
        for (int index = 0; index < cells.Count; index++)
        {
          string type = ClassifyCell(cells[index]);
          if (type is null)
          {
            return false;
          }
          // NULL agrees with any key. Example: rows (1, 'a'), (NULL, 'b'), (2, NULL) pin column 0
          // to "integer" and column 1 to "string" and are admitted; a further row (2.5, 'c') keys
          // "decimal:1" against "integer" and declines.
          if (type == NullCellClass)
          {
            continue;
          }
          if (columnTypes[index] is null)
          {
            columnTypes[index] = type;
          }
          else if (columnTypes[index] != type)
          {
            return false;
          }
        }
      }
      // A column holding only NULLs keeps a null slot and is still admitted.
      return true;
    }

    /// <summary>
    /// The declared correlation name of an admitted row source, null when the
    /// factor is not one.
    /// </summary>
    public static ISqlName TryGetAlias(SqlTableReference tableReference, IDecorable instance)
    {
      // The alias is returned only for admitted factors, so a non-null result also means
      // IsAdmittedValuesRowSource holds.
      return IsAdmittedValuesRowSource(tableReference, instance) ? FindCorrelationName(tableReference) : null;
    }

    /// <summary>
    /// The correlation name, declared column names and constructor of a
    /// VALUES table factor; false when any of them is missing.
    /// </summary>
    public static bool TryReadAliasedConstructor(
      SqlTableReference tableReference,
      out ISqlName alias,
      out IReadOnlyList<SqlName> columnNames,
      out TSqlTableValueConstructor constructor)
    {
      // alias and constructor are assigned before the check, so on a false return they may still
      // hold values; only columnNames is reset to null.
      columnNames = null;
      constructor = Unwrap(tableReference)?.TableValueConstructor;
      alias = FindCorrelationName(tableReference);
      Sequence<SqlName, SqlComma> declaredColumns = FindOption<SqlColumnNameList>(tableReference)?.ColumnNames;
      // Row count and per-row cell counts are not checked here; a caller that needs them must
      // compare the rows against columnNames itself.
      if (constructor?.ExpressionList is null || alias is null || declaredColumns is null || declaredColumns.Count == 0)
      {
        return false;
      }
      columnNames = declaredColumns.ToList();
      return true;
    }

    /// <summary>
    /// Builds the lateral union for a VALUES row source whose source cells are
    /// all admitted and, for several rows, agree on their column types and
    /// hold no CONCAT call; null otherwise.
    /// </summary>
    public static SqlLateralTableFactor TryBuildLateralRowSource(
      SqlTableReference tableReference,
      SqlTableReference sourceTableReference,
      TSqlToSnowContext ctx)
    {
      // rows supply the cells that are emitted; sourceRows supply the cells judged for admission,
      // taken from sourceTableReference when given and otherwise from the same factor.
      Sequence<SqlParenthesizedExpr, SqlComma> rows = Unwrap(tableReference)?.TableValueConstructor?.ExpressionList;
      Sequence<SqlParenthesizedExpr, SqlComma> sourceRows = Unwrap(sourceTableReference ?? tableReference)?.TableValueConstructor?.ExpressionList;
      // Equal counts let the Zip below pair every row with its source row, with none dropped.
      if (rows is null || sourceRows is null
        || rows.Count == 0 || sourceRows.Count != rows.Count)
      {
        return null;
      }
      SqlAsCorrelationName correlation = FindOption<SqlAsCorrelationName>(tableReference);
      if (correlation?.CorrelationName.HasValue != true)
      {
        return null;
      }
      Sequence<SqlName, SqlComma> declaredColumnNames = FindOption<SqlColumnNameList>(tableReference)?.ColumnNames;
      if (declaredColumnNames is null || declaredColumnNames.Count == 0)
      {
        return null;
      }
      // The exposed names are the alias plus the declared column names; a cell reading any of them
      // would read the factor's own output and is declined by IsCapturedName.
      LateralCellScope scope = new LateralCellScope(
        ExposedNames(correlation, declaredColumnNames),
        new ApplyUndeclaredColumnTracer(ctx),
        ctx);
      List<List<SqlExpr>> qualifiedRows = new List<List<SqlExpr>>(rows.Count);
      List<IReadOnlyList<SqlExpr>> sourceCells = new List<IReadOnlyList<SqlExpr>>(rows.Count);
      foreach ((SqlParenthesizedExpr row, SqlParenthesizedExpr sourceRow) in rows.Zip(sourceRows))
      {
        // Each emitted and source row must have exactly the declared column count, so
        // BuildLateralFactor can index columnNames by cell position.
        if (row?.Expr is null || sourceRow?.Expr is null || row.Expr.Count != declaredColumnNames.Count
          || sourceRow.Expr.Count != declaredColumnNames.Count
          || TSqlDecorations.HasValuesRowParseError(row, ctx.ItemInstance))
        {
          return null;
        }
        List<SqlExpr> sourceRowCells = sourceRow.Expr.ToList();
        // Admission is judged on the source cells only; the emitted row's cells are carried over
        // as they stand.
        if (!sourceRowCells.All(cell => IsAdmittedLateralCell(cell, scope)))
        {
          return null;
        }
        qualifiedRows.Add(row.Expr.ToList());
        sourceCells.Add(sourceRowCells);
      }
      // One row cannot disagree with itself, so the type and CONCAT checks apply only when two or
      // more rows are chained by UNION ALL.
      if (sourceCells.Count > 1)
      {
        if (!HasUniformColumnTypes(sourceCells, declaredColumnNames.Count, ctx))
        {
          return null;
        }
        // A CONCAT anywhere inside any cell, nested or not, declines a multi-row source; a one-row
        // source may use it.
        if (sourceCells.Any(cells => cells.Any(ContainsConcat)))
        {
          return null;
        }
      }
      // qualifiedRows holds at least one row here, because an empty row list returned null above.
      return BuildLateralFactor(qualifiedRows, declaredColumnNames.ToList(), correlation);
    }

    /// <summary>
    /// Builds the lateral factor for a named VALUES row source with exactly
    /// one row; null otherwise.
    /// </summary>
    public static SqlLateralTableFactor TryBuildInlinedRowSource(SqlTableReference tableReference)
    {
      NamedValuesRowSource named = TryReadNamedRowSource(tableReference);
      // Only a source with exactly one row is inlined; zero or several rows return null, and no
      // cell admission check is made on this path.
      if (named?.Rows is not { Count: 1 } rows)
      {
        return null;
      }
      return BuildLateralFactor(new[] { rows[0].Expr.ToList() }, named.ColumnNames, named.Correlation);
    }

    /// <summary>
    /// The named VALUES table-factor parts - its rows, its correlation name
    /// and a column-name list whose count matches every row's cell count.
    /// </summary>
    public static NamedValuesRowSource TryReadNamedRowSource(SqlTableReference tableReference)
    {
      Sequence<SqlParenthesizedExpr, SqlComma> rows = Unwrap(tableReference)?.TableValueConstructor?.ExpressionList;
      SqlAsCorrelationName correlation = FindOption<SqlAsCorrelationName>(tableReference);
      Sequence<SqlName, SqlComma> columnNames = FindOption<SqlColumnNameList>(tableReference)?.ColumnNames;
      // Each row must have exactly as many cells as columnNames, so a single ragged row declines
      // the whole factor.
      if (rows is null || rows.Count == 0 || correlation?.CorrelationName.HasValue != true
        || columnNames is null || columnNames.Count == 0
        || rows.Any(row => row?.Expr is null || row.Expr.Count != columnNames.Count))
      {
        return null;
      }
      return new NamedValuesRowSource(correlation, columnNames.ToList(), rows.ToList());
    }

    /// <summary>
    /// Returns the key of a cell for IsAdmittedValuesRowSource: only literals and exact-decimal
    /// casts of literals classify, and any other expression, a value-replacement node, or a
    /// parenthesis holding more or fewer than one expression yields null, which declines.
    /// </summary>
    private static string ClassifyCell(SqlExpr expression)
    {
      if (expression is null || ((IAst)expression).Kind.HasFlag(NodeKind.ValueReplacementNode))
      {
        return null;
      }
      if (expression is SqlParenthesizedExpr parenthesized)
      {
        // Parentheses are transparent here, so ((5)) classifies like 5 as "integer".
        return parenthesized.Expr is { Count: 1 } ? ClassifyCell(parenthesized.Expr.First()) : null;
      }
      if (expression is SqlLiteralExpr literal)
      {
        return ClassifyLiteral(literal.Literal);
      }
      if (expression is SqlCastSpecification cast)
      {
        return ClassifyExactDecimalCast(cast);
      }
      return null;
    }

    /// <summary>
    /// Admits only the shapes listed below, each with all of its parts admitted in turn; anything
    /// else, including a unary minus, declines.
    /// </summary>
    private static bool IsAdmittedLateralCell(SqlExpr expression, LateralCellScope scope)
    {
      if (expression is null || ((IAst)expression).Kind.HasFlag(NodeKind.ValueReplacementNode))
      {
        return false;
      }
      if (expression is SqlParenthesizedExpr parenthesized)
      {
        // Parentheses holding exactly one expression are looked through.
        return TryUnwrapSingle(parenthesized, out SqlExpr inner) && IsAdmittedLateralCell(inner, scope);
      }
      if (expression is SqlLiteralExpr literal)
      {
        // Every classifiable literal, NULL included, is admitted; text that is neither quoted nor
        // plain digits, such as 1E5, classifies null and declines.
        return ClassifyLiteral(literal.Literal) is not null;
      }
      if (expression is TSqlAtNameExpr variable)
      {
        // Local variable reads only; system variables decline.
        return IsLocalVariableName(variable);
      }
      if (expression is SqlQualifiedNameExprBase || expression is ISqlSingleNameExpr)
      {
        // Column references are admitted unless they are captured by the
        // declared correlation name or column list.
        return !IsCapturedName(expression, scope);
      }
      // Each operand is checked in both roles, so 'a' + x and x + 'a' are judged alike.
      if (expression is SqlPlus plus)
      {
        return IsAdmittedAdditiveOperand(plus.Left, plus.Right, scope)
          && IsAdmittedAdditiveOperand(plus.Right, plus.Left, scope);
      }
      if (expression is SqlMinus minus)
      {
        // Subtraction never admits a character literal on either side.
        return !IsCharacterLiteral(minus.Left) && !IsCharacterLiteral(minus.Right)
          && IsAdmittedLateralCell(minus.Left, scope) && IsAdmittedLateralCell(minus.Right, scope);
      }
      if (expression is SqlCaseExpr caseExpression)
      {
        return IsAdmittedLateralCase(caseExpression, scope);
      }
      if (expression is SqlCastSpecification cast)
      {
        return IsAdmittedLateralCast(cast, scope);
      }
      if (expression is SqlFunctionExpr function)
      {
        return IsAdmittedLateralCall(function, scope);
      }
      return false;
    }

    // A character literal additive operand is admitted only when the other
    // operand classifies as character.
    private static bool IsAdmittedAdditiveOperand(SqlExpr operand, SqlExpr otherOperand, LateralCellScope scope)
    {
      if (!IsAdmittedLateralCell(operand, scope))
      {
        return false;
      }
      // A non-literal operand is admitted without consulting the other side.
      return !IsCharacterLiteral(operand)
        || TSqlPlusSemantics.ClassifyOperand(otherOperand, otherOperand, scope.Context) == TSqlPlusOperandKind.Character;
    }

    private static bool IsAdmittedLateralCase(SqlCaseExpr caseExpr, LateralCellScope scope)
    {
      // A simple CASE has an input expression, so its WHEN values are plain operands rather than
      // boolean conditions.
      bool simple = caseExpr.Expr.HasValue;
      if (simple && !IsAdmittedLateralCell(caseExpr.Expr.Value, scope))
      {
        return false;
      }
      // A CASE without any WHEN or ELSE option declines.
      if (caseExpr.CaseOption is null || caseExpr.CaseOption.Count == 0)
      {
        return false;
      }
      foreach (SqlCaseOption option in caseExpr.CaseOption)
      {
        switch (option)
        {
          case SqlCaseWhen whenOption:
            if (!IsAdmittedCaseCondition(whenOption.Condition, simple, scope) || !IsAdmittedLateralCell(whenOption.Expr, scope))
            {
              return false;
            }
            break;
          case SqlCaseElse @else:
            if (!IsAdmittedLateralCell(@else.Expr, scope))
            {
              return false;
            }
            break;
          // An option of any other type declines the whole CASE.
          default:
            return false;
        }
      }
      return true;
    }

    private static bool IsAdmittedCaseCondition(SqlExpr condition, bool isSimple, LateralCellScope scope)
    {
      return isSimple
        ? IsAdmittedPredicateOperand(condition, scope)
        : IsAdmittedLateralPredicate(condition, scope);
    }

    /// <summary>
    /// Admits comparisons, AND, OR, NOT, null checks and single-expression parentheses whose leaves
    /// are admitted cells; any other predicate shape declines.
    /// </summary>
    private static bool IsAdmittedLateralPredicate(SqlExpr predicate, LateralCellScope scope)
    {
      SqlExpr current = predicate;
      switch (current)
      {
        case SqlParenthesizedExpr parenthesized:
          return TryUnwrapSingle(parenthesized, out SqlExpr inner) && IsAdmittedLateralPredicate(inner, scope);
        case SqlComparisonOperation comparison:
          // A comparison that carries an alias declines.
          return comparison.Alias.HasValue == false
            && IsAdmittedPredicateOperand(comparison.Left, scope)
            && IsAdmittedPredicateOperand(comparison.Right, scope);
        // The when clause binds the shared Left and Right of the boolean base type for both AND
        // and OR.
        case SqlAnd or SqlOr when predicate is SqlBooleanOperation boolean:
          return IsAdmittedLateralPredicate(boolean.Left, scope)
            && IsAdmittedLateralPredicate(boolean.Right, scope);
        case SqlNot negation:
          return IsAdmittedLateralPredicate(negation.Expr, scope);
        case ISqlNullCheck nullCheck:
          // A null check admits when its one operand is an admitted cell.
          return IsAdmittedLateralCell(nullCheck.GetNullCheckOperand(), scope);
        default:
          return false;
      }
    }

    private static bool IsAdmittedPredicateOperand(SqlExpr operand, LateralCellScope scope)
    {
      // A negated numeric literal is accepted only in operand position: -1 or -2.5 admits, while
      // -'a' and -NULL decline, since IsAdmittedLateralCell has no branch for negation.
      if (operand is SqlNegate negate && negate.Expr is SqlLiteralExpr literal)
      {
        string type = ClassifyLiteral(literal.Literal);
        return type is not null and not StringCellClass and not NullCellClass;
      }
      return IsAdmittedLateralCell(operand, scope);
    }

    private static bool IsAdmittedLateralCast(SqlCastSpecification cast, LateralCellScope scope)
    {
      // The cast operand must hold its Value1 expression, otherwise the cast declines.
      if (cast.CastOperand?.Operand is not ({ HasValue1: true } operand))
      {
        return false;
      }
      SqlExpr operandExpression = operand.Value1;
      // A literal operand goes through the exact-decimal rule, so CAST(1.5 AS DECIMAL(3,1)) admits
      // while CAST(1.5 AS FLOAT) does not.
      if (TSqlSessionOptionRewriteAdmission.Unparenthesize(operandExpression) is SqlLiteralExpr)
      {
        return ClassifyExactDecimalCast(cast) is not null;
      }
      // A non-literal operand is admitted only when cast to a non-integral
      // numeric type.
      return cast.Target is SqlCastTargetType { TypeTarget: not null } target
        && IsNonIntegralNumericType(target.TypeTarget.Value)
        && IsAdmittedLateralCell(operandExpression, scope);
    }

    private static bool IsAdmittedLateralCall(SqlFunctionExpr function, LateralCellScope scope)
    {
      Sequence<SqlArgumentBase, SqlComma> arguments = function.ArgumentList?.Arguments;
      // A call with no arguments declines.
      if (arguments is null || arguments.Count == 0)
      {
        return false;
      }
      // CONVERT is handled before the loop below, which would require every argument, the data
      // type included, to pass TryGetArgumentExpression.
      if (TSqlFunctionIdentity.HasDirectAsciiName(function, "CONVERT"))
      {
        // CONVERT is admitted only to a non-integral numeric type over a
        // non-literal cell.
        return arguments.Count == 2
          && arguments[0] is TSqlDataTypeArgument { DataType: {} dataType } && IsNonIntegralNumericType(dataType.Value)
          && TryGetArgumentExpression(arguments[1], out SqlExpr target)
          && TSqlSessionOptionRewriteAdmission.Unparenthesize(target) is not SqlLiteralExpr
          && IsAdmittedLateralCell(target, scope);
      }
      // Every argument must be positional; a single named argument declines the call.
      List<SqlExpr> values = new List<SqlExpr>(arguments.Count);
      foreach (SqlArgumentBase argument in arguments)
      {
        if (!TryGetArgumentExpression(argument, out SqlExpr value))
        {
          return false;
        }
        values.Add(value);
      }
      if (TSqlFunctionIdentity.HasDirectAsciiName(function, "COALESCE"))
      {
        // COALESCE needs two or more admitted arguments, and ISNULL exactly two.
        return values.Count >= 2 && values.All(value => IsAdmittedLateralCell(value, scope));
      }
      if (TSqlFunctionIdentity.HasDirectAsciiName(function, "ISNULL"))
      {
        return values.Count == 2 && values.All(value => IsAdmittedLateralCell(value, scope));
      }
      if (TSqlFunctionIdentity.HasDirectAsciiName(function, "CONCAT"))
      {
        // CONCAT arguments follow the narrower rule in IsAdmittedConcatArgument.
        return values.Count >= 2 && values.All(value => IsAdmittedConcatArgument(value, scope));
      }
      if (TSqlFunctionIdentity.HasDirectAsciiName(function, "IIF"))
      {
        // The first IIF argument must be an admitted predicate, not a value.
        return values.Count == 3
          && IsAdmittedLateralPredicate(values[0], scope)
          && IsAdmittedLateralCell(values[1], scope)
          && IsAdmittedLateralCell(values[2], scope);
      }
      if (TSqlFunctionIdentity.HasDirectAsciiName(function, "DATEADD")
        || TSqlFunctionIdentity.HasDirectAsciiName(function, "DATEDIFF"))
      {
        // TSQL's date-part symbol is a bare identifier argument, which parses
        // as a name.
        return values.Count == 3
          && values[0] is ISqlSingleNameExpr
          && IsAdmittedLateralCell(values[1], scope)
          && IsAdmittedLateralCell(values[2], scope);
      }
      if (TSqlFunctionIdentity.HasDirectAsciiName(function, "DATEPART"))
      {
        return values.Count == 2
          && values[0] is ISqlSingleNameExpr
          && IsAdmittedLateralCell(values[1], scope);
      }
      // Any other function name declines.
      return false;
    }

    /// <summary>
    /// Literals are admitted as text or integer only, so CONCAT('a', 1) admits while CONCAT('a',
    /// 1.5) or CONCAT('a', NULL) declines; any other argument must be a bare column or variable
    /// read, and its resolved type then decides.
    /// </summary>
    private static bool IsAdmittedConcatArgument(SqlExpr argument, LateralCellScope scope)
    {
      SqlExpr operand = TSqlSessionOptionRewriteAdmission.Unparenthesize(argument);
      if (operand is SqlLiteralExpr literal)
      {
        string literalType = ClassifyLiteral(literal.Literal);
        return literalType is StringCellClass or IntegerCellClass;
      }
      if ((operand is not SqlQualifiedNameExprBase
        && operand is not ISqlSingleNameExpr
        && operand is not TSqlAtNameExpr)
        || !IsAdmittedLateralCell(operand, scope))
      {
        return false;
      }
      SqlSymbolType type = TSqlTypeSolver.Instance.GetType(
        operand,
        key => scope.Context.SymbolResolver.GetSymbol(key),
        null,
        true);
      // With no resolved type, only a column read that the tracer reports as reading an undeclared
      // table admits; an unresolved variable declines.
      return type is null
        ? operand is not TSqlAtNameExpr && scope.UndeclaredColumnTracer.ReadsUndeclaredTable(operand)
        : IsConcatTextAgreeingType(type.Value);
    }

    private static bool IsConcatTextAgreeingType(SqlType type)
    {
      // Varying character types, fixed character types and the listed exact numerics agree;
      // floating types such as Float or Real are not listed and decline.
      return IsVaryingCharacterType(type)
        || type is SqlType.Bigint or SqlType.Char or SqlType.Dec
          or SqlType.Decimal or SqlType.Int or SqlType.Integer
          or SqlType.Numeric or SqlType.Smallint or SqlType.NChar;
    }

    private static bool IsVaryingCharacterType(SqlType type)
    {
      return type is SqlType.CharacterVarying or SqlType.CharVarying
        or SqlType.NationalCharacterVarying or SqlType.NCharVarying
        or SqlType.NVarchar or SqlType.Varchar;
    }

    /// <summary>
    /// Reports whether the cell itself or any expression nested in it is a CONCAT call.
    /// </summary>
    private static bool ContainsConcat(SqlExpr cell)
    {
      // Test the outer CONCAT before walking the descendant compounds; the
      // common case is a top-level CONCAT row.
      return IsConcatCall(cell) || cell.DescendentCompounds(false).OfType<SqlExpr>().Any(IsConcatCall);
    }

    private static bool IsConcatCall(SqlExpr expr)
    {
      return expr is SqlFunctionExpr fn && TSqlFunctionIdentity.HasDirectAsciiName(fn, "CONCAT");
    }

    private static bool IsCapturedName(SqlExpr name, LateralCellScope scope)
    {
      // A qualified name is judged by its left part, so v.col is captured when v is the alias.
      string first = name is SqlQualifiedNameExprBase qualified
        ? qualified.GetLeftPart()?.GetName(NameFormat.Plain)
        : name is ISqlSingleNameExpr single ? single.GetName(NameFormat.Plain) : null;
      // A name whose first part cannot be read counts as captured and declines.
      return first is null || scope.ExposedNames.Contains(first);
    }

    // Local TSQL variables only; @@ system variables decline.
    private static bool IsLocalVariableName(TSqlAtNameExpr variable)
    {
      string name = variable.GetName(NameFormat.Plain);
      // A name starting with @@ declines; an empty name also declines.
      return !string.IsNullOrEmpty(name) && !name.StartsWith(SystemVariablePrefix, StringComparison.Ordinal);
    }

    /// <summary>
    /// Checks column by column that every non-NULL cell yields the same ColumnTypeKey, and a null
    /// key anywhere declines. Example: cells 1, NULL, 2 agree on "integer", while 1 beside a typed
    /// variable compares "integer" with a "type:" key and declines.
    /// </summary>
    private static bool HasUniformColumnTypes(IReadOnlyList<IReadOnlyList<SqlExpr>> rows, int columnCount, TSqlToSnowContext ctx)
    {
      for (int index = 0; index < columnCount; index++)
      {
        string pinned = null;
        foreach (IReadOnlyList<SqlExpr> row in rows)
        {
          string type = ColumnTypeKey(row[index], ctx);
          if (type is null)
          {
            return false;
          }
          if (type == NullCellClass)
          {
            continue;
          }
          // The first non-NULL key pins the column.
          pinned ??= type;
          if (pinned != type)
          {
            return false;
          }
        }
      }
      return true;
    }

    // The equality key of a cell: literals key on their classification, a
    // symbol-typed cell on its resolved type, and an unresolved column read
    // on "unresolved-column".
    private static string ColumnTypeKey(SqlExpr cell, TSqlToSnowContext ctx)
    {
      // Parentheses are stripped first, so (1) keys like 1.
      SqlExpr operand = TSqlSessionOptionRewriteAdmission.Unparenthesize(cell);
      if (operand is SqlLiteralExpr literal)
      {
        return ClassifyLiteral(literal.Literal);
      }
      SqlSymbolType type = TSqlTypeSolver.Instance.GetType(operand, key => ctx.SymbolResolver.GetSymbol(key), null, true);
      if (type is not null)
      {
        // The prefix keeps a resolved type distinct from literal keys such as "integer".
        return "type:" + type.ToString();
      }
      // Any other unresolved expression returns null, which declines the source.
      return operand is SqlQualifiedNameExprBase || operand is ISqlSingleNameExpr
        ? UnresolvedColumnTypeKey
        : null;
    }

    private static HashSet<string> ExposedNames(SqlAsCorrelationName correlation, IEnumerable<SqlName> columnNames)
    {
      // The identifier comparer makes alias and column matching follow its identifier rules rather
      // than exact text.
      HashSet<string> names = new HashSet<string>(TSqlSystemTablesUtilities.IdentifierComparer);
      names.Add(correlation.CorrelationName.Value.GetName(NameFormat.Plain));
      foreach (SqlName column in columnNames)
      {
        names.Add(column.GetName(NameFormat.Plain));
      }
      return names;
    }

    private static bool IsCharacterLiteral(SqlExpr expression)
    {
      // Parenthesized literals count too, so ('a') and N'a' are both character literals.
      return TSqlSessionOptionRewriteAdmission.Unparenthesize(expression) is SqlLiteralExpr literal
        && ClassifyLiteral(literal.Literal) == StringCellClass;
    }

    // positional arguments only: a named argument is not a plain expression
    // and declines the whole call.
    private static bool TryGetArgumentExpression(SqlArgumentBase argument, out SqlExpr expression)
    {
      // Only an SqlArgument with no colon and a non-null expression is positional.
      expression = null;
      if (argument is SqlArgument { Colon.HasValue: false, Expr: { } direct })
      {
        expression = direct;
        return true;
      }
      return false;
    }

    private static bool IsNonIntegralNumericType(SqlType type)
    {
      // Floating types plus the exact decimal types count; integer types do not.
      return type is SqlType.Double or SqlType.Float or SqlType.Real
        || IsExactDecimalType(type);
    }

    private static bool TryUnwrapSingle(SqlParenthesizedExpr parenthesized, out SqlExpr inner)
    {
      inner = null;
      // Only a parenthesis holding exactly one expression unwraps.
      if (parenthesized.Expr is null || parenthesized.Expr.Count != 1)
      {
        return false;
      }
      inner = parenthesized.Expr.First();
      return true;
    }

    /// <summary>
    /// Examples: NULL gives "null"; 'x' or N'x' gives "string"; 42 gives "integer"; 3.14 gives
    /// "decimal:2"; .5, 5. or -1 give null.
    /// </summary>
    private static string ClassifyLiteral(SqlLiteral literal)
    {
      if (literal is null)
      {
        return null;
      }
      if (literal.Kind == LiteralKind.NullLiteral)
      {
        return NullCellClass;
      }
      string text = literal.Text;
      if (string.IsNullOrEmpty(text))
      {
        return null;
      }
      if (text[0] == '\'' || ((text[0] == 'N' || text[0] == 'n') && text.Length > 1 && text[1] == '\''))
      {
        return StringCellClass;
      }
      int dot = text.IndexOf('.');
      if (dot < 0)
      {
        return IsDigits(text, 0, text.Length) ? IntegerCellClass : null;
      }
      // The scale counts digits after the dot: "12.345" has its dot at index 2 and length 6, so
      // scale is 3.
      int scale = text.Length - dot - 1;
      return IsDigits(text, 0, dot) && IsDigits(text, dot + 1, scale) ? "decimal:" + scale.ToString(CultureInfo.InvariantCulture) : null;
    }

    // Only casts of unsigned decimal literals to an exact decimal type whose
    // precision and scale hold the literal's digits are classified.
    private static string ClassifyExactDecimalCast(SqlCastSpecification cast)
    {
      if (cast.CastOperand?.Operand is not ({ HasValue1: true } operand))
      {
        return null;
      }
      SqlExpr expression = operand.Value1;
      // Any depth of single-expression parentheses is looked through, and a multi-expression
      // parenthesis declines.
      while (expression is SqlParenthesizedExpr parenthesized)
      {
        if (parenthesized.Expr is not { Count: 1 })
        {
          return null;
        }
        expression = parenthesized.Expr.First();
      }
      if (expression is not SqlLiteralExpr { Literal: { } literal })
      {
        return null;
      }
      if (cast.Target is not SqlCastTargetType { TypeTarget: not null } target)
      {
        return null;
      }
      if (!IsExactDecimalType(target.TypeTarget.Value))
      {
        return null;
      }
      ITypeSize size = target.TypeTarget.GetSize();
      // Both precision and scale must be present; a type with no size arguments declines.
      if (size is not { HasPrecision: true, HasScale: true })
      {
        return null;
      }

      long precision = size.Precision;
      long scale = size.Scale;
      // A size with precision below 1, negative scale or scale above precision declines.
      if (precision < 1 || scale < 0 || scale > precision)
      {
        return null;
      }
      if (!TryMeasureUnsignedDecimalLiteral(literal, out long integralDigits, out long fractionalDigits))
      {
        return null;
      }
      // Example: CAST(12.34 AS DECIMAL(5,2)) measures 2 integral and 2 fractional digits; 2 <= 2
      // and 2 <= 5 - 2, giving "cast:5,2". CAST(1234.5 AS DECIMAL(5,2)) has 4 integral digits,
      // more than 3, and declines.
      if (fractionalDigits > scale || integralDigits > precision - scale)
      {
        return null;
      }
      return "cast:" + precision.ToString(CultureInfo.InvariantCulture)
        + "," + scale.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// "123" measures 3 and 0; "12.345" measures 2 and 3; a sign, a quote, or an empty part on
    /// either side of the dot fails.
    /// </summary>
    private static bool TryMeasureUnsignedDecimalLiteral(SqlLiteral literal, out long integralDigits, out long fractionalDigits)
    {
      integralDigits = 0;
      fractionalDigits = 0;
      if (literal.Kind == LiteralKind.NullLiteral)
      {
        return false;
      }
      string text = literal.Text;
      if (string.IsNullOrEmpty(text))
      {
        return false;
      }
      int dot = text.IndexOf('.');
      if (dot < 0)
      {
        if (!IsDigits(text, 0, text.Length))
        {
          return false;
        }
        integralDigits = text.Length;
        return true;
      }
      int fractionalLength = text.Length - dot - 1;
      if (!IsDigits(text, 0, dot) || !IsDigits(text, dot + 1, fractionalLength))
      {
        return false;
      }
      integralDigits = dot;
      fractionalDigits = fractionalLength;
      return true;
    }

    private static bool IsExactDecimalType(SqlType type)
    {
      return type is SqlType.Decimal or SqlType.Dec
        or SqlType.Numeric or SqlType.Number;
    }

    private static bool IsDigits(string text, int start, int length)
    {
      // An empty range returns false, which is how empty integral or fractional parts are
      // rejected.
      if (length <= 0)
      {
        return false;
      }
      for (int index = start; index < start + length; index++)
      {
        if (text[index] < '0' || text[index] > '9')
        {
          return false;
        }
      }
      return true;
    }

    // The lateral union: the first row's cells each aliased to their declared
    // column, the remaining rows chained with UNION ALL; Snowflake takes
    // column names and types from the first member.
    private static SqlLateralTableFactor BuildLateralFactor(IReadOnlyList<List<SqlExpr>> rows, IReadOnlyList<SqlName> columnNames, SqlAsCorrelationName correlation)
    {
      // rows must hold at least one row, each with as many cells as columnNames; both callers
      // check this before calling.
      List<SqlExpr> firstCells = rows[0];
      List<SqlExpr> firstBody = new List<SqlExpr>(firstCells.Count);
      for (int index = 0; index < firstCells.Count; index++)
      {
        // Only the first row's cells are aliased to the declared column names.
        firstBody.Add(Sql.ExprAlias(firstCells[index], Sql.AsClause(columnNames[index], true)));
      }
      SqlSelect firstSelect = Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(firstBody, null)));
      ISqlQuery query = firstSelect;
      if (rows.Count > 1)
      {
        SqlUnion union = Sql.Union(Sql.SetQuantifierAll());
        // Each remaining row becomes a SELECT part joined through the same UNION ALL operator
        // node.
        ISqlQuery[] rest = rows.Skip(1).Select(row => (ISqlQuery)Sql.SetOperationPart(union, Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(row, null))))).ToArray();
        query = Sql.SetOperation(firstSelect, Sequence.Create(rest));
      }
      SqlSubQuery body = Sql.SubQuery(query, true, true);
      // The correlation name is reattached as a table-factor option, so outer references to the
      // alias still resolve.
      return Sql.LateralTableFactor(body, true, TableFactorOptionEmitter.CreateSequence(correlation));
    }

    private static TSqlTableValueConstructorTableFactor Unwrap(SqlTableReference tableReference)
    {
      // Recurses through any depth of parenthesized joined tables down to the constructor factor;
      // any other reference returns null.
      return tableReference switch
      {
        SqlParenthesizedJoinedTable wrapped => Unwrap(wrapped.Element),
        TSqlTableValueConstructorTableFactor factor => factor,
        _ => null,
      };
    }

    private static ISqlName FindCorrelationName(SqlTableReference tableReference)
    {
      SqlAsCorrelationName correlation = FindOption<SqlAsCorrelationName>(tableReference);
      // Null when there is no AS correlation option or it carries no name.
      return correlation?.CorrelationName.HasValue == true ? correlation.CorrelationName.Value : null;
    }

    private static TOption FindOption<TOption>(SqlTableReference tableReference) where TOption : class, ISqlTableFactorOption
    {
      // A reference that is not a table factor returns null.
      if (tableReference is not SqlTableFactor factor)
      {
        return null;
      }
      TOption option = factor.GetOption<TOption>();
      if (option is not null)
      {
        return option;
      }
      return tableReference is SqlParenthesizedJoinedTable wrapped ? FindOption<TOption>(wrapped.Element) : null;
    }

    /// <summary>
    /// Bundles the exposed names, the tracer and the context, so the recursive admission checks
    /// pass one value down.
    /// </summary>
    private readonly record struct LateralCellScope(
      HashSet<string> ExposedNames,
      ApplyUndeclaredColumnTracer UndeclaredColumnTracer,
      TSqlToSnowContext Context);
  }
}
