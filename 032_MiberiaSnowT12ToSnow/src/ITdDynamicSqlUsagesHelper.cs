// Written for this build: the Teradata converter exports TdDynamicSqlUsagesHelper under this contract and
// its preprocess and EXECUTE replacers import it; the first commit does not hold the interface.
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// The Teradata dynamic SQL usages helper (TdDynamicSqlUsagesHelper), under the contract its
/// importers (TdCallPreprocess, TdExecutePreprocess, the EXECUTE and SysExecSQL replacers) ask for.
/// </summary>
public interface ITdDynamicSqlUsagesHelper : IDynamicSqlUsagesHelper
{
}
