/*
 * Marks each OraAvWindowExpression as a pending transformation through the base replacer, which
 * gets the injected MissingDependenciesHelper and the node's friendly name from GetNodeName.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Modifies <see cref="OraAvWindowExpression"/>
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNotSupportedOraAvWindowExpressionReplacer : BaseTransformationPendingReplacer<OraAvWindowExpression, OraToSnowContext>
    {

        [ImportingConstructor]
        public OraNotSupportedOraAvWindowExpressionReplacer(MissingDependenciesHelper missingDependenciesHelper) : base(missingDependenciesHelper) { }

        /// <summary>
        /// The friendly name is the only node-specific text handed to the base replacer.
        /// </summary>
        protected override string GetNodeName(OraAvWindowExpression node)
        {
            return node.GetFriendlyName();
        }
    }
}
