using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Transformations;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Provides helper methods for generating SQL code related to variable retrieval, and global variables.
/// </summary>
public static class VariableCodeGenerationHelper
{
    private static SqlEmit Sql { get => SqlEmit.Instance; }
    private static SfEmit Sf { get => SfEmit.Instance; }

    /// <summary>
    /// Gets the type attribute of a let declaration, defaulting to VARCHAR.
    /// </summary>
    /// <param name="dataType">The Snowflake data type to use when the variable definition doesn't provide one.</param>
    /// <param name="typeMapper">The type mapper to use to translate the given Snowflake data type to an SQL data type.</param>
    public static SqlDataTypeAttribute GetLetTypeAttribute(
        string dataType,
        BaseSnowflakeTypeMapper typeMapper)
    {
        // A null or empty data type defaults to VARCHAR before mapping, so the mapper is never
        // asked for an empty type.
        var sfType = string.IsNullOrEmpty(dataType) ? "VARCHAR" : dataType;
        return Sql.DataTypeAttribute(typeMapper.GetSqlDataTypeFromSfType(sfType));
    }

    public static SqlDotName GetControlTableName() =>
        Sql.DotName(Sql.SimpleName("public"), Sql.SimpleName("control_variables"));

    /// <summary>
    /// Builds a query by combining multiple SELECT statements with UNION ALL.
    /// </summary>
    /// <typeparam name="T">The type of items to process.</typeparam>
    /// <param name="items">The collection of items to process.</param>
    /// <param name="createSelect">Function to create a SELECT statement for each item.</param>
    /// <returns>A query with all items joined by UNION ALL, or the single SELECT if only one item exists.</returns>
    public static ISqlQuery BuildUnionAllQuery<T>(List<T> items, Func<T, SqlSelect> createSelect)
    {
        // An empty list is rejected because there would be no first SELECT to anchor the set
        // operation.
        if (items == null || items.Count == 0)
            throw new ArgumentException("Items list cannot be null or empty", nameof(items));

        // The first item is the left operand; each later item is appended as UNION ALL, which
        // keeps duplicate rows.
        ISqlQuery result = createSelect(items[0]);

        if (items.Count > 1)
        {
            var setOperationParts = new List<SqlSetOperationPart>();

            for (int i = 1; i < items.Count; i++)
            {
                var selectStatement = createSelect(items[i]);
                var setOpPart = Sql.SetOperationPart(
                    Sql.Union(Sql.SetQuantifierAll()),
                    selectStatement
                );
                setOperationParts.Add(setOpPart);
            }

            // Example: three items give SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3; a single
            // item returns its SELECT unchanged.
            result = Sql.SetOperation(result, setOperationParts.ToArray());
        }

        return result;
    }

    /// <summary>
    /// Wraps an expression with TO_VARIANT function for safe host parameter usage.
    /// </summary>
    /// <param name="expr">The expression to wrap with TO_VARIANT.</param>
    /// <returns>A SqlExpr representing TO_VARIANT(expr).</returns>
    public static SqlExpr WrapWithToVariant(SqlExpr expr)
    {
        return Sql.FunctionExpr(Sql.SingleNameExpr("TO_VARIANT"),
            Sql.ArgumentList(Sql.Argument(expr)));
    }

