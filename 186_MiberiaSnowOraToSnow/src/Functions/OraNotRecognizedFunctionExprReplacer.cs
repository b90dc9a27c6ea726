/*
 * Catches SQL function calls at low priority and passes them to the injected function utilities. A
 * call on an XMLTYPE receiver instead gets an unsupported-member issue and is returned unchanged.
 * IsApplicable claims XMLTYPE member calls first. It then rejects calls handled by other code:
 * TO_INTERVAL calls not marked for transformation, GROUP BY CUBE calls, user-defined function
 * calls, database-link names, non-name callees, user-defined type constructors in Snowflake
 * Scripting, and calls whose parent is a PL expression target. NewNode repeats the XMLTYPE test
 * before deferring to ProcessFunction.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Functions;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public partial class OraNotRecognizedFunctionExprReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        /// <summary>
        /// Can be null, because the import allows a default; NewNode calls it without a check for
        /// every call that is not an XMLTYPE member call.
        /// </summary>
        private readonly IOraToSnowFunctionUtils OraToSnowFunctionUtils;

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        [ImportingConstructor]
        public OraNotRecognizedFunctionExprReplacer(
            [Import(AllowDefault = true)] IOraToSnowFunctionUtils oraToSnowFunctionUtils)
        {
            OraToSnowFunctionUtils = oraToSnowFunctionUtils;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Tested before the exclusions, so an XMLTYPE member call is claimed even if a later
            // test, such as the user-defined function check, would reject it.
            if (OraXmlTypeTransformationUtils.HasXmlTypeReceiver(node, context))
            {
                return true;
            }

            if (IsOwnedToIntervalCall(node, context)
                || OraDecorations.IsGroupByCubeCall(node, context.ItemInstance))
            {
                return false;
            }

            // All remaining conditions must hold; a callee that is not a plain name expression
            // makes the call inapplicable.
            return !OraUdfTransformationService.IsUserDefinedFunctionCall(node, context) &&
                   !IsDbLinkFunction(node) &&
                   NameManipulationUtils.IsNameExpr(node.Name) &&
                   !IsUserDefinedTypeForSS(node, context) &&
                   context.Parent is not OraPlExpressionTarget;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            if (node.Name is SqlMemberAccessExpr memberAccess
                && OraXmlTypeTransformationUtils.HasXmlTypeReceiver(node, ctx))
            {
                // The member name is upper-cased and passed as the issue argument, e.g. getClobVal
                // becomes GETCLOBVAL.
                string memberName = memberAccess.Member
                    .GetName()
                    .ToUpperInvariant();
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.XmlTypeMemberNotSupported, args: memberName);
                return node;
            }

            // Null when the callee is not a SqlExprName; ProcessFunction receives that null as is.
            string name = (node.Name as SqlExprName)?.GetName();
            return OraToSnowFunctionUtils.ProcessFunction(name, node, ctx);
        }

        private static bool IsOwnedToIntervalCall(SqlFunctionExpr node, OraToSnowContext context)
        {
            // A TO_INTERVAL call is excluded unless a decoration marks it for transformation.
            return OraToIntervalLiteralText.IsToIntervalFunction(node.GetFunctionName())
                && !node.GetDecorationShouldTransformFunction(context.ItemInstance);
        }

        /// <summary>
        /// A call whose name is a user-defined type in Snowflake Scripting code is a type constructor, which the
        /// custom type replacers convert.
        /// </summary>
        private static bool IsUserDefinedTypeForSS(SqlFunctionExpr node, OraToSnowContext context)
        {
            return context.ProceduralContext.To(Miberia.Snow.Constants.TargetLanguages.SnowScript)
                && Miberia.Ora.SymbolTable.OraTypeSolver.Instance.IsType(node.GetFunctionName(NameFormat.Default), key => context.SymbolResolver.GetSymbol(key), out _,
                    typeof(Miberia.AnsiSql.SymbolTable.Interfaces.ISqlCustomTypeSymbol));
        }

        private static bool IsDbLinkFunction(SqlFunctionExpr node)
        {
            return node.Name is OraAtDbLinkNameExpr;
        }
    }
}
