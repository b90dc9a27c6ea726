namespace Miberia.Snow.PowerBIRepointing;

/***
 * <summary>
 *    This record represents the name and type of a declared parameter
 * </summary>
 * */
public record ParameterInfo(string Name, string Type)
{
    /// <summary>
    /// Only VARCHAR, matched case-insensitively, needs quoting; every other type is used bare.
    /// </summary>
    public bool RequiresQuotes => Type.Equals("VARCHAR", StringComparison.InvariantCultureIgnoreCase);
}
