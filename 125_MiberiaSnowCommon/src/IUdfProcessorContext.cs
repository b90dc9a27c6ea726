/*
 * Code-unit tracking context with a settable UDF manager and a Snow Scripting UDF flag.
 */
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

public interface IUdfProcessorContext : ISqlCodeUnitTrackerContext
{
    UdfManager UdfManager { get; set; }
    bool IsUdfUseInSnowScriptUDF { get; set; }
}
