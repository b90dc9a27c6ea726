using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FunctionTranslators;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Provides contextual information required to convert an <code>SSIS</code> expression
/// into a <code>Snowflake-compatible SQL expression</code>.
/// </summary>
/// <remarks>
/// This class encapsulates column and variable mappings, ensuring accurate expression translation.
/// It helps maintain type consistency by using column and variable data types when available.
/// When type information is missing, it applies a basic inference based on literal values.
///
/// <param name="idsToQualify">Mapping of column names to their qualified expressions (e.g. <code>"Orders_id" -> "emp.Orders_id"</code>).</param>
/// <param name="functionRenamings">Mapping of original <code>SSIS</code> function names to corresponding <code>Snowflake</code> function names.</param>
/// <param name="columnTypes">Mapping of column names to their <code>Column</code> metadata, used for type inference.</param>
/// <param name="variableReferences">Collection of <code>SSIS</code> variable references (e.g. <code>"User::myVar"</code>) with names and data types used in expressions.</param>
/// <param name="reverseCollisionCausingColumns">Mapping that links SqlExpr generated name to original collided dtsx column name, used just to make ElementReferences of the expression within data flow unique (<code>e.g. "Processing_Flow_EmployeeNumber" with "emp.EmployeeNumber"  </code> </param>
/// <param name="udfManager">The manager for user-defined functions.</param>
/// <param name="udfProcessorContext">The context used for processing user-defined functions.</param>
/// </remarks>
public class SsisExpressionTranslationContext(
    IReadOnlyDictionary<string, string>? idsToQualify = null,
    IReadOnlyDictionary<string, string>? functionRenamings = null,
    IReadOnlyDictionary<string, Column>? columnTypes = null,
    IEnumerable<EtlVariableReference>? variableReferences = null,
    IReadOnlyDictionary<string, string>? reverseCollisionCausingColumns = null,
    UdfManager? udfManager = null,
    IUdfProcessorContext? udfProcessorContext = null,
    IReadOnlySet<string>? variablesBeingExpanded = null)
{

    /// <summary>
    /// Optional callback to add an EWI to the expression (e.g. during dbt sql generation certain EWIs are added while the context is active).
    /// </summary>
    public Func<SqlCompound, IssueName, object[], SqlCompound>? AddEwiHandler { get; init; }

    /// <summary>
    /// Resolves a SSIS system variable reference (e.g. <code>@[System::RowCount]</code>, <code>@[System::PackageName]</code>)
    /// to a standalone expression at translation time. Returns null when no standalone equivalent exists.
    /// When non-null, the resulting expression replaces the variable access entirely.
    /// </summary>
    public Func<string, SqlExpr?>? SystemVariableResolver { get; init; }

    /// <summary>
    /// Resolves a user variable reference (e.g. <code>@[User::MyVar]</code>) to the translated SQL expression
    /// of its evaluation value. Returns null when the variable's EvaluateAsExpression is false (constant)
    /// or when the evaluation value cannot be found/translated. When non-null, the resulting expression
    /// replaces the variable access  the splicing is safe because the resulting SQL contains only Snowflake
    /// column/function references, never <c>@[User::...]</c> tokens.
    /// <para>Depth limiting is handled inside the resolver via <see cref="VariablesBeingExpanded"/>.</para>
    /// <para>Consumed by the SSIS expression translator when encountering a variable access node</para>
    /// </summary>
    public Func<EtlVariableDefinition, SqlExpr?>? VariableResolver { get; init; }

    /// <summary>
    /// Variables whose values are currently being expanded.
    /// Prevents infinite recursion in circular variable references via <see cref="VariableResolver"/>.
    /// </summary>
    public readonly IReadOnlySet<string> VariablesBeingExpanded = variablesBeingExpanded ?? new HashSet<string>();



    /// <summary>
    /// Adds an EWI to the expression using the handler if available.
    /// </summary>
    public T AddEwiToExpression<T>(T expression, IssueName issueName, params object[] args)
        where T : SqlCompound
    {
        // With no handler set, the expression comes back unchanged and no EWI is recorded. The
        // handler's result is cast back to T, so it must return the same node type it was given.
        return AddEwiHandler != null
            ? (T)AddEwiHandler(expression, issueName, args)
            : expression;
    }

    public UdfManager? UdfManager { get; init; } = udfManager;

    public IUdfProcessorContext? UdfProcessorContext { get; init; } = udfProcessorContext;

    /// <summary>
    /// A fresh list is built for each context instance, including each one created by
    /// WithVariableBeingExpanded.
    /// </summary>
    public readonly IReadOnlyList<ISsisSpecialFunctionTranslator> SpecialFunctionTranslators =
    [
        new SsisNullFunctionTranslator(),
        new SsisIsNullFunctionTranslator(),
        new SsisFindStringFunctionTranslator(),
    ];

    /// <summary>
    /// Mapping of column names to their qualified expressions.
    /// e.g: "Orders_id" -> "emp.Orders_id"
    /// </summary>
    public readonly IReadOnlyDictionary<string, string> IdsToQualify =
        new Dictionary<string, string>(
            idsToQualify ?? ReadOnlyDictionary<string, string>.Empty,
                StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Mapping of <code> SSIS </code> function names to corresponding <code> Snowflake </code> function names and special functions.
    /// </summary>
    public readonly IReadOnlyDictionary<string, string> FunctionRenamings =
        new Dictionary<string, string>(
            functionRenamings ?? SsisFunctionRenamings.RenamingMap,
            StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Mapping of column names to their metadata (including data types).
    /// Used for type inference in expressions like (DT_CY)X and generating TO_VARIANT calls for CONDITIONAL expressions.
    /// </summary>
    public readonly IReadOnlyDictionary<string, Column> ColumnTypes =
        new Dictionary<string, Column>(
            columnTypes ?? ReadOnlyDictionary<string, Column>.Empty,
                StringComparer.InvariantCulture);

    /// <summary>
    /// <see cref="IEnumerable{SsisVariable}"/> containing the <code>SSIS</code> variable references that can be associated with an expression.
    /// </summary>
    public readonly IEnumerable<EtlVariableReference>? VariableReferences = variableReferences;

    /// <summary>
    /// Maps expressions to the original column names that caused collision situations in order to properly convert it to a dependency.
    /// It's only on the situation that the project has 2 columns with the same name e.g. emp:Employee.Id and emp:Machine.Id have the same <code> Id </code> name.
    /// </summary>
    public readonly IReadOnlyDictionary<string, string> ReverseCollisionCausingColumns = reverseCollisionCausingColumns ?? ReadOnlyDictionary<string, string>.Empty;

    /// <summary>
    /// Checks if a variable is currently being expanded (used for cycle detection).
    /// </summary>
    public bool IsVariableBeingExpanded(string variableConstantReference)
    {
        return VariablesBeingExpanded.Contains(variableConstantReference);
    }

    /// <summary>
    /// Creates a new context with an additional variable added to the set of variables being expanded.
    /// </summary>
    public SsisExpressionTranslationContext WithVariableBeingExpanded(string variableConstantReference)
    {
        // A new set is built so the parent context's set stays unchanged. Sibling expansions do
        // not see each other's variables, and only the current chain is tracked for cycles.
        var newSet = new HashSet<string>(VariablesBeingExpanded) { variableConstantReference };
        // Passing the already-copied dictionaries into the constructor copies them again. Only the
        // init-only properties listed below carry over; any other init property added later has to
        // be copied here as well.
        return new SsisExpressionTranslationContext(
            IdsToQualify, FunctionRenamings, ColumnTypes, VariableReferences,
            ReverseCollisionCausingColumns, UdfManager, UdfProcessorContext, newSet)
        {
            DecorableInstance = DecorableInstance,
            AddEwiHandler = AddEwiHandler,
            SystemVariableResolver = SystemVariableResolver,
            VariableResolver = VariableResolver
        };
    }

    public IDecorable? DecorableInstance { get; init; }

    /// <summary>
    /// Finds a variable reference by name in the context's variable references collection.
    /// References provided to the expression _Contain their VariableNameSpace already set_.
    /// </summary>
    public EtlVariableReference? FindVariableReference(string variableReference)
    {
        // Returns null when no references were supplied or the name is null or empty, so the
        // caller falls back to treating the access as untyped.
        if (VariableReferences == null || string.IsNullOrEmpty(variableReference))
        {
            return null;
        }

        var parsed = SsisVariableReferenceUtils.ParseVariableReference(variableReference);
        var variableNameSpace = parsed.Scope;
        var variableName = parsed.Identifier;
        return VariableReferences.FindByNameAndNamespace(variableName, variableNameSpace);
    }

    /// <summary>
    /// Attempts to generate a qualified access (e.g. <code> emp.Orders_id </code>)
    /// for a given column using its associated <see cref="SsisExpressionTranslationContext"/>.
    /// </summary>
    public bool TryGetQualifiedAccessForColumnReference(
        string columnReference,
        out SqlMemberAccessExpr? resultingQualifiedAccess)
    {
        resultingQualifiedAccess = null;
        // The map's value becomes the qualifier and the original reference becomes the member. For
        // example, "Orders_id" mapped to "emp" yields emp.Orders_id.
        if (IdsToQualify.TryGetValue(columnReference, out var qualifiedIdentifier))
        {
            var qualifierExpr = SqlEmit.Instance.SingleNameExpr(qualifiedIdentifier);
            resultingQualifiedAccess = SqlEmit.Instance.MemberAccessExpr(
                qualifierExpr,
                SqlEmit.Instance.SimpleName(columnReference));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries to map an SSIS function name to its corresponding <code>Snowflake</code> function name.
    /// Returns the original function name if no renaming exists.
    /// </summary>
    public string CheckForRenamings(string functionNameText)
    {
        if (FunctionRenamings.TryGetValue(functionNameText, out var result))
        {
            return result;
        }
        return functionNameText;
    }

    /// <summary>
    /// Function names whose result is always a string.
    /// Used for result-type inference: when a SSIS function returns a string but has no column
    /// or literal operand providing type info, we need to explicitly cast to VARCHAR.
    /// </summary>
    private static readonly HashSet<string> StringReturningFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "REPLACE",
        "SUBSTRING",
        "UPPER",
        "LOWER",
        "TRIM",
        "LTRIM",
        "RTRIM",
        "LEFT",
        "RIGHT",
        "REVERSE",
        "TOKEN",
    };

    /// <summary>
    /// Determines if an expression is a string.
    /// </summary>
    /// <param name="expression">The expression to check.</param>
    /// <returns>True if the expression is a string, false otherwise.</returns>
    public bool IsString(SsisExprExpression expression)
    {
        // Node kinds not listed, including other calls and arithmetic other than +, count as not
        // string. With +, one string operand is enough, so "a" + 1 counts as string.
        return expression switch
        {
            SsisExprIdAccess acc => IsStringIdAccess(acc),
            SsisExprQualifiedAccess qualifiedAcc => IsStringQualifiedAccess(qualifiedAcc),
            SsisExprLiteralExpr lit => IsStringLiteral(lit),
            SsisExprVariableAccess variableAccess => IsStringVariableAccess(variableAccess),
            SsisExprDottedAccess dottedAccess => IsStringDottedAccess(dottedAccess),
            SsisExprNestedExpr nested => IsString(nested.Expr),
            SsisExprCall call => StringReturningFunctions.Contains(call.FunctionName.Text),
            SsisExprCast ssisCast => IsStringCastType(ssisCast),
            SsisExprPlus plus => IsString(plus.Left) || IsString(plus.Right),
            _ => false
        };
    }

    /// <summary>
    /// Fetches the column name from a dotted access expression e.g. (<code> emp.Orders_id </code>) -> "emp.Orders_id"
    /// </summary>
    public string GetDottedAccessColumnName(SsisExprDottedAccess dottedAccess)
    {
        var qualifierName = dottedAccess.Source.Id.Text;
        var memberName = dottedAccess.Member.Id.Text;

        CommonUtils.RemoveBrackets(ref qualifierName);
        CommonUtils.RemoveBrackets(ref memberName);

        // The result is wrapped in double quotes, for example "emp.Orders_id". It has to match the
        // quoted keys in ReverseCollisionCausingColumns.
        return $"\"{qualifierName}.{memberName}\"";
    }

    /// <summary>
    /// Determines if a column name refers to a string column by checking its data type.
    /// </summary>
    private bool IsStringColumn(string columnName)
    {
        if (!TryGetColumnDataType(columnName, out var dataType))
            return false;

        // The raw type is tried first and then its mapped Snowflake form, so both "VARCHAR" and
        // SSIS string type names are recognised. Only VARCHAR counts here, not the other types in
        // StringTypes.
        return dataType.Equals("VARCHAR", StringComparison.OrdinalIgnoreCase) ||
               typeMapper.MapToSnowflakeType(dataType).Equals("VARCHAR", StringComparison.OrdinalIgnoreCase);
    }

    private bool IsStringIdAccess(SsisExprIdAccess acc)
    {
        var columnName = acc.Id.Text;
        return IsStringColumn(columnName);
    }

    private bool IsStringQualifiedAccess(SsisExprQualifiedAccess qualifiedAcc)
    {
        var columnName = qualifiedAcc.Id.Text;
        CommonUtils.RemoveBrackets(ref columnName);
        return IsStringColumn(columnName);
    }

    private bool IsStringLiteral(SsisExprLiteralExpr lit)
    {
        return lit.Value.Kind == Snowflake.SnowConvert.SsisExpr.AST.LiteralKind.String;
    }

    private bool IsStringVariableAccess(SsisExprVariableAccess variableAccess)
    {
        var variable = FindVariableReference(variableAccess.Id.Text);
        if (variable is null)
            return false;
        var dataType = variable.ReferencedVariable.DataType;
        return SnowflakeTypeUtils.StringTypes.Contains(dataType);
    }

    private bool IsStringCastType(SsisExprCast cast)
    {
        var targetType = typeMapper.MapToSnowflakeType(cast.TypeSection.TypeName.Text);
        return SnowflakeTypeUtils.StringTypes.Contains(targetType);
    }

    private bool IsStringDottedAccess(SsisExprDottedAccess dottedAccess)
    {
        var columnName = GetDottedAccessColumnNameForTypeLookup(dottedAccess);
        return IsStringColumn(columnName);
    }

    private bool TryGetColumnDataType(string columnName, out string dataType)
    {
        dataType = string.Empty;
        // The column name is sanitized before lookup, so ColumnTypes keys must be stored in
        // sanitized form for a match.
        string sanitizedReference = EtlNameUtilities.SanitizeIdentifier(columnName, true);

        if (ColumnTypes.TryGetValue(sanitizedReference, out var column))
        {
            dataType = column.DataType;
            return true;
        }
        return false;
    }

    private string GetDottedAccessColumnNameForTypeLookup(SsisExprDottedAccess dottedAccess)
    {
        var sanitized = GetDottedAccessColumnName(dottedAccess);
        // A collided column resolves to its original name with the quotes removed. Otherwise only
        // the member part is used and the qualifier is dropped.
        if (ReverseCollisionCausingColumns.TryGetValue(sanitized, out var target))
        {
            return NameManipulationUtils.RemoveDoubleQuotes(target);
        }

        var memberName = dottedAccess.Member.Id.Text;
        CommonUtils.RemoveBrackets(ref memberName);
        return memberName;
    }

    /// <summary>
    /// Type mapper for resolving SSIS data types to <code>Snowflake</code> types.
    /// Used for string type checking instead of hardcoded type arrays.
    /// </summary>
    private SsisToSnowflakeTypeMapper typeMapper = SsisToSnowflakeTypeMapper.Instance;
}
