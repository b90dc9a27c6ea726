using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia;

using Miberia.Transact;
namespace Miberia.Sybase.Sql.Ast
{
    public enum SyTypeAlias
    {
        FIRST = 232}
}
