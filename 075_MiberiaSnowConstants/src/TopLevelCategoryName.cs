/*
 * Holds four category names, each equal to its member name; Unit shares its value with
 * TestCategories.Unit.
 */
namespace Miberia.Snow.Constants;

public static class TopLevelCategoryName
{
    public const string ObjectEstimation = nameof(ObjectEstimation);
    public const string Unit = nameof(Unit);
    public const string Embedded = nameof(Embedded);
    public const string Renaming = nameof(Renaming);
}
