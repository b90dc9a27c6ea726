/*
 * JavaScript transformation context that adds flags for the current procedure, helper needs and
 * file language, plus four private counters handed out by Get* methods. The subquery and
 * local-declaration counters start at 0 and the two handler counters start at 1; each call returns
 * the current value and then advances it. Only the local-declaration counter can be reset.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.AnsiSql.Parser;

namespace Miberia.Snow.T12ToSnow
{
  public class T12ToJsTransformerContext : ToJsContext, IForbiddenVariableContext, ITdToSnowContext, Miberia.Snow.Assessment.Teradata.IAssessmentContext, ICastTransformationContext
  {
    public bool NeedsSubZero { get; set; } = true;
    private int subQueryVariable = 0;
    public bool PeriodDataTypeShouldBeSplitted { get; set; }
    public bool UsePeriodDatatype { get; set; }
    private int currentIndexLocalDeclaration = 0;
    private int counterForExitHandler = 1;
    private int counterForContinueHandler = 1;

    /// <summary>
    /// Starts at -1, apart from any count of zero or more.
    /// </summary>
    public int DynamicResults { get; set; } = -1;

    public Dictionary<string, bool> DontExecuteVariable { get; set; } = new Dictionary<string, bool>();


    public bool IsExitHandlerHelperNeeded { get; set; }
    public bool HasRegExprFunction { get; set; }
    public bool NeedsHandleNotFound { get; set; }
    public ElementReportItem CurrentTopObjectDetailsItem { get; set; }
    public string ProcedureName { get; set; }
    public bool IsFirstSelect { get; set; } = true;
    public CastTransformationObject CastTransformationObject { get; set; }
    public bool IsEmbeddedInProceduralBlock { get; init; }
    public bool IsMacro { get; set; }
    public bool NeedsInto { get; set; }
    public bool NeedsCompareDates { get; set; }
    public bool IsErrorHandler { get; set; }
    public bool HasInsertTemp { get; set; }
    public bool HasResultSetVariables { get; set; }
    public bool IsScript { get; set; }
    public int CounterForContinueHandler => counterForContinueHandler;
    public FileExtensions CurrentFileLanguage { get; set; }
    /// <summary>
    /// Explicit members forward to the inherited ParentFileName and CurrentFileType;
    /// CurrentFileType is read-only through the interface.
    /// </summary>
    string Miberia.Snow.Assessment.Teradata.IAssessmentContext.ParentFileName { get => ParentFileName; set => ParentFileName = value; }
    string Miberia.Snow.Assessment.Teradata.IAssessmentContext.CurrentFileType => CurrentFileType;

    public T12ToJsTransformerContext
      (
        IEwiProcessor ewiProcessor,
        ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer,
        ILocationService locationService,
        ExceptionHandler exceptionHandler
      ) : base(exceptionHandler, ewiProcessor, parsingErrorMessageCustomizer, locationService, null)
    {
      // Each instance gets its own fresh AssessmentState.
      AssessmentState = new AssessmentState();
    }


    /// <summary>
    /// Post-increment: the first call returns 0, the second 1, and so on; nothing here resets it.
    /// </summary>
    public int GetSubQueryVariable()
    {
      int currentVariable = subQueryVariable;
      subQueryVariable++;
      return currentVariable;
    }

    public int GetCurrentIndexLocalDeclaration()
    {
      int currentIndex = currentIndexLocalDeclaration;
      currentIndexLocalDeclaration++;
      return currentIndex;
    }

    /// <summary>
    /// Resets only the local-declaration index, so the next GetCurrentIndexLocalDeclaration returns
    /// 0; the other counters keep running.
    /// </summary>
    public void SetDefaultCurrentIndex()
    {
      currentIndexLocalDeclaration = 0;
    }

    public int GetNextCounterForExitHandler()
    {
      int currentCounter = counterForExitHandler;
      counterForExitHandler++;
      return currentCounter;
    }

    /// <summary>
    /// Same post-increment as the exit counter: returns 1, then 2, after which
    /// CounterForContinueHandler reads 3, the next value to be handed out.
    /// </summary>
    public int GetNextCounterForContinueHandler()
    {
      return counterForContinueHandler++;
    }

    ArrayList<Compound>.Array Miberia.Snow.Assessment.Teradata.IAssessmentContext.GetParents()
    {
      return base.GetParents();
    }
  }
}
