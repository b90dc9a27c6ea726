
namespace Miberia.Vt.Sql.Ast
{
}
