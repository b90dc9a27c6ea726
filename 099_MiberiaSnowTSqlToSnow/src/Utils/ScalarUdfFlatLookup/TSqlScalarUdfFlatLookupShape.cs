using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using System.Text.RegularExpressions;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfFlatLookup;

/// <summary>
/// Classifies a single-statement scalar function as a straight-line lookup shape:
/// declarations and assignments, one or more keyed single-row or aggregate reads,
/// and a final scalar expression. Classification is pure, it answers only whether
/// a body has the independent flat shape.
/// </summary>
public static class TSqlScalarUdfFlatLookupShape
{
  private const string SystemVariablePrefix = "@@";

  private const NameFormat scriptDomLocalVariableFormat = (NameFormat)15;

  private const Miberia.Transact.Sql.Ast.Operator PlainAssignmentOperator = Miberia.Transact.Sql.Ast.Operator.Assignment;

  /// <param name="body">The T-SQL routine body to classify.</param>
  /// <returns>
  /// A validated sequence of scalar variable values and keyed lookups ending in a
  /// scalar return, or null when the body is not independently flat.
  /// </returns>
  public static TSqlScalarUdfFlatLookupBody Read(TSqlRoutineBody body)
  {
    var statementsSequence = TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body);
    if (statementsSequence is null)
    {
      return null;
    }

    var statements = statementsSequence.FlattenBlocks().ToList();
    // At least one step must come before the return, and the return must be a plain scalar rather
    // than a subquery.
    if (statements.Count < 2 ||
        statements[^1] is not SqlReturnStatement returnStatement ||
        returnStatement.ReturnValue is not { HasValue: true, Value: SqlExpr returnValue } ||
        returnValue is SqlSubQuery)
    {
      return null;
    }

    var reader = new Reader();
    for (var statementIndex = 0; statementIndex < statements.Count - 1; statementIndex++)
    {
      var statement = statements[statementIndex];
      if (!(statement switch
        {
          SqlDeclareStatement declare => reader.ReadDeclare(declare),
          TSqlSetLocalVariableStatement set => reader.ReadSet(set),
          SqlSelect select => reader.ReadSelect(select),
          _ => false
        }))
      {
        return null;
      }
    }

    // The body must have read a keyed lookup, repeat rows at most once, and return a value whose
    // reads are all resolved.
    if (!reader.HasKeyedLookup ||
        !reader.RepeatsRowsAtMostOnce ||
        !reader.IsScalarRead(returnValue))
    {
      return null;
    }

