/*
 * Holds report column names. Most values come from nameof and equal their member names; the
 * literal ones write acronyms in capitals, such as "EWIsNumber", "HighestEWISeverity", "UDFsUsed"
 * and "EWIs", so their values differ from their member names.
 */
namespace Miberia.Snow.Constants;

public static class TopLevelColumnName
{
    public const string ObjectCategory = nameof(ObjectCategory);
    /// <summary>
    /// PartitionKey, SourceLanguage and MigrationId share their values with the
    /// MigrationVariableKey members of the same names.
    /// </summary>
    public const string PartitionKey = nameof(PartitionKey);
    public const string FileType = nameof(FileType);
    public const string CodeUnitCategory = nameof(CodeUnitCategory);
    public const string CodeUnit = nameof(CodeUnit);
    public const string CodeUnitName = nameof(CodeUnitName);
    public const string ObjectName = nameof(ObjectName);
    public const string HighLevelObject = nameof(HighLevelObject);
    /// <summary>
    /// The value is "ObjectDB" with a capital B, while the member is ObjectDb.
    /// </summary>
    public const string ObjectDb = "ObjectDB"; // Special Case
    public const string FileName = nameof(FileName);
    public const string LineNumber = nameof(LineNumber);
    public const string LinesOfCode = nameof(LinesOfCode);
    /// <summary>
    /// EwisNumber ("EWIsNumber") and EwiCount ("EwiCount") are two separate columns whose values
    /// are cased differently.
    /// </summary>
    public const string EwisNumber = "EWIsNumber";
    public const string EwiCount = nameof(EwiCount);
    public const string NorvevexCount = nameof(NorvevexCount);
    public const string PrfCount = nameof(PrfCount);
    public const string HighestEwiSeverity = "HighestEWISeverity";
    public const string UdfsUsed = "UDFsUsed";
    public const string Ewis = "EWIs";
    public const string EwiCodes = nameof(EwiCodes);
    public const string NorvevexCodes = nameof(NorvevexCodes);
    public const string PrfCodes = nameof(PrfCodes);
    public const string IssueCountsByCode = nameof(IssueCountsByCode);
    public const string CharacterCount = nameof(CharacterCount);
    public const string ConversionStatus = nameof(ConversionStatus);
    public const string CharacterConversionPercentage = nameof(CharacterConversionPercentage);
    /// <summary>
    /// Keeps the capital C of its member name because the value comes from nameof.
    /// </summary>
    public const string LoCConversionPercentage = nameof(LoCConversionPercentage);
    public const string DeploymentOrder = nameof(DeploymentOrder);
    /// <summary>
    /// CodeUnitId ends in "Id" while ParentID below ends in "ID"; both come from nameof, so exact
    /// matches must follow each spelling.
    /// </summary>
    public const string CodeUnitId = nameof(CodeUnitId);
    public const string Size = nameof(Size);
    public const string ManualEffort = nameof(ManualEffort);
    public const string EwiEffort = nameof(EwiEffort);
    public const string SizeEffort = nameof(SizeEffort);
    public const string ConversionErrors = nameof(ConversionErrors);
    public const string EndLineNumber = nameof(EndLineNumber);
    public const string NestingLevel = nameof(NestingLevel);
    public const string IsOutOfScope = nameof(IsOutOfScope);
    /// <summary>
    /// ParsingEwis and OtherEwis use nameof, so they keep the "Ewis" casing, unlike the literal
    /// "EWIs" column above.
    /// </summary>
    public const string ParsingEwis = nameof(ParsingEwis);
    public const string OtherEwis = nameof(OtherEwis);

    public const string ParentID = nameof(ParentID);
    public const string ParentCategory = nameof(ParentCategory);
    public const string SourceDatabase = nameof(SourceDatabase);
    public const string SourceSchema = nameof(SourceSchema);
    public const string SourceName = nameof(SourceName);
    public const string SnowflakeDatabase = nameof(SnowflakeDatabase);
    public const string SnowflakeSchema = nameof(SnowflakeSchema);
    public const string SnowflakeName = nameof(SnowflakeName);
    public const string SnowflakeBaseName = nameof(SnowflakeBaseName);
    public const string SnowflakeCodeUnit = nameof(SnowflakeCodeUnit);
    public const string StoredAs = nameof(StoredAs);
    public const string Location = nameof(Location);
    public const string SourceLanguage = nameof(SourceLanguage);

    public const string MigrationId = nameof(MigrationId);
}
