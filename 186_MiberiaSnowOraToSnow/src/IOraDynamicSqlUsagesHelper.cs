// Written for this build: the Oracle converter exports OraDynamicSqlUsagesHelper under this contract and its
// replacers and preprocess rules import it; the first commit does not hold the interface.
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// The Oracle helper that marks and reports possible dynamic SQL uses.
/// </summary>
public interface IOraDynamicSqlUsagesHelper : IDynamicSqlUsagesHelper
{
}
