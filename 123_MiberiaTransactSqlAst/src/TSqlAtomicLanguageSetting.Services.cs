#nullable disable

namespace Miberia.Transact.Sql.Ast;

using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

public partial class TSqlAtomicLanguageSetting
{
}
