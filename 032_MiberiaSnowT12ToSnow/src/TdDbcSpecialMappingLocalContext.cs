/*
 * Value-type holder for one name to map; changes to a copy don't reach the original.
 */
namespace Miberia.Snow.T12ToSnow;

public struct TdDbcSpecialMappingLocalContext
{
    #region Properties

    public string NameToBeMapped { get; set; }

    #endregion
}
