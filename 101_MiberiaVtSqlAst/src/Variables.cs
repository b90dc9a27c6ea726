using Zenletia.Common.Ast;
using Zenletia.Common.AnsiSql.Ast;
using Zenletia.Common.Script.Ast;

namespace Miberia.Vt.Sql.Ast
{
}