    public static SqlSelect CreateSelectForVariableWithParameterReference(
        EtlVariableDefinition variable)
    {
        // SELECT literal AS variable_name, TO_VARIANT(:name) AS variable_value, literal AS variable_type,
        // literal AS variable_scope, literal AS is_parameter, literal AS is_persistent,
        // CURRENT_TIMESTAMP AS last_updated_at

        // Wrap host parameter with TO_VARIANT for safe usage in SELECT statements
        var toVariantExpr = WrapWithToVariant(
            Sql.HostParameterName(Sql.SingleNameExpr(variable.Name)));

        // The column order here follows ControlTableColumnNames; keep the two in step when either
        // changes.
        var returnExprs = new SqlExpr[]
        {
            Sql.ExprAlias(Sql.LiteralExpr(
                Sql.Literal(variable.ConstantReference)),
                Sql.AsClause(Sql.SimpleName("variable_name"), true)),
            Sql.ExprAlias(toVariantExpr,
                Sql.AsClause(Sql.SimpleName("variable_value"), true)),
            Sql.ExprAlias(Sql.LiteralExpr(
                Sql.Literal(variable.DataType)),
                Sql.AsClause(Sql.SimpleName("variable_type"), true)),
            Sql.ExprAlias(Sql.LiteralExpr(
                Sql.Literal(variable.Scope)),
                Sql.AsClause(Sql.SimpleName("variable_scope"), true)),
            Sql.ExprAlias(Sql.LiteralExpr(
                (SqlLiteral)variable.IsParameter.ToString().ToLowerInvariant()),
                Sql.AsClause(Sql.SimpleName("is_parameter"), true)),
            Sql.ExprAlias(Sql.LiteralExpr(
                (SqlLiteral)variable.IsPersistent.ToString().ToLowerInvariant()),
                Sql.AsClause(Sql.SimpleName("is_persistent"), true)),
            Sql.ExprAlias(Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_TIMESTAMP"), Sql.ArgumentList(null)),
                Sql.AsClause(Sql.SimpleName("last_updated_at"), true))
        };

        // No FROM clause is given, so each SELECT yields exactly one row.
        var body = Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(returnExprs));

