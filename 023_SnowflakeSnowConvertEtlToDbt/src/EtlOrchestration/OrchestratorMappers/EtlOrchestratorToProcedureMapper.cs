/*
 * Turns a converted orchestrator into Snowflake SQL text built around one main stored procedure.
 * GetSnowflakeSqlOrchestrator writes the result of GetAdditionalProcedures first, then builds the
 * procedure tree with CreateMainStoredProcedure and pretty-prints it after that text.
 * CreateMainStoredProcedure puts the context's variable statements first and the given statements
 * after them, with optional container boundary comments. It wraps them through BuildProcedureBody,
 * has the procedure emitter build the procedure statement, and passes it through
 * AddConversionIssues. Subclasses supply the name and may change the body layout, the
 * boundary-comment switch and the issue handling.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;
using System.Text;
using Miberia.Snow.Common;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Enums;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;

/// <summary>
/// Base mapper class that converts an Etlorchestrator to stored procedure specialized components will inherit from this
/// class and implement their specific logic/Based on the implementation we can add different logic
/// </summary>
public abstract class EtlOrchestratorToProcedureMapper : EtlOrchestratorMapper
{
    private readonly ISfCreateProcedureEmitter procedureEmitter;

    /// <summary>
    /// Called first in CreateMainStoredProcedure; its result is handed to the emitter as the
    /// procedure name.
    /// </summary>
    protected abstract string GetProcedureName(
        IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext conversionContext);
 
    protected EtlOrchestratorToProcedureMapper(
        IPrettyPrinterService prettyPrinterService,
        ISfCreateProcedureEmitter procedureEmitter,
        IIssueCommentGenerator issueCommentGenerator) : base(issueCommentGenerator, prettyPrinterService)
    {
        this.procedureEmitter = procedureEmitter;
    }

    public override EtlOrchestrationTargetOutput TargetOutput =>
        EtlOrchestrationTargetOutput.StoredProcedure;

    protected static SqlEmit Sql => SqlEmit.Instance;

    protected static SfEmit Sf => SfEmit.Instance;

    public override string GetSnowflakeSqlOrchestrator(
        IEtlOrchestrator orchestrator,
        IEnumerable<ISqlStatement> statements,
        IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails)
    {
        var sb = new StringBuilder();
        // The additional procedures text is appended before the main procedure, so it comes first
        // in the returned SQL.
        var additionalProcedures = GetAdditionalProcedures(conversionContext);
        sb.Append(additionalProcedures);
        var mainProcedure = CreateMainStoredProcedure(orchestrator, statements, conversionContext, conversionDetails);
        sb.Append(PrettyPrinterService.PrettyPrintCode(mainProcedure));
        return sb.ToString();
    }

    /// <summary>
    /// The default returns the procedure unchanged; whatever an override returns is the statement
    /// that gets pretty-printed.
    /// </summary>
    protected virtual ISqlStatement AddConversionIssues(
        ISqlStatement procedure,
        IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails) => procedure;

    /// <summary>
    /// Defaults to true, so the statements are wrapped with container boundary comments unless a
    /// subclass turns this off.
    /// </summary>
    protected virtual bool ShouldAddContainerBoundaryComments => true;

    protected virtual ISqlStatement CreateMainStoredProcedure(
        IEtlOrchestrator orchestrator,
        IEnumerable<ISqlStatement> statements,
        IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails)
    {
        var procedureName = GetProcedureName(orchestrator, conversionContext);
        var procedureBodyStatements = new List<ISqlStatement>();
        // A null sequence makes the comparison null > 0, which is false, so both null and empty
        // variable lists are skipped.
        if (conversionContext.VariableStatements?.Count() > 0)
        {
            procedureBodyStatements.AddRange(conversionContext.VariableStatements);
        }
            
        // Materialized as a list so AsReadOnly can wrap it for the boundary comment helper.
        var orderedStatements = statements.ToList();
        if (ShouldAddContainerBoundaryComments)
        {
            // The container name is the context's file name passed through RemoveDtsxSuffix.
            var containerName = SsisNameUtilities.RemoveDtsxSuffix(conversionContext.FileName);
            orderedStatements = Utils.TaskBoundaryCommentHelper
                .AddContainerBoundaryComments(orderedStatements.AsReadOnly(), containerName)
                .ToList();
        }
        // Variables always lead the body and the task statements follow;
        // SsisControlFlowToProcedureMapper.BuildProcedureBody relies on this order to split them
        // back apart.
        procedureBodyStatements.AddRange(orderedStatements);
        var procedureBodyStatement = BuildProcedureBody(procedureBodyStatements, conversionContext);
        var procedureStatement = ProcedureEmitter.EmitMainProcedureStatement(procedureName, procedureBodyStatement);
        var statementWithIssues = AddConversionIssues(procedureStatement, orchestrator, conversionContext, conversionDetails);
        return statementWithIssues;
    }

    protected virtual ISqlStatement BuildProcedureBody(
        List<ISqlStatement> procedureBodyStatements,
        IOrchestrationConversionContext conversionContext)
    {
        // Default layout: every body statement goes into a single compound statement.
        return Sql.CompoundStat(procedureBodyStatements);
    }

    /// <summary>
    /// Exposed so subclasses can call other emitter methods, such as the reusable package procedure
    /// used by the InfPc mapper.
    /// </summary>
    protected ISfCreateProcedureEmitter ProcedureEmitter => procedureEmitter;
}
