using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Microsoft.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser
{
    partial class PgParser
    {

    }
}
