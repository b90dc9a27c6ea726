/*
 * Replaces nested procedure and function declarations or definitions found in declaration items
 * with an empty statement. That statement carries a NotSupportedNestedProcFuncOracle issue and
 * names the object kind, PROCEDURE or FUNCTION. BeforeChildren calls SkipChildren(false) before
 * the children are visited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using ICompound = Zenletia.Common.AST.ICompound;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraUnsupportedNestedProcedureFunctionTransformer : OraBaseTransformAstDelegate<SqlDeclarationItemWithSemiColon, OraToJsContext>
    {
        /// <summary>
        /// Matched by exact runtime type of the wrapped item, so subclasses of these four types do
        /// not apply.
        /// </summary>
        private readonly HashSet<Type> procedureFunctionNodes =
        [
            typeof(OraPlFunctionDeclaration),
            typeof(OraPlFunctionDefinition),
            typeof(OraPlProcedureDeclaration),
            typeof(OraPlProcedureDefinition)
        ];

        private const string Procedure = "PROCEDURE";
        private const string Function = "FUNCTION";

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon delegator, OraToJsContext context)
        {
            return procedureFunctionNodes.Contains(delegator.Item.GetType());
        }

        protected override void BeforeChildren(SqlDeclarationItemWithSemiColon node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool Transform(SqlDeclarationItemWithSemiColon node, ref PostfixResult postfixResult,
            OraToJsContext context, out ICompound result)
        {
            // The empty statement stands in for the whole declaration item; the item's code is not
            // converted.
            result = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, IssueName.NotSupportedNestedProcFuncOracle, context, GetObjectType(node));
            return true;
        }

        private static string GetObjectType(SqlDeclarationItemWithSemiColon node)
        {
            // Procedure declarations, and any item implementing ISqlNestedProcedureDefinition, are
            // labelled PROCEDURE. Every other item is labelled FUNCTION, including an
            // OraPlProcedureDefinition that does not implement that interface.
            return node.Item is OraPlProcedureDeclaration or ISqlNestedProcedureDefinition ? Procedure : Function;
        }
    }
}
