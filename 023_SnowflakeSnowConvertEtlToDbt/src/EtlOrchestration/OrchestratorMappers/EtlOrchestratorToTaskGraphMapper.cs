/*
 * Emits Snowflake SQL for a graph of tasks rather than a procedure. The text holds the result of
 * GetAdditionalProcedures first, then the root CREATE TASK built by the task emitter, then each
 * given statement pretty-printed in the order received. Any variable statements are packed into
 * one compound statement and handed to the root task emitter so they run inside the root task.
 * TargetOutput reports TaskGraph for this family of mappers.
 */
using Miberia.Snow.Common;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Enums;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using Snowflake.SnowConvert.EtlToDbt.Utils;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;

/// <summary>
/// Maps an etl-orchestrator to a graph of Snowflake tasks
/// </summary>
public abstract class EtlOrchestratorToTaskGraphMapper : EtlOrchestratorMapper
{
    private readonly ISfCreateTaskEmitter createTaskEmitter;

    protected EtlOrchestratorToTaskGraphMapper(
        IPrettyPrinterService prettyPrinterService,
        ISfCreateTaskEmitter createTaskEmitter,
        IIssueCommentGenerator issueCommentGenerator) : base(issueCommentGenerator, prettyPrinterService)
    {
        this.createTaskEmitter = createTaskEmitter;
    }

    public override EtlOrchestrationTargetOutput TargetOutput =>
        EtlOrchestrationTargetOutput.TaskGraph;

    public override string GetSnowflakeSqlOrchestrator(
        IEtlOrchestrator orchestrator,
        IEnumerable<ISqlStatement> statements,
        IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails)
    {
        var stringBuilder = new StringBuilder();
        var additionalProcedures = GetAdditionalProcedures(conversionContext);
        stringBuilder.Append(additionalProcedures);

        // Starts as an empty sequence so the emitter always receives a non-null list of variable
        // statements.
        var variableStatements = Array.Empty<ISqlStatement>().AsEnumerable();
        // The null-conditional with ?? false treats both a null and an empty variable list as
        // none.
        if (conversionContext.VariableStatements?.Any() ?? false)
        {
            // At most one statement is passed: all variables combined into one compound statement.
            variableStatements = [CreateRootTaskStatementWithVariables(conversionContext.VariableStatements)];
        }

        var orchestratorStatement =
            createTaskEmitter.EmitRootCreateTaskStatement(orchestrator, conversionContext, variableStatements);
        stringBuilder.Append(PrettyPrinterService.PrettyPrintCode(orchestratorStatement));
        // Separates the root task from the first following task statement.
        stringBuilder.AppendLine();
        foreach (var statement in statements)
        {
            var statementPrettyPrint = PrettyPrinterService.PrettyPrintCode(statement);
            // Each statement gets its own line followed by a blank line, keeping the tasks
            // visually apart.
            stringBuilder.AppendLine(statementPrettyPrint);
            stringBuilder.AppendLine();
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Combines all variable statements into one compound statement and wraps it as a statement
    /// ending in a semicolon.
    /// </summary>
    private ISqlStatement CreateRootTaskStatementWithVariables(IEnumerable<ISqlStatement> variableStatements)
    {
        var statements = variableStatements.ToList();
        var compound = SqlEmit.Instance.CompoundStat(statements);
        return SfEmit.Instance.Stat(compound, semicolon: true);
    }
}
