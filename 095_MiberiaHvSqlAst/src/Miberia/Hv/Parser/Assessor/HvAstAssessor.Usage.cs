using Miberia.Assessment.Model.Ast;
using Miberia.Assessment.Model.Structures;
using Miberia.Assessment.Model.Unstructured;
using Miberia.Assessment.Infrastructure.Templates;

using Miberia.Hv.Sql.Ast;

namespace Miberia.Hv.Parser.Assessor
{
}
