/*
 * Translates SqlCalculationOperation nodes in the T12-to-JavaScript pass. Each node, its target
 * slot and the context go unchanged to a CalculationOperationTransformer supplied through MEF
 * constructor injection. The export under the "T12->Javascript" contract is how the composition
 * container finds this delegate.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCalculationOperationTransformer : TdBaseTransformAstDelegate<SqlCalculationOperation, T12ToJsTransformerContext>
    {
        /// <summary>
        /// The same instance serves every call, and all emitted JavaScript comes from it.
        /// </summary>
        private readonly CalculationOperationTransformer calculationOperationTransformer;

        [ImportingConstructor]
        public TdCalculationOperationTransformer(CalculationOperationTransformer calculationOperationTransformer)
        {
            this.calculationOperationTransformer = calculationOperationTransformer;
        }

        protected override void Transform(SqlCalculationOperation node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            calculationOperationTransformer.TransformCalculationOperation(node, target, ctx);
        }
    }
}
