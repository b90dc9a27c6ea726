/*
 * Carries UDF processing state: an optional UdfManager that defaults to null, the
 * IsUdfUseInSnowScriptUDF flag left false, and a new CodeUnitInformationHierarchy created for each
 * instance. All three can be reassigned afterwards.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public class EtlUdfProcessorContext : IUdfProcessorContext, ISqlCodeUnitTrackerContext
{
    public UdfManager UdfManager { get; set; }
    public bool IsUdfUseInSnowScriptUDF { get; set; }
    public CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; set; }

    public EtlUdfProcessorContext(UdfManager udfManager = null)
    {
        UdfManager = udfManager;
        CodeUnitInformationHierarchy = new CodeUnitInformationHierarchy();
    }
}
