/*
 * Context for JavaScript output that adds to the SQL-to-Snowflake, UDF and symbol resolver
 * contexts settable flags for helpers and constructs in use, and an embedded level.
 */
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Common.InlineProcedures;

namespace Miberia.Snow.Common.Interfaces;

public interface IToJsContext : ISqlToSnowContext, IUdfProcessorContext, ITransformerSymbolResolverContext
{
    /// <summary>
    /// Each flag has a public setter, so any code holding the context can change it.
    /// </summary>
    bool HasFixBind { get; set; }
    bool HasCursorHelper { get; set; }
    bool HasFetch { get; set; }
    bool HasBetweenFunction { get; set; }
    bool ShouldEmitExecRelatedHelpers { get; set; }
    bool HasGetRow { get; set; }
    bool HasGetObj { get; set; }
    bool HasProcedureVariables { get; set; }
    bool HasSQLCursor { get; set; }
    bool HasExec { get; set; }

    /// <summary>
    /// Increase and decrease are separate calls with no argument.
    /// </summary>
    void IncreaseEmbeddedLevel();

    void DecreaseEmbeddedLevel();
}
