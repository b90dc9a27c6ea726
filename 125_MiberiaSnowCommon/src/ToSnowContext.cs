using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

using Microsoft.Extensions.Logging;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Common.VisitEvents;
using Miberia.Snow.Issues;

using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.Common;

public class ToSnowContext : ReplaceContext, ISqlToSnowContext, ISnowReportContext, IReplacerSymbolResolverContext, IReplacerEwiProcessorContext, IObjectTaggingContext, IUdfProcessorContext
{
    public virtual ILanguageMappings Mappings { get; } = new AnsiMappings();

    public void IncreaseEmbeddedLevel()
    {
        AssessmentState.IncreaseEmbeddedLevel();
    }

    public void DecreaseEmbeddedLevel()
    {
        AssessmentState.DecreaseEmbeddedLevel();
    }

    protected IVisitEventHandler visitEventHandler;

    private readonly IEwiProcessor ewiProcessor;
    private readonly ILocationService locationService;

    public ToSnowContext(ExceptionHandler exceptionHandler, IEwiProcessor ewiProcessor, ILocationService locationService, SqlKeySelector? keySelector = default, CodeUnitInformationHierarchy? codeUnitInformationHierarchy = default) : base(exceptionHandler)
    {
        this.ewiProcessor = ewiProcessor;
        this.locationService = locationService;
        KeySelector = keySelector ?? new SqlKeySelector();
        CodeUnitInformationHierarchy = codeUnitInformationHierarchy ?? new();
        visitEventHandler = new SqlVisitEventHandler();
        // Leaving the handler null here makes the UseScopeHandler getter create it lazily from
        // SymbolResolver.
        useScopeHandler = default;
        // A mutable Dictionary is assigned so that TryAddComment can add to it without replacing
        // it.
        AdditionalComments = new Dictionary<string, IList<string>>();
        DeclareStatements = [];
        LastDeclareStatementId = [];
    }

    private ISqlNameProvider nameProvider;
    private SqlUseScopeHandler useScopeHandler;
    private int dynamicSqlBlockDepth;

    /// <summary>
    /// List which holds the extra nodes added in the cases if, for example, a EXTERNAL TABLE has to become a SELECT according to the reflection.
    /// </summary>
    public List<IScriptTopLevelElement> ExtraNodes = [];

    public List<SqlDeclarationItemWithSemiColon> DeclareStatements { get; }

    public HashSet<int> LastDeclareStatementId { get; set; }

    /// <summary>
    /// -1 means no file type has been set.
    /// </summary>
    public int ExternalTableFileType { get; set; } = -1;

    public string? FilePathWithoutWildcard { get; set; }

    public List<SqlNameExprValue>? ExtraFileFormatOptions { get; set; }

    public ISqlParsingErrorMessageCustomizer? ParsingErrorMessageCustomizer { get; set; }

    [Obsolete("This property is necessary until all the static classes are removed. For usages within translation rules, use the property this.EwiProcessor")]
    public IEwiProcessor EwiManager => EwiProcessor;

    public IEwiProcessor EwiProcessor => ewiProcessor;

    [Obsolete("This property is necessary until all the static classes are removed. For usages within translation rules, use the property this.LocationService")]
    public ILocationService LocationService => locationService;

    /// <summary>
    /// This property is specifically designed to trigger the usage of the 'USE SCHEMA' statement should it evaluate to 'true',
    /// with the intended flow being in the translation of the SqlCreateSchema node.
    /// During this process, the property is at its default value (false) and becomes 'true' only in the scenario where we have a CreateSchemaWithoutBody.
    /// </summary>
    public bool ShouldMigrateToSnowScript { get; set; }

    public bool NeedsSkipHeader { get; set; }

    public bool ShouldAddCreateSequenceOrAlterTable { get; set; }

    public SqlNameExprValue? LocationOption { get; set; }

    public int ExternalTableColumnsCounter { get; set; }

