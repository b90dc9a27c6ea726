namespace Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;

public class OracleDriverLoader(string driverPath)
    : ExternalDriverLoader(driverPath, OracleProviderFactoryTypeName)
{
    private const string OracleProviderFactoryTypeName = "Oracle.ManagedDataAccess.Client.OracleClientFactory";
    private const string OracleClobTypeName = "Oracle.ManagedDataAccess.Types.OracleClob";
    private const string OracleBlobTypeName = "Oracle.ManagedDataAccess.Types.OracleBlob";

    protected override string DriverFileName => "Oracle.ManagedDataAccess.dll";

    /// <summary>
    /// Converts Oracle CLOB and BLOB column values to their corresponding managed .NET types at
    /// read time so they can be mapped and written without type mismatch exceptions.
    /// <c>OracleClob</c> → <c>string</c> (CLOB columns are always text in Oracle).
    /// <c>OracleBlob</c> → <c>byte[]</c> (BLOB columns are always binary).
    /// All other values are returned unchanged.
    /// </summary>
    public override object? ProcessColumnValue(object value)
    {
        // Types are matched by name because the Oracle assembly is loaded by reflection and cannot
        // be referenced at compile time.
        var typeName = value.GetType().FullName;

        if (typeName == OracleClobTypeName || typeName == OracleBlobTypeName)
        {
            // The LOB is disposed after its Value has been read, so the returned string or byte
            // array does not depend on the reader's LOB handle.
            using var disposable = (IDisposable)value;
            return (value.GetType()
                        .GetProperty("Value")
                    ?? throw new InvalidOperationException($"Expected a 'Value' property on type '{typeName}'."))
                .GetValue(value);
        }

        return value;
    }
}
