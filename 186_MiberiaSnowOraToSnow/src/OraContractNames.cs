// Written for this build: the Oracle tasks and replacers export and import under these names, which the first
// commit does not declare; the values are the contracts the rest of the part spells out ("Oracle", "Ora->Snow").
namespace Miberia.Snow.OraToSnow;

/// <summary>
/// The dialect contract the Oracle tasks and the Oracle symbol table are exported under.
/// </summary>
public static class Languages
{
    public const string Oracle = "Oracle";
}

/// <summary>
/// The contract of the Oracle-to-Snowflake replacers.
/// </summary>
public static class ConversionDirectionName
{
    public const string Ora2Snow = "Ora->Snow";
}
