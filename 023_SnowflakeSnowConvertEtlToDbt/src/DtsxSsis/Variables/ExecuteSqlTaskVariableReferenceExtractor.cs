using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;

/// <summary>
/// Extracts variables from Microsoft.ExecuteSQLTask executables
/// Supports multiple result types (ResultSetTypeRowset, ResultSetTypeSingleRow, etc.)
/// </summary>
[Export(typeof(IEtlVariableReferenceExtractor))]
public class ExecuteSqlTaskVariableReferenceExtractor : BaseEtlVariableReferenceExtractor<DtsxControlFlowExecutable>
{
    /// <summary>
    /// Fallback size used when a parameter binding's ParameterSize text does not parse as an
    /// integer, so every binding still carries a size.
    /// </summary>
    private const int MaxSize = 255;
    private const string InputParameterDirection = "Input";
    private const string OutputParameterDirection = "Output";
    private const string ReturnParameterDirection = "Return";
    private const string ExecuteSqlTaskExecutableType = "Microsoft.ExecuteSQLTask";

    /// <summary>
    /// Created by MEF through this constructor; the syntax object passed to the base fixes how
    /// variable names are read for SSIS.
    /// </summary>
    [ImportingConstructor]
    public ExecuteSqlTaskVariableReferenceExtractor(ILogger logger) : base
    (logger, new SsisEtlVariableReferenceSyntax())
    {
    }

