/*
 * Declares a scope that is queried in three ways: by a variable name (a bool test and an SqlExpr
 * lookup), by a Compound table factor (a bool test and an SqlFromElement lookup), and by an IAst
 * column (a string qualifier).
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

/// <summary>The contract of <see cref="TSqlTableFunctionLowerer"/>, as its callers use it.</summary>
public interface ITSqlTableFunctionReadScope
{
    bool BindsVariable(string name);
    SqlExpr ResolveVariable(string name);
    bool ReplacesTableReference(Compound factor);
    SqlFromElement ResolveTableReference(Compound factor);
    string QualifierOf(IAst column);
}
