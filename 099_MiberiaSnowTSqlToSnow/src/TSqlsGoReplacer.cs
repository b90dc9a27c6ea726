/*
 * Handles each GO batch separator by reporting a successful replacement whose result is null, so
 * no node is produced in its place.
 */
namespace Miberia.Snow.TSqlToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.Replacers;
    using Miberia.Transact.Script.Ast;

    /// <summary>
    /// The GO Replacer
    /// Extends <see cref="TopLevelUnitReplaceAstDelegate{TSource, TTarget, TContext}"/>.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlsGoReplacer : TopLevelUnitReplaceAstDelegate<TSqlsGo, TSqlsGo, TSqlToSnowContext>
    {
        protected override bool ReplaceTopLevel(TSqlsGo node, TSqlToSnowContext ctx, out TSqlsGo result)
        {
            // A null result is paired with true, which reports success without giving a
            // replacement node.
            result = null;
            return true;
        }
    }
}
