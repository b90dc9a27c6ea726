
namespace Miberia.Hv.Parser.Assessor
{
}
