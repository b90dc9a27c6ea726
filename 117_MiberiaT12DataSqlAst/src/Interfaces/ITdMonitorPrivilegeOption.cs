// Added: the first commit uses this interface (TdPrivilegeOption and TdMonitorPrivilegesList implement it; TdMonitorPrivilege holds a list of them) but does not hold it; written from its callers.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>An item of a GRANT/REVOKE MONITOR privilege list (a single privilege or a privilege list).</summary>
public interface ITdMonitorPrivilegeOption : ISqlCompound
{
}
