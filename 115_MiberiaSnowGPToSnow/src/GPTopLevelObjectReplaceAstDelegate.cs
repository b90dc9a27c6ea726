/*
 * Fixes the context of BaseTopLevelReplaceAstDelegate to GPToSnowContext, so subclasses choose
 * only the ICompound source and result types.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.GPToSnow;

public abstract class GPTopLevelObjectReplaceAstDelegate<TDelegator, TResult> :
    BaseTopLevelReplaceAstDelegate<TDelegator, TResult, GPToSnowContext>
    where TDelegator : class, Zenletia.Common.AST.ICompound where TResult : class, Zenletia.Common.AST.ICompound
{
}
