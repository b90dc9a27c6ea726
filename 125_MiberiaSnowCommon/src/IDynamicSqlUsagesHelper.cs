/*
 * Contract for adding dynamic SQL warnings during the ToSnow pass, on one node or on an original
 * and result pair, and for marking usages during preprocessing.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public interface IDynamicSqlUsagesHelper
{
    void AddWarning(ICompound node, ToSnowContext context);
    void AddWarning(ICompound originalNode, ICompound resultNode, ToSnowContext context);
    void MarkDynamicSqlUsage(ICompound node, PreProcessContext context);
}
