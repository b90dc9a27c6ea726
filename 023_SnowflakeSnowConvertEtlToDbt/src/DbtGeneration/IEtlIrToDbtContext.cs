using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Extends the shared ETL context with the lookups, naming and issue-reporting hooks that dbt model
/// generation needs.
/// </summary>
public interface IEtlIrToDbtContext : IEtlIrContext
{
    /// <summary>
    /// Gets the issue name for duplicate targets...unionall.
    /// </summary>
    public IssueName IssueNameForDuplicateTargetsUnionAll => IssueName.DuplicateTargets;

    /// <summary>
    ///     The name of the .dtsx file the context holds information for.
    /// </summary>
    string CurrentContextName { get; }

    /// <summary>
    /// Assessment builder scoped to the pipeline container of the current file.
    /// </summary>
    IEtlAssessmentBuilderForPipelineContainer AssessmentReportsServiceForContainer { get; }

    /// <summary>
    ///     Gets the name of the file currently being processed.
    /// </summary>
    string CurrentFileName { get; }

    /// <summary>
    ///     Gets the issue name for exception on pipeline element.
    /// </summary>
    IssueName IssueForExceptionOnPipelineElement { get; }

    /// <summary>
    ///     Gets the issue name for unsupported pipeline element.
    /// </summary>
    IssueName IssueForUnsupportedPipelineElement { get; }

    /// <summary>
    ///     Gets the issue name for multiple targets for model.
    /// </summary>
    IssueName IssueNameForMultipleTargetForModel { get; }

    /// <summary>
    ///     Gets the DBT project generation context for accessing project-level settings.
    /// </summary>
    DbtProjectGenerationContext ProjectGenerationContext { get; }

    /// <summary>
    ///     Indicates whether the context is running in macro generation mode.
    /// </summary>
    bool IsGeneratingMacro { get; }

    /// <summary>
    ///     Gets the relative output path for the DBT project.
    /// </summary>
    string RelativeOutputPathForDbtProject { get; }

    /// <summary>
    ///     Gets the name of the DBT model representing the transformation.
    /// </summary>
    /// <returns>The DBT model name.</returns>
    string GetIncomingDbtModelName(Transformation transformation);

    /// <summary>
    ///     Gets all predecessor transformations feeding into the given transformation.
    /// </summary>
    /// <param name="transformation">The transformation to check.</param>
    /// <returns>Array of predecessor transformations.</returns>
    Transformation[] GetIncomingEntities(Transformation transformation);

    /// <summary>
    ///     Gets the source model name for a specific column based on its origin transformation.
    /// </summary>
    /// <param name="transformation">The transformation containing the column.</param>
    /// <param name="columnName">The name of the column.</param>
    /// <returns>The source model name for the column.</returns>
    string GetSourceModelName(Transformation transformation, string columnName);

    /// <summary>
    ///     Gets the model name to reference when FROM feeds TO.
    /// </summary>
    /// <param name="from">The source transformation from which the data originates.</param>
    /// <param name="to">The target transformation that will reference the given transformation.</param>
    /// <param name="targetColumn">
    ///     The column in the target transformation for which to get the source model name. If null, it
    ///     will use the first column in the target transformation.
    /// </param>
    string GetSourceModelNameForRelation(Transformation from, Transformation to, Column? targetColumn = null);

    /// <summary>
    ///     Gets the model kind for how the specified transformation should be referenced by others.
    /// </summary>
    /// <param name="toTransformation">The transformation to check.</param>
    /// <returns>The model kind.</returns>
    ReferencedModelKind GetIncomingModelKind(Transformation toTransformation);

    /// <summary>
    ///     Returns how to reference a transformation in the context of the given one.
    /// </summary>
    /// <param name="incoming">The incoming transformation.</param>
    /// <returns>The kind of referenced model.</returns>
    ReferencedModelKind GetReferencedModelKind(Transformation incoming);

    /// <summary>
    ///     Returns the Dbt model materialization based on the transformation type.
    /// </summary>
    /// <param name="transformation">The transformation to check.</param>
    /// <returns>The transformation materialization.</returns>
    string GetMaterialization(Transformation transformation);

    /// <summary>
    ///     Translates an expression from the source language to SQL AST, with support for IIF transformations.
    /// </summary>
    /// <param name="expression">The expression to translate.</param>
    /// <param name="currentColumns">The current columns of the transformation.</param>
    /// <param name="idsToQualify">Dictionary of IDs to qualify with source prefixes.</param>
    /// <param name="variableReferences">Variables used in the expression.</param>
    /// <param name="idResolutions">Dictionary to resolve cross-column references.</param>
    /// <returns>A SqlExpr representing the translated expression.</returns>
    SqlExpr TranslateExpression(
        string expression,
        IEnumerable<Column>? currentColumns = null,
        Dictionary<string, string>? idsToQualify = null,
        IEnumerable<EtlVariableReference>? variableReferences = null,
        Dictionary<string, string>? idResolutions = null,
        Column? targetColumn = null);

