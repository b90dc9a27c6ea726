using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Zenletia.Common.AST.Emit
    {
    }
}
