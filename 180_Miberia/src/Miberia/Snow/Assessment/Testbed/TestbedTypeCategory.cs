namespace Miberia.Snow.Assessment.Testbed;


/// <summary>
/// Classification of the SnowConvert Assessment <c>ObjectType</c> column.
/// </summary>
/// <remarks>
/// <para>
/// The <see cref="IsTime"/> and <see cref="IsXml"/> flags drive
/// <see cref="EmittedIsTime"/> / <see cref="EmittedIsXml"/>, which hold
/// <c>true</c> when the flag is set and <c>null</c> otherwise. They are kept
/// independently of the family flags.
/// </para>
/// </remarks>
public readonly record struct TestbedTypeCategory(
    bool IsInteger = false,
    bool IsNumber = false,
    bool IsString = false,
    bool IsDate = false,
    bool IsDatetime = false,
    bool IsBoolean = false,
    bool IsBinary = false,
    bool IsTime = false,
    bool IsXml = false)
{
    /// <summary>
    /// Yields true or null, never false, so a report column is blank unless the type is a time
    /// type.
    /// </summary>
    public bool? EmittedIsTime => IsTime ? true : null;
    /// <summary>
    /// Same rule as EmittedIsTime: true when IsXml is set, otherwise null, leaving the column
    /// empty.
    /// </summary>
    public bool? EmittedIsXml => IsXml ? true : null;
}
