using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// Context for turning native queries into SQL; scope calls go to ReplacerContext, which must
    /// be set before they do anything.
    /// </summary>
    public class DrNativeQueryToSqlContext : PrefixTransformContext, ISqlToSnowContext
    {
        public string CustomDatabaseName { get; set; } = string.Empty;
        public string CustomSchemaName { get; set; } = string.Empty;
        private readonly IEwiProcessor ewiProcessor;
        private readonly ILocationService locationService;
        public bool EnableEmbeddedCategory { get; set; } = true;

        public DrNativeQueryToSqlContext(IEwiProcessor ewiProcessor
                                                       , ILocationService locationService
                                                       , ExceptionHandler exceptionHandler) :
            base(exceptionHandler)
        {
            // A fresh state per context, so results never carry over between contexts.
            AssessmentState = new Miberia.Assessment.AssessmentMode.Interfaces.AssessmentState();
            // Node lookup keys are produced by the SQL key selector, which lets SQL replacers
            // match these nodes.
            KeySelector = new SqlKeySelector();
            this.ewiProcessor = ewiProcessor;
            this.locationService = locationService;
        }

        public DrToSnowContext ReplacerContext { get; set; }

        /// <summary>Gets the e w i manager.</summary>
        /// <value>The e w i manager.</value>
        [Obsolete("This property is necessary until all the static classes are removed. For usages within translation rules, use the property this.EwiProcessor")]
        public IEwiProcessor EwiManager => EwiProcessor;
        public IEwiProcessor EwiProcessor => ewiProcessor;
        public ISqlParsingErrorMessageCustomizer ParsingErrorMessageCustomizer { get; }
        public ILocationService LocationService => locationService;
        public AssessmentSetup AssessmentSetup { get; set; }
        public AssessmentState AssessmentState { get; set; }
        public ICodeModelWriter CodeModelWriter { get; set; }

        /// <summary>Represents which element inside a top-level item contains ewis and should be highlighted when converting the assessment results text to HTML for the assessment report.
        /// This element is specific to each source language. For example, in Teradata, the top-level item is CREATE TABLE and the element containing ewis might be the Set statement (i.e., MULTISET, SET, etc.) </summary>
        public IDecorable ItemInstance { get; set; }
        public void TryOpenScope(ICompound node) => ReplacerContext?.TryOpenScope(node);
        /// <summary>
        /// Returns false when no ReplacerContext is set.
        /// </summary>
        public bool TryCloseScope(ICompound node) => ReplacerContext?.TryCloseScope(node) ?? false;

        /// <summary>
        /// Tells the behavior that should be followed when an item fail,
        /// ideally this should not never happen, to add regions that represents
        /// that no few things were some rules where applied.
        /// </summary>
        public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }


        public bool CommentIfMissingDependencies { get; }

        public Microsoft.Extensions.Logging.ILogger Logger { get; set; }

        /// <summary>
        /// Represents the file currently being processed
        /// </summary>
        public AstLocatorToken CurrentFileLocator { get; set; }

        /// <summary>Gets the user defined functions.</summary>
        /// <value>The user defined functions.</value>
        public UdfManager UdfManager { get; set; }
        public bool ShouldMigrateToSnowScript { get; }
        public string ProcedureOrFunctionName { get; }
        public int CellId { get; set; }
        /// <summary>
        /// Embedded code offsets default to the start of the text.
        /// </summary>
        public int EmbeddedCodeStartColumn { get; set; } = 0;

        
        public IAnsiSymbolResolver SymbolResolver { get; set; }

        public TransformationVisitors TransformationVisitors { get; set; }

        /// <summary>
        /// Marks the first executable statement We need this to ignore cells before that.
        /// </summary>
        public int EmbeddedCodeStartLine { get; set; }
        public CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; set; }
        public AstLocatorToken? LocatorToken { get; set; }

        public Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation { get; set; }

        public System.Collections.Concurrent.ConcurrentDictionary<string, FunctionTargetTransformation> UserDefinedFunctionTargetTransformation { get; set; }
        
        public RenamingDataObject RenamingDataObject { get; set; }

        /// <summary>
        /// Defaults to false unless a caller turns it on.
        /// </summary>
        public bool TimeEpochMillis { get; set; } = false;

        /// <summary>
        /// Explicit interface member that exposes the inherited Parent.
        /// </summary>
        Compound ISqlTransformContext.Parent => Parent;
    }

    public class DrToSnowContext : ToSnowContext
    {
        /// <summary>
        /// Types resolve through the Cal type solver singleton by default.
        /// </summary>
        public override Miberia.AnsiSql.SymbolTable.AnsiTypeSolver TypeSolver { get; set; } = Miberia.Cal.SymbolTable.CalTypeSolver.Instance;
        /// <summary>
        /// Stack of window clauses; the innermost one in scope is on top.
        /// </summary>
        public Stack<Miberia.AnsiSql.AST.SqlWindowClause> WindowClauses { get; } = new();
        public DrToSnowContext(IEwiProcessor ewiProcessor,
                                            ILocationService locationService,
                                            ExceptionHandler exceptionHandler) :
                                            base(exceptionHandler, ewiProcessor, locationService, null, null)
        {
            // Each replacer context starts with its own empty assessment state.
            this.AssessmentState = new Miberia.Assessment.AssessmentMode.Interfaces.AssessmentState();
        }
    }
}
