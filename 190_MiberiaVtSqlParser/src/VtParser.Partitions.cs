using Zenletia.Common.Tools.Parser;

namespace Miberia.Vt.Sql.Parser;
public partial class VtParser
{
}
