/*
 * Specializes the shared dynamic SQL transformation helper for the RS collection context and adds
 * no members.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    public class DynamicRSTransformationHelper : DynamicSqlTransformationHelper<CollectDynamicRSInfoContext>
    {
    }
}
