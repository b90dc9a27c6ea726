/*
 * Converts a simple Oracle name into a JavaScript name expression through the injected procedural
 * identifier converter, at high priority. The converter does all of the conversion, and no node
 * comments are copied here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraSimpleNameTransformer : OraBaseTransformAstDelegate<SqlSimpleName, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// The fallback value is an access to the identifier "ERRORNAME".
        /// </summary>
        protected override ICompound DefaultValue => Js.SingleAccess((JSIdent)"ERRORNAME");

        [ImportingConstructor]
        public OraSimpleNameTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool Transform(SqlSimpleName node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // The converter receives the context along with the node, and its result is returned
            // unchanged.
            result = ProceduralIdentifierConverter.TransformNameToJSExprName(node, context);
            return true;
        }
    }
}
