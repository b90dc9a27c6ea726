using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
///     Base class for contexts used for translation of ETL IR elements into dbt code
/// </summary>
public abstract class BaseEtlIrToDbtContext
{
    /// <summary>
    ///     Defines the view materialization used when a dbt transformation must always run.
    /// </summary>
    private const string ViewMaterialization = "view";

    private IFileSystemService fileSystemService;
    protected readonly MigrationPathInfo paths;

    /// <summary>
    ///     Instantiate IR to dbt context
    /// </summary>
    protected BaseEtlIrToDbtContext(
        MigrationPathInfo paths,
        DbtProjectGenerationContext projectGenerationContext,
        DagPipeline<Transformation> dagPipeline,
        IEtlAssessmentBuilderForPipelineContainer assessmentReportsServiceForContainer,
        IFileSystemService fileSystemService,
        string currentItemName
    )
    {
        ProjectGenerationContext = projectGenerationContext;
        EwiService = projectGenerationContext.EwiService;
        AssessmentReportsServiceForContainer = assessmentReportsServiceForContainer;
        DagPipeline = dagPipeline;
        CurrentItemName = currentItemName;
        this.paths = paths;
        this.fileSystemService = fileSystemService;
    }

    /// <summary>
    /// Relative path for the output elements of the IR source file converted
    /// </summary>
    public string RelativeOutputPathForDbtProject
    {
        // Recomputed on every read from the current path info; nothing is cached.
        get
        {
            var withOutProject = DbtUtils.CalculateOutputElementPath(
                paths.CurrentFileName,
                paths.EtlInputPath,
                fileSystemService,
                paths.UseFileNameAsSubfolder
            );
            var dbtProjectName = GetDbtProjectName();

            // The project name is appended to the element path, so each dbt project sits in its
            // own subfolder.
            return fileSystemService.PathCombine(withOutProject, dbtProjectName);
        }
    }

    protected abstract string GetDbtProjectName();

    /// <summary>
    /// Initialized attribute gathering common project generation context properties.
    /// </summary>
    public DbtProjectGenerationContext ProjectGenerationContext { get; }

    /// <summary>
    ///     Indicates whether the context is generating a macro.
    /// </summary>
    public bool IsGeneratingMacro { get; init; }

    /// <summary>
    ///     DAG pipeline of the transformations being translated.
    /// </summary>
    public DagPipeline<Transformation> DagPipeline { get; protected init; }

    /// <summary>
    ///     Gets node by name from DAG pipeline
    /// </summary>
    /// <param name="nodeName">The node name to search for</param>
    /// <returns>The DAG node with the specified name, or null if not found</returns>
    public DagNode<Transformation>? GetNodeByName(string nodeName)
    {
        // Matches on node Id, not on a display name; when IDs repeat, the first node in the
        // pipeline wins.
        return DagPipeline.Nodes.FirstOrDefault(node =>
            node.Id == nodeName);
    }

    /// <summary>
    ///     Attribute used to register general level, independent from any particular Artinsoft.Common.AST,  issues.
    /// </summary>
    public IEtlAssessmentBuilderForPipelineContainer AssessmentReportsServiceForContainer { get; }

    protected string CurrentItemName { get; init; }

    protected IEtlEwiService EwiService { get; }

    public string CreateEwiCommentString(
        IssueName issueName,
        bool isBreaking = false,
        object[]? args = null)
    {
        var comment = EwiService.EwiFormatter.CreateEwiComment(issueName, args);
        // Breaking issues are wrapped in RESOLVE EWI markers, so the emitted code will not compile
        // until someone deals with them.
        if (isBreaking)
        {
            comment = $"!!!RESOLVE EWI!!! /*{comment}*/!!!";
        }

        return comment;
    }

    /// <summary>
    ///     Finds a column by its name in the collection of columns
    /// </summary>
    /// <param name="columns">The collection of columns to search in</param>
    /// <param name="name">The name of the column to find</param>
    /// <returns>The column with the specified name, or null if not found</returns>
    public virtual Column? FindReceivingColumn(
        IEnumerable<Column> columns,
        string name)
    {
        // The base context never finds a column; derived contexts override this to search.
        return null;
    }

