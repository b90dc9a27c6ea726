/*
 * Handles a Teradata script unit as one scope. For script files, it first flags the context and
 * registers the unit with the code unit state handler. It then hands the whole statement sequence
 * to TdsToPythonUnitTransformationProvider.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUnitStatementsReplacer
        : ScopeReplaceAstDelegate<TdsUnit, TdsUnit, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Optional import, so it may be null when it is passed to the transformation provider.
        /// </summary>
        private readonly TdIdentityColumnConverter IdentityColumnConverter;
        private readonly IScriptFileClassifier scriptFileClassifier;
        private readonly ISqlCodeUnitStateHandler codeUnitStateHandler;
        
        /// <summary>
        /// Inner comments of the replaced unit are not carried into the result.
        /// </summary>
        public override bool PreserveInnerComments => false;
        
        [ImportingConstructor]
        public TdUnitStatementsReplacer(
            IScriptFileClassifier scriptFileClassifier,
            [Import(AllowDefault = true)] TdIdentityColumnConverter identityColumnConverter,
            [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler = null
            
        )
        {
            this.scriptFileClassifier = scriptFileClassifier;
            IdentityColumnConverter = identityColumnConverter;
            this.codeUnitStateHandler = codeUnitStateHandler;
        }
        
        protected override void EnterNode(TdsUnit node, T12ToSnowReplacerContext ctx)
        {
            // The flag and registration are set before base.EnterNode runs, so later processing
            // inside the unit can see them. This method never resets the flag.
            if (scriptFileClassifier.IsScriptFile(ctx.CurrentFileName))
            {
                ctx.IsInsidePromotedScriptUnit = true;
                codeUnitStateHandler?.AddCodeUnit(node, ctx);
            }
            base.EnterNode(node, ctx);
        }

        protected override bool ReplaceScope(TdsUnit node, T12ToSnowReplacerContext ctx, out TdsUnit result)
        {
            // The provider's return value becomes the result of ReplaceScope, and its output is
            // passed back through result.
            return TdsToPythonUnitTransformationProvider.TransformStatementSequence(node, ctx, IdentityColumnConverter, out result);
        }
    }
}
