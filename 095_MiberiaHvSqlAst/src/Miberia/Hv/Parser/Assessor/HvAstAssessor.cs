using Miberia.Hv.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Hv.Parser.Assessor
{
}
