/*
 * Two sources from which a hybrid index recommendation can come.
 */
namespace Miberia.Snow.Common.Utils;

public enum HybridIndexRecommendationSource
{
    SourceIndex,
    ForeignKey,
}
