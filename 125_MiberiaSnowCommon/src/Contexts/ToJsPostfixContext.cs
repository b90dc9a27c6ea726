using Miberia.AnsiSql.SymbolTable.Extensions;
using System.Collections.Concurrent;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common.Contexts;

/// <summary>
/// Context for JavaScript postfix transformations, specifically designed for converting SQL to Snowflake JavaScript.
/// This class extends the PostfixTransformContext to provide JavaScript-specific transformation capabilities, 
/// including support for managing symbol tables, JavaScript helpers, failed transformation handling,
/// and Snowflake-specific transformations.
/// </summary>
/// <param name="exceptionHandler">The exception handler to use during transformations.</param>
/// <param name="ewiProcessor">The processor for Errors, Warnings, and Issues (EWIs) that may occur during transformation.</param>
/// <param name="parsingErrorMessageCustomizer">The customizer for parsing error messages.</param>
/// <param name="locationService">The service used to determine source location information for nodes.</param>
/// <param name="keySelector">The key selector used for symbol resolution (defaults to SqlKeySelector).</param>
public class ToJsPostfixContext : PostfixTransformContext, IToJsContext, ISqlToSnowContext, ISqlTransformContext, ILocationContext, ITransformerSymbolResolverContext
{
    /// <summary>
    /// These fields are fixed at construction, while the public properties with similar names have
    /// their own setters; FailedTransformationCallback uses the ewiProcessor and locationService
    /// fields, so assigning LocationService later does not change where it gets locations.
    /// </summary>
    private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
    private readonly IEwiProcessor ewiProcessor;
    private readonly ILocationService locationService;

    /// <summary>
    /// Gets the symbol resolver responsible for tracking SQL object definitions and references.
    /// </summary>
    public IAnsiSymbolResolver SymbolResolver { get; init; }

    /// <summary>
    /// Gets or sets the code model writer.
    /// </summary>
    public ICodeModelWriter CodeModelWriter { get; set; }

    public AssessmentState AssessmentState { get; set; }

