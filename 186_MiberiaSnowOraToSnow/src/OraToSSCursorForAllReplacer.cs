/*
 * Replaces a cursor definition with a local object-typed variable that is initialized by a helper
 * UDF call. This applies only under a default FORALL pattern when the cursor is used as an object
 * parameter. The UDF receives the cursor's original name and its printed query as a string
 * literal.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCursorForAllReplacer : OraToSSCursorReplacer
    {
        private const string HelperName = "INIT_CURSOR_UDF";
        private readonly UdfManager UdfManager;
        public override PriorityLevel SCPriority => PriorityLevel.High + 1;

        /// <summary>
        /// With AllowDefault set, MEF passes null when no UdfManager is exported, so construction
        /// does not fail.
        /// </summary>
        [ImportingConstructor]
        public OraToSSCursorForAllReplacer(
            [Import(AllowDefault = true)] UdfManager udfManager)
        {
            UdfManager = udfManager;
        }

        protected override bool CustomIsApplicable(OraPlCursorDefinition node, OraToSnowContext context)
        {
            var cursorUsage = OraDecorations.GetDecorationCursorColumnsToObjectConstruct(node, context.ItemInstance);
            // A null ForAllPattern short-circuits to false before its transformation is read.
            return context.ForAllPattern is not null && context.ForAllPattern.ForAllTransformation == ForAllTransformation.Default && cursorUsage == CursorUsages.AsObjectParameter;
        }

        protected override ISqlDeclarationItem NewNode(OraPlCursorDefinition node, OraToSnowContext ctx)
        {
            var nameList = Sql.NameList(Sequence.Create<SqlName, SqlComma>(node.CursorNameParameters.CursorName));
            var sqlTypeAttribute = Sql.DataTypeAttribute(Sf.ObjectType());
            var selectQueryString = NodePrinter.PrettyPrint(node.SelectQuery, ctx.ItemInstance, ctx.CurrentFileLocator);
            // Single quotes are doubled so the query can sit inside a quoted literal, for example
            // name = 'A' becomes name = ''A''.
            selectQueryString = selectQueryString.Replace("'", "''");
            var args = Sql.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(
                    Sql.Argument(Sql.LiteralExpr(node.CursorNameParameters.CursorName.GetName(NameFormat.OriginalName))),
                    Sql.Argument(Sql.LiteralExpr(Sql.NlString(selectQueryString)))));
            // If the context has no UdfManager, viewInit is null and the declaration gets a null
            // initializer expression.
            var viewInit = ctx.UdfManager?.GetUdfInvocation(HelperName, args, ctx);
            var variableInitAssignation = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal));
            var localVariableDeclare = Sql
                .LocalVariableDeclare(
                        nameList,
                        sqlTypeAttribute,
                        Sql.LocalVariableAssignExpression(variableInitAssignation, viewInit)
                    );
            return localVariableDeclare;
        }
    }
}
