// Written from its callers (no file of the first commit implements the interface): the SSIS data
// flow, PowerCenter session and DataStage job activity translators run their dbt project with it.
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// EXECUTE DBT PROJECT name ARGS = 'run --target dev [--select ...]' [|| ' --vars ''' || json || ''''],
/// where the vars JSON holds the variables of the scope (public.BuildDbtVarsJsonUDF) and, when
/// asked, the run id.
/// </summary>
[Export(typeof(IExecuteDbtProjectStatementGenerator))]
public class ExecuteDbtProjectStatementGenerator : IExecuteDbtProjectStatementGenerator
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public ISqlStatement GenerateExecuteDbtProjectStatement(string projectName, IOrchestratorTaskTranslationContext context, bool hasVariables, string variableScope, string target = "dev", bool useScopeHostParam = false, string scopeHostParameterName = null, IReadOnlyList<string> selectClauses = null, bool passRunId = false)
    {
        var command = $"run --target {target}";
        if (selectClauses is { Count: > 0 })
        {
            command += " --select " + string.Join(" ", selectClauses);
        }

        // The emitter quotes a literal as given, so its quotes are written doubled.
        SqlExpr args = Sql.LiteralExpr(Sql.Literal(command));
        if (hasVariables || passRunId)
        {
            // The scope is the host parameter holding it, or the scope name itself.
            SqlExpr scope = useScopeHostParam
                ? Sql.HostParameterName(Sql.SingleNameExpr(scopeHostParameterName))
                : Sql.LiteralExpr(Sql.Literal(variableScope));
            SqlExpr vars = hasVariables
                ? Function("public.BuildDbtVarsJsonUDF", scope)
                : Sql.LiteralExpr(Sql.Literal("{}"));
            if (passRunId)
            {
                vars = Function("TO_JSON", Function("OBJECT_INSERT", Function("PARSE_JSON", vars),
                    Sql.LiteralExpr(Sql.Literal("run_id")), Function("public.GetRunId")));
            }

            args = Sql.Concatenation(Sql.Concatenation(Sql.Concatenation(args, Sql.LiteralExpr(Sql.Literal(" --vars ''"))),
                vars), Sql.LiteralExpr(Sql.Literal("''")));
        }

        return SfEmit.Instance.ExecuteDbtProjectStat(Sql.SimpleName(projectName), SfEmit.Instance.ArgumentsClause(args));
    }

    private static SqlExpr Function(string name, params SqlExpr[] arguments) =>
        Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(arguments.Select(a => Sql.Argument(a)).ToArray()));
}
