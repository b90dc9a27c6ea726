/*
 * Registers the shared expression collector, typed for CollectDynamicRSInfoContext, under the
 * dynamic-SQL collector contract.
 */
namespace Miberia.Snow.RSToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

[Export("DynamicSqlCollectorContract", typeof(IExtensibleAstDelegate))]
public class RSExprCollector : SqlExprCollector<CollectDynamicRSInfoContext>
{
}