    public string? CurrentExternalTableFileFormatName { get; set; }

    /// <summary>
    /// This property represents the database name from the command line arguments (-d argument) or from the name of the selected folder
    /// </summary>
    public string? CustomDatabaseName { get; set; }

    /// <summary>
    /// This property represents the schema name from the command line arguments (-s argument) or from the name of the selected folder
    /// </summary>
    public string? CustomSchemaName { get; set; }

    /// <summary>
    /// This property determines if the name provider will include the current schema prefix in the object's identifier
    /// </summary>
    public bool UseExistingNameQualification { get; set; }

    public IDecorable? ItemInstance { get; set; }

    public Action<AstSourceBuilder>? OverrideInstanceAsFailed { get; set; }

    public ICodeModelWriter? CodeModelWriter { get; set; }

    /// <summary>
    /// This property determines whether the conversion is for running as an assessment or not
    /// </summary>
    public AssessmentState? AssessmentState { get; set; }

    public AssessmentSetup? AssessmentSetup { get; set; }

    public virtual SqlTableAnalyzer TableAnalyzer { get; } = new SqlTableAnalyzer();

    public AstLocatorToken? CurrentFileLocator { get; set; }

    public ILogger? Logger { get; set; }

    public string ParentFileName { get; set; }

    /// <summary>
    /// Indicates whether the code being translated is within a bigger code unit name, for example, inside a PL/SQL or T-SQL procedure
    /// </summary>
    public bool IsEmbeddedInProceduralBlock { get; init; }

    /// <summary>
    /// Responsible for keeping track of the created ANSI Scopes and identify them properly
    /// </summary>
    public IAnsiSymbolResolver SymbolResolver { get; set; }

    public virtual AnsiTypeSolver TypeSolver { get; set; } = AnsiTypeSolver.Instance;

    /// <summary>
    /// Indicates whether the statement is a stored procedure
    /// </summary>
    public bool IsProcedure { get; set; }

    /// <summary>
    /// Enables checking whether it is a global temporary table
    /// </summary>
    public bool IsGlobalTemporaryTable { get; set; }

    /// <summary>
    /// List of the labels of all the compound statements embedded.
    /// </summary>
    public List<string> CompoundStatLabels { get; set; } = [];

    /// <summary>
    /// Label of the compound statement of a procedure/function body.
    /// </summary>
    public string? ProcedureBodyCompoundLabel { get; set; }

    public bool IsInsideProceduralObject { get; set; }

    /// <summary>
    /// Returns <c>true</c> when the current visit scope is inside a dynamic SQL EXECUTE block.
    /// While inside, column references may be misidentified as variables and should not fire EWIs.
    /// </summary>
    public bool IsInsideDynamicSqlBlock => dynamicSqlBlockDepth > 0;

    /// <summary>Increments the dynamic SQL block depth counter.</summary>
    public void EnterDynamicSqlBlock() => dynamicSqlBlockDepth++;

    /// <summary>Decrements the dynamic SQL block depth counter.</summary>
    public void ExitDynamicSqlBlock() => dynamicSqlBlockDepth--;

    public bool IsInsidePromotedScriptUnit { get; set; }

    /// <summary>
    /// This property represents the file name of the file currently undergoing the SQL Code Converter (T-SQL).
    /// </summary>
    public string CurrentFileName { get; set; } = string.Empty;

    public string SourceLanguage { get; set; } = string.Empty;

    public string CurrentFileType { get; set; } = string.Empty;

    /// <summary>
    /// This property contains the Partition Key to classify the current file in a group.
    /// </summary>
    public string PartitionKey { get; set; } = string.Empty;

    /// <summary>
    /// Stores the path provided by the user as an input for the conversion.
    /// </summary>
    public string InputPath { get; set; } = string.Empty;

    /// <summary>
    /// Determines the original nesting level to calculate the corresponding tabulation based on the parent scope that originated the code transformation.
    /// </summary>
    public int NestingLevel { get; set; } = 1;

