using Zenletia.Common.AST;

using Miberia.Hv.Sql.Ast;

namespace Miberia.Hv.Parser.Assessor
{
}
