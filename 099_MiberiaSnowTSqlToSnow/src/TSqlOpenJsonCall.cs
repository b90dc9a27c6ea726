using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// One <c>OPENJSON(input [, 'strict' $path])</c> table-valued call to convert
/// (UNF-600), together with the reads the Stage-2 type inference saw inside
/// its input expression — qualified column references and variable names — which the
/// conversion visitor resolves to scope columns and out-parameter bindings
/// before emitting.
/// </summary>
public sealed class TSqlOpenJsonCall
{
    /// <summary>
    /// Both lists start empty and are filled after construction, so a call whose input holds no
    /// column or variable reads keeps two empty lists rather than null.
    /// </summary>
    public TSqlOpenJsonCall(SqlTableValuedFunctionCall call, SqlExpr input)
    {
        Call = call;
        Input = input;
        // The lists are exposed only as getters, so producers append to these instances; replacing
        // them is not possible.
        QualifiedReads = new List<SqlQualifiedNameExprBase>();
        Names = new List<ISqlName>();
    }

    /// <summary>The <c>OPENJSON</c> call; carries its output schema (synthesized strict
    /// defaults or a Stage-1 user <c>WITH</c> clause).</summary>
    public SqlTableValuedFunctionCall Call { get; }

    /// <summary>The JSON-text expression, converted in place by ConvertExpression
    /// before the function is rewritten to the extract helper.</summary>
    public SqlExpr Input { get; }

    /// <summary>Qualified column references inside <see cref="Input"/>.</summary>
    public List<SqlQualifiedNameExprBase> QualifiedReads { get; }

    /// <summary>Simple (unqualified) names inside <see cref="Input"/> — candidate
    /// scope columns, or (rejected as unsupported) procedure variables.</summary>
    public List<ISqlName> Names { get; }
}
