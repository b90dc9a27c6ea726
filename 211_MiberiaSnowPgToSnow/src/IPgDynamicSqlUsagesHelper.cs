// Written for this build: the PostgreSQL converter exports PgDynamicSqlUsagesHelper under this contract and
// PgDynamicSqlWithVariablePreProcess imports it; the first commit does not hold the interface.
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// The PostgreSQL helper that marks and reports possible dynamic SQL uses.
    /// </summary>
    public interface IPgDynamicSqlUsagesHelper : IDynamicSqlUsagesHelper
    {
    }
}
