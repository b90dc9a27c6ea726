using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfFlatLookup;

/// <summary>
/// One phase of the body, in evaluation order.
/// </summary>
public class TSqlScalarUdfFlatLookupStep
{
    /// <summary>
    /// Required, so every step states its kind; which of the other members carry data depends on
    /// this value.
    /// </summary>
    public required TSqlScalarUdfFlatLookupStepKind Kind { get; init; }

    /// <summary>Local uninitialized variable name (<see cref="TSqlScalarUdfFlatLookupStepKind.LocalVariableDeclaration"/>).</summary>
    public string Variable { get; init; } = string.Empty;

    /// <summary><c>DECLARE @x = …</c> / <c>SET</c> lowered expressions on the base table (flat shape).</summary>
    public List<TSqlLocalVariableAssignExpression> Assignments { get; init; } = new();

    /// <summary>Expression for compare/predicate/result phases.</summary>
    public SqlExpr Value { get; init; }

    /// <summary>Full <c>SELECT … FROM src [WHERE …]</c> for <see cref="TSqlScalarUdfFlatLookupStepKind.SemiJoin"/> steps.</summary>
    public SqlSelect Source { get; init; }

    /// <summary>Base table <c>FROM</c> element for flat steps.</summary>
    public SqlFromElement Table { get; init; }

    /// <summary>
    /// Defaults to false. Nothing else in the step records aggregation, so code reading the step
    /// relies on this flag alone.
    /// </summary>
    public bool IsAggregate { get; init; }
}
