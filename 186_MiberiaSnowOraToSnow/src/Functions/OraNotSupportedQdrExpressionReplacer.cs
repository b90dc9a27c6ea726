/*
 * Marks each OraQdrExpression as a pending transformation through the base replacer, giving it the
 * injected helper and the node's friendly name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNotSupportedQdrExpressionReplacer : BaseTransformationPendingReplacer<OraQdrExpression, OraToSnowContext>
    {
        [ImportingConstructor]
        public OraNotSupportedQdrExpressionReplacer(MissingDependenciesHelper missingDependenciesHelper) : base(missingDependenciesHelper) { }

        /// <summary>
        /// The friendly name is the node-specific text the base replacer receives.
        /// </summary>
        protected override string GetNodeName(OraQdrExpression node)
        {
            return node.GetFriendlyName();
        }
    }
}
