using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;


public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
}
