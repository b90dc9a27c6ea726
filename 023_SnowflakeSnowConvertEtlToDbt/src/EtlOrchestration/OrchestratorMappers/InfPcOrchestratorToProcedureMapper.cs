/*
 * Builds the InfPc orchestrator as a reusable package procedure with three parameters instead of
 * the base main procedure. CreateMainStoredProcedure is replaced completely: variable statements
 * come first, then the given statements, with no container boundary comments. Repeated block
 * declarations are then removed, and the single compound body goes to
 * EmitReusablePackageProcedureStatement. AddConversionIssues applies each issue recorded in the
 * conversion details, chaining each onto the statement returned for the previous issue.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;

/// <summary>
/// Maps an InfPc orchestrator to a Snowflake <c>CREATE PROCEDURE</c> emitted as a reusable package object.
/// The procedure takes three parameters: the current scope name, the list of ancestor scopes
/// (default empty array), and the parameter file path (default NULL).
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlOrchestratorMapper))]
public class InfPcOrchestratorToProcedureMapper : EtlOrchestratorToProcedureMapper
{
    /// <summary>
    /// MEF builds the mapper through this constructor and exports it under the
    /// InfPcToDbtAndSnowflakeScripting contract.
    /// </summary>
    [ImportingConstructor]
    public InfPcOrchestratorToProcedureMapper(
        IPrettyPrinterService prettyPrinterService,
        ISfCreateProcedureEmitter procedureEmitter,
        IIssueCommentGenerator issueCommentGenerator) : base(prettyPrinterService, procedureEmitter, issueCommentGenerator)
    {
    }

    /// <summary>
    /// Reports no boundary comments; the CreateMainStoredProcedure override below builds the body
    /// without them in any case.
    /// </summary>
    protected override bool ShouldAddContainerBoundaryComments => false;

    protected override string GetProcedureName(IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext conversionContext)
    {
        // The name comes from the context's OrchestratorName, not from the orchestrator object
        // passed in.
        return Utils.InfPcNameUtilities.GetFormattedFullNameForDdl(conversionContext.OrchestratorName);
    }

    protected override ISqlStatement CreateMainStoredProcedure(IEtlOrchestrator orchestrator, IEnumerable<ISqlStatement> statements, IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails)
    {
        var procedureName = GetProcedureName(orchestrator, conversionContext);
        var procedureBodyStatements = new List<ISqlStatement>();

        // Null or empty variable lists are skipped, because null > 0 evaluates to false.
        if (conversionContext.VariableStatements?.Count() > 0)
        {
            procedureBodyStatements.AddRange(conversionContext.VariableStatements);
        }

        // Task statements follow the variables, so declarations appear before any statement that
        // uses them.
        procedureBodyStatements.AddRange(statements);

        // Remove duplicated block-level declarations so the emitted Snowflake Scripting block remains valid.
        procedureBodyStatements = InfPcLetDeclarationDeduplicator.DeduplicateBlockDeclarations(procedureBodyStatements);

        // p_scope is VARCHAR with no default, so every caller must pass it.
        var scopeParameter = Sf.ParameterDeclaration(
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)),
            Sql.SimpleName("p_scope"));

        // ARRAY_CONSTRUCT() with no arguments gives the empty array used as the default for
        // p_ancestor_scopes.
        var defaultEmptyArrayExpression = Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
            Sql.ArgumentList());
        var defaultEmptyArrayClause = Sql.DefaultClause(Sql.DefaultOptionExpression(defaultEmptyArrayExpression));

        var ancestorsParameter = Sf.ParameterDeclaration(
            Sf.ArrayType(),
            Sql.SimpleName("p_ancestor_scopes"),
            null,
            defaultEmptyArrayClause);

        // A NULL literal default, so p_paramfile_path can be omitted by callers.
        var defaultNullExpression = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        var defaultNullClause = Sql.DefaultClause(Sql.DefaultOptionExpression(defaultNullExpression));

        var filePathParameter = Sf.ParameterDeclaration(
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)),
            Sql.SimpleName("p_paramfile_path"),
            null,
            defaultNullClause);

        var procedureBodyStatement = Sql.CompoundStat(procedureBodyStatements);
        // The body goes in as one compound statement, and the parameter list order (scope,
        // ancestors, file path) is the positional order callers must follow.
        var procedureStatement = ProcedureEmitter.EmitReusablePackageProcedureStatement(
            procedureName,
            new List<ISqlStatement> { procedureBodyStatement },
            new List<SqlParameterDeclaration> { scopeParameter, ancestorsParameter, filePathParameter });
        var statementWithIssues = AddConversionIssues(procedureStatement, orchestrator, conversionContext, conversionDetails);
        return statementWithIssues;
    }

    protected override ISqlStatement AddConversionIssues(ISqlStatement procedure, IEtlOrchestrator orchestrator, IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails)
    {
        var currentStatement = procedure;

        // Each issue is applied to the statement returned for the previous one; with no issues the
        // procedure comes back unchanged.
        foreach (var (issueName, arguments) in conversionDetails.ConversionIssues)
        {
            currentStatement = AddIssueToOrchestrator(
                conversionContext.OrchestratorName,
                currentStatement,
                issueName,
                conversionDetails,
                arguments);
        }

        return currentStatement;
    }
}
