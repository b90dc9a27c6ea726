#nullable disable
namespace Miberia.Snow.AnsiToSnow.NestedProcedure;

using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;


/// <summary>
/// Transforms Oracle nested procedure definitions into Snowflake equivalents.
/// Converts ISqlNestedProcedureDefinition nodes into SfNestedProcedureDefinition.
/// Handles procedure headings, return types, and parameter conversions.
/// </summary>
public abstract class SqlNestedProcedureDefinitionReplacer
    : ScopeReplaceAstDelegate<ISqlNestedProcedureDefinition, SfNestedProcedureDefinition, ToSnowContext>
{
    /// <summary>
    /// Gets or sets the data type mapper for transforming Oracle types to Snowflake types.
    /// </summary>
    protected abstract ISqlDataTypeMapper DataTypeMapper { get; set; }

  

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlNestedProcedureDefinitionReplacer"/> class.
    /// </summary>
    /// <param name="outParameterHelper">Helper for out parameter operations and tracking.</param>
    [ImportingConstructor]
    protected SqlNestedProcedureDefinitionReplacer(
        [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper) : base()
    {
        // The helper is imported with AllowDefault, so it may be null when no export is present.
        OutParameterHelper = outParameterHelper;
    }

    /// <summary>
    /// Gets the priority level for this transformation. High priority (10) ensures early execution.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    private readonly IOutParameterHelper OutParameterHelper;

    /// <summary>
    /// Setting up nested-procedure state before the children are visited lets inner nodes resolve
    /// parameters against this procedure's symbols; the out-parameter counter is reset so that
    /// counts from a sibling or outer procedure do not leak into this one.
    /// </summary>
    protected override void BeforeChildren(ISqlNestedProcedureDefinition node, ToSnowContext ctx)
    {
        ctx.IsNestedProcedure = true;
        ctx.NestedArgumentsSymbols = SymbolUtils.GetProcedureParameterSymbols(ctx, node, out _);
        ctx.OutParameterInfo.OutParameterCount = 0;

        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// After the children are done, the context is restored to the closest enclosing valid nested
    /// procedure, or cleared when there is none, so the state of a finished inner procedure does
    /// not carry over to the rest of its parent.
    /// </summary>
    protected override void AfterChildren(ISqlNestedProcedureDefinition node, ToSnowContext ctx)
    {
        var closestNestedProcedure = ctx.GetParents().FirstOfType<ISqlNestedProcedureDefinition>(ctx);
        if (closestNestedProcedure is not null
            && Decorations.IsValidNestedProcedure(closestNestedProcedure, ctx.ItemInstance))
        {
            ctx.IsNestedProcedure = true;
            ctx.NestedArgumentsSymbols = SymbolUtils.GetProcedureParameterSymbols(ctx, closestNestedProcedure, out _);
        }
        else
        {
            ctx.IsNestedProcedure = false;
            ctx.NestedArgumentsSymbols = [];
        }

        base.AfterChildren(node, ctx);
    }

    protected override bool IsApplicable(ISqlNestedProcedureDefinition node, ToSnowContext context)
    {
        return Decorations.IsValidNestedProcedure(node, context.ItemInstance);
    }

    /// <summary>
    /// Transforms Oracle SqlNestedProcedureDefinition into Snowflake SfNestedProcedureDefinition.
    /// Creates procedure heading and return clause, then assembles the complete definition.
    /// </summary>
    /// <param name="node">Oracle nested procedure definition node.</param>
    /// <param name="ctx">Conversion context with transformation metadata.</param>
    /// <param name="result">Output parameter for the transformed procedure definition.</param>
    /// <returns>True to continue processing after this node.</returns>
    protected override bool ReplaceScope(ISqlNestedProcedureDefinition node, ToSnowContext ctx, out SfNestedProcedureDefinition result)
    {
        // The return type is read from OutParameterCount, which the children updated while the
        // body was visited; this relies on the body being processed before ReplaceScope runs.
        var heading = Sf.NestedProcedureHeading((SqlName)node.GetName(), node.ParameterList);

        var returnsClause = Sql.ReturnsClause(
            Sql.ReturnsDataType(DetermineReturnDataType(ctx)));

        result = Sf.NestedProcedureDefinition(heading, returnsClause, node.Body);

        // The check runs on the converted result, so the name that is recorded is the one written
        // to the output.
        ValidateOverloading(result, ctx);

        return true; // Continue processing after this node
    }

    #region Data Type Resolution

    /// <summary>
    /// Determines the appropriate Snowflake return type based on Oracle procedure signature.
    /// Logic follows Oracle-to-Snowflake conversion rules:
    /// - Single OUT/IN-OUT parameter: Uses that parameter's transformed type
    /// - Multiple OUT parameters: Uses VARIANT (Snowflake's flexible container type)
    /// - No OUT parameters: Uses default VARCHAR for scalar functions
    /// Special handling for SYS_REFCURSOR defaults to VARCHAR.
    /// </summary>
    /// <param name="ctx">Conversion context with parameter information.</param>
    /// <returns>Transformed Snowflake data type for procedure return value.</returns>
    private Miberia.AnsiSql.AST.SqlDataType DetermineReturnDataType(ToSnowContext ctx)
    {
        // OutParameterCount selects the return type: more than one gives VARIANT, exactly one
        // gives that parameter's type, and zero or fewer gives VARCHAR.
        var totalOutParameters = ctx.OutParameterInfo.OutParameterCount;

        if (totalOutParameters > 1)
        {
            return HandleMultipleOutputParameters();
        }

        if (totalOutParameters == 1)
        {
            return HandleSingleOutputParameter(ctx);
        }

        return HandleNoOutputParameters();
    }

    /// <summary>
    /// Handles conversion for procedures with exactly one OUT or IN-OUT parameter.
    /// Uses that parameter's transformed type as the return type.
    /// </summary>
    /// <param name="ctx">Conversion context.</param>
    /// <returns>Return type from the single OUT parameter or default VARCHAR.</returns>
    private Miberia.AnsiSql.AST.SqlDataType HandleSingleOutputParameter(ToSnowContext ctx)
    {
        return GetSingleOutputParameterType(ctx);
    }

    /// <summary>
    /// Handles conversion for procedures with multiple OUT parameters.
    /// Uses VARIANT type which in Snowflake can contain objects, arrays, or complex types.
    /// </summary>
    /// <returns>VARIANT data type for multiple return value scenario.</returns>
    private Miberia.AnsiSql.AST.SqlDataType HandleMultipleOutputParameters()
    {
        return Sql.VariantType();
    }

    /// <summary>
    /// Handles conversion for procedures with no OUT parameters.
    /// Uses default VARCHAR type for scalar function scenario.
    /// </summary>
    /// <returns>Default VARCHAR data type.</returns>
    private Miberia.AnsiSql.AST.SqlDataType HandleNoOutputParameters()
    {
        return CreateDefaultVarcharType();
    }
	
	/// <summary>
	/// Gets the data type for a single output parameter procedure.
	/// </summary>
	/// <param name="ctx">Conversion context.</param>
	/// <returns>Transformed data type of the single OUT parameter, or default VARCHAR.</returns>
	private SqlDataType GetSingleOutputParameterType(ToSnowContext ctx)
    {
        var outParameter = GetSingleOutputParameter(ctx);

        if (outParameter is null)
        {
            return CreateDefaultVarcharType();
        }

        var parameterType = outParameter.GetParameterType();
        if (IsSystemRefCursor(parameterType))
        {
            return CreateDefaultVarcharType();
        }

        return TransformParameterType(parameterType, ctx);
    }

	/// <summary>
	/// Finds the single OUT or IN-OUT parameter in the procedure definition.
	/// </summary>
	/// <param name="ctx">Conversion context.</param>
	/// <returns>The single output parameter, or null if not found.</returns>
	private static SqlParameterDeclaration GetSingleOutputParameter(ToSnowContext ctx)
    {
        // Only an Oracle procedure definition as the original node supplies a parameter list; any
        // other node yields null, and the caller then falls back to VARCHAR.
        if (ctx.OriginalNode is not Ora.Sql.Ast.OraPlProcedureDefinition procedureDefinition)
        {
            return null;
        }

        // A missing parameter list gives null here and is propagated with ?. instead of throwing.
        var parameters = procedureDefinition.Heading.ParametersList.Value?.ParametersDeclarionList;

        // When the count is 1 but the list holds several OUT or IN OUT parameters, the first one
        // in declaration order is taken.
        return parameters?.FirstOrDefault(parameter => IsOutputParameter(parameter.GetParameterMode()));
    }

	/// <summary>
	/// Determines if a parameter mode indicates it's an output parameter.
	/// </summary>
	/// <param name="parameterMode">The parameter mode to check.</param>
	/// <returns>True if the parameter is OUT or IN-OUT; otherwise, false.</returns>
	private static bool IsOutputParameter(ParameterModeKind parameterMode)
    {
        return parameterMode is ParameterModeKind.Out or ParameterModeKind.InOut;
    }

	/// <summary>
	/// Determines if a parameter type is SYS_REFCURSOR.
	/// </summary>
	/// <param name="parameterType">The parameter type to check.</param>
	/// <returns>True if the type is SYS_REFCURSOR; otherwise, false.</returns>
	private static bool IsSystemRefCursor(ISqlDataType parameterType)
    {
        return parameterType.GetTypeName().Equals("SYS_REFCURSOR", StringComparison.OrdinalIgnoreCase);
    }

	/// <summary>
	/// Creates a default VARCHAR data type.
	/// </summary>
	/// <returns>A VARCHAR data type instance.</returns>
	private static SqlSimpleDataType CreateDefaultVarcharType()
    {
        return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
    }

    private void ValidateOverloading(SfNestedProcedureDefinition node, ToSnowContext ctx)
    {
        var nodeName = node.Heading.Name.GetName(NameFormat.SimpleQualified);

        // HashSet.Add returns false for a name already recorded in this context, so the second and
        // every later definition with the same name receives the warning, not the first.
        if (!ctx.NestedProceduresNames.Add(nodeName))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.OverloadingAlreadyDefined);
        }
    }

    /// <summary>
    /// Transforms an Oracle parameter type to its Snowflake equivalent.
    /// Handles both simple data types and ROWTYPE references.
    /// For ROWTYPE references, converts them to Snowflake OBJECT type for proper structured data handling.
    /// Falls back to VARCHAR for unknown or unsupported types.
    /// </summary>
    /// <param name="parameterType">The parameter's data type.</param>
    /// <param name="ctx">Conversion context for type mapping rules.</param>
    /// <returns>Transformed Snowflake data type.</returns>
    private SqlDataType TransformParameterType(ISqlDataType parameterType, ToSnowContext ctx)
    {
        switch (parameterType)
        {
            case SqlDataType sqlDataType:
                return DataTypeMapper.Transform(sqlDataType, ctx);

            case Ora.Sql.Ast.OraPlTypeAttributeAccess rowTypeAccess:
                // Only a %ROWTYPE attribute becomes OBJECT; any other attribute access, such as
                // %TYPE, falls through to VARCHAR.
                if (rowTypeAccess.Keyword?.Kind == (Ora.Sql.Ast.Keyword)Ora.Sql.Ast.RowTypeType.RowType)
                {
                    return Sf.ObjectType();
                }
                break;
        }

        return CreateDefaultVarcharType();
    }

    #endregion
}
