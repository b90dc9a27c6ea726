/*
 * Marks each script unit as a pre-processing scope at OverrideAll priority; the scope handling
 * itself is inherited from BaseScopeSearchAstDelegate.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.Common;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlUnitPreProcess : BaseScopeSearchAstDelegate<IScriptUnit, PreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;
}
