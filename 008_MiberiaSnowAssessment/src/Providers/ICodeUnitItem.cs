namespace Miberia.Snow.Assessment.Providers;

using Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// An item from which a code unit is built.
/// </summary>
public interface ICodeUnitItem
{
    /// <summary>
    /// Shared identity data for every code unit item.
    /// </summary>
    CodeUnitKind Kind { get; }

    string FilePath { get; }

    string ObjectId { get; }

    string ObjectType { get; }
}