    /// <summary>
    ///     Gets the materialization for a transformation
    /// </summary>
    /// <param name="transformation">The transformation.</param>
    public virtual string GetMaterialization(Transformation transformation)
    {
        ArgumentNullException.ThrowIfNull(transformation);

        // Any variable reference forces a view, so the model runs each time and picks up current
        // variable values.
        if (transformation.VariableReferences is { } variableReferences
            && variableReferences.Any())
        {
            return ViewMaterialization;
        }

        // With no pipeline this reads false; an empty string means no materialization is forced.
        var hasRowCountDownstream = DagPipeline?.Edges.Any(edge =>
            edge.From.Id == transformation.Id
            && edge.To.Element is RowCountTransformation) ?? false;
        // A transformation feeding a row-count step directly is also materialized as a view.
        if (!hasRowCountDownstream)
        {
            return string.Empty;
        }

        return ViewMaterialization;
    }

    /// <summary>
    ///     Adds an issue to a specific Artinsoft.Common.AST.ICompound
    /// </summary>
    public T AddIssueToElement<T>(
        T compound,
        IssueName issueName,
        params object[] args)
        where T : class, ICompound
    {
        return SqlUtils.AddIssueToElement(
            compound,
            issueName,
            EwiService,
            AssessmentReportsServiceForContainer,
            CurrentItemName,
            args);
    }

    /// <summary>
    ///     Adds multiple issues to an element as stacked comments.
    /// </summary>
    public T AddStackedIssuesToElement<T>(
        T compound,
        IReadOnlyList<(IssueName issueName, object?[]? args)> issues)
        where T : class, ICompound
    {
        return SqlUtils.AddStackedIssuesToElement(
            compound,
            issues,
            EwiService,
            AssessmentReportsServiceForContainer,
            CurrentItemName);
    }

    /// <summary>
    /// Registers a conversion-level issue that is NOT attached to a specific AST node.
    /// </summary>
    /// <param name="issueName">The issue to register</param>
    /// <param name="componentFullName">The full name of the component/file where the issue occurred</param>
    /// <param name="args">Optional arguments for the issue message</param>
    public void RegisterConversionLevelIssue(
        IssueName issueName,
        string componentFullName,
        params object[] args)
    {
        EwiService.RegisterConversionLevelIssue(
            issueName,
            componentFullName,
            args);
    }

    /// <summary>
    /// Add issue as comment to any element. This method is used for issues that should only produce comments.
    /// </summary>
    /// <typeparam name="T">Type of element to add the comment</typeparam>
    /// <param name="compound">Element in order to add the comment with the issue</param>
    /// <param name="issueName">The issue to be added in the comment</param>
    /// <param name="args">Arguments in order to format the issue. Useful if the issue is a raw string</param>
    public T AddIssueCommentOnlyToElement<T>(
        T compound,
        IssueName issueName,
        params object[] args)
        where T : class, ICompound
    {
        var comment = EwiService.EwiFormatter.CreateEwiComment(issueName, args);
        // Only non-NORVEVEX issues are wrapped; NORVEVEX comments are added as they are.
        var isWrapped = !EwiService.IsNorvevex(issueName);

        return SqlUtils.AddCommentForEwiText(compound, comment, isWrapped);
    }

    protected SqlExpr GetDefaultExpressionForNonConvertedExpression(
        string expression,
        IssueName issueName,
        SqlExpr? defaultExpr = null)
    {
        // Newlines are flattened first so the original expression fits in a single-line comment,
        // for example "a\r\nb" becomes "a b".
        expression = RemoveNewLines(expression);

        // Without a caller default, a bare "_" identifier stands in for the expression that could
        // not be converted.
        var valueToReturnInCaseNonSupportedExpression =
            defaultExpr ?? Sql.SingleNameExpr("_");

        var comment = EwiService.EwiFormatter.CreateEwiComment(issueName, expression);
        // Always wrapped, unlike AddIssueCommentOnlyToElement, which skips wrapping for NORVEVEX
        // issues.
        return SqlUtils.AddCommentForEwiText(valueToReturnInCaseNonSupportedExpression, comment, true);
    }

    private static string RemoveNewLines(string expression)
    {
        // "\r\n" is replaced before "\n", so a Windows line break becomes one space instead of
        // two.
        return expression.Replace("\r\n", " ").Replace("\n", " ");
    }

    protected static readonly SqlEmit Sql = SqlEmit.Instance;
}
