using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Script.Parser;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities.Scripts;

/// <summary>The contract of <see cref="TSqlDynamicSqlRowlessScript"/>, as its callers use it.</summary>
public interface ITSqlDynamicSqlRowlessScript
{
    bool IsRowless(string text);
}
