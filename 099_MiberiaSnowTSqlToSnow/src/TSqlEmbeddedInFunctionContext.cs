using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Zenletia.JavaScript.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction;
using Microsoft.Extensions.Logging;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;
namespace Miberia.Snow.TSqlToSnow
{
    public class TSqlEmbeddedInFunctionContext : TSqlToSnowContext
	{
		/// <summary>
		/// Diagnostics for CTE column reads resolved outside the embedded main query.
		/// </summary>
		public UserDefinedFunction.CteColumnReadLog CteColumnReads { get; set; } = new UserDefinedFunction.CteColumnReadLog();

		/// <summary>
		/// Function-body local variable entries that reference the containing assignment.
		/// </summary>
		public Miberia.Snow.TSqlToSnow.Utils.TSqlCompoundAssignmentExpansions CompoundAssignments { get; set; }
			= new Miberia.Snow.TSqlToSnow.Utils.TSqlCompoundAssignmentExpansions();

		/// <summary>
		/// Uses the default comparer for the AST key type, while AssignmentEntryValues below
		/// compares keys by reference.
		/// </summary>
		public Dictionary<IAst, string> AssignmentSelfReadOwners { get; set; } = new ();

		/// <summary>Entry value AST for self-read owner nodes.</summary>

		public Dictionary<IAst, SqlExpr> AssignmentEntryValues { get; set; } = new (ReferenceEqualityComparer.Instance);
		/// <summary>Parent-constructor hoists keyed on the SqlExistsPredicate.</summary>
		public Dictionary<SqlExistsPredicate, Utilities.TSqlObjectIdSchemaHoist> ObjectIdSchemaHoists { get; } = new (ReferenceEqualityComparer.Instance);

		/// <summary>
		/// All three services go straight to the base context; nothing is set up here.
		/// </summary>
		public TSqlEmbeddedInFunctionContext(IEwiProcessor ewiProcessor,
			ILocationService locationService,
			ExceptionHandler exceptionHandler) : base(ewiProcessor, locationService, exceptionHandler)
		{
				
		}

		public FunctionCteNameManager CteNameManager { get; set; }

		/// <summary>
		/// Starts false and is set by callers while the main RETURN of a function body is being
		/// converted.
		/// </summary>
		public bool IsInsideMainReturn { get; set; } = false;

		/// <summary>Parent scalar-UDF variable inlining.</summary>
		public Miberia.Snow.TSqlToSnow.Utils.TSqlFunctionVariableInlining VariableInlining { get; set; }



		public Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold.ITSqlFoldScope FoldScope
		{
			get;
			set;
		}

		public UserDefinedFunction.TableFunctionLowering.ITSqlTableFunctionReadScope TableFunctionScope { get; set; }

		/// <summary>Holds function-body T-SQL <c>@table_var</c>s eligible for AST-level constant-fill lowering. Null outside a translated UDF body.</summary>
		public UserDefinedFunction.ConstantFill.TSqlTableVariableConstantFillScope ConstantFillScope { get; set; }

		/// <summary>Holds function-body T-SQL <c>@table_var</c>s eligible for AST-level string-split lowering. Null outside a translated UDF body.</summary>
		public UserDefinedFunction.SplitFill.TSqlTableVariableSplitFillScope SplitFillScope { get; set; }

		/// <summary>
		/// True while converting an inline table-valued function's body. Inline TVF bodies are
		/// single statements: any value emitted there is the function's result, never an unused
		/// expression. SELECT-lowering relies on this to strip its scalar-subquery wrapper while
		/// leaving the same AST emitted wrapped in ordinary function bodies and inline procedures.
		/// </summary>
		public bool EmitsReturnedExpressionAlone { get; set; }

		/// <summary>Enclosing function's qualified name when converting a body; used to recognize self-referencing recursive reads.</summary>
		public SqlName EnclosingFunctionName { get; set; }
	}
}
