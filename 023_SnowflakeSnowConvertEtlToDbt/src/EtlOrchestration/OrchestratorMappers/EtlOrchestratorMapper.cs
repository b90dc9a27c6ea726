/*
 * Serves as the shared base for mappers that turn an ETL orchestrator and its SQL statements into
 * Snowflake SQL text, while subclasses supply the target output and the conversion itself. The
 * constructor injects an issue comment generator and a pretty printer. Subclasses get helpers to
 * print the context's extra procedures and to attach an issue to a compound statement.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Enums;
using System.Collections.Generic;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;

public abstract class EtlOrchestratorMapper : IEtlOrchestratorMapper
{
    private readonly IIssueCommentGenerator issueCommentGenerator;

    public abstract EtlOrchestrationTargetOutput TargetOutput { get; }

    public abstract string GetSnowflakeSqlOrchestrator(
        IEtlOrchestrator orchestrator,
        IEnumerable<ISqlStatement> statements,
        IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails);

    protected EtlOrchestratorMapper(
        IIssueCommentGenerator issueCommentGenerator,
        IPrettyPrinterService prettyPrinterService)
    {
        this.issueCommentGenerator = issueCommentGenerator;
        PrettyPrinterService = prettyPrinterService;
    }

    protected IPrettyPrinterService PrettyPrinterService { get; }

    /// <summary>
    /// Prints each procedure from the context and follows it with a blank line, in the context's
    /// order; with no procedures the result is an empty string.
    /// </summary>
    protected string GetAdditionalProcedures(IOrchestrationConversionContext conversionContext)
    {
        var stringBuilder = new StringBuilder();
        foreach (var procedure in conversionContext.AdditionalProcedures)
        {
            stringBuilder.AppendLine(PrettyPrinterService.PrettyPrintCode(procedure));
            stringBuilder.AppendLine();
        }

        return stringBuilder.ToString();
    }

    protected ISqlStatement AddIssueToOrchestrator(
        string orchestratorName,
        ISqlStatement statement,
        IssueName issueName,
        OrchestrationConversionDetails conversionDetails,
        params object[] issueArguments)
    {
        // Only SqlCompound statements take the issue; any other statement is returned unchanged
        // and nothing is registered, so the assessment and the inline comments stay in step.
        if (statement is SqlCompound sqlCompound)
        {
            // The EWI is first recorded in the assessment under the orchestrator name, then
            // attached as a comment, and the generator's result is cast back to a statement.
            conversionDetails.AssessmentBuilder.RegisterEwi(orchestratorName, issueName, issueArguments);
            return (ISqlStatement)issueCommentGenerator.AddIssueCommentToSqlNode(
                sqlCompound,
                (issueName, issueArguments));
        }

        return statement;
    }
}
