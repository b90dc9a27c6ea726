using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.Parser;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.Common.Utils;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Miberia.AnsiSql.SymbolTable.Extensions.Extensions;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Defines contextual state used during the conversion of SQL Server constructs
    /// into JavaScript (Snowflake stored procedures/functions) within SnowConvert AST transformation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class ToJsContext : PrefixTransformContext, Miberia.Snow.Common.Interfaces.IToJsContext
    {
        /// <summary>
        /// These three services are fixed at construction and are only read afterwards.
        /// </summary>
        private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
        private readonly IEwiProcessor ewiProcessor;
        private readonly ILocationService locationService;

        protected ToJsContext(ExceptionHandler exceptionHandler, IEwiProcessor ewiProcessor, ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer, ILocationService locationService, SqlKeySelector keySelector = null)
            : base(exceptionHandler)
        {
            // A null selector is replaced by a default one, so KeySelector is never null after
            // construction.
            KeySelector = keySelector ?? new SqlKeySelector();
            this.ewiProcessor = ewiProcessor;
            this.locationService = locationService;
            // Every failed transformation goes through SetUnsuccessfulTransformationCallback
            // unless a subclass overrides it.
            OnFailedTransformation = SetUnsuccessfulTransformationCallback;
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        }

        public ISqlParsingErrorMessageCustomizer ParsingErrorMessageCustomizer => parsingErrorMessageCustomizer;

        public IEwiProcessor EwiManager => ewiProcessor;

        [Obsolete("This property is necessary until all the static classes are removed. For usages within translation rules, use the property this.LocationService")]
        public ILocationService LocationService => locationService;

        public AssessmentSetup AssessmentSetup { get; set; }

        /// <summary>
        /// Gets or sets the target database name to use when generating Snowflake object names.
        /// </summary>
        public string CustomDatabaseName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the target schema name to use when generating Snowflake object names.
        /// </summary>
        public string CustomSchemaName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the <see cref="AstSourceBuilder"/> instance associated with the item currently being transformed
        /// in the AST transformation context.
        /// </summary>
        public IDecorable ItemInstance { get; set; }

        /// <summary>
        /// Gets or sets the name of the file containing the source SQL currently being processed.
        /// </summary>
        public string ParentFileName { get; set; } = "";

        /// <summary>
        /// Gets or sets the <see cref="TransformationVisitors"/> instance providing a collection of visitor methods
        /// used for performing transformations during AST traversal.
        /// </summary>
        public TransformationVisitors TransformationVisitors { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="UdfManager"/> instance responsible for managing and translating
        /// SQL Server user-defined functions (UDFs) into their Snowflake equivalents.
        /// </summary>
        public UdfManager UdfManager { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current user-defined function (UDF)
        /// is being use in UDF to Snow Script transformation.
        /// </summary>
        /// <value>
        /// <c>true</c> if the current UDF is being use in UDF to Snow Script transformation; otherwise, <c>false</c>.
        /// </value>
        public bool IsUdfUseInSnowScriptUDF { get; set; }

        /// <summary>
        /// Concurrent so that parallel transformations can share the function target map.
        /// </summary>
        public ConcurrentDictionary<string, FunctionTargetTransformation> UserDefinedFunctionTargetTransformation { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Microsoft.Extensions.Logging.ILogger"/> instance used for logging
        /// within the AST transformation context.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Gets or sets the root transformation target (<see cref="IBuilderSlot"/>) within the current context,
        /// representing the top-level translated output structure.
        /// </summary>
        public IBuilderSlot RootTarget { get; set; }

        /// <summary>
        /// Gets or sets the collection of local variables names used at embedded
        /// SQL Execution.
        /// <remarks>
        /// This value "key" is the variable names already converted, i.e "the_name"
        /// and the "value" is a boolean determining whether it's a dynamic variable
        /// or not.
        /// </remarks>
        /// </summary>
        public Dictionary<string, bool> LocalVariablesNames { get; set; }

        /// <summary>
        /// Has to be assigned before TryOpenScope or TryCloseScope is called.
        /// </summary>
        public IAnsiSymbolResolver SymbolResolver { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the JavaScript helpers cursor functions needs to be added.
        /// </summary>
        public bool HasCursorHelper { get; set; }

        /// <summary>
        /// One of the helper flags; once set, the matching helper code is added to the output.
        /// </summary>
        public bool HasFixBind { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the JavaScript "FETCH NEXT" is
        /// found within statements and thus adding it's helper (SQLCODE_NOEXIST) code.
        /// </summary>
        public bool HasFetch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the JavaScript helper function used to convert SQL Server rows into plain JavaScript objects.
        /// </summary>
        public bool HasGetRow { get; set; }

        /// <summary>
        /// Flag for the object helper, set the same way as HasGetRow.
        /// </summary>
        public bool HasGetObj { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the JavaScript "BETWEEN" operator is used and
        /// thus adding it's helper.
        /// </summary>
        public bool HasBetweenFunction { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the helper code that handle SQL Server global variables (i.e., @@ROWCOUNT)
        /// is used and thus adding it's helper (PROCEDURE_VARIABLES) code
        /// </summary>
        public bool HasProcedureVariables { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the JavaScript helper code that handle stored procedure result sets
        /// is used and thus adding it's helper (PROCRESULTS) code.
        /// </summary>
        public bool HasProcresults { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the JavaScript compare helper function is used
        /// and thus adding it's helper code.
        /// </summary>
        public bool HasCompareFunction { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the JavaScript "CURSOR DECLARATION" is found
        /// within statements and thus adding it's helper (SQL_CURSOR) code.
        /// </summary>
        public bool HasSQLCursor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the JavaScript "EXEC" or "EXECUTE" is found
        /// within statements and thus adding it's helpers (BatchTerminatorException, CallStatus, and CallResult) code.
        /// </summary>
        public bool HasExec { get; set; }

        /// <summary>
        /// Whether <c>ExecuteImmediateTransformer</c> should stamp the audit-only
        /// <c>EXECUTE IMMEDIATE</c> runtime helper bundle on the cell. Also gates the
        /// immediate-execute branch of <see cref="Miberia.Snow.Common.Utils.Statements.AddJsExecute"/>.
        /// </summary>
        public bool ShouldEmitExecRelatedHelpers { get; set; } = true;

        // Seeded on input-language subclasses; others leave it
        // empty so the ExecuteImmediateTransformer falls back to the
        // ANTLR-preserved casing.
        public string InputPath { get; set; } = string.Empty;

        /// <summary>
        /// Each context starts with its own helpers manager.
        /// </summary>
        public JSHelpersManager HelpersManager { get; set; } = new JSHelpersManager();

        /// <summary>
        /// Minimal tracked state used by top-level SQL transformation.
        /// </summary>
        public AstLocatorToken CurrentFileLocator { get; set; }
        
        public string CurrentFileName { get; set; }
        public string CurrentFileType { get; set; }

        /// <summary>
        /// Identifies the partition that this work item belongs to.
        /// </summary>
        public string PartitionKey { get; set; }

        /// <summary>
        /// Line offset of embedded code, with EmbeddedCodeStartColumn giving the column, used to
        /// map positions back to the host file.
        /// </summary>
        public int EmbeddedCodeStartLine { get; set; }

        /// <summary>
        /// Identifies the cell that the current embedded code comes from.
        /// </summary>
        public int CellId { get; set; }

        public ICodeModelWriter CodeModelWriter { get; set; }

        public AssessmentState AssessmentState { get; set; }

        public int EmbeddedCodeStartColumn { get; set; }

        /// <summary>
        /// Lets callers mark a whole instance as failed from outside the callback.
        /// </summary>
        public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }

        /// <summary>
        /// Indicates whether EmbeddedCategory functionality is enabled.
        /// </summary>
        public bool EnableEmbeddedCategory { get; set; } = true;

        public CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; set; }

        /// <summary>
        /// This Dictionary store the Top-Level Information that is used by the Top-Level CodeModelWriter class.
        /// </summary>
        public Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation { get; set; }

        /// <summary>
        /// Null when the current item has no source builder or origin.
        /// </summary>
        public AstLocatorToken? LocatorToken => CurrentItem.SourceBuilder?.Origin?.GetLocatorToken();

        public bool CommentIfMissingDependencies { get; set; }

        public bool ShouldMigrateToSnowScript { get; set; }

        public string ProcedureOrFunctionName { get; set; }

        /// <summary>
        /// Works like PreProcessContext.TryCloseScope, but uses this context's own ItemInstance.
        /// </summary>
        public bool TryCloseScope(ICompound node)
        {
            if (node.ShouldCloseScope(ItemInstance))
            {
                return SymbolResolver.CloseScope();
            }
            return false;
        }
        /// <summary>
        /// Every node gets a scope status mark, opened or not, so closing later stays paired.
        /// </summary>
        public void TryOpenScope(ICompound node)
        {
            if (node.IsScope(ItemInstance))
            {
                var scopeKey = node.GetScopeKey(ItemInstance);
                var scopeOpened = scopeKey is not null
                    ? SymbolResolver.OpenScope(scopeKey)
                    : SymbolResolver.OpenScope();

                node.MarkScopeStatus(ItemInstance, scopeOpened);
            }
            else
            {
                node.MarkScopeStatus(ItemInstance, false);
            }
        }

        /// <summary>
        /// Increases the embedded level by one.
        /// </summary>
        public void IncreaseEmbeddedLevel()
        {
            // AssessmentState must already be set; each increase should be matched by
            // DecreaseEmbeddedLevel.
            AssessmentState.IncreaseEmbeddedLevel();
        }

        /// <summary>
        /// Decreases the embedded level by one.
        /// </summary>
        public void DecreaseEmbeddedLevel()
        {
            AssessmentState.DecreaseEmbeddedLevel();
        }

        /// <summary>
        /// Method called when error is found.
        /// </summary>
        /// <param name="context">The context where the error was found.</param>
        /// <param name="node">The AST node where the error was found.</param>
        /// <param name="decorationMessage">The decoration message that was about to be added to the node.</param>
        /// <param name="errorMessage">The error message that was about to be added to the node.</param>
        /// <param name="exception">The exception that was thrown.</param>
        /// <param name="targetMessage">The message that is going to be added to the node. if empty, no message will be added.</param>
        /// <returns>True if the error node will be added to the search context queue again.</returns>
        protected virtual bool SetUnsuccessfulTransformationCallback(
            ISearchContext context,
            ICompound node,
            ImmutableArray<string> decorationMessage,
            ImmutableArray<string> errorMessage,
            Exception exception,
            out ImmutableArray<string> targetMessage)
        {
            // Read before branching because both EWI branches put the name in their messages.
            string nodeFriendlyName = node.GetFriendlyName();

            // For parse error nodes, the EWI is attached to the node and no target message is
            // returned.
            if (node.IsError)
            {
                string[] errorMessageArguments = ParsingErrorInformationHelper.GetArgumentsForParsingError(node, this);

                targetMessage = ImmutableArray<string>.Empty;

                ewiProcessor.AddEwiDecoration(node, node, this, IssueName.MigrationError, CommentPos.Left, errorMessageArguments);
            }
            else if (Decorations.GetDecorationErrorTransforming(node, ItemInstance))
            {
                // Assumes the search context is also an IContextItem with a current source
                // builder.
                var currentfilename = context.CurrentItem.SourceBuilder.Name;
                FullLocation nodeLocation = locationService.GetLocation(node, this);
                string errorMessageProcessed = EwiManager.ProcessEWI(node, this, IssueName.TransformationGeneralError, nodeFriendlyName, nodeLocation.Line, currentfilename);

                // Logging is skipped when no logger has been assigned.
                Logger?.LogError(errorMessageProcessed);

                targetMessage = [errorMessageProcessed];
            }
            else
            {
                // Any other failure is reported as an unexpected element, with the node name in
                // single quotes.
                var strings = EwiManager.ProcessEWI(node, this, IssueName.UnexpectedElement, "'" + nodeFriendlyName + "'");
                targetMessage = [strings];
            }

            // Always true, so every failed node is queued again in the search context.
            return true;
        }

        /// <summary>
        /// Explicit implementation that gives ISqlTransformContext the base class's parent.
        /// </summary>
        Zenletia.Common.AST.Compound ISqlTransformContext.Parent { get => base.Parent; }
    }
}
