/*
 * Records which local variables an IF statement's branches assign. The names go into an
 * index-to-name map that keeps growing across calls. The first statement of the IF, of each ELSE
 * IF and of the ELSE is examined. A BEGIN-END block is scanned statement by statement: each
 * statement is tagged with a generated object name and, when it assigns, with its variable name.
 * Any other statement is checked on its own.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Collects the variables assigned in the branches of an IF statement.
/// </summary>
public class IfStatementPatternCheck
{
    public IfStatementPatternCheck(TSqlPreProcessContext ctx)
    {
        Context = ctx;
        VariableNames = new Dictionary<int, string>();
        TableNameManager = new FunctionTableNameManager();
    }

    /// <summary>
    /// Context available to the check.
    /// </summary>
    public TSqlPreProcessContext Context { get; }

    /// <summary>
    /// As every IF must have a BEGIN-END to support variables, this check recognizes
    /// all of them and store a new variable for each one.
    /// </summary>
    public Dictionary<int, string> VariableNames { get; set; }

    public FunctionTableNameManager TableNameManager { get; set; }

    public void AnalyzeIfStatement(SqlBaseIf node)
    {
        ValidateIfStatement(node);
    }

    private void ValidateIfStatement(SqlBaseIf node)
    {
        // IF nodes that failed to parse are skipped entirely, leaving both maps untouched.
        if (node.IsError)
        {
            return;
        }

        // Only the first statement of each branch is inspected; the as cast yields null for other
        // statement kinds, which GetVariables treats as nothing found.
        GetVariables(node.Statements[0] as TSqlStat);

        foreach (var elseItf in node.ElseIf)
        {
            GetVariables(elseItf.Statements[0] as TSqlStat);
        }

        if (node.Else.HasValue)
        {
            GetVariables(node.Else.Value.Statements[0] as TSqlStat);
        }
    }

    private bool AddVariablesFromCompound(SqlCompoundStat? compoundStat)
    {
        var compoundStatements = compoundStat.Statements;
        var variableName = string.Empty;

        foreach (var statement in compoundStatements)
        {
            var stat = statement is TSqlStat tStat ? tStat.Stat : statement;
            variableName = GetVariableFromStat(stat);
            if (!string.IsNullOrEmpty(variableName))
            {
                AddVariableName(variableName);
                TSqlDecorations.SetSingleVariableName(statement, variableName, Context.ItemInstance);
            }

            // Every statement of the block gets an entry, assigned or not; TryAdd keeps the first
            // name if the same statement is seen again.
            TableNameManager.FunctionObjectNames.TryAdd(statement, new FunctionObjectInfo()
            { Name = TableNameManager.GetObjectName() });
        }

        return !string.IsNullOrEmpty(variableName);
    }

    private bool AddVariableName(string name)
    {
        // Keys are the map's count at call time, so they run 0, 1, 2 as distinct names arrive; a
        // repeated name is ignored and the call still returns true, e.g. adding a, b, a yields
        // {0:a, 1:b}.
        var index = VariableNames.Count;
        if (!VariableNames.ContainsValue(name))
        {
            VariableNames.Add(index, name);
        }

        return true;
    }

    private bool GetVariables(TSqlStat? stat)
    {
        ISqlStatement? statInstance = null;

        if (stat != null)
        {
            statInstance = stat.Stat;
            // A block result ends the search unless MatcherOps.MλIsFail flags it; otherwise the
            // statement itself is tried below as a lone SET or SELECT.
            if (statInstance is SqlCompoundStat compoundStat)
            {
                var fromBlockStatements = AddVariablesFromCompound(compoundStat);
                if (!MatcherOps.MλIsFail(fromBlockStatements))
                {
                    return true;
                }
            }
        }

        ISqlStatement? statInstanceVariable = null;
        string? variableName = null;
        string? parameterNameNotNull = null;

        if (stat != null)
        {
            statInstanceVariable = stat.Stat;
            variableName = GetVariableFromStat(statInstanceVariable);
            if (!MatcherOps.MλIsFail(variableName))
            {
                parameterNameNotNull = variableName;
                var addParameter = AddVariableName(parameterNameNotNull);
                if (!MatcherOps.MλIsFail(addParameter))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private string? GetVariableFromStat(ISqlStatement stat)
    {
        if (stat is TSqlSetLocalVariableStatement setVariableExpr)
        {
            var variable = setVariableExpr;
            var variableName = variable.VariableName;
            var name = variableName.GetName(NameFormat.UnaryNameList | NameFormat.WithOutBraces);
            if (!MatcherOps.MλIsFail(name))
            {
                //This is for SET declare.
                return name;
            }
        }

        // Only the first select column is checked, so SELECT @a = 1, @b = 2 records just a.
        if (stat is SqlSelect { } select
            && select.SelectBody is TSqlSelectBody { } selectBody
            && selectBody.Columns[0] is { } selectExpr)
        {
            //This is for select declare.
            return GetVariableFromAssingExpr(selectExpr);
        }

        return null;
    }

    private string? GetVariableFromAssingExpr(SqlExpr stat)
    {
        if (stat is TSqlLocalVariableAssignExpression assing
            && assing.Variable is TSqlAtNameExpr variable)
        {
            return variable.GetName(NameFormat.UnaryNameList | NameFormat.WithOutBraces);
        }

        return null;
    }
}
