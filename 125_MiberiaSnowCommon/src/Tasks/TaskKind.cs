/*
 * Enumerates eight task kinds; reordering members changes their underlying integer values, which
 * start at zero.
 */
namespace Miberia.Snow.Common.Tasks;

public enum TaskKind
{
    Parsing,
    PartialSemanticAnaylsis,
    FullSemanticAnalysis,
    PreConversionAssessment,
    Preprocess,
    Transformation,
    Lineage,
    DynamicSqlAnalysis,
}
