namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// SSIS OLE DB component property and access-mode names the visit paths special-case.
/// </summary>
public static class SsisAccessModeConstants
{
    /// <summary>
    /// Property name whose value chooses one of the access modes below.
    /// </summary>
    public const string AccessMode = nameof(AccessMode);

    /// <summary>"SQL Command" — inline SQL command text on an OLE DB Source / Execute SQL Task.</summary>
    public const string SqlCommand = nameof(SqlCommand);

    /// <summary>"SQL Command From Variable" — variable-bound inline SQL command on an OLE DB Source / Execute SQL Task.</summary>
    public const string SqlCommandVariable = nameof(SqlCommandVariable);

    /// <summary>Table or view name on an OLE DB component.</summary>
    public const string OpenRowset = nameof(OpenRowset);

    /// <summary>Variable holding the table or view name, same role as <see cref="OpenRowset"/>.</summary>
    public const string OpenRowsetVariable = nameof(OpenRowsetVariable);

    /// <summary>
    /// Table-name property names that are special-cased alongside OpenRowset.
    /// </summary>
    public const string TableOrViewName = nameof(TableOrViewName);

    /// <summary>
    /// Used through nameof, so the constant's name is the matched property name.
    /// </summary>
    public const string TableName = nameof(TableName);

    /// <summary>Registered component type name of a custom component.</summary>
    public const string UserComponentTypeName = nameof(UserComponentTypeName);
}
