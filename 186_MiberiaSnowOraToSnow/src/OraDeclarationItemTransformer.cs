/*
 * Replaces every Oracle PL/SQL declaration item with an empty JavaScript statement that carries a
 * FeatureNotSupported issue, so declarations are reported rather than translated. Children are
 * skipped before they are visited, so Transform works from the node alone. The issue's only
 * argument is a label that names the kind of declaration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraDeclarationItemTransformer : OraBaseTransformAstDelegate<ISqlDeclarationItem, OraToJsContext>
    {
        /// <summary>
        /// -100 is cast to PriorityLevel; a C# enum value made by a cast need not match any named
        /// member.
        /// </summary>
        public override PriorityLevel SCPriority { get => (PriorityLevel)(-100); }

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override void BeforeChildren(ISqlDeclarationItem node, OraToJsContext ctx)
        {
            // Skipping here stops the visitor from descending into any part of the declaration.
            ctx.Visitor.SkipChildren();
        }

        protected override bool Transform(ISqlDeclarationItem node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // The label from GetArgument is passed as the single message argument of the issue.
            result = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, Issues.IssueName.FeatureNotSupported, context, new string[] { GetArgument(node) });

            return true;
        }

        /// <summary>
        /// Picks the label by matching the runtime type against the cases in order, so the first
        /// case that fits wins. A type that fits none of them gets "THIS EXPRESSION".
        /// </summary>
        private string GetArgument(ISqlDeclarationItem node)
        {
            switch (node)
            {
                case OraPlConstantDeclaration constantDecl:
                    return "CONSTANT DECLARATION";
                case OraPlCursorDeclaration cursorDecl:
                    return "CURSOR DECLARATION";
                case OraPlCursorDefinition cursorDecl:
                    return "CURSOR DEFINITION";
                case OraPlExceptionDeclaration exceptionDecl:
                    return "EXCEPTION DECLARATION";
                case OraPlFunctionDeclaration funcDecl:
                    return "FUNCTION DECLARATION";
                case OraPlPragma pragmaDecl:
                    return "PRAGMA DECLARATION";
                case OraPlProcedureDeclaration procedureDecl:
                    return "PROCEDURE DECLARATION";
                case OraPlProcedureDefinition procedureDecl:
                    return "PROCEDURE DEFINITION";
                case OraPlVariableDeclaration variableDecl:
                    return "VARIABLE DECLARATION";
                case OraPlTypeDefinition variableDecl:
                    return "TYPE DEFINITION";
                default:
                    return "THIS EXPRESSION";
            }
        }
    }
}
