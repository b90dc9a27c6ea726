/*
 * Declares two operations on an SqlBaseIf node under a TSqlFunctionToSqlContext: one writes into
 * an IBuilderSlot, and the other returns an SqlName.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using static System.StringComparison;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

/// <summary>The contract of <see cref="IfStatementTargetManager"/>, as its callers use it.</summary>
public interface IIfStatementTargetManager
{
    /// <summary>
    /// This method returns nothing, so any output goes through the target slot, the context or
    /// other state.
    /// </summary>
    void TransformIfStatement(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx);
    SqlName GetVariableName(SqlBaseIf node, TSqlFunctionToSqlContext ctx);
}
