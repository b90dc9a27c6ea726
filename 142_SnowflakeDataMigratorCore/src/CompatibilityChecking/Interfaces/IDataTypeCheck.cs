namespace Snowflake.DataMigrator.Core.CompatibilityChecking.Interfaces;

/// <summary>
/// A check on the values of the columns of one source data type.
/// </summary>
public interface IDataTypeCheck : ICheck
{
    /// <summary>
    /// The source data type whose columns are checked.
    /// </summary>
    string TypeName { get; }
}
