/*
 * Declares a read-only contract through which an implementer exposes one database name and one
 * schema name as strings.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.Common.SymbolTable;

namespace Miberia.AnsiSql.SymbolTable;

public interface ISqlUseScopeHandler
{
  string Database { get; }
  string Schema { get; }
}
