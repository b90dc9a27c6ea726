/*
 * A T-SQL conversion context that builds on ToJsContext and adds per-run state: naming and label
 * services, the current routine, cursor and procedure, several boolean flags, and function-folding
 * data. The constructor hands its services to the base and creates its own assessment and label
 * state. Everything else is set by callers through properties.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

namespace Miberia.Snow.TSqlToSnow;

public class TSqlToJSContext : ToJsContext,
    ITSqlToSnowContext, IWithQueryElements
{
    /// <summary>
    /// The four services go to the base in a different order, with the exception handler first,
    /// plus null as a fifth argument. Each instance starts with its own AssessmentState and label
    /// manager.
    /// </summary>
    public TSqlToJSContext(IEwiProcessor ewiProcessor, ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer,
    ExceptionHandler exceptionHandler, ILocationService locationService)
    : base(exceptionHandler, ewiProcessor, parsingErrorMessageCustomizer, locationService, null)
    {
        AssessmentState = new AssessmentState();
        LabelManager = new TSqlLabelManager();
    }

    public string RoutineName { get; set; }

    public string CursorName { get; set; }

    public ElementReportItem CurrentTopObjectDetailsItem { get; set; }

    /// <summary>
    /// The private setter is only used in the constructor here, so one manager lasts for the whole
    /// context.
    /// </summary>
    public TSqlLabelManager LabelManager { get; private set; }

    public TSqlBulkInsertManager BulkInsertManager { get; set; }

    public IUniqueNameGenerator NameGenerator
    {
        get;
        set;
    }

    public bool IsStringForExecuteStatement { get; set; }

    public ISqlName CurrentProcedureName { get; set; }

    /// <summary>
    /// These flags start false. ZeroInCurrentTransaction and IsFirstElementSelect below also start
    /// false, since that is the bool default.
    /// </summary>
    public bool HasFetchIntoCollections { get; set; } = false;


    public bool HasInsertIntoTemp { get; set; } = false;

    public bool HasScalarValue { get; set; } = false;

    public bool HasIdentityFunction { get; set; } = false;

    public bool ObjectIdIsNull { get; set; } = false;

    public bool IsLabelStatement { get; set; } = false;

    public bool ZeroInCurrentTransaction { get; set; }

    /// <summary>
    /// Nothing initializes this set, so it stays null until a caller assigns one.
    /// </summary>
    public HashSet<string> VisitedOutputTables { get; set; }

    public bool IsFirstElementSelect { get; set; }

    public FunctionDependenciesGraph FunctionDependenciesGraph { get; set; }

    public ITSqlFunctionFoldAdmissions FunctionFoldAdmissions { get; set; }

    /// <summary>
    /// An explicit interface implementation that reads and writes the base ParentFileName, so both
    /// views share a single value.
    /// </summary>
    string ITSqlToSnowContext.ParentFileName {
        get => base.ParentFileName;
        set => base.ParentFileName = value;
    }
}