    /// <summary>
    /// Callback that callers can set to mark a source builder as failed; it stays null unless
    /// assigned, so callers must check for null before invoking it.
    /// </summary>
    public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }

    /// <summary>
    /// Stores assessment information for all top-level (parent) objects (like procedures or functions) in the codebase,
    /// and their relationship with their children.
    /// </summary>
    public CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; init; }

    /// <summary>
    /// Together with EmbeddedCodeStartColumn, this gives the start position of embedded code, so
    /// locations inside it can be placed relative to the enclosing file.
    /// </summary>
    public int EmbeddedCodeStartLine { get; init; }

    public bool EnableEmbeddedCategory { get; set; }

    /// <summary>
    /// Gets the processor responsible for handling Errors, Warnings, and Issues (EWIs) that occur during transformation.
    /// </summary>
    public IEwiProcessor EwiManager => ewiProcessor;

    /// <summary>
    /// Gets or sets the instance of the AST node itself.
    /// This is used to update relevant flags for the top-level nodes.
    /// </summary>
    public IDecorable ItemInstance { get; init; }

    /// <summary>
    /// Gets the current top Level information of the current top level.
    /// This is used to track the top level name and its parent file name.
    /// </summary>
    public Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation { get; init; }

    public ISqlParsingErrorMessageCustomizer ParsingErrorMessageCustomizer { get; set; }

    /// <summary>
    /// Gets or sets the service used to determine source location information for nodes.
    /// This service provides row and column information for transformed code.
    /// </summary>
    public ILocationService LocationService { get; set; }

    /// <summary>
    /// Gets the current file locator token.
    /// </summary>
    public AstLocatorToken CurrentFileLocator { get; init; }

    public TransformationVisitors TransformationVisitors { get; init; }

    public string CustomSchemaName
    { get; init; }

    public string CustomDatabaseName
    { get; init; }

    public bool CommentIfMissingDependencies
    { get; set; }

    /// <summary>
    /// Explicit implementation that exposes the base Parent through ISqlTransformContext.
    /// </summary>
    Compound ISqlTransformContext.Parent => base.Parent;

    public ILogger Logger { get; init; }

    public UdfManager UdfManager { get; set; }

    public bool IsUdfUseInSnowScriptUDF { get; set; }
    public ConcurrentDictionary<string, FunctionTargetTransformation> UserDefinedFunctionTargetTransformation { get; set; }
    public bool ShouldMigrateToSnowScript { get; set; }

    public string ProcedureOrFunctionName { get; set; }

    public int CellId { get; set; }

    public int EmbeddedCodeStartColumn { get; set; }

    public AstLocatorToken? LocatorToken { get; set; }

    public bool HasExec { get; set; }

    protected ToJsPostfixContext(ExceptionHandler exceptionHandler, IEwiProcessor ewiProcessor, ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer, ILocationService locationService, SqlKeySelector keySelector = null) : base(exceptionHandler)
    {
        // With no key selector given, a new SqlKeySelector is used, so KeySelector is never null
        // after construction.
        KeySelector = keySelector ?? new SqlKeySelector();
        this.ewiProcessor = ewiProcessor;
        this.locationService = locationService;
        // Every failed transformation in this context goes to FailedTransformationCallback, which
        // always returns true and always sets targetMessage.
        OnFailedTransformation = FailedTransformationCallback;
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
    }

    /// <summary>
    /// Verify if the current node has a decoration and if it has, then the scope is opened whit the symbol table
    /// </summary>
    /// <param name="node">Tarjet node.</param>
    public void TryOpenScope(ICompound node)
    {
        // A node that is not a scope still gets its scope status marked false, so that status is
        // set on every node passed here.
        var isScope = node.IsScope(ItemInstance);
        if (isScope)
        {
            var scopeKey = node.GetScopeKey(ItemInstance);
            // A null scope key opens an unnamed scope; the value returned by the resolver is
            // recorded, so TryCloseScope can decide whether this node needs its scope closed.
            var created = scopeKey == null ? SymbolResolver.OpenScope() : SymbolResolver.OpenScope(scopeKey);
            node.MarkScopeStatus(ItemInstance, created);
            return;
        }
        node.MarkScopeStatus(ItemInstance, false);
    }

    /// <summary>
    /// Close the scope of the symbol table if necessary
    /// </summary>
    /// <param name="node">Tarjet node.</param>
    public bool TryCloseScope(ICompound node)
    {
        // Only closes the scope when the node's recorded status says so, which keeps opens and
        // closes balanced on the resolver.
        if (node.ShouldCloseScope(ItemInstance))
        {
            return SymbolResolver.CloseScope();
        }
        return false;
    }

    /// <summary>
    /// Delegates to AssessmentState, so it must be set before this is called; each increase should
    /// be matched by a DecreaseEmbeddedLevel.
    /// </summary>
    public void IncreaseEmbeddedLevel()
    {
        AssessmentState.IncreaseEmbeddedLevel();
    }

    public void DecreaseEmbeddedLevel()
    {
        AssessmentState.DecreaseEmbeddedLevel();
    }

    public PostfixJsHelpersManager HelpersManager { get; set; } = new();

    public string ParentFileName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the original input path, relative to the provided root,
    /// doing the conversion on the current batch / job.
    /// </summary>
    public string InputPath { get; init; } = string.Empty;

    /// <summary>
    /// Gets or sets a flag to indicate that the fix bind has been used.
    /// </summary>
    public bool HasFixBind { get; set; } = false;

    /// <summary>
    /// Gets or sets a flag to indicate that the cursor helper has been used.
    /// </summary>
    public bool HasCursorHelper { get; set; } = false;

    /// <summary>
    /// Gets or sets a flag to indicate that the fetch function is used
    /// </summary>
    public bool HasFetch { get; set; } = false;

    /// <summary>
    /// Gets or sets a flag to indicate that the between function is used
    /// </summary>
    public bool HasBetweenFunction { get; set; } = false;

    /// <summary>
    /// Gets or sets a flag to indicate whether EXEC-related helper code should be emitted.
    /// This is used by the EXEC transformation logic to skip injecting helpers when
    /// the EXEC string is not an explicit concatenation.
    /// </summary>
    public bool ShouldEmitExecRelatedHelpers { get; set; } = true;

    /// <summary>
    /// Gets or sets a flag to indicate whether getRow is used in the code unit
    /// </summary>
    public bool HasGetRow { get; set; } = false;

    /// <summary>
    /// Gets or sets a flag to indicate whether getObject is used in the code unit
    /// </summary>
    public bool HasGetObj { get; set; } = false;

    /// <summary>
    /// Gets or sets a flag to indicate whether procedure variables are used.
    /// This is used by the SqlDeclareTransformer to determine if SNOWCONVERT procedureVariables
    /// needs to be added to the handler's globalObject.
    /// </summary>
    public bool HasProcedureVariables { get; set; } = false;

    /// <summary>
    /// Gets or sets a flag to indicate whether SQLCURSOR is used in the code unit.
    /// This is used by the SqlCursorProcessor to determine if SQLCURSOR.js helper needs to be added.
    /// </summary>
    public bool HasSQLCursor { get; set; } = false;

    public AssessmentSetup AssessmentSetup { get; set; }

    /// <summary>
    /// Gets or sets the file name currently being processed.
    /// </summary>
    public string CurrentFileName { get; init; }

    /// <summary>
    /// Gets or sets the file type currently being processed.
    /// </summary>
    public string CurrentFileType { get; init; }

    /// <summary>
    /// Gets or sets the partition key associated with the file currently being processed.
    /// </summary>
    public string PartitionKey { get; init; }

    /// <summary>
    /// Sets up error handling for transformations that fail during the conversion process.
    /// This callback processes nodes that couldn't be transformed, extracting relevant information
    /// about the syntax error and preparing an appropriate warning message for the user.
    /// </summary>
    /// <param name="context">The current search context containing information about the transformation.</param>
    /// <param name="node">The AST node that couldn't be transformed.</param>
    /// <param name="decorationMessage">Existing decoration messages from the node.</param>
    /// <param name="errorMessage">Error message describing why the transformation failed.</param>
    /// <param name="exception">Any exception that occurred during transformation.</param>
    /// <param name="targetMessage">Output parameter containing the processed message to include in the generated code.</param>
    /// <returns>Always true.</returns>
    bool FailedTransformationCallback(Zenletia.Common.Tools.Transform.ISearchContext context, ICompound node, System.Collections.Immutable.ImmutableArray<string> decorationMessage, System.Collections.Immutable.ImmutableArray<string> errorMessage, Exception exception, out System.Collections.Immutable.ImmutableArray<string> targetMessage)
    {
        // Parse-error nodes get a SyntaxError EWI attached before the node and an empty target
        // message; any other failure instead returns the warning text as the target message.
        var name = node.GetFriendlyName();
        if (node.IsError)
        {
            var arguments = ParsingErrorInformationHelper.GetArgumentsForParsingError(node, this);
            targetMessage = System.Collections.Immutable.ImmutableArray<string>.Empty;
            ewiProcessor.AddEwiDecoration(node, node, this, IssueName.SyntaxError, CommentPos.Above, arguments);
            return true;
        }

        if (Decorations.GetDecorationErrorTransforming(node, ItemInstance))
        {
            // The cell id is the name of the current item's source builder; this cast needs the
            // search context to implement IContextItem.
            var cellId = ((IContextItem)context).CurrentItem.SourceBuilder.Name;
            FullLocation fullLocation = locationService.GetLocation(node, this);
            // Only the line is reported; the column from the location is not used.
            int row = fullLocation.Line;
            var warningWorkItem = EwiManager.ProcessEWI(node, this, IssueName.ErrorOnTransformation, name, row, cellId);
            Logger?.LogError(warningWorkItem);
            targetMessage = System.Collections.Immutable.ImmutableArray.Create(warningWorkItem);
            return true;
        }

        // This is the fallback when the node is neither a parse error nor flagged as a
        // transforming error; the friendly name is quoted in the message, so a node named SELECT
        // shows as 'SELECT'.
        var warningWorkItem2 = EwiManager.ProcessEWI(node, this, IssueName.EmbeddedCodeUnknownStatement, $"'{name}'");
        targetMessage = System.Collections.Immutable.ImmutableArray.Create(warningWorkItem2);
        return true;
    }
}
