using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Zenletia.JavaScript.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
namespace Miberia.Snow.TSqlToSnow
{
    public class TSqlFunctionToSqlContext : PrefixTransformContext, IEwiProcessorContext, IAssessmentContext, IContextItem, ISqlCodeUnitTrackerContext
	{
		private readonly IEwiProcessor ewiProcessor;
		private readonly ILocationService locationService;

		public string CustomDatabaseName { get; set; } = string.Empty;
		public string CustomSchemaName { get; set; } = string.Empty;
		public string SourceLanguage { get; set; } = string.Empty;

		/// <summary>
		/// Names of source CTEs visited in this translation.
		/// </summary>
		public HashSet<string> SourceCteNames { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public string IfVariableName { get; set; } = string.Empty;
		public string SetValueInsideIfStatement { get; set; } = string.Empty;
		public Dictionary<string, string> VariableInCte { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
	public List<UncarriedVariableValue> UncarriedVariableValues { get; } = new List<UncarriedVariableValue>();

		/// <summary>
		/// Diagnostics for CTE column reads resolved outside the main statement.
		/// </summary>
		public UserDefinedFunction.CteColumnReadLog CteColumnReads { get; } = new UserDefinedFunction.CteColumnReadLog();

		/// <summary>
		/// Function-body local variable entries that reference the containing assignment.
		/// </summary>
		public Miberia.Snow.TSqlToSnow.Utils.TSqlCompoundAssignmentExpansions CompoundAssignments { get; } = new Miberia.Snow.TSqlToSnow.Utils.TSqlCompoundAssignmentExpansions();

		/// <summary>Emitted call / ternary → assignment self-read <c>col</c> owner (mid-walk).</summary>
		public Dictionary<IAst, string> AssignmentSelfReadOwners { get; } = new();

		/// <summary>Entry value AST for self-read owner columns.</summary>

		public Dictionary<IAst, SqlExpr> AssignmentEntryValues { get; } = new (ReferenceEqualityComparer.Instance);

		/// <summary>
		/// Parameter names are compared by the T-SQL symbol key factory rather than by plain string
		/// equality.
		/// </summary>
		public IReadOnlyDictionary<string, SqlDataType> DeclaredParameterTypes { get; set; }
			= new Dictionary<string, SqlDataType>(new Snow.Assessment.IdentifierNameComparer(Transact.SymbolTable.TSqlSymbolKeyFactory.Instance));

		public bool EnableEmbeddedCategory { get; set; } = true;

		public TSqlFunctionToSqlContext(
			IEwiProcessor ewiProcessor,
			ILocationService locationService,
			ExceptionHandler exceptionHandler) : base(exceptionHandler)
		{
			// These defaults are set before the services are stored, and every failed
			// transformation is routed to SetUnsuccessfulTransformationCallback.
			AssessmentState = new AssessmentState();
			KeySelector = new SqlKeySelector();
			OnFailedTransformation = SetUnsuccessfulTransformationCallback;
			this.ewiProcessor = ewiProcessor;
			this.locationService = locationService;
		}

		[Obsolete("This property is necessary until all the static classes are removed. " +
			"For usages within translation rules, use the property this.EwiProcessor", false)]
		public IEwiProcessor EwiManager => EwiProcessor;

		public IEwiProcessor EwiProcessor => ewiProcessor;
		public ILocationService LocationService => locationService;
		public AssessmentSetup AssessmentSetup { get; set; }
		public AssessmentState AssessmentState { get; set; }
		public ICodeModelWriter CodeModelWriter { get; set; }
		public IDecorable ItemInstance { get; set; }
		public FunctionPatternInfo FunctionPattern { get; set; }
		public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }
		public ILogger Logger { get; set; }
		/// <summary>
		/// Reads through FunctionPattern, so it throws when FunctionPattern has not been set.
		/// </summary>
		public FunctionCteNameManager CteNameManager => FunctionPattern.CteNameManager;
		public AstLocatorToken CurrentFileLocator { get; set; }
		public Miberia.Snow.Common.UdfManager UdfManager { get; set; }			// used to check if a function is a UDF, etc.
		public FunctionDependenciesGraph FunctionDependenciesGraph { get; set; }
		
		/// <summary>
		/// Admission oracle for scalar-UDF folding.
		/// </summary>
		public Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold.ITSqlFunctionFoldAdmissions FunctionFoldAdmissions { get; set; }

		/// <summary>
		/// Function-calls graph service used for cyclic call decisions.
		/// </summary>
		public Miberia.Snow.TSqlToSnow.Utils.FunctionCallCycles.ITSqlFunctionCallCycles FunctionCallCycles
		{
			get;
			set;
		}
		
		/// <summary>
		/// Use a symbol resolver for T-SQL identifiers. For now, it is needed to handle clear schema names
		/// </summary>
		public IAnsiSymbolResolver SymbolResolver { get; set; }

		public bool IsInsideMainReturn { get; set; } = false;

		/// <summary>Parent scalar-UDF variable inlining.</summary>
		public Miberia.Snow.TSqlToSnow.Utils.TSqlFunctionVariableInlining VariableInlining { get; set; }
		
		public Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold.ITSqlFoldScope FoldScope { get; set; }

		/// <summary>
		/// Persistent replay store for cloned top-level scalar-function IF bodies.
		/// It is separate from fold scopes because lowering runs after the initial
		/// fold traversal has completed.
		/// </summary>
		public Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion.TSqlIfConversionScopeReplay IfConversionScopeReplay { get; set; }

		public SqlUseScopeHandler UseScopeHandler {get; init;}

		public UserDefinedFunction.TableFunctionLowering.ITSqlTableFunctionReadScope TableFunctionScope { get; set; }

		public UserDefinedFunction.ConstantFill.TSqlTableVariableConstantFillScope ConstantFillScope { get; set; }

		public UserDefinedFunction.SplitFill.TSqlTableVariableSplitFillScope SplitFillScope { get; set; }

		public bool EmitsReturnedExpressionAlone { get; set; }
		public SqlName EnclosingFunctionName { get; set; }
		public TransformationVisitors TransformationVisitors { get; set; }
		public bool IsInsideIf { get; set; } = false;

		public bool IsDeclareCteRequired { get; set; }

		/// <summary>
		/// Set only through the failure callback and never reset here, so one failure marks the
		/// whole context as failed.
		/// </summary>
		public bool FailedTransformation { get; private set; } = false;
		/// <summary>
		/// Memory of value holded by a Declared T-SQL Variable.
		/// </summary>
		public Miberia.Snow.TSqlToSnow.Utils.TSqlFunctionVariableEntryValues VariableEntryValues { get; set; }
		/// <summary>
		/// This is signal which line starts the code inside CTE,
		/// priod to it, will be DECLARE variables
		/// </summary>
		public int EmbeddedCodeStartLine { get; set; }

		public CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; set; }
		public Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation { get; set; }

		/// <summary>
		/// Marks the translation as failed and returns an empty target message; returning true
		/// reports the failure as handled.
		/// </summary>
		protected virtual bool SetUnsuccessfulTransformationCallback(ISearchContext context, ICompound node,
			ImmutableArray<string> decorationMessage,
			ImmutableArray<string> errorMessage, Exception exception, out ImmutableArray<string> targetMessage)
		{
			targetMessage = ImmutableArray.Create<string>();
			this.FailedTransformation = true;
			return true;
		}
	}
}
