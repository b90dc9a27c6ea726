/*
 * Declares one pass over a script: a Sequence<IScriptStat> and a TSqlToSnowContext go in, and a
 * Sequence<IScriptStat> comes out.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.DateLiterals;
using Miberia.Snow.TSqlToSnow.MaskingPolicy;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>The contract of <see cref="TSqlDefaultConstraintHelper"/>, as its callers use it.</summary>
public interface IDefaultConstraintHelper
{
    /// <summary>
    /// The signature does not say whether the given sequence is changed or a new one is returned,
    /// so a caller should use the returned sequence.
    /// </summary>
    Sequence<IScriptStat> HasToChangeCreateTable(Sequence<IScriptStat> statements, TSqlToSnowContext ctx);
}