    return new TSqlScalarUdfFlatLookupBody
    {
      Steps = reader.Steps,
      Return = returnStatement,
      DeclaredTypes = reader.DeclaredTypes
    };
  }

  /// <summary>
  /// Names the aggregate whose value over a group stays the same when rows repeat.
  /// </summary>
  /// <remarks>
  /// MIN and MAX give the same value however often a row of the group repeats.
  /// SUM and COUNT do not, and a DISTINCT aggregate is never taken.
  /// </remarks>
  /// <param name="aggregate">The aggregate assigned as a whole.</param>
  /// <returns>The aggregate name, or null when the aggregate does not combine.</returns>
  public static string CombiningAggregate(SqlExpr aggregate) =>
    SelfAndDescendants(aggregate).Any(node => node is SqlSetQuantifierDistinct)
      ? null
      : BuiltInName(aggregate) switch
      {
        "MIN" => "MIN",
        "MAX" => "MAX",
        _ => null
      };

  public static string BuiltInName(SqlExpr call) => call switch
  {
    SqlGeneralSetFunctionAnsi set => set.ComputationalOperation.Text.ToUpperInvariant(),
    SqlFunctionExpr function when TSqlFunctionIdentity.TryGetDirectAsciiName(
      function,
      out var name) => name.ToUpperInvariant(),
    _ => null
  };

  private static IEnumerable<IAst> SelfAndDescendants(ICompound node)
  {
    yield return node;
    foreach (var descendent in node.DescendentCompounds())
    {
      yield return descendent;
    }
  }

  private static IEnumerable<SqlExpr> Conjuncts(SqlExpr condition)
  {
    if (condition is SqlAnd conjunction)
    {
      foreach (var conjunct in Conjuncts(conjunction.Left).Concat(Conjuncts(conjunction.Right)))
      {
        yield return conjunct;
      }

      yield break;
    }

    // Only a single parenthesized expression is unwrapped; a list with more items stays one
    // conjunct.
    if (condition is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
    {
      foreach (var conjunct in Conjuncts(parenthesized.Expr.First))
      {
        yield return conjunct;
      }

      yield break;
    }

    yield return condition;
  }

  /// <summary>
  /// True when the expression holds no subquery, nested select or aggregate, so it yields one value
  /// for each row.
  /// </summary>
  private static bool IsRowExpression(SqlExpr expr) =>
    !SelfAndDescendants(expr).Any(node =>
      (node is SqlSelectBody or SqlSubQuery or SqlCompositeFunction or
        SqlGeneralSetFunction) ||
      (node is SqlFunctionExpr function &&
        TSqlFunctionIdentity.TryGetDirectAsciiName(function, out var name) &&
        TSqlAggregateFunctionNames.All.Contains(name)));

  private static bool ReadsNoColumn(SqlExpr expr)
  {
    var functionNames = new HashSet<IAst>(ReferenceEqualityComparer.Instance);
    foreach (var function in SelfAndDescendants(expr).OfType<SqlFunctionExpr>())
    {
      if (function.Name is not null)
      {
        // Names inside a function name are not column reads, so they are excluded from the check
        // below.
        functionNames.UnionWith(SelfAndDescendants(function.Name));
      }
    }

    return SelfAndDescendants(expr).OfType<SqlExprName>()
      .All(name => name is TSqlAtNameExpr || functionNames.Contains(name));
  }

  private static readonly Regex PlainVariableName = new(
    "^@[A-Za-z_][A-Za-z0-9_]*$",
    RegexOptions.Compiled | RegexOptions.CultureInvariant);

  /// <summary>
  /// Accumulates the body one statement at a time in source order, keeping the
  /// set of variables already written and whether a keyed lookup was read.
  /// </summary>
  private sealed class Reader
  {
    private readonly HashSet<string> declared = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> written = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> rowDependent = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> projectionOnly = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> aggregateDependent = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> nullAbsorbing = new(StringComparer.OrdinalIgnoreCase);
    private int keyedRowLookups;
    private int groupCombiningLookups;

    public List<TSqlScalarUdfFlatLookupStep> Steps { get; } = [];
    public Dictionary<string, SqlDataType> DeclaredTypes { get; } = new(StringComparer.OrdinalIgnoreCase);
    public bool HasKeyedLookup { get; private set; }

    /// <summary>
    /// Whether there is no group-combining lookup, or it is the only keyed lookup.
    /// </summary>
    public bool RepeatsRowsAtMostOnce =>
      groupCombiningLookups == 0 || groupCombiningLookups + keyedRowLookups == 1;

    /// <summary>
    /// Reads a declaration, recording each name before its initializer is read so
    /// a name may never read itself.
    /// </summary>
    public bool ReadDeclare(SqlDeclareStatement declare)
    {
      // Each declared name is recorded before its initializer is read, so @x = @x + 1 fails
      // because @x is not yet written.
      if (declare.Value is not { HasValue: true })
      {
        return false;
      }

      foreach (var item in declare.Value.Value.GetDeclarationItems())
      {
        var node = item is SqlDeclarationItemWithSemiColon withSemiColon
          ? withSemiColon.Item
          : item;
        if (node is not SqlLocalVariableDeclare variable ||
            variable.DataType is not { HasValue: true, Value: SqlDataTypeAttribute { DataType: { } type } })
        {
          return false;
        }

        var names = variable.VariablesNames.Names
          .Select(name => name.GetName(scriptDomLocalVariableFormat)).ToList();
        foreach (var name in names)
        {
          if (string.IsNullOrEmpty(name) || !declared.Add(name))
          {
            return false;
          }

          DeclaredTypes[name] = type;
        }

        if (variable.AssignExpression is { HasValue: true })
        {
          // An initializer is accepted only for a single name, as in DECLARE @a int = 1.
          if (names.Count != 1 || variable.AssignExpression.Value.Value is not SqlExpr value ||
              !AddValue(names[0], value))
          {
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>Reads a plain assignment, whose compound and subquery forms are rejected.</summary>
    public bool ReadSet(TSqlSetLocalVariableStatement set)
    {
      if (set.Expr is not { HasValue: true } ||
          set.Operator is { HasValue: true, Value.Kind: not PlainAssignmentOperator })
      {
        return false;
      }

      return AddValue(set.VariableName.GetName(scriptDomLocalVariableFormat), set.Expr.Value);
    }

    /// <summary>
    /// Reads one query block as the assignments of a single lookup, each selected
    /// value an aggregate when the block has a group, or a plain value over the
    /// row of a keyed read when it has rows.
    /// </summary>
    public bool ReadSelect(SqlSelect select)
    {
      var body = select.SelectBody;
      // Ordering, paging, start options, grouping clauses and nested selects could change which
      // rows are assigned, so only a FROM and WHERE are accepted.
      if (select.OrderBy.HasValue || select.ResultOffset.HasValue ||
          select.FetchFirstClause.HasValue || body.StartOptions.Count > 0 ||
          body.SelectBodyClauses.Any(clause => clause is not (SqlFromClause or SqlWhereClause)) ||
          SelfAndDescendants(body).OfType<SqlSelectBody>()
            .Any(nested => !ReferenceEquals(nested, body)))
      {
        return false;
      }

      var assignments = new List<TSqlLocalVariableAssignExpression>();
      foreach (var column in body.Columns)
      {
        if (column is not TSqlLocalVariableAssignExpression assignment ||
            assignment.Variable is not ISqlName variable ||
            assignment.Operator.Kind != PlainAssignmentOperator ||
            !CanWrite(variable.GetName(scriptDomLocalVariableFormat)) ||
            assignments.Any(earlier => SameName(earlier, variable)))
        {
          return false;
        }

        assignments.Add(assignment);
      }

      // A value that must stay in the projection may not feed another query, so this rejects the
      // select before any of its assignments are recorded.
      if (Reads(select, projectionOnly))
      {
        return false;
      }

      if (body.FromClause is not { } from)
      {
        // Without FROM the select is a set of plain assignments, so no WHERE may filter it and
        // each value is read like a SET.
        return body.WhereClause is null &&
          assignments.All(assignment =>
            AddValue(assignment.AssignedName(), assignment.Expression));
      }

      var factors = SelfAndDescendants(from).OfType<SqlFromElement>().ToList();
      // Exactly one table factor is allowed, and it may not read a variable, so a lookup never
      // becomes a join or a table-valued call.
      if (factors is not [SqlTableOrQueryFactor factor] ||
          SelfAndDescendants(factor).OfType<TSqlAtNameExpr>().Any() ||
          !assignments.All(assignment => IsLookedUpValue(assignment.Expression)))
      {
        return false;
      }

      // A lookup is wholly aggregate or wholly row-valued; a mix would combine one grouped row
      // with per-row values.
      var aggregate = assignments.All(assignment =>
        TSqlSingleRowAssignmentQuery.IsPlainAggregate(assignment.Expression));
      if (!aggregate && !assignments.All(assignment =>
        IsRowExpression(assignment.Expression)))
      {
        return false;
      }

      var keys = new List<SqlComparisonOperation>();
      if (body.WhereClause is { } whereClause && !ReadWhere(whereClause.Condition, keys))
      {
        return false;
      }

      // A filtered aggregate feeds later keys, so only MIN and MAX are allowed here; SUM or COUNT
      // over a keyed group would change if the flattened join repeated rows.
      if (aggregate && keys.Count > 0)
      {
        if (!assignments.All(assignment => IsMinOrMax(assignment.Expression)))
        {
          return false;
        }
      }

      // Only equality keys pin one group, so any range key makes the lookup group-combining: its
      // rows may repeat when flattened, and only MIN or MAX keep the same value.
      var groupCombining = aggregate && keys.Any(key => key is not SqlEql);
      if (groupCombining && !assignments.All(assignment =>
        CombiningAggregate(assignment.Expression) is not null))
      {
        return false;
      }

      Steps.Add(new TSqlScalarUdfFlatLookupStep
      {
        Kind = TSqlScalarUdfFlatLookupStepKind.Lookup,
        Source = select,
        Table = factor,
        Assignments = assignments,
        IsAggregate = aggregate
      });
      foreach (var assignment in assignments)
      {
        written.Add(assignment.AssignedName());
        rowDependent.Add(assignment.AssignedName());
        if (aggregate)
        {
          aggregateDependent.Add(assignment.AssignedName());
        }

        // Values from a group-combining lookup may only be returned or carried on, never read back
        // by a later lookup, which could otherwise multiply rows.
        if (groupCombining)
        {
          projectionOnly.Add(assignment.AssignedName());
        }
      }

      if (groupCombining)
      {
        groupCombiningLookups++;
      }
      else if (!aggregate && keys.Count > 0)
      {
        keyedRowLookups++;
      }

      HasKeyedLookup |= keys.Count > 0;
      return true;
    }

    public bool IsScalarRead(SqlExpr expr) =>
      IsRowExpression(expr) && ReadsResolve(expr);

    /// <summary>
    /// Reads each conjunct of a filter; a conjunct that reads a looked-up value must
    /// be a comparison with that value on one side only, and is collected as a key.
    /// </summary>
    private bool ReadWhere(SqlExpr condition, List<SqlComparisonOperation> keys)
    {
      foreach (var conjunct in Conjuncts(condition))
      {
        if (!IsScalarRead(conjunct))
        {
          return false;
        }

        if (ReadsRowDependent(conjunct))
        {
          if (conjunct is not (SqlEql or SqlLt or SqlLtEq or SqlGt or SqlGtEq) ||
              conjunct is not SqlComparisonOperation { Alias.HasValue: false } comparison)
          {
            return false;
          }
          var leftDependent = ReadsRowDependent(comparison.Left);
          var rightDependent = ReadsRowDependent(comparison.Right);
          // Exactly one side must read a looked-up value: with both or neither the conjunct is not
          // a key on the table read by this lookup.
          if (leftDependent == rightDependent)
          {
            return false;
          }

          var other = leftDependent ? comparison.Left : comparison.Right;
          // The other side must read only variables and no column, must not come from an
          // aggregate, and must stay null whenever its looked-up inputs are null; otherwise a
          // flattened join could match where the lookup found nothing.
          if (!ReadsNoColumn(other) || Reads(other, aggregateDependent) ||
              !IsNullWithItsLookedUpValues(other))
          {
            return false;
          }

          keys.Add(comparison);
        }
      }

      return true;
    }

    /// <summary>
    /// Whether every variable an expression reads was written above it and is not
    /// a system variable written outside this definition.
    /// </summary>
    private bool ReadsResolve(SqlExpr expr)
    {
      foreach (var read in SelfAndDescendants(expr).OfType<TSqlAtNameExpr>())
      {
        var name = read.GetName(scriptDomLocalVariableFormat);
        // A declared variable read before any write holds NULL, which a flattened form could not
        // preserve.
        if (declared.Contains(name) && !written.Contains(name))
        {
          return false;
        }

        // Undeclared names starting with @@ are system variables whose value is set outside the
        // function.
        if (!declared.Contains(name) && name.StartsWith(SystemVariablePrefix, StringComparison.Ordinal))
        {
          return false;
        }
      }

      return true;
    }

    private static bool SameName(TSqlLocalVariableAssignExpression assignment, ISqlName variable) =>
      string.Equals(assignment.AssignedName(), variable.GetName(scriptDomLocalVariableFormat),
        StringComparison.OrdinalIgnoreCase);

    private bool CanWrite(string name) =>
      declared.Contains(name) && !written.Contains(name) && PlainVariableName.IsMatch(name);

    /// <summary>Reads one plain value against the names written above it.</summary>
    private bool AddValue(string name, SqlExpr value)
    {
      if (!CanWrite(name) || !IsScalarRead(value))
      {
        return false;
      }

      Steps.Add(new TSqlScalarUdfFlatLookupStep
      {
        Kind = TSqlScalarUdfFlatLookupStepKind.Value,
        Variable = name,
        Value = value
      });
      written.Add(name);
      if (ReadsRowDependent(value))
      {
        rowDependent.Add(name);
      }

      if (Reads(value, projectionOnly))
      {
        projectionOnly.Add(name);
      }

      if (Reads(value, aggregateDependent))
      {
        aggregateDependent.Add(name);
      }

      if (!IsNullWithItsLookedUpValues(value))
      {
        nullAbsorbing.Add(name);
      }

      return true;
    }

    /// <summary>
    /// Whether an expression holds no subquery, reads only variables already written
    /// and reads no looked-up value.
    /// </summary>
    private bool IsLookedUpValue(SqlExpr expr) =>
      !SelfAndDescendants(expr).Any(node =>
        node is SqlSubQuery or SqlCompositeFunction) &&
      ReadsResolve(expr) && !ReadsRowDependent(expr);

    private static bool IsMinOrMax(SqlExpr aggregate) =>
      BuiltInName(aggregate) is "MIN" or "MAX";

    private bool IsNullWithItsLookedUpValues(SqlExpr expr)
    {
      switch (expr)
      {
        case TSqlAtNameExpr { } read:
          return !nullAbsorbing.Contains(read.GetName(scriptDomLocalVariableFormat));
        case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
          return IsNullWithItsLookedUpValues(parenthesized.Expr.First);
        case SqlBinaryOperation arithmetic
          when arithmetic is SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod:
          return IsNullWithItsLookedUpValues(arithmetic.Left) &&
            IsNullWithItsLookedUpValues(arithmetic.Right);
        default:
          return !ReadsRowDependent(expr);
      }
    }

    private bool ReadsRowDependent(SqlExpr expr) => Reads(expr, rowDependent);

    private bool Reads(ICompound node, HashSet<string> variables) =>
      SelfAndDescendants(node).OfType<TSqlAtNameExpr>()
        .Any(read => variables.Contains(read.GetName(scriptDomLocalVariableFormat)));
  }
}
