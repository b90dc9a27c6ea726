/*
 * Builds the Snowflake Scripting statements that set up and declare variables for a converted
 * PowerCenter workflow orchestrator. GetVariablesSetup first asks BuildWorkflowVariableStatements
 * for the workflow-level block: a config LET, a scope LET, a clear call, an init-from-config call,
 * and an optional parameter-file load. When the context asks for it, it then appends a CALL that
 * stores a fresh UUID as PMWORKFLOWRUNID under :scope. That CALL reads :scope, so the scope LET
 * must come before it, and one is added on its own when the workflow has no variables.
 * GetVariablesLetStatements turns each definition into a typed LET with := assignment, while
 * reassignment and update requests yield no statements.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Generates the variable setup and declaration statements for Informatica PowerCenter
/// orchestrations.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlOrchestratorVariablesConverter<InfPcOrchestrationConversionContext>))]
public class InfPcEtlOrchestratorVariablesConverter
    : IEtlOrchestratorVariablesConverter<InfPcOrchestrationConversionContext>
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Order matters here, because the run-id CALL must follow the scope LET. For example, with no
    /// workflow variables and SeedWorkflowRunId true, the result is two statements: the scope LET,
    /// then the CALL. With no variables and SeedWorkflowRunId false, the result is an empty list.
    /// </summary>
    public IEnumerable<ISqlStatement> GetVariablesSetup(
        InfPcOrchestrationConversionContext context
    )
    {
        // The helper returns a new List even when empty, so the Add calls below are valid on every
        // path.
        var statements = BuildWorkflowVariableStatements(context);

        // Optionally seed PMWorkflowRunId into the control variables table.
        if (!context.SeedWorkflowRunId)
        {
            return statements;
        }

        if (statements.Count == 0)
        {
            // No other workflow variables, but we still need a defined scope.
            statements.Add(
                VariableCodeGenerationHelper.CreateScopeLetStatement(
                    context.OrchestratorName,
                    "scope"
                )
            );
        }

        // Appended after every setup statement, so the :scope it reads is already bound when it
        // runs.
        statements.Add(CreateWorkflowRunIdInsert());
        return statements;
    }

    /// <summary>
    /// Emits the workflow-level config/scope/ClearVariables/InitVariables statements.
    /// Empty when the workflow has no variables.
    /// </summary>
    private List<ISqlStatement> BuildWorkflowVariableStatements(
        InfPcOrchestrationConversionContext context
    )
    {
        // Selects the definitions that FindByScopeEmptyHierarchy associates with the orchestrator
        // name. Only their count is used here, to decide whether any setup is emitted at all.
        var workflowDefinitions = context
            .AllDefinitions.FindByScopeEmptyHierarchy(context.OrchestratorName)
            .ToList();

        if (workflowDefinitions.Count == 0)
        {
            return [];
        }

        // The clear and init calls refer to the variables by the names "config" and "scope", so
        // both LETs must precede them. Init comes after clear.
        var statements = new List<ISqlStatement>
        {
            VariableCodeGenerationHelper.CreateConfigLetStatement("workflow", "config"),
            VariableCodeGenerationHelper.CreateScopeLetStatement(
                context.OrchestratorName,
                "scope"
            ),
            VariableCodeGenerationHelper.CreateClearVariablesCall("scope"),
            VariableCodeGenerationHelper.CreateInitVariablesFromConfigCall("config", "scope"),
        };

        // Load the workflow's parameter file after the defaults.
        if (context.HasWorkflowParameterFile)
        {
            // Passes an empty file list and null as the last argument, and targets the same
            // "scope" name that the init step uses.
            ISqlStatement loadParamFile =
                VariableCodeGenerationHelper.CreateLoadParameterFileCallFromConfig(
                    [], // workflow-level load, not a specific file
                    "scope",
                    null
                );
            statements.Add(loadParamFile);
        }

        return statements;
    }

    /// <summary>
    /// Builds:
    /// <code>
    /// CALL public.InsertControlVariable('PMWORKFLOWRUNID', :scope, TO_VARIANT(UUID_STRING()), 'VARCHAR');
    /// </code>
    /// </summary>
    private static ISqlStatement CreateWorkflowRunIdInsert()
    {
        // UUID_STRING() takes no arguments. It is wrapped in TO_VARIANT(...) to form the third
        // argument of the call, and the fourth argument passes 'VARCHAR' alongside it.
        SqlFunctionExpr uuidExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("UUID_STRING"),
            Sql.ArgumentList()
        );

        SqlFunctionExpr toVariantExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_VARIANT"),
            Sql.ArgumentList(Sql.Argument(uuidExpr))
        );

        // The scope argument is emitted as the host parameter :scope, so it reads the variable
        // bound by the scope LET at run time.
        return Sql.StatementWithTermination(
            Sql.Call(
                Sql.RoutineInvocation(
                    Sql.SimpleName("public.InsertControlVariable"),
                    Sql.ArgumentList(
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal("PMWORKFLOWRUNID"))),
                        Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("scope"))),
                        Sql.Argument(toVariantExpr),
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal("VARCHAR")))
                    )
                )
            ),
            true // addSemicolon
        );
    }

    /// <summary>
    /// Returns a deferred sequence, so the statements are rebuilt each time it is enumerated. Each
    /// definition becomes LET name TYPE := value;, where the value expression comes from Value and
    /// DataType and the declared type is mapped from DataType.
    /// </summary>
    public IEnumerable<ISqlStatement> GetVariablesLetStatements(
        IEnumerable<EtlVariableDefinition> variableDefinitions,
        string currentFileScopeName
    )
    {
        return variableDefinitions.Select(variable =>
        {
            SqlExpr assignSqlExpression = VariableCodeGenerationHelper.CreateValueExpression(
                variable.Value,
                variable.DataType
            );

            SqlLocalVariableAssignExpression localVariableAssignExpression =
                Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)), assignSqlExpression);

            // The VARCHAR fallback applies only to the declared type. CreateValueExpression above
            // still receives the raw DataType, which may be null.
            var dataType = InfPcToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(
                variable.DataType ?? "VARCHAR"
            );

            // Use DataTypeAttribute for new Snowflake syntax with := : LET #VarAsString STRING := 'XYZ'
            SqlDataTypeAttribute dataTypeAttribute = Sql.DataTypeAttribute(dataType);

            // The name list holds one name, giving one declaration per variable.
            SqlLocalVariableDeclare localVariableDeclare = Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName(variable.Name) }),
                dataTypeAttribute,
                localVariableAssignExpression
            );
            return Sql.StatementWithTermination(
                Sf.InlineDeclaration(localVariableDeclare),
                true // addSemicolon
            );
        });
    }

    /// <summary>
    /// Emits no statements, whatever definitions are passed.
    /// </summary>
    public IEnumerable<ISqlStatement> GetVariablesReassignmentStatements(
        IEnumerable<EtlVariableDefinition> variableDefinitions,
        string currentFileScopeName
    )
    {
        return [];
    }

    /// <summary>
    /// Also emits no statements for any input.
    /// </summary>
    public IEnumerable<ISqlStatement> GetVariablesUpdateStatements(
        IEnumerable<EtlVariableDefinition> variableDefinitions
    )
    {
        return [];
    }
}
