/*
 * Maps every TopLevelCategory to the text "Unit", which the code unit constructor stores as its
 * Category.
 */
namespace Miberia.Snow.Assessment;

public static class TopLevelCategoryExtensions
{
    public static string ToText(this TopLevelCategory category) => "Unit";
}
