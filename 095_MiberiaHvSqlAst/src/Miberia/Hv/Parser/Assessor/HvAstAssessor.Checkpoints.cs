using Zenletia.Common.AST;
using Zenletia.Common.Tools.CheckpointBase;

using Miberia.Hv.Sql.Ast;

namespace Miberia.Hv.Parser.Assessor
{
}