    /// <summary>
    ///     Finds the best matching receiving column for a field name using fallback logic.
    ///     Prefers fields with default values when ambiguous, ensuring derived columns
    ///     are matched to the correct target column in the receiving component.
    /// </summary>
    /// <param name="columns">The columns to search through.</param>
    /// <param name="name">The field name to find.</param>
    /// <returns>The best matching column, or null if no match is found.</returns>
    Column? FindReceivingColumn(IEnumerable<Column> columns, string name);

    /// <summary>
    ///     Gets the name of the DBT model representing the target DBT model name associated with the transformation.
    /// </summary>
    /// <param name="transformation">The transformation to check.</param>
    /// <returns>The DBT model name.</returns>
    string GetModelName(Transformation transformation);

    /// <summary>
    ///     Creates an EWI (Error Warning Information) comment string for the specified issue name.
    /// </summary>
    /// <param name="issueName">The issue name to convert to a comment.</param>
    /// <param name="breaking">Indicates if the EWI is breaking.</param>
    /// <param name="args">The set of arguments for the EWI.</param>
    /// <returns>An EWI comment string.</returns>
    string CreateEwiCommentString(IssueName issueName, bool breaking = false, object?[]? args = null);

    /// <summary>
    ///     Gets a default expression for a non-converted expression.
    /// </summary>
    /// <param name="expression">The original expression that could not be converted.</param>
    /// <param name="defaultExpr">
    ///     Optional custom default expression. If provided, this will be used instead of NULL.
    ///     When null, the original expression text will be wrapped in a SQL comment as NULL.
    /// </param>
    /// <returns>A SqlExpr representing the default expression.</returns>
    SqlExpr GetDefaultExpressionForNonConvertedExpression(string expression, SqlExpr? defaultExpr = null);

    /// <summary>
    ///     Adds a single EWI issue to an AST element's comments.
    /// </summary>
    /// <typeparam name="T">The type of the AST element.</typeparam>
    /// <param name="compound">The AST element to add the Issue to.</param>
    /// <param name="issueName">The name of the issue to add.</param>
    /// <param name="args">The arguments of the issue to format.</param>
    /// <returns>The same element.</returns>
    T AddIssueToElement<T>(T compound, IssueName issueName, params object?[]? args) where T : class, ICompound;

    /// <summary>
    ///     Adds multiple EWI issues to an AST element's comments in a single operation.
    ///     Each issue is an (IssueName, args) tuple. This avoids Lin->Sql round-trips
    ///     that would occur when chaining multiple AddIssueToElement calls.
    /// </summary>
    /// <typeparam name="T">The type of the AST element.</typeparam>
    /// <param name="compound">The AST element to add the issues to.</param>
    /// <param name="issues">The collection of (issueName, args) tuples to add.</param>
    /// <returns>The same element.</returns>
    T AddStackedIssuesToElement<T>(T compound, IReadOnlyList<(IssueName issueName, object?[]? args)> issues)
        where T : class, ICompound;

    /// <summary>
    ///     Registers a conversion-level diagnostic issue for export without emitting an EWI comment.
    /// </summary>
    /// <param name="issueName">The conversion issue code to register.</param>
    /// <param name="componentFullName">The stable component or expression name where the issue was detected.</param>
    /// <param name="args">Optional positional arguments used to format the issue description.</param>
    void RegisterConversionLevelIssue(IssueName issueName, string componentFullName, params object?[]? args);

    /// <summary>
    ///     Gets the DagNode for a transformation by name.
    /// </summary>
    /// <param name="nodeName">The name of the node to retrieve.</param>
    /// <returns>The DagNode containing the transformation, or null if not found.</returns>
    DagNode<Transformation>? GetNodeByName(string nodeName);

    /// <summary>
    ///     Gets the lineage ID for a transformation.
    /// </summary>
    /// <param name="transformation">The transformation to get the lineage ID for.</param>
    /// <returns>The lineage ID as a string.</returns>
    string GetLineageIdForTransformation(Transformation transformation);

    /// <summary>
    ///     Gets the formatted model name to reference when FROM feeds TO.
    /// </summary>
    /// <param name="from">The source transformation from which the data originates.</param>
    /// <param name="to">The target transformation that will reference the given transformation.</param>
    /// <returns>The formatted source model name.</returns>
    public string GetFormattedSourceModelName(Transformation from, Transformation to) =>
        DbtModelNameFormatter.FormatModelName(GetSourceModelNameForRelation(from, to), GetReferencedModelKind(from));
}
