using Miberia.Assessment.Model.Ast;

namespace Miberia.Hv.Parser.Assessor
{
}
