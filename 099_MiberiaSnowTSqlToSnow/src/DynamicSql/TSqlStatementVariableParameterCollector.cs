/*
 * Gathers, per batch, the parameter definition strings of sp_executesql calls, keyed by the
 * variable holding the executed SQL, and flags assignments to those variables that are replaced
 * before any use. Observe is fed every node of a batch. A variable is added to a refused set when
 * its definition is not an admitted string literal, when its actuals don't match that definition,
 * or when it is also executed through EXEC(...) or INSERT ... EXEC sp_executesql. Finish removes
 * refused names, so a refusal wins whatever the visiting order. RecordOnBatch runs this next to an
 * untracked-write collector, stores the results as batch decorations, then marks overwritten
 * assignments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.DynamicSql;

public sealed class TSqlStatementVariableParameterCollector
{
    /// <summary>
    /// Maps a variable name without its @ to its definition text; names compare case-insensitively.
    /// </summary>
    private readonly Dictionary<string, string> definitions = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Names disqualified at any point; Finish subtracts them from definitions.
    /// </summary>
    private readonly HashSet<string> refused = new(StringComparer.OrdinalIgnoreCase);

    public void Observe(IAst node)
    {
        // The INSERT ... EXEC and EXEC(string) shapes only refuse their executed variable and
        // yield no call to record; only a bare sp_executesql body with at least one parameter goes
        // on.
        TSqlExecuteSpExecSqlBody? call = node switch
        {
            TSqlInsertIntoExecute { Execute.ExecuteBody: TSqlExecuteSpExecSqlBody { Parameters.Count: > 0 } executed } =>
                TSqlDynamicSqlDropIndexRecognizer.TryGetExecutedVariable(
                    executed.Parameters[0].GetExpr(),
                    out string? insertedVariable)
                    ? Refuse(insertedVariable!)
                    : null,
            TSqlExecuteStringBody { Argument.Count: 1 } stringCall =>
                TSqlDynamicSqlDropIndexRecognizer.TryGetExecutedVariable(
                    stringCall.Argument[0].GetExpr(),
                    out string? stringVariable)
                    ? Refuse(stringVariable!)
                    : null,
            TSqlExecuteSpExecSqlBody { Parameters.Count: > 0 } spExecuteSql =>
                spExecuteSql,
            _ => null
        };
        if (call is null)
        {
            return;
        }
        // If the first parameter does not resolve to an executed variable, the call is ignored,
        // neither recorded nor refused.
        if (!TSqlDynamicSqlDropIndexRecognizer.TryGetExecutedVariable(
                call.Parameters[0].GetExpr(),
                out string? variable))
        {
            return;
        }
        Record(variable!, call);
    }

    /// <summary>
    /// Returns null so it can serve as a switch arm that both refuses and yields no call.
    /// </summary>
    private TSqlExecuteSpExecSqlBody? Refuse(string variable)
    {
        refused.Add(variable);
        return null;
    }

    public static void RecordOnBatch(TSqlsBatch batch, IDecorable instance)
    {
        var collector = new TSqlStatementVariableParameterCollector();
        var untrackedWrites = new TSqlUntrackedVariableWriteCollector();
        var localDeclarations = new List<TSqlLocalVariableDeclare>();
        // A single pass over the descendants feeds both collectors and gathers the local
        // declarations.
        foreach (IAst node in batch.Descendants(false))
        {
            collector.Observe(node);
            untrackedWrites.Observe(node);
            if (node is TSqlLocalVariableDeclare declaration)
            {
                localDeclarations.Add(declaration);
            }
        }
        Dictionary<string, string> definitions = collector.Finish();
        TSqlDecorations.SetDynamicSqlStringDeclarations(batch, instance, localDeclarations);
        TSqlDecorations.SetStatementVariableParameterDefinitions(batch, instance, definitions);
        TSqlDecorations.SetUntrackedWriteVariables(batch, instance, untrackedWrites.Finish());
        // Runs last because it needs the finished definitions.
        MarkOverwrittenValues(batch, definitions, instance);
    }

    public static void MarkOverwrittenValues(
        TSqlsBatch batch,
        Dictionary<string, string>? definitions,
        IDecorable instance)
    {
        if (definitions is null || definitions.Count <= 0)
        {
            return;
        }
        var statements = batch.Statements
            .OfType<TSqlsStat>()
            .Select(statement => statement.Statement)
            .OfType<ICompound>()
            .ToList();
        // Names are computed once per statement, so each forward search only does set lookups.
        var namedVariables = statements.Select(NamedVariables).ToList();
        for (int index = 0; index < statements.Count; index++)
        {
            if (!TryGetPlainAssignment(statements[index], out TSqlSetLocalVariableStatement? assignment, out string? variable) ||
                !definitions.ContainsKey(variable))
            {
                continue;
            }
            int next = namedVariables.FindIndex(index + 1, names => names.Contains(variable));
            if (next >= 0 &&
                TryGetPlainAssignment(statements[next], out _, out string? overwritten) &&
                string.Equals(overwritten, variable, StringComparison.OrdinalIgnoreCase))
            {
                TSqlDecorations.MarkOverwrittenStatementValue(assignment!, instance);
            }
        }
    }

    /// <summary>
    /// A plain assignment is a SET of a local variable that has an expression and either no
    /// operator or the plain assignment operator; any other operator kind is excluded. The name is
    /// returned without its leading @.
    /// </summary>
    private static bool TryGetPlainAssignment(
        ICompound statement,
        [NotNullWhen(true)] out TSqlSetLocalVariableStatement? assignment,
        [NotNullWhen(true)] out string? variable)
    {
        assignment = null;
        variable = null;
        if (statement is not TSqlSetLocalVariableStatement { Expr.HasValue: true } candidate ||
            candidate.Operator.HasValue && candidate.Operator.Value.Kind != Operator.Assignment)
        {
            return false;
        }
        assignment = candidate;
        variable = assignment.VariableName.GetName(NameFormat.NameValue).TrimStart('@');
        return true;
    }

    private static HashSet<string> NamedVariables(ICompound statement)
    {
        var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (IAst node in statement.Descendants(false).Prepend(statement))
        {
            switch (node)
            {
                case TSqlAtNameExpr expression:
                    result.Add(expression.GetName(NameFormat.NameValue).TrimStart('@'));
                    break;
                case TSqlSetLocalVariableStatement variableStatement:
                    result.Add(variableStatement.VariableName.GetName(NameFormat.NameValue).TrimStart('@'));
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Mutates and returns this instance's own dictionary rather than a copy.
    /// </summary>
    public Dictionary<string, string> Finish()
    {
        foreach (string variable in refused)
        {
            definitions.Remove(variable);
        }
        return definitions;
    }

    /// <summary>
    /// Admits a non-empty list in which each parameter is Integer, or Varchar or Nvarchar with a
    /// width of zero, and at most one is OUTPUT.
    /// </summary>
    public static bool IsAdmittedDefinition(IReadOnlyList<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration> declarations)
    {
        if (declarations.Count <= 0 || !declarations.All(declaration =>
                declaration.Kind == TSqlSpExecuteSqlNativeLowering.ParameterKind.Integer ||
                (declaration.Kind is TSqlSpExecuteSqlNativeLowering.ParameterKind.Varchar or TSqlSpExecuteSqlNativeLowering.ParameterKind.Nvarchar && declaration.Width == 0)))
        {
            return false;
        }
        return declarations.Count(declaration => declaration.IsOutput) <= 1;
    }

    /// <summary>
    /// Beyond the association done by TryAssociateActuals, each associated actual must carry an
    /// OUTPUT marker exactly when its declaration is output, and output actuals must be names.
    /// </summary>
    public static bool TryAssociateAdmittedActuals(
        TSqlExecuteSpExecSqlBody call,
        IReadOnlyList<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration> declarations,
        out Dictionary<int, TSqlExecuteProcedureArg> actuals)
    {
        if (!TSqlSpExecuteSqlNativeLowering.TryAssociateActuals(call, declarations, out actuals!))
        {
            return false;
        }
        foreach ((int index, TSqlExecuteProcedureArg actual) in actuals)
        {
            if (declarations[index].IsOutput != actual.Output.HasValue ||
                declarations[index].IsOutput && actual.Value is not ISqlName)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Refuses the variable unless the call has at least three parameters, the second is a string
    /// literal that parses to an admitted definition, and the actuals match it. Repeated calls for
    /// the same variable must carry identical definition text, compared case-sensitively, and any
    /// difference refuses it.
    /// </summary>
    private void Record(string variable, TSqlExecuteSpExecSqlBody call)
    {
        if (call.Parameters.Count < 3 ||
            call.Parameters[1] is not TSqlExecuteProcedureArg { Value: { } definitionExpression } ||
            !TSqlStringLiteral.TryGetValue(definitionExpression, out string? definition))
        {
            refused.Add(variable);
            return;
        }
        var declarations = TSqlSpExecuteSqlNativeLowering.ParseDeclarations(definition!, true);
        if (!IsAdmittedDefinition(declarations) || !TryAssociateAdmittedActuals(call, declarations, out _))
        {
            refused.Add(variable);
            return;
        }
        if (definitions.TryGetValue(variable, out string? previous) &&
            !string.Equals(previous, definition, StringComparison.Ordinal))
        {
            refused.Add(variable);
            return;
        }
        definitions[variable] = definition!;
    }
}
