namespace Miberia.Snow.SSISInventory.Models.Constants;

/// <summary>
/// SSIS ForEach loop enumerator types.
/// </summary>
public static class SSISForEachEnumeratorTypes
{
    /// <summary>
    /// Iterate over files in a directory.
    /// </summary>
    public const string ForEachFileEnumerator = "Microsoft.ForEachFileEnumerator";

    /// <summary>
    /// Iterate over a list of items.
    /// </summary>
    public const string ForEachItemEnumerator = "Microsoft.ForEachItemEnumerator";

    /// <summary>
    /// Iterate over ADO recordset.
    /// </summary>
    public const string ForEachAdoEnumerator = "Microsoft.ForEachADOEnumerator";

    /// <summary>
    /// Iterate over schema rowset.
    /// </summary>
    public const string ForEachSchemaRowsetEnumerator = "Microsoft.ForEachSchemaRowsetEnumerator";

    /// <summary>
    /// Iterate from variable.
    /// </summary>
    public const string ForEachFromVarEnumerator = "Microsoft.ForEachFromVarEnumerator";

    /// <summary>
    /// Iterate over XML node list.
    /// </summary>
    public const string ForEachNodeListEnumerator = "Microsoft.ForEachNodeListEnumerator";

    /// <summary>
    /// Iterate over SMO objects.
    /// </summary>
    public const string ForEachSMOEnumerator = "Microsoft.ForEachSMOEnumerator";

    /// <summary>
    /// Iterate over HDFS enumerator.
    /// </summary>
    public const string ForEachHdfsEnumerator = "ForEachHdfsEnumerator";
}
