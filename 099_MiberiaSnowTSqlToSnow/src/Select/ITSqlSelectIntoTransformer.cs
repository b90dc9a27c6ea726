/*
 * Declares the SELECT INTO operations callers use: IsApplicable tests a SqlSelect, Replace turns a
 * statement into a SqlSetQuery and reports the target table name through its out parameter, and
 * EmitTableFunctionCall builds a table-valued call with an optional alias.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Select;

/// <summary>The contract of <see cref="TSqlSelectIntoTransformer"/>, as its callers use it.</summary>
public interface ITSqlSelectIntoTransformer
{
    SqlSetQuery Replace( ISqlStatement node, TSqlToSnowContext ctx, out ISqlName tableName, bool usesTargetNameQualification = false );
    SqlTableValuedFunctionCall EmitTableFunctionCall( SqlAsCorrelationName? asReference = null );
    bool IsApplicable( SqlSelect node );
}