    /// <summary>
    /// This property determines whether the given SQL element matches the following format: EXECUTE (@StringVariable).
    /// Whether it returns true, the EXECUTE IMMEDIATE will remain at the corresponding SQL element.
    /// Whether it returns false, the conversion to EXECUTE IMMEDIATE will not be done at that SQL element and
    /// the identifier directly used as a child node of dynamic sql execute.
    /// </summary>
    public Dictionary<string, bool> DontExecuteVariable { get; set; } = [];

    /// <summary>
    /// Dynamic sql invalid query variable. This set is used to store the variable who do not contains a
    /// varchar string that represents a valid select query in a chained concatenation.
    /// </summary>
    public HashSet<string> DynamicSqlInvalidQueryVariables { get; set; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// This property is used to keep track of the line in which an EMBEDDED TSQL Block started.
    /// </summary>
    public int EmbeddedCodeStartLine { get; set; }

    public string ProcedureOrFunctionName { get; set; } = string.Empty;

    public AstLocatorToken? LocatorToken => CurrentItem.SourceBuilder?.Origin?.GetLocatorToken();

    /// <summary>
    /// It represents the cell to which the transformation is made so if the element that is being worked in the loops was
    /// a part of a call and this call is nested in another call the cell is the border needed step to reach in order to work in a valid case.
    /// </summary>
    public int CellId { get; set; }

    public int EmbeddedCodeStartColumn { get; set; }

    public OutParameterInfo OutParameterInfo { get; set; } = new OutParameterInfo();

    public IEnumerable<IParameterSymbol> ArgumentSymbols { get; set; } = [];

    public IEnumerable<IParameterSymbol> NestedArgumentsSymbols { get; set; } = [];

    public HashSet<string> NestedProceduresNames { get; set; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// This property allows disabling the assessment EMBEDDED category only for T-SQL procedures: this is because T-SQL Procedures can be build on execution time (Eg: Dynamic calls)
    /// and we don't want visit for some given properties.
    /// </summary>
    public virtual bool EnableEmbeddedCategory
    {
        get; set;
    } = true;

    public Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation { get; set; } = [];

    public CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; set; }

    public HashSet<ISymbolKey> ComputedColumnWorkaroundViewMappings { get; set; } = [];

    public IDynamicSqlEwiInformation? DynamicCollector { get; set; }

    public IReadOnlyDictionary<string, IList<string>> AdditionalComments { get; set; }

    /// <summary>
    /// When set to false, this property disables the "PromotePrivateToPublic" logic in grammar rules by preventing any extra code unit promotion to script.
    /// This is especially useful for running the assessment process with direct emphasis on the original T-SQL syntax code structure, rather than Snowflake objects design.
    /// </summary>
    public bool IsPuPrFeaturePublicityEnabled { get; set; } = true;

    public bool IsInCreateTable { get; set; }

    public virtual SqlIntervalLiteralProcessor IntervalLiteralProcessor { get; } = new SqlIntervalLiteralProcessor();

    public virtual SqlIntervalLiteralGenerator IntervalLiteralGenerator { get; } = new SqlIntervalLiteralGenerator();

    public virtual SqlIntervalQualifierAnalyzer IntervalQualifierAnalyzer { get; } = new SqlIntervalQualifierAnalyzer();

    protected ISqlNameProvider NameProvider
    {
        // The provider is built on first use from the name and qualification settings at that
        // moment. Changing CustomSchemaName, CustomDatabaseName or UseExistingNameQualification
        // afterwards has no effect on it.
        get => nameProvider ??= new SqlNameProvider(CustomSchemaName, CustomDatabaseName, string.Empty, UseExistingNameQualification);
        private set => nameProvider = value;
    }

    public IAst OriginalNodeParent { get; init; }

    public SqlUseScopeHandler UseScopeHandler
    {
        // The handler is created once and then reused. A later change to SymbolResolver does not
        // reach it.
        get { return useScopeHandler ??= new SqlUseScopeHandler(SymbolResolver); }
        [param: AllowNull]
        init => useScopeHandler = value;
    }

    public virtual HashSet<string> SpecialKeywordsFunctions
    {
        // A new empty set is returned on each read, so additions made by callers are lost.
        // Subclasses override this to supply their own keywords.
        get { return new HashSet<string>(); }
    }

    public bool AvoidStringTokenizationComparisons { get; set; }

    public bool IsInsideFunction
    {
        get;
        set;
    }

    public bool IsInsideProcedure
    {
        get;
        set;
    }

    public FunctionTargetTransformation FunctionTargetTransformation
    {
        get;
        set;
    }

    public TableConversionResources? CurrentTableConversionResources
    {
        get;
        set;
    }

    public IAst GetOriginalNode()
    {
        // A parent original node set at init takes precedence over the node in the current item.
        return OriginalNodeParent ?? OriginalNode;
    }

    public virtual void TryOpenScope(ICompound node)
    {
        // Nodes that are not scopes are still marked as not opened. This gives every visited
        // compound a scope status before TryCloseScope inspects it.
        if (node.IsScope(ItemInstance))
        {
            ISymbolKey? key = node.GetScopeKey(ItemInstance);
            int openTimes;
            bool opened = OpenScope(key, out openTimes);
            // The open count is stored on the node for this ItemInstance, so closing uses the same
            // number even if the resolver has changed state in between.
            node.SetScopeOpenCount(ItemInstance, openTimes);
            node.MarkScopeStatus(ItemInstance, opened);
        }
        else
        {
            node.MarkScopeStatus(ItemInstance, false);
        }
    }

    /// <summary>
    /// Opens one or more ANSI scopes for the given <paramref name="key"/>.
    /// When the key is a <see cref="IQualifiedSymbolKey"/> (e.g. <c>DB.SCHEMA.PROC</c>),
    /// this method walks the parent chain and opens a scope for every level that has not
    /// been opened yet, so that unqualified symbol lookups can resolve to objects declared
    /// at an outer qualification level.
    /// </summary>
    /// <param name="key">The symbol key to open scopes for. May be <c>null</c> for upper-level scopes.</param>
    /// <param name="openTimes">The number of <see cref="SymbolResolver"/> <c>OpenScope</c> calls that
    /// returned <c>true</c>. Recorded in the node's scope-open-count decoration so that
    /// <see cref="TryCloseScope"/> can close exactly the right number of scopes.</param>
    /// <returns><c>true</c> when at least one new scope was opened; <c>false</c> when every level
    /// was already open (a pre-existing scope is being reused).</returns>
    private bool OpenScope(ISymbolKey? key, out int openTimes)
    {
        openTimes = 0;

        if (key is null)
        {
            // A null key opens an upper-level scope with no name. The count is either 0 or 1.
            openTimes = SymbolResolver.OpenScope() ? 1 : 0;
            return openTimes > 0;
        }

        // Each qualifier level is opened from the outermost inward, so for DB.SCHEMA.PROC the
        // scopes for DB and DB.SCHEMA are tried before PROC itself. PruneParent strips one level
        // per pass, and the loop ends once the key is no longer qualified.
        while (key is IQualifiedSymbolKey qualifiedSymbolKey)
        {
            // OpenScope returns false if the scope is already open.
            // In that case we don't need to add it to open scopes as we can't be sure
            // that the scope stack will be in the correct order when closing them.
            if (SymbolResolver.OpenScope(qualifiedSymbolKey.ParentKey))
            {
                // Only scopes that were newly opened are counted. TryCloseScope later pops exactly
                // this many, so counting a reused scope would close one that belongs to an
                // enclosing node.
                openTimes++;
            }

            key = qualifiedSymbolKey.PruneParent();
        }

        // After the loop the key is the unqualified remainder and is opened last. For
        // DB.SCHEMA.PROC with only DB already open, openTimes ends at 2.
        if (SymbolResolver.OpenScope(key))
        {
            openTimes++;
        }

        return openTimes > 0;
    }

    public bool TryCloseScope(ICompound node)
    {
        // Closing is skipped entirely when the node's decoration says no scope should be closed.
        // The short-circuit keeps CloseScope from reading an unset count.
        return node.ShouldCloseScope(ItemInstance) && CloseScope(node);
    }


    private bool CloseScope(ICompound node)
    {
        // This is the count recorded by TryOpenScope. A value of 0 closes nothing and returns
        // true.
        var scopesToClose = node.GetScopeOpenCount(ItemInstance);

        for (var i = 0; i < scopesToClose; i++)
        {
            // The loop stops at the first failed close and reports false, so any remaining scopes
            // for this node stay open.
            if (!SymbolResolver.CloseScope())
            {
                return false;
            }
        }

        return true;
    }

    public void TryCloseScope<TResult>(ICompound node, ref TResult result, IEwiProcessor ewiProcessor) where TResult : class, ICompound
    {
        // The result reference and the EWI processor are not used here. This overload only closes
        // the scope.
        TryCloseScope(node);
    }

    public virtual void AddSemanticError<TResult>(ICompound node, TResult result, IEwiProcessor ewiProcessor, string scopeName)
        where TResult : class, ICompound
    {
        // The field ewiProcessor is used, not the parameter of the same name, so a processor
        // passed by the caller is ignored.
        this.ewiProcessor.AddEwiDecoration(result, this, IssueName.NotDefinedScopeClosure, default(CommentPos), scopeName);
    }

    /// <summary>
    /// This method is called before starting the code transformation of a given node that represent a top level element for a given language transformation item.
    /// It is responsible for setting up the context with the needed information to properly transform the code and the code unit information.
    /// </summary>
    /// <param name="codeUnitInformation"></param>
    /// <param name="isProceduralObjectType"></param>
    public void SetupTopLevelInformation(CodeUnitInformation codeUnitInformation, bool isProceduralObjectType)
    {
        // The flag is only ever set here, never cleared. A non-procedural element nested inside a
        // procedural one therefore leaves the outer state intact.
        if (isProceduralObjectType)
        {
            IsInsideProceduralObject = true;
        }

        // Each top-level element adds one nesting level. Unlike the hierarchy push below,
        // GenerateAdditionalDetails does not decrement it.
        NestingLevel++;
        // Every push here has to be matched by the Pop in GenerateAdditionalDetails, or later
        // elements would read the wrong current code unit.
        CodeUnitInformationHierarchy.Push(codeUnitInformation);
        // TryAdd keeps the first entry for a key. A repeated key does not overwrite the earlier
        // information and does not throw.
        TopLevelsInformation.TryAdd(codeUnitInformation.Key, codeUnitInformation);
    }

    /// <summary>
    /// This method is called when a new top level element code transformation ends in order to generate the additional details.
    /// It is responsible for resetting the context with the needed information to properly transform the code and the code unit details.
    /// </summary>
    /// <param name="isProceduralObjectType"></param>
    public void GenerateAdditionalDetails(bool isProceduralObjectType)
    {
        // The flag is cleared only for procedural types, mirroring the setup call. The caller must
        // pass the same value to both methods.
        if (isProceduralObjectType)
        {
            IsInsideProceduralObject = false;
        }

        // This pops the entry pushed in SetupTopLevelInformation. Calling it without a matching
        // setup unbalances the hierarchy.
        CodeUnitInformationHierarchy.Pop();
    }

    public virtual string GetImplicitHierarchyName()
    {
        return string.Empty;
    }

    public Dictionary<string, string> UseDatabasesMappings { get; } = new(StringComparer.OrdinalIgnoreCase);

    public void VerifySemanticError<TResult>(ICompound node, TResult result) where TResult : class, ICompound
    {
        // A semantic error is only reported for CREATE statements whose scope is invalid, and only
        // when the result is not already an invalid top-level object, so the same problem is not
        // reported twice.
        if (node is SqlDataDefinitionLanguage createLanguage &&
            createLanguage is ISqlCodeUnit createUnit && createUnit.GetElementKind().ToString().StartsWith("Create", StringComparison.Ordinal) &&
            createLanguage.IsScopeSemanticallyInvalid(ItemInstance, out string? scopeName) &&
            !result.IsInvalidTopLevelObject(ItemInstance))
        {
            AddSemanticError(node, result, ewiProcessor, scopeName);
        }
    }

    protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
    {
        // The event handlers are attached before the base setup runs, so they are in place for the
        // first visit.
        ExecuteSetupVisitorEvents(visitor);
        base.SetupVisitor(visitor);
    }

    protected void SetupVisitor<TContext>(IDelegatorVisitor<IAst> visitor)
         where TContext : ToSnowContext
    {
        // The cast throws if the visitor does not raise events for this context type. Subclasses
        // pass their own type through ExecuteSetupVisitorEvents.
        var visitorEvents = (IDelegatorVisitorWithEvents<IAst, TContext>)visitor;

        visitorEvents.StartVisitEvent += visitEventHandler.StartVisitEvent;
        // Reading UseScopeHandler here creates it lazily from the current SymbolResolver.
        // SymbolResolver must therefore be set before the visitor is set up.
        visitorEvents.StartVisitEvent += UseScopeHandler.OpenScope;
        visitorEvents.EndVisitEvent += visitEventHandler.EndVisitEvent;
    }

    protected virtual void ExecuteSetupVisitorEvents(IDelegatorVisitor<IAst> visitor)
    {
        SetupVisitor<ToSnowContext>(visitor);
    }

    protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
    {
        ExecuteUnsetVisitorEvents(visitor);
        base.UnsetVisitor(visitor);
    }

    protected void UnsetVisitor<TContext>(IDelegatorVisitor<IAst> visitor)
         where TContext : ToSnowContext
    {
        var visitorEvents = (IDelegatorVisitorWithEvents<IAst, TContext>)visitor;

        visitorEvents.StartVisitEvent -= visitEventHandler.StartVisitEvent;
        // The same handler instances must be removed as were added, otherwise the delegates stay
        // attached and fire on later visits.
        visitorEvents.StartVisitEvent -= UseScopeHandler.OpenScope;
        visitorEvents.EndVisitEvent -= visitEventHandler.EndVisitEvent;
    }

    protected virtual void ExecuteUnsetVisitorEvents(IDelegatorVisitor<IAst> visitor)
    {
        UnsetVisitor<ToSnowContext>(visitor);
    }

    public virtual bool ShouldObjectBeTagged()
    {
        // This dereferences AssessmentState without a null check, so a context without assessment
        // state cannot be asked this.
        return !AssessmentState.IsEmbeddedObject && !IsEmbeddedInProceduralBlock;
    }

    public virtual bool IsCatchAllExceptionCondition(SqlExceptionCondition condition)
    {
        // The comparison ignores case, so sqlexception also counts as the catch-all condition.
        return condition.GetConditionType()
                        .Equals("SQLEXCEPTION", StringComparison.OrdinalIgnoreCase);
    }

    public virtual SqlName GetNewName(SqlName oldName)
    {
        return NameProvider.GetNewName(oldName);
    }

    public virtual SqlName GetNewName(SqlExprName oldName)
    {
        return NameProvider.GetNewName(oldName);
    }

    public bool TryAddComment(string key, string value)
    {
        // AdditionalComments may have been replaced by a read-only dictionary. In that case it is
        // swapped for a fresh mutable one, which drops the previous entries.
        if (AdditionalComments is not Dictionary<string, IList<string>> dictionary)
        {
            dictionary = [];
            AdditionalComments = dictionary;
        }

        // The first comment for a key creates the list. Later comments are appended in order, and
        // duplicates are kept.
        if (!dictionary.TryGetValue(key, out IList<string>? comments))
        {
            dictionary[key] = new List<string> { value };

            return true;
        }

        comments.Add(value);
        // Reassigning the key has no effect beyond the append above. The method always returns
        // true.
        dictionary[key] = comments;

        return true;
    }

    public RenamingDataObject RenamingDataObject { get; set; }

    public bool HasFileFormat { get; set; }

    public bool TransformExternalTableColumns { get; set; }

    /// <summary>
    /// This property when is true indicates that the array expression is inside a comparison already handled array.
    /// </summary>
    public bool IsArrayExpressionInsideComparisonArray { get; set; }

    /// <summary>
    /// This property is used to determine if the current node is inside a comment. Mainly used when we are transforming comments inside procedures.
    /// </summary>
    public bool IsInsideComment { get; set; }

    /// <summary>
    /// Stores the original T-SQL parameter declaration order (by ascending name) for stored
    /// procedures that use the input/output pattern: input parameters followed by output parameters.
    /// Maps procedure key → T-SQL parameter names in order (input params first, then output params,
    /// each sub-group sorted ascending). Keys are lowercase to support case-insensitive lookup.
    /// </summary>
    public Dictionary<string, List<string>> ReorderedProcedureParameters { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Registry that contains the current tables that contains a check constraint.
    /// </summary>
    public TablesWithCheckConstraintsRegistry TablesWithCheckConstraintsRegistry { get; set; }

    /// <summary>
    /// This property determines whether the given context is inside a check constraint or not.
    /// </summary>
    public bool IsInsideCheckConstraint { get; set; }

    public bool PendingCheckConstraintDisableRemoved { get; set; }

    /// <summary>
    /// Indicates if the evaluated statement is CASE.
    /// </summary>
    public bool IsInsideCaseStatement { get; set; }

    /// <summary>
    /// Indicates whether the function was translated into a procedure.
    /// </summary>
    public bool IsInsideFunctionConvertedToProcedure { get; set; }

    /// <summary>
    /// Indicates whether the procedure is being called as a function into an expression.
    /// In this case, special transformations are required.
    /// </summary>
    public bool IsHandledFunctionProcedureCall { get; set; }

    /// <summary>
    /// Counter that ensures each translated loop has unique IF statement labels.
    /// Declare statements will be incremented by its use.
    /// </summary>
    public uint LoopCounter { get; set; }

    /// <summary>
    /// If the ObjectTagging property is enabled, comment those objects missed dependencies because they have dependencies
    /// that are been removed or were not added to the dependency information.
    /// </summary>
    public bool CommentIfMissingDependencies { get; set; }

    public bool ShouldStatEndWithSemicolon { get; set; }

    public bool IsNestedProcedure { get; set; }

    public TransformationVisitors TransformationVisitors { get; set; }

    public UdfManager UdfManager { get; set; }

    Compound ISqlTransformContext.Parent => Parent;

    IAst ISnowReportContext.OriginalNode => OriginalNode;

    Compound ISnowReportContext.Parent => Parent;

    /// <summary>
    /// Indicates whether the UDF is being used within an UDF in Script UDF
    /// </summary>
    public bool IsUdfUseInSnowScriptUDF { get; set; }

    /// <summary>
    /// Stores the transformations applied to user-defined functions.
    /// Key: the lowercase full function name.
    /// Value: the FunctionTargetTransformation that was applied when translating the function.
    /// </summary>
    public ConcurrentDictionary<string, FunctionTargetTransformation> UserDefinedFunctionTargetTransformation { get; set; }

    public DatabaseObjectFilesManager DbObjectFilesManager { get; set; } = new(null);

    public void ClearDeclareStatements()
    {
        // Only the declaration list is cleared. LastDeclareStatementId is left as it is.
        DeclareStatements.Clear();
    }
}
