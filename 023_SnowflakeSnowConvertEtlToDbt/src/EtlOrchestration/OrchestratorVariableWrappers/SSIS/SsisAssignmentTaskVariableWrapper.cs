using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Variables;

using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

using Miberia.SnowFlake.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers.SSIS;

/// <summary>
/// Implementation of IOrchestratorTaskVariableWrapper for SsisAssignmentTask.
/// This wrapper ensures that container variables used in the task
/// are properly declared and accessible throughout the orchestration.
/// </summary>
[Export(typeof(IOrchestratorTaskVariableWrapper))]
[method: ImportingConstructor]
public class SsisAssignmentTaskVariableWrapper([Import("SsisToDbt")] IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext> variablesConverter) : BaseOrchestratorTaskVariableWrapper<SsisAssignmentTask, SsisOrchestrationConversionContext>(variablesConverter) {
}

/// <summary>
/// Implementation of IOrchestratorTaskVariableWrapper for SsisEventHandlerTask.
/// This wrapper ensures that container variables used in the task
/// are properly declared and accessible throughout the orchestration.
/// </summary>
[Export(typeof(IOrchestratorTaskVariableWrapper))]
[method: ImportingConstructor]
public class SsisEventHandlerTaskVariableWrapper([Import("SsisToDbt")] IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext> variablesConverter) : BaseOrchestratorTaskVariableWrapper<SsisEventHandlerTask, SsisOrchestrationConversionContext>(variablesConverter) {

    /// <summary>
    /// Gets the variables that are required by the task.
    /// Override for tasks that only use specific variables.
    /// </summary>
    /// <param name="task">The task to get required variables for</param>
    /// <param name="context">The variable context</param>
    /// <returns>The variables required by the task</returns>
    protected override IEnumerable<EtlVariableDefinition> GetRequiredVariables(SsisEventHandlerTask task, IContextWithVariables context)
        => context.Variables.Concat(context.Parameters).DistinctBy(v => v.ConstantReference);

    /// <summary>
    /// Gets variable declarations for the variables required by the orchestrator task.
    /// Determines which variables are required for the task and generates appropriate declarations.
    /// Additionally, handles variables defined within the DTSX.
    /// </summary>
    /// <param name="task">The orchestrator task</param>
    /// <param name="context">The context of the orchestrator</param>
    /// <returns>Results of the script conversion</returns>
    protected override IEnumerable<ISqlStatement> GetVariableDeclarations(SsisEventHandlerTask task, IOrchestratorTaskTranslationContext context) {
        // A list is returned even when empty, so callers get the same non-null result on every
        // path.
        var result = new List<ISqlStatement>();

        // Checked here as well as in the base so that DTSX local variables are skipped, not just
        // the base declarations, when the context has no variables.
        if (context is not IContextWithVariables) {
            return result;
        }

        // Package variables and parameters are declared first, then the handler's own DTSX
        // variables, so the local declarations follow the shared ones.
        var baseStatements = base.GetVariableDeclarations(task, context);
        result.AddRange(baseStatements);

        var typeMapper = SsisToSnowflakeTypeMapper.Instance;
        var dtsxVariables = task.GetDtsxVariables();
        // Each DTSX variable becomes one inline declaration; no deduplication runs here, so a name
        // repeated in the DTSX gives repeated declarations.
        foreach (DtsxVariable dtsxVariable in dtsxVariables) {
            // Fallbacks keep a declaration emitted even when DTSX attributes are missing; quotes
            // are stripped because the raw attribute values may keep them.
            var variableName = dtsxVariable.ObjectName.Value?.Value.AsString()?.Trim('"') ?? "UnknownVar";
            var variableNamespace = dtsxVariable.Namespace.Value.AsString()?.Trim('"') ?? "User";
            // Only the first VariableValue supplies type and default; any further values are
            // ignored.
            var variableDataType = dtsxVariable.VariableValue.FirstOrDefault()?.DataType.Value?.Value.AsString()?.Trim('"') ?? "8";
            // A missing default becomes an empty string, so the value expression is always built
            // from a non-null value.
            var variableDefaultValue = dtsxVariable.VariableValue.FirstOrDefault()?.TextContents.Value.AsString() ?? string.Empty;
            // The default value is kept as raw text; CreateValueExpression turns it into a literal
            // according to the mapped Snowflake type.
            var statement = CreateLocalVariableDeclaration(new() {
                Name = variableName,
                Namespace = variableNamespace,
                DataType = typeMapper.MapToSnowflakeType(variableDataType),
                Value = variableDefaultValue,
            });
            result.Add(statement);
        }

        return result;
    }

    /// <summary>
    /// Gets variable updates for the variables required by the orchestrator task.
    /// </summary>
    /// <param name="task">The orchestrator task</param>
    /// <param name="context">The context of the orchestrator</param>
    /// <returns>Results of the script conversion</returns>
    protected override IEnumerable<EtlVariableDefinition> GetVariablesNeedingUpdates(SsisEventHandlerTask task, IContextWithVariables context) => GetRequiredVariables(task, context);

    /// <summary>
    /// Creates a local variable declaration SQL statement.
    /// </summary>
    private static ISqlStatement CreateLocalVariableDeclaration(EtlVariableDefinition variable) {
        // The SQL name comes from ConstantReference, which is derived from the definition's name
        // and namespace set by the caller.
        string varName = variable.ConstantReference;
        // DataType here already holds the Snowflake type name, so it is mapped back into an AST
        // data type for the declaration.
        var sfDataType = SsisToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(variable.DataType);
        var typeAttribute = Sql.DataTypeAttribute(sfDataType);
        var valueExpression = VariableCodeGenerationHelper.CreateValueExpression(variable.Value, variable.DataType);
        var assignExpression = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(
                Sql.AssignOperator(Miberia.AnsiSql.AST.AssignOperators.Equal)),
            valueExpression);

        // The declaration carries both type and initializer, so the variable has its DTSX default
        // as soon as it is declared.
        var declaration = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(varName) }),
            typeAttribute,
            assignExpression);

        // Wrapped as an inline declaration so it can be placed in the statement list next to the
        // task statements rather than in a separate declare section.
        var inlineDeclaration = Sf.InlineDeclaration(declaration);

        return Sql.StatementWithTermination(inlineDeclaration);
    }
}