    /// <summary>
    /// Checks if the executable is an Execute SQL Task
    /// </summary>
    public override bool IsApplicable(DtsxControlFlowExecutable executable)
    {
        // Type matching is case-insensitive, so any casing of the Execute SQL Task type name is
        // accepted; a null or empty type never matches.
        var executableType = executable.ExecutableType.Value.AsString();
        return !string.IsNullOrEmpty(executableType) &&
               executableType.Equals(ExecuteSqlTaskExecutableType, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Finds all variable references in Execute SQL Task executables
    /// </summary>
    public override IEnumerable<EtlVariableReference> FindVariableReferences(
        DtsxControlFlowExecutable executable,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        string containerName)
    {
        var executableData = executable.GetSqlTaskData();
        if (executableData is null)
        {
            // A task without SqlTaskData yields nothing at all, including no property-expression
            // references, because the whole iterator stops here.
            Logger.LogWarning("Execute SQL Task '{RefId}' has no SqlTaskData element; extracting no variable references", executable.RefId.Value.AsString());
            yield break;
        }

        var refId = executable.RefId.Value.AsString();

        var componentName = executable.ObjectName.Value?.Value.Text ?? "Unknown ExecuteSqlTask";
        // Variables are resolved against this hierarchy built from the RefId path, so the same
        // name can bind to different definitions in nested containers.
        var scopeHierarchy = SsisNameUtilities.BuildScopeHierarchy(refId);

        // These are lazy iterators; nothing is resolved and no IsProjectVariable flag is changed
        // until the caller enumerates the result.
        var parameterBindings = ExtractParameterBindingsFromTask(executableData, componentName, availableVariables, scopeHierarchy);
        var resultBindings = ExtractResultBindingsFromTask(executableData, componentName, availableVariables, scopeHierarchy);
        var dynamicSqlReferences = ExtractDynamicSqlVariableReferences(executableData, componentName, availableVariables, scopeHierarchy, executable);

        // Return all found references
        foreach (var param in parameterBindings)
        {
            // Output order is fixed: parameter bindings, then result bindings, then dynamic SQL
            // references. Callers receive duplicates if a variable appears in more than one place.
            yield return param;
        }

        foreach (var result in resultBindings)
        {
            yield return result;
        }

        foreach (var reference in dynamicSqlReferences)
        {
            yield return reference;
        }
    }

    /// <summary>
    /// Extracts result variables from Execute SQL task result bindings
    /// </summary>
    private IEnumerable<EtlResultBindingReference> ExtractResultBindingsFromTask(
        DtsxSqlTaskData executableData,
        string componentName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy)
    {
        foreach (var resultBinding in executableData.ResultBinding)
        {
            var resultName = resultBinding.ResultName.Value.AsString();
            var dtsVariableName = resultBinding.DtsVariableName.Value?.Value.AsString();

            // A result binding with no target variable is skipped rather than reported, since it
            // writes to nothing.
            if (string.IsNullOrEmpty(dtsVariableName))
            {
                continue;
            }

            // Resolve the variable with proper scope hierarchy
            var definition = SafeResolveVariableReference(dtsVariableName, availableVariables,
                scopeHierarchy, componentName, "result binding");

            // Execute SQL task result bindings write to variables
            // Mark the referenced variable as non-project variable (it's being written to)
            definition.IsProjectVariable = false;

            // Resolution happens before this point, so an unresolved name still produces a
            // reference with whatever definition the safe resolver returns.
            yield return new EtlResultBindingReference
            {
                ReferencedVariable = definition,
                ResultName = resultName ?? "0", // Default result name for "Single row" result type
                VariableName = dtsVariableName,
                ResultDataType = definition.DataType
            };
        }
    }
    
    /// <summary>
    /// Extracts parameter variables from Execute SQL task parameter bindings
    /// </summary>
    private IEnumerable<EtlParameterBindingReference> ExtractParameterBindingsFromTask(
        DtsxSqlTaskData executableData,
        string componentName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy)
    {
        foreach (var paramBinding in executableData.ParameterBinding)
        {
            // Direction and variable name are read without null checks, so every parameter binding
            // is expected to carry both values.
            var parameterDirection = paramBinding.ParameterDirection.Value.Value.AsString();
            var variableName = paramBinding.DtsVariableName.Value.Value.AsString();
            
            // The three flags are compared independently and case-insensitively; an unrecognised
            // direction leaves all three false.
            var isInput = parameterDirection.Equals(InputParameterDirection, StringComparison.OrdinalIgnoreCase);
            var isOutput = parameterDirection.Equals(OutputParameterDirection, StringComparison.OrdinalIgnoreCase);
            var isReturn = parameterDirection.Equals(ReturnParameterDirection, StringComparison.OrdinalIgnoreCase);

            // Resolve the variable with proper scope hierarchy
            var definition = SafeResolveVariableReference(variableName, availableVariables,
                scopeHierarchy, componentName, "parameter binding");
            
            // Execute SQL task parameters with OUTPUT/RETURN directions write to variables
            // Mark the referenced variable as non-project variable (it's being written to)
            if (isOutput || isReturn)
            {
                definition.IsProjectVariable = false;
            }
            
            // Input-direction parameters leave IsProjectVariable untouched, because only written
            // variables lose project-variable status.
            yield return new EtlParameterBindingReference()
            {
                ReferencedVariable = definition,
                ParameterName = paramBinding.ParameterName.Value.AsString(),
                IsInput = isInput,
                IsOutput = isOutput,
                IsReturn = isReturn,
                ParameterType = paramBinding.DataType.Value.Value.AsString(),
                ParameterSize = int.TryParse(paramBinding.ParameterSize.Value.Value.AsString(), out var size) ? size : MaxSize 
            };
        }
    }
    
    /// <summary>
    /// Extracts variable references from dynamic SQL command sources
    /// This includes property expressions (SqlStatementSource expressions) and SqlCommandVariable references
    /// Examples: 
    /// - Property expressions like: "EXEC usp_MyProcedure @ID=" + (DT_WSTR, 10)@[User::SqlStatementID]
    /// - SqlCommandVariable references like: User::SqlStatement
    /// </summary>
    private IEnumerable<EtlVariableReference> ExtractDynamicSqlVariableReferences(
        DtsxSqlTaskData executableData,
        string componentName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy,
        DtsxControlFlowExecutable executable)
    {
        // 1. Check property expressions for dynamic SQL generation
        foreach (var reference in ExtractPropertyExpressionReferences(executable, componentName, availableVariables, scopeHierarchy))
        {
            yield return reference;
        }

        // 2. Extract SqlCommandVariable variable references
        foreach (var reference in ExtractSqlSourceVariableReferences(executableData, componentName,
                     availableVariables, scopeHierarchy))
        {
            yield return reference;
        }

        // 3. Detect Direct/Input sourced tasks whose SqlStatementSource is a bare
        //    EXEC(@var) reference with no property expression.
        var directInputExecRef = ExtractDirectInputExecVariableReference(
            executableData, componentName, availableVariables, scopeHierarchy);
        // Only non-null when the task is Direct-sourced, its statement is a bare EXEC(@var), and
        // that name is not already a parameter binding.
        if (directInputExecRef is not null)
        {
            yield return directInputExecRef;
        }
    }

    /// <summary>
    /// Handles Execute SQL Tasks with <c>SqlSourceType=Direct</c> and
    /// <c>SqlStatementSource</c> set to a bare variable reference that itself
    /// contains an <c>EXEC(@var)</c> statement (e.g. <c>@[User::SqlStatementSourceEC]</c>
    /// where <c>SqlStatementSourceEC</c> is <c>EXEC(@SqlStatement)</c>).
    /// Returns an input reference for the EXEC target.
    /// </summary>
    private EtlVariableReference? ExtractDirectInputExecVariableReference(
        DtsxSqlTaskData executableData,
        string componentName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy)
    {
        // Variable-sourced tasks are handled by ExtractSqlSourceVariable; returning here keeps one
        // task from yielding two references for the same source.
        if (SsisExecuteSqlTaskUtils.IsVariableSourced(executableData))
        {
            return null;
        }

        var rawSource = executableData.SqlStatementSource.Value?.Value.AsString();

        // The raw statement is sanitised before the EXEC(@var) match so placeholders do not break
        // parsing; a null source passes through as null.
        var sanitized = rawSource is null
            ? null
            : SqlPlaceholderUtils.SanitizeSqlForParsing(rawSource, Miberia.Snow.Common.SourceLanguage.SSIS);
        if (!SsisVariableReferenceUtils.TryExtractDirectInputExecVariableName(sanitized, out var variableName))
        {
            return null;
        }

        // Ensure it's not already referenced through a parameter binding (IR handles both).
        if (IsBoundAsParameter(executableData, variableName))
        {
            // A name matching a parameter binding is already reported as a parameter, so adding it
            // here would duplicate it.
            return null;
        }

        var definition = SafeResolveVariableReference(variableName, availableVariables,
            scopeHierarchy, componentName, "direct-input EXEC(@var) dynamic SQL");

        return new EtlVariableReference
        {
            ReferencedVariable = definition,
            IsInput = true,
            IsOutput = false,
            ReferenceContext = "SqlCommandVariableExecuteSqlTask"
        };
    }

    private static bool IsBoundAsParameter(DtsxSqlTaskData executableData, string variableName)
    {
        foreach (var parameterBinding in executableData.ParameterBinding)
        {
            // Binding names may carry a leading '@'; it is trimmed so "@SqlStatement" matches an
            // EXEC target of "SqlStatement", compared case-insensitively.
            var bindingValue = parameterBinding.ParameterName.Value.AsString()?.TrimStart('@');
            if (string.Equals(bindingValue, variableName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Extracts variable references from SQL source expressions (property expressions)
    /// Handles dynamic SQL statements like "EXEC usp_MyProcedure @ID=" + (DT_WSTR, 10)@[User::SqlStatementID]
    /// </summary>
    private IEnumerable<EtlVariableReference> ExtractPropertyExpressionReferences(
        DtsxControlFlowExecutable executable,
        string componentName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy)
    {
        // Only the first SqlStatementSource property expression is used; any further ones with the
        // same name are ignored.
        var sqlSourceVariableProperty = executable.PropertyExpressions.FirstOrDefault(pe => 
            pe.Name.Value.AsString()?.Equals("SqlStatementSource", StringComparison.OrdinalIgnoreCase) == true);
        
        if (sqlSourceVariableProperty is null)
        {
            yield break;
        }
        
        // Extract the expression text from the property expression
        var expressionText = sqlSourceVariableProperty.TextContents.Value.AsString();
        
        // Blank expression text yields no references instead of passing an empty string to the
        // expression parser.
        if (string.IsNullOrWhiteSpace(expressionText))
        {
            yield break;
        }
        
        foreach (var reference in ExtractReferencesFromExpression(expressionText, componentName, 
                     availableVariables, scopeHierarchy, "dynamic SQL property expression"))
        {
            yield return reference;
        }
    }

    /// <summary>
    /// Extracts variable references from SQL source variable (SqlCommandVariable)
    /// Can be either a direct variable reference or recursive processing for expressions
    /// Examples: User::SqlStatement (direct) or User::SqlStatement with expression @[User::SchemaName] + "." + "TableName"
    /// </summary>
    private IEnumerable<EtlVariableReference> ExtractSqlSourceVariableReferences(
        DtsxSqlTaskData executableData,
        string componentName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy)
    {
        var sqlSourceVariable = ExtractSqlSourceVariable(executableData, componentName, availableVariables, scopeHierarchy);
        if (sqlSourceVariable is null)
        yield break;
        
        // The source variable is yielded first, before the variables inside its own expression.
        yield return sqlSourceVariable;
        
        // If the variable has an expression, recursively extract variable references from it by just continuing with the DynamicSql logic seen before
        if (sqlSourceVariable.ReferencedVariable?.HasExpression == true)
        {
            // Only one level is followed: variables found inside this expression are not expanded
            // again even if they carry expressions themselves.
            var expressionText = sqlSourceVariable.ReferencedVariable.Expression;
            foreach (var reference in ExtractReferencesFromExpression(expressionText, componentName, 
                         availableVariables, scopeHierarchy, "SQL source variable expression"))
            {
                yield return reference;
            }
        }
    }

    /// <summary>
    /// Generic method to extract variable references from any expression text
    /// </summary>
    private IEnumerable<EtlVariableReference> ExtractReferencesFromExpression(
        string expressionText, 
        string componentName, 
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy, 
        string contextDescription)
    {
        // Names come from the expression parser checked against availableVariables; every one
        // becomes an input-only reference with no ReferenceContext.
        var referencedVariableNames = SsisVariableReferenceUtils.ExtractVariableReferencesFromExpression(expressionText, availableVariables);
        
        foreach (var variableName in referencedVariableNames)
        {
            var referencedDef = SafeResolveVariableReference(variableName, availableVariables,
                scopeHierarchy, componentName, contextDescription);

            yield return new EtlVariableReference
            {
                ReferencedVariable = referencedDef,
                IsInput = true,
                IsOutput = false
            };
        }
    }

    /// <summary>
    /// Extracts SQL source variable reference from task data if present
    /// Returns a single EtlVariableReference for variable-based SQL sources (SqlCommandVariable)
    /// Handles both simple variable references (User::SqlStatement) and expressions (User::SqlStatement + ";" + @[User::SomeVar])
    /// </summary>
    private EtlVariableReference? ExtractSqlSourceVariable(
        DtsxSqlTaskData executableData,
        string componentName,
        IReadOnlyList<EtlVariableDefinition> availableVariables,
        List<string> scopeHierarchy)
    {
        // Only variable-sourced tasks are handled here; for them SqlStatementSource holds a
        // variable name, not SQL text.
        if (!SsisExecuteSqlTaskUtils.IsVariableSourced(executableData))
        {
            return null;
        }
        
        // A missing source becomes an empty string so that the single blank check below covers
        // both null and whitespace.
        var sqlSourceVariable = executableData.SqlStatementSource.Value?.Value.AsString() ?? string.Empty;
        
        if (string.IsNullOrWhiteSpace(sqlSourceVariable))
        {
            return null;
        }

        // Resolve the variable with proper scope hierarchy - SqlCommandVariable becomes an input reference
        var definition = SafeResolveVariableReference(sqlSourceVariable, availableVariables,
            scopeHierarchy, componentName, "SQL source variable");

        return new EtlVariableReference
        {
            ReferencedVariable = definition,
            IsInput = true, // SqlCommandVariable is an input reference (SQL source)
            IsOutput = false,
            ReferenceContext = "SqlCommandVariableExecuteSqlTask" // Mark as SQL command variable reference
        };
    }
}
