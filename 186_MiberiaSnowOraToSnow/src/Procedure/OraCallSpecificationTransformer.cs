/*
 * Replaces a Java or C external call specification inside a procedure or function with JavaScript
 * that returns a fixed message string. The result is marked with an
 * external-programs-not-supported issue. The class runs at very high priority among the delegates
 * for this node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCallSpecificationTransformer :
        OraBaseTransformAstDelegate<OraPlCallSpecification, OraToJsContext>
    {
        private const string NotSupportedMessage = "Call external programs is not supported";
        
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override ICompound DefaultValue => Js.Return(JSDefaults.DefaultExpression);

        protected override bool IsApplicable(OraPlCallSpecification delegator, OraToJsContext context) =>
            (delegator is OraPlJavaDeclaration || delegator is OraPlCDeclaration) &&
            (context.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.Procedure) ||
             context.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.Function));

        protected override bool Transform(OraPlCallSpecification node, ref PostfixResult postfixResult,
            OraToJsContext context, out ICompound result)
        {
            result = Js.Return(Js.Literal(NotSupportedMessage));

            // Because of the null-conditional call, the message is still returned when no issue
            // processor is present; only the decoration is skipped.
            EwiProcessor?.AddEwiDecoration(result, node, context, IssueName.ExternalProgramsNotSupported);
            return true;
        }        
    }
}
