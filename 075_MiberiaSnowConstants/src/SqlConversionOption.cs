/*
 * Gathers the string keys that name conversion options for a query conversion. Most values come
 * from nameof, so each one equals its constant's identifier, but a few constants hold a key
 * spelled differently from their own name.
 */
namespace Miberia.Snow.Constants;

/// <summary>
/// Known conversion (transformation) options that can be passed with query conversion returning back one or multiple
/// SQL statements that should be run against Snowflake database.
/// </summary>
public static class SqlConversionOption
{
    /// <summary>
    /// Because it is built with nameof, the value is exactly "PLTargetLanguage", and renaming the
    /// constant would change the key as well.
    /// </summary>
    public const string PLTargetLanguage = nameof(PLTargetLanguage);

    /// <summary>
    /// The key text differs from the constant name: the option is spelled "RenamingData".
    /// </summary>
    public const string RenamingOption = "RenamingData";

    public const string RenamingEnabled = nameof(RenamingEnabled);

    /// <summary>
    /// The key capitalizes "EWIs", unlike the constant's own casing.
    /// </summary>
    public const string DisableEwisGeneration = "DisableEWIsGeneration";

    /// <summary>
    /// The key has a capital "T" in "DataType", unlike the constant name.
    /// </summary>
    public const string SplitPeriodDatatype = "SplitPeriodDataType";

    public const string DisableTopologicalLevelReorder = nameof(DisableTopologicalLevelReorder);

    public const string WorkloadName = nameof(WorkloadName);

    public const string ConversionRateMode = nameof(ConversionRateMode);

    public const string Arrange = nameof(Arrange);

    public const string CustomSchema = nameof(CustomSchema);

    /// <summary>
    /// The key is just "Database", not "CustomDatabase".
    /// </summary>
    public const string CustomDatabase = "Database";

    public const string UseExistingNameQualification = nameof(UseExistingNameQualification);

    public const string CommentIfMissingDependencies = nameof(CommentIfMissingDependencies);

    public const string SerializeXml = nameof(SerializeXml);

    public const string Encoding = nameof(Encoding);

    public const string OutputEncryptionKey = nameof(OutputEncryptionKey);

    public const string TargetLag = nameof(TargetLag);

    public const string Warehouse = nameof(Warehouse);

    public const string ProjectName = nameof(ProjectName);

    public const string TransformExternalTablesToRegular = nameof(TransformExternalTablesToRegular);

    public const string AddPartitionedColumnsToTableDefinition = nameof(AddPartitionedColumnsToTableDefinition);

    /// <summary>
    /// As with the other nameof constants, the key is the identifier text itself.
    /// </summary>
    public const string TablesTransformationTarget = nameof(TablesTransformationTarget);
}
