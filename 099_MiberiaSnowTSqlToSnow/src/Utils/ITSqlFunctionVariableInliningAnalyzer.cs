/*
 * Declares one analysis that reads a TSqlRoutineBody under a TSqlFunctionToSqlContext and returns
 * a TSqlFunctionVariableInlining; the body is passed on its own, apart from its function.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlFunctionVariableInliningAnalyzer"/>, as its callers use it.</summary>
public interface ITSqlFunctionVariableInliningAnalyzer
{
    TSqlFunctionVariableInlining Analyze( TSqlRoutineBody body, TSqlFunctionToSqlContext context);
}
