/*
 * Binds the shared top-level replace delegate to BQToSnowContext, so BQ replacers name only node
 * and result types. It adds no members.
 */
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.BQToSnow
{
    public abstract class BQTopLevelObjectReplaceAstDelegate<TDelegator, TResult> : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, BQToSnowContext>
      where TResult : class, ICompound
      where TDelegator : class, ICompound
    {
    }
}
