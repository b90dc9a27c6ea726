/*
 * Marks each OraAvHierExpression as a pending transformation through the base replacer, which gets
 * the injected MissingDependenciesHelper and the node's friendly name from GetNodeName.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Modifies <see cref="OraAvHierExpression"/>
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNotSupportedAvHierExpressionReplacer : BaseTransformationPendingReplacer<OraAvHierExpression, OraToSnowContext>
    {

        [ImportingConstructor]
        public OraNotSupportedAvHierExpressionReplacer(MissingDependenciesHelper missingDependenciesHelper) : base(missingDependenciesHelper) { }

        /// <summary>
        /// The friendly name is the node-specific text the base replacer receives.
        /// </summary>
        protected override string GetNodeName(OraAvHierExpression node)
        {
            return node.GetFriendlyName();
        }
    }
}