        return Sql.Select(body);
    }

    public static SqlExpr CallToRetrieveVariableFromControlTable(EtlVariableDefinition variable,
        BaseSnowflakeTypeMapper typeMapper, string currentFileScopeName, bool applyCast = true)
    {
        var udfName = Sql.SingleNameExpr("public.GetControlVariableUDF");
        // When the variable has a config outer key the lookup uses its plain Name; otherwise it
        // uses the constant reference, the same key the select for the control table writes as
        // variable_name.
        var variableNameLiteral = Sql.LiteralExpr(
            Sql.Literal(
                variable.ConfigOuterKey != null
                    ? variable.Name
                    : variable.ConstantReference));
        // An empty or whitespace scope falls back to the current file's scope, so the lookup is
        // never sent with a blank scope from the variable itself.
        var scope = string.IsNullOrWhiteSpace(variable.Scope) ? currentFileScopeName : variable.Scope;
        var scopeLiteral = Sql.LiteralExpr(Sql.Literal(scope));
        var functionExpr = Sql.FunctionExpr(udfName, Sql.ArgumentList(
            Sql.Argument(variableNameLiteral),
            Sql.Argument(scopeLiteral)));

        // Without the cast the UDF result is returned as is, leaving the caller to convert it.
        if (!applyCast)
        {
            return functionExpr;
        }

        // Use TRY_TO_TIMESTAMP_NTZ for TIMESTAMP_NTZ to conditionally parse dates.
        // Try the date-time format first, fallback to the date-only format.
        if (string.Equals(variable.DataType, "TIMESTAMP_NTZ", StringComparison.OrdinalIgnoreCase))
        {
            // TIMESTAMP_NTZ is the one type not handled by a plain cast; it goes through the
            // two-format parse instead.
            return CreateTimestampNtzConversionExpression(functionExpr);
        }

        // Cast the UDF result to the appropriate Snowflake type
        var sqlDataType = typeMapper.GetSqlDataTypeFromSfType(
            string.IsNullOrEmpty(variable.DataType) ? "VARCHAR" : variable.DataType);
        // A null or empty data type is cast as VARCHAR, the same default the let declaration uses.
        return Sql.ExplicitCast(functionExpr, sqlDataType);
    }

    /// <summary>
    /// Builds a let statement using GetControlVariableUDF.
    /// This statement uses a SQL expression directly instead of a host parameter.
    /// Example: LET var VARCHAR := CAST(public.GetControlVariableUDF('name', 'scope') AS VARCHAR);
    /// </summary>
    /// <param name="variable">The variable definition containing name, data type, etc.</param>
    /// <param name="typeMapper">The Snowflake data type mapper.</param>
    /// <param name="currentFileScopeName">The current file scope name to use when variable scope is empty.</param>
    /// <returns>An ISqlStatement representing the let statement.</returns>
    public static ISqlStatement BuildVariableLetStatement(
        EtlVariableDefinition variable,
        BaseSnowflakeTypeMapper typeMapper,
        string currentFileScopeName)
    {
        var assignedExpr = CallToRetrieveVariableFromControlTable(variable, typeMapper,
            currentFileScopeName);

        // Build: variableName := <assignedExpr>
        var assignment = Sql.LocalVariableAssignExpression(
            assignment: Sql.AssignEqual(
                Sql.AssignOperator(AssignOperators.Equal)),
            value: assignedExpr);

        // Build declare statement with optional type attribute
        var letTypeAttribute = GetLetTypeAttribute(variable.DataType, typeMapper);
        var declareStatement = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(variable.ConstantReference) }),
            letTypeAttribute,
            assignExpression: assignment);

        // The let is emitted as an inline declaration with its type, so the variable is declared
        // and filled in one statement.
        return Sql.StatementWithTermination(
            Sf.InlineDeclaration(declareStatement, null), true);
    }

    /// <summary>
    /// Creates a SQL expression that converts a string result from GetControlVariableUDF
    /// to TIMESTAMP_NTZ using TRY_TO_TIMESTAMP_NTZ for conditional date parsing.
    /// Result: COALESCE(TRY_TO_TIMESTAMP_NTZ(CAST(expr AS VARCHAR), 'MM/DD/YYYY HH:MI:SS AM'), TRY_TO_TIMESTAMP_NTZ(CAST(expr AS VARCHAR), 'MM/DD/YYYY'))
    /// </summary>
    /// <param name="valueExpr">The expression to convert (typically a GetControlVariableUDF call).</param>
    /// <returns>A SqlExpr for the TIMESTAMP_NTZ conversion.</returns>
    private static SqlExpr CreateTimestampNtzConversionExpression(SqlExpr valueExpr)
    {
        // CAST(expr AS VARCHAR)
        var castToVarchar = Sql.ExplicitCast(valueExpr,
            Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));

        // TRY_TO_TIMESTAMP_NTZ(result, 'MM/DD/YYYY HH:MI:SS AM')
        var tryParseWithTime = Sql.FunctionExpr(
            Sql.SingleNameExpr("TRY_TO_TIMESTAMP_NTZ"),
            Sql.ArgumentList(
                Sql.Argument(castToVarchar),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal("MM/DD/YYYY HH:MI:SS AM")))));

        // TRY_TO_TIMESTAMP_NTZ(result, 'MM/DD/YYYY')
        var tryParseDateOnly = Sql.FunctionExpr(
            Sql.SingleNameExpr("TRY_TO_TIMESTAMP_NTZ"),
            Sql.ArgumentList(
                Sql.Argument(castToVarchar),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal("MM/DD/YYYY")))));

        // COALESCE(TRY_TO_TIMESTAMP_NTZ(result, 'MM/DD/YYYY HH:MI:SS AM'), TRY_TO_TIMESTAMP_NTZ(result, 'MM/DD/YYYY'))
        var coalesceExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("COALESCE"),
            Sql.ArgumentList(
                Sql.Argument(tryParseWithTime),
                Sql.Argument(tryParseDateOnly)));

        // The date-time format is tried before the date-only one, so a value with a time part
        // keeps it; a value matching neither format yields NULL rather than an error.
        return coalesceExpr;
    }

    /// <summary>
    /// Creates an SQL expression for a value based on its Snowflake data type.
    /// Handles default strings, booleans, integers, decimals, timestamps, strings, and nulls.
    /// Matches the data type
    /// case-insensitively.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <param name="sfDataType">The Snowflake data type of the value.</param>
    /// <returns>Returns a SQL expression representing the value.</returns>
    public static SqlExpr CreateValueExpression(object value, string sfDataType)
    {
        // A null value becomes the bare NULL keyword whatever the data type, so the type string is
        // not read in that case.
        if (value == null)
        {
            return Sql.LiteralExpr("NULL");
        }

        // The type is matched after upper-casing, so "varchar" and "VARCHAR" take the same branch;
        // types not listed fall through to the escaped string form.
        return sfDataType.ToUpperInvariant() switch
        {
            "VARCHAR" => Sql.LiteralExpr(EscapeSpecialCharacters(value.ToString())),
            "NUMBER" => value.ToString()?.Contains('.') == true
                ? Sql.LiteralExpr(Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture))
                : int.TryParse(value.ToString(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int intValue)
                    ? Sql.LiteralExpr(intValue)
                    : Sql.LiteralExpr(Sql.Literal(value.ToString(), LiteralKind.Number)),
            "BOOLEAN" => ConvertToBoolean(value),
            "TIMESTAMP" => Sql.LiteralExpr(Convert.ToDateTime(value, System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)),
            "TIMESTAMP_NTZ" => Sql.LiteralExpr(value.ToString()),
            _ => Sql.LiteralExpr(EscapeSpecialCharacters(value.ToString()))
        };
    }

    /// <summary>
    /// Converts a value to a boolean expression.
    /// Returns false if the value is a string "0", true otherwise.
    /// </summary>
    /// <param name="value">The value to convert to boolean.</param>
    /// <returns>Returns a SQL expression representing the boolean value.</returns>
    public static SqlExpr ConvertToBoolean(object value)
    {
        // Only the exact string "0" yields false; any other value, including a boxed integer 0 or
        // the string "false", yields true.
        bool boolValue = value is string str && str == "0" ? false : true;

        return Sql.LiteralExpr(boolValue);
    }

    public static ISqlStatement CreateVarcharLetStatement(string localVariableName,
        SqlExpr valueExpr)
    {
        // Build type attribute for VARCHAR
        var varcharTypeAttribute =
            Sql.DataTypeAttribute(
                Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));

        // Build: LET localVariableName VARCHAR := <valueExpr>
        var assignment = Sql.LocalVariableAssignExpression(
            assignment: Sql.AssignEqual(
                Sql.AssignOperator(AssignOperators.Equal)),
            value: valueExpr);

        var declareStatement = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(localVariableName) }),
            varcharTypeAttribute,
            assignExpression: assignment);

        return Sql.StatementWithTermination(
            Sf.InlineDeclaration(declareStatement, null), true);
    }

    public static ISqlStatement CreateConfigLetStatement(string configKey,
        string localVariableName = "config")
    {
        // SYSTEM$GET_TASK_GRAPH_CONFIG('configKey')
        var valueExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("SYSTEM$GET_TASK_GRAPH_CONFIG"),
            Sql.ArgumentList(
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(configKey)))));

        // The config value is declared as VARCHAR, whatever the stored config holds.
        return CreateVarcharLetStatement(localVariableName, valueExpr);
    }

    /// <summary>
    /// Builds a SQL expression that calls public.GetControlVariableUDF('variableName', 'scopeLiteral').
    /// Used where the scope is constant and known at conversion time.
    /// </summary>
    public static SqlExpr BuildGetControlVariableUdfCallFromLiteral(string variableName, string scopeLiteral)
    {
        return BuildGetControlVariableUdfCallCore(variableName, Sql.LiteralExpr(Sql.Literal(scopeLiteral)));
    }

    /// <summary>
    /// Builds a SQL expression that calls public.GetControlVariableUDF('variableName', :scope) where scope
    /// is read from a procedure variable at runtime.
    /// </summary>
    public static SqlExpr BuildGetControlVariableUdfCallFromScopeParam(string variableName, string scopeVariableName = "scope")
    {
        var scopeParam = Sql.HostParameterName(Sql.SingleNameExpr(scopeVariableName));
        return BuildGetControlVariableUdfCallCore(variableName, scopeParam);
    }

    private static SqlExpr BuildGetControlVariableUdfCallCore(string variableName, SqlExpr scopeExpr)
    {
        var udfName = Sql.SingleNameExpr("public.GetControlVariableUDF");
        var variableNameLiteral = Sql.LiteralExpr(Sql.Literal(variableName));
        return Sql.FunctionExpr(udfName, Sql.ArgumentList(
            Sql.Argument(variableNameLiteral),
            Sql.Argument(scopeExpr)));
    }

    /// <summary>
    /// Builds a CALL public.UpdateControlVariable('targetVariableName', :scope, valueExpr) statement.
    /// The value expression should already be wrapped via <see cref="WrapWithToVariant"/> where needed.
    /// </summary>
    public static ISqlStatement BuildUpdateControlVariableCall(string targetVariableName,
        SqlExpr valueExpr, string scopeVariableName = "scope")
    {
        var scopeParam = Sql.HostParameterName(Sql.SingleNameExpr(scopeVariableName));
        return BuildUpdateControlVariableCallCore(targetVariableName, scopeParam, valueExpr);
    }

    /// <summary>
    /// Variant of BuildUpdateControlVariableCall with a literal scope baked in.
    /// </summary>
    public static ISqlStatement BuildUpdateControlVariableCallWithLiteralScope(string targetVariableName,
        SqlExpr valueExpr, string scopeLiteral)
    {
        return BuildUpdateControlVariableCallCore(targetVariableName,
            Sql.LiteralExpr(Sql.Literal(scopeLiteral)), valueExpr);
    }

    private static ISqlStatement BuildUpdateControlVariableCallCore(string targetVariableName,
        SqlExpr scopeExpr, SqlExpr valueExpr)
    {
        var args = new SqlArgument[]
        {
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(targetVariableName))),
            Sql.Argument(scopeExpr),
            Sql.Argument(valueExpr)
        };

        var targetName = Sql.SimpleName("public.UpdateControlVariable");
        var invocation = Sql.RoutineInvocation(targetName, Sql.ArgumentList(args));
        return Sql.StatementWithTermination(Sql.Call(invocation), true);
    }

    /// <summary>
    /// Builds a let statement: LET scope VARCHAR := 'literalScope';
    /// </summary>
    public static ISqlStatement CreateScopeLetStatement(string scope,
        string scopeVariableName = "scope")
    {
        return CreateVarcharLetStatement(scopeVariableName,
            Sql.LiteralExpr(Sql.Literal(scope)));
    }

    /// <summary>
    /// Builds a call statement: CALL public.ClearVariables(:scope)
    /// </summary>
    public static ISqlStatement CreateClearVariablesCall(string scopeVariableName = "scope")
    {
        var scopeParam = Sql.HostParameterName(Sql.SingleNameExpr(scopeVariableName));
        var args = Sql.ArgumentList(Sql.Argument(scopeParam));
        var invocation = Sql.RoutineInvocation(Sql.SimpleName("public.ClearVariables"), args);
        return Sql.StatementWithTermination(Sql.Call(invocation), true);
    }

    /// <summary>
    /// Builds a call statement: CALL public.SetRunContext()
    /// </summary>
    public static ISqlStatement CreateSetRunContextCall()
    {
        var invocation = Sql.RoutineInvocation(Sql.SimpleName("public.SetRunContext"),
            Sql.ArgumentList(null));
        return Sql.StatementWithTermination(Sql.Call(invocation), true);
    }

    /// <summary>
    /// Builds a call statement: CALL public.InitVariablesFromConfig(:scope, :config)
    /// </summary>
    public static ISqlStatement CreateInitVariablesFromConfigCall(
        string loadedConfigVarName = "config", string scopeVariableName = "scope")
    {
        var scopeParam = Sql.HostParameterName(Sql.SingleNameExpr(scopeVariableName));
        var configParam = Sql.HostParameterName(Sql.SingleNameExpr(loadedConfigVarName));
        var args = Sql.ArgumentList(Sql.Argument(scopeParam), Sql.Argument(configParam));
        var invocation = Sql.RoutineInvocation(Sql.SimpleName("public.InitVariablesFromConfig"), args);
        return Sql.StatementWithTermination(Sql.Call(invocation), true);
    }

    /// <summary>
    /// Creates a CALL to LoadParameterFile with an explicit stage path.
    /// </summary>
    /// <param name="stagePath">The stage path for the parameter file.</param>
    /// <param name="ancestorScopes">The ancestor chain in root-to-parent order (empty for root caller).</param>
    /// <param name="scopeVariableName">The scope variable name to pass.</param>
    /// <param name="variableNamePrefix">Optional prefix to exclude from variable loading (e.g., "System::", "User::").</param>
    /// <returns>An SQL CALL statement.</returns>
    public static ISqlStatement CreateLoadParameterFileCall(string stagePath,
        IReadOnlyList<string> ancestorScopes, string scopeVariableName = "scope",
        string variableNamePrefix = null)
    {
        return BuildLoadParameterFileCallStatement(
            Sql.LiteralExpr(Sql.Literal(stagePath)),
            ancestorScopes, scopeVariableName, variableNamePrefix);
    }

    /// <summary>
    /// Creates a CALL to LoadParameterFile using the given host parameter as stage path.
    /// </summary>
    public static ISqlStatement CreateLoadParameterFileCallFromHostParam(
        string stagePathHostParamName,
        IReadOnlyList<string> ancestorScopes,
        string scopeVariableName = "scope",
        string variableNamePrefix = null)
    {
        return BuildLoadParameterFileCallStatement(
            Sql.HostParameterName(Sql.SingleNameExpr(stagePathHostParamName)),
            ancestorScopes, scopeVariableName, variableNamePrefix);
    }

    /// <summary>
    /// Creates a CALL to LoadParameterFile that sources the parameter-file stage path
    /// from a NULL expression.
    /// </summary>
    public static ISqlStatement CreateLoadParameterFileCallFromConfig(
        IReadOnlyList<string> ancestorScopes,
        string scopeVariableName = "scope",
        string variableNamePrefix = null)
    {
        // The stage path is passed as NULL, leaving the procedure to resolve it.
        return BuildLoadParameterFileCallStatement(
            Sql.SingleNameExpr("NULL"),
            ancestorScopes, scopeVariableName, variableNamePrefix);
    }

    private static ISqlStatement BuildLoadParameterFileCallStatement(
        SqlExpr stagePathExpr,
        IReadOnlyList<string> ancestorScopes, string scopeVariableName,
        string variableNamePrefix)
    {
        var scopeParam = Sql.HostParameterName(Sql.SingleNameExpr(scopeVariableName));

        // The ancestor scopes keep the order they are given, which is root to parent; an empty
        // list yields ARRAY_CONSTRUCT().
        var ancestorExprs = new SqlArgument[ancestorScopes.Count];
        for (int i = 0; i < ancestorScopes.Count; i++)
        {
            ancestorExprs[i] = Sql.Argument(Sql.LiteralExpr(Sql.Literal(ancestorScopes[i])));
        }

        var ancestorArray = Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
            Sql.ArgumentList(ancestorExprs));

        // Build argument list: (stagePath, scope, ancestors) + optional variableNamePrefix
        var arguments = new List<SqlArgument>(3)
        {
            Sql.Argument(stagePathExpr),
            Sql.Argument(scopeParam),
            Sql.Argument(ancestorArray)
        };
        // The prefix argument is added only when non-blank, so callers without a prefix emit the
        // three-argument form.
        if (!string.IsNullOrWhiteSpace(variableNamePrefix))
        {
            arguments.Add(Sql.Argument(Sql.LiteralExpr(Sql.Literal(variableNamePrefix))));
        }

        var args = Sql.ArgumentList(arguments.ToArray());
        var callStatement = Sql.RoutineInvocation(
            Sql.SimpleName("public.LoadParameterFile"),
            args);

        return Sql.StatementWithTermination(Sql.Call(callStatement), true);
    }

    public static ISqlStatement CreateParamfilePathLetStatement()
    {
        // let paramfile_path := public.GetRunParameterFile();
        var getRunParamFilePathExpr = Sql.FunctionExpr(
         Sql.SingleNameExpr("public.GetRunParameterFile"),
         Sql.ArgumentList());

        var varcharTypeAttribute =
            Sql.DataTypeAttribute(
                Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));

        var assignment = Sql.LocalVariableAssignExpression(
            assignment: Sql.AssignEqual(
                Sql.AssignOperator(AssignOperators.Equal)),
            value: getRunParamFilePathExpr);

        var declareStatement = Sql.LocalVariableDeclare(
            Sql.NameList(
                new SqlName[] { Sql.SimpleName("paramfile_path") }),
            varcharTypeAttribute,
            assignExpression: assignment);

        // The path is declared as VARCHAR under the fixed name paramfile_path, which later
        // statements refer to by that name.
        var declareParamFilePath = Sf.InlineDeclaration(declareStatement, null);

        return Sql.StatementWithTermination(declareParamFilePath, true);
    }

    /// <summary>
    /// Emits the statements that load the parameter file inside a procedure:
    /// the ancestors let, an optional stage-path fallback let when a static stage path is given,
    /// and a CALL to public.LoadParameterFile guarded by a non-blank stage path check.
    /// Parameterized by the local variable names used by the enclosing procedure.
    /// </summary>
    public static IReadOnlyList<ISqlStatement> CreateLoadParameterFileCallInsideProcedure(
        string stagePathVariable,
        string staticStagePathFallback,
        string ancestorsVariable,
        string scopeVariableName,
        string ancestorsLetName,
        string paramfileLetName,
        string variableNamePrefix = null)
    {
        var statements = new List<ISqlStatement>();

        // let <ancestorsLetName> := ARRAY_APPEND(:ancestorsVariable, :p_scope);
        var appendCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_APPEND"),
            Sql.ArgumentList(
                Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(ancestorsVariable))),
                Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("p_scope")))));

        // The ancestors let is declared as ARRAY so ARRAY_APPEND's result can be held, with the
        // current p_scope added after the inherited chain.
        var arrayType = Sql.DataTypeAttribute(Sf.ArrayType());

        var ancestorsAssignment = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            appendCall);

        var ancestorsLetStatement = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(ancestorsLetName) }),
            arrayType,
            ancestorsAssignment);

        statements.Add(Sql.StatementWithTermination(
            Sf.InlineDeclaration(ancestorsLetStatement, null), true));

        // The fallback let is emitted only when a static stage path exists; in that case every
        // later reference uses the fallback variable rather than the raw stage path variable.
        if (staticStagePathFallback != null)
        {
            // A NULL or empty stage path falls back to the static stage path.
            var nullifiedExpr = Sql.FunctionExpr(
                Sql.SingleNameExpr("NULLIF"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(stagePathVariable))),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(string.Empty)))));

            var coalesceExpr = Sql.FunctionExpr(
                Sql.SingleNameExpr("COALESCE"),
                Sql.ArgumentList(
                    Sql.Argument(nullifiedExpr),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(staticStagePathFallback)))));

            var varcharType = Sql.DataTypeAttribute(
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));

            var fallbackAssignment = Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                coalesceExpr);

            var fallbackLetStatement = Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName(paramfileLetName) }),
                varcharType,
                fallbackAssignment);

            statements.Add(Sql.StatementWithTermination(
                Sf.InlineDeclaration(fallbackLetStatement, null), true));
        }

        // Only load the parameter file when the stage path is not NULL and not blank.
        var skipConditionBase = Sql.FunctionExpr(
            Sql.SingleNameExpr("TRIM"),
            Sql.ArgumentList(
                Sql.Argument(Sql.SingleNameExpr(
                    staticStagePathFallback != null ? paramfileLetName : stagePathVariable))));

        // Both checks are needed: IS NOT NULL catches a missing path, and the TRIM comparison
        // catches a path made only of spaces.
        var skipCondition = Sql.ParenthesizedBooleanValueExpression(
            Sql.And(
                Sql.NullPredicate(Sql.SingleNameExpr(
                        staticStagePathFallback != null ? paramfileLetName : stagePathVariable),
                    Sql.NullPredicateIsNotNull(Sql.NotKeyword())),
                Sql.Different(skipConditionBase, Sql.LiteralExpr(Sql.Literal(string.Empty)))));

        // CALL with the stage path variable passed as host parameter
        var callArguments = new List<SqlArgument>(3)
        {
            Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(
                staticStagePathFallback != null ? paramfileLetName : stagePathVariable))),
            Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(scopeVariableName))),
            Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr(ancestorsLetName)))
        };
        // Same rule as the stand-alone call: the prefix is appended only when non-blank.
        if (!string.IsNullOrWhiteSpace(variableNamePrefix))
        {
            callArguments.Add(Sql.Argument(Sql.LiteralExpr(Sql.Literal(variableNamePrefix))));
        }

        var loadCallStatement = Sql.RoutineInvocation(
            Sql.SimpleName("public.LoadParameterFile"),
            Sql.ArgumentList(callArguments.ToArray()));

        var statementContent = Sql.StatementWithTermination(
            Sql.Call(loadCallStatement), true);

        // The CALL sits inside the IF so a blank or missing path skips loading instead of calling
        // the procedure with no file.
        var skipIfBlankStatement = Sql.IfStatement(
            conditionalExpression: skipCondition,
            statements: Sequence.Create<ISqlStatement>(statementContent));

        statements.Add(Sql.StatementWithTermination(skipIfBlankStatement, true));

        // The statements are in the order they must run: the ancestors let, then the optional
        // fallback let, then the guarded CALL.
        return statements;
    }

    /// <summary>
    /// Creates a LET statement without type attribute that reloads a variable from the control table.
    /// Example: LET constantRef := CAST(public.GetControlVariableUDF('name', 'scope') AS type);
    /// </summary>
    public static ISqlStatement CreateReloadFromControlTable(EtlVariableDefinition variable,
        BaseSnowflakeTypeMapper typeMapper, string currentFileScopeName)
    {
        var assignedExpr = CallToRetrieveVariableFromControlTable(variable, typeMapper, currentFileScopeName);
        var assignment = Sql.LocalVariableAssignExpression(
            assignment: Sql.AssignEqual(
                Sql.AssignOperator(AssignOperators.Equal)),
            value: assignedExpr);

        var declareStatement = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(variable.ConstantReference) }),
            null, // No type attribute
            assignExpression: assignment);

        // Without a type attribute this is a plain assignment to an already declared variable
        // rather than a new declaration.
        return Sql.StatementWithTermination(
            Sf.Stat(Sf.InlineDeclaration(declareStatement), false), true);
    }

    public static ISqlStatement CreateUpdateControlVariableCall(string variableConstantReference,
        string scope)
    {
        var hostParamExpr = Sql.HostParameterName(Sql.SingleNameExpr(variableConstantReference));

        // Use the generalized method with the wrapped host parameter
        return BuildUpdateControlVariableCall(variableConstantReference, scope,
            WrapWithToVariant(hostParamExpr));
    }

    /// <summary>
    /// Builds a call statement with a literal string value instead of a host parameter.
    /// </summary>
    public static ISqlStatement CreateUpdateControlVariableToLiteralCall(
        string variableConstantReference, string scope, string value)
    {
        // The literal is escaped before wrapping, so quotes or line breaks in the value cannot end
        // the literal early.
        var literalExpr = Sql.LiteralExpr(EscapeSpecialCharacters(value));
        return BuildUpdateControlVariableCall(variableConstantReference, scope, WrapWithToVariant(literalExpr));
    }

    /// <summary>
    /// This overload takes the scope as a string and bakes it in as a literal, unlike the public
    /// overload that passes a host parameter. Calls with (string, string, SqlExpr) arguments
    /// resolve here.
    /// </summary>
    private static ISqlStatement BuildUpdateControlVariableCall(string variableConstantReference, string scope, SqlExpr variantValue)
    {
        // A blank scope is rejected before any SQL is built, so no CALL is ever emitted with an
        // empty scope.
        if (string.IsNullOrWhiteSpace(scope))
            throw new ArgumentException("scope must be non-empty; UpdateControlVariable matches rows on (variable_name, variable_scope) and an empty scope would silently no-op.", nameof(scope));

        // CALL public.UpdateControlVariable('CONSTANT_REF', 'scope', TO_VARIANT(...))
        var args = Sql.ArgumentList(
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(variableConstantReference))),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(scope))),
            Sql.Argument(variantValue));

        var targetName = Sql.SimpleName("public.UpdateControlVariable");
        var invocation = Sql.RoutineInvocation(targetName, args);
        return Sql.StatementWithTermination(Sql.Call(invocation), true);
    }

    /// <summary>
    /// Escapes a small set of control characters in snow-script string literals.
    /// Limited to the four characters whose unescaped appearance would terminate
    /// or break the surrounding quoted literal. Other characters pass through
    /// unchanged.
    /// </summary>
    private static SqlLiteral EscapeSpecialCharacters(string stringValue)
    {
        // The scan runs first so strings with none of the four characters are returned as they
        // are, without building a copy.
        if (stringValue.IndexOfAny(new[] { '\\', '\n', '\'', '\r' }) != -1)
        {
            // Each escaped character turns one char into two, so double the length is the most the
            // result can grow to.
            var escapedString = new System.Text.StringBuilder(stringValue.Length * 2);
            for (var i = 0; i < stringValue.Length; i++)
            {
                if (stringValue[i] == '\\')
                    escapedString.Append("\\\\");
                else if (stringValue[i] == '\n')
                    escapedString.Append("\\n");
                else if (stringValue[i] == '\r')
                    escapedString.Append("\\r");
                else if (stringValue[i] == '\'')
                    escapedString.Append("\\'");
                else
                    escapedString.Append(stringValue[i]);
            }
            return (SqlLiteral)escapedString.ToString();
        }

        return (SqlLiteral)stringValue;
    }

    /// <summary>
    /// These names match the aliases written by the select for the control table, in the same
    /// order.
    /// </summary>
    public static readonly string[] ControlTableColumnNames =
    {
        "variable_name",
        "variable_value",
        "variable_type",
        "variable_scope",
        "is_parameter",
        "is_persistent",
        "last_updated_at"
    };
}
