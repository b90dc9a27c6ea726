/*
 * Converts an Oracle PL cursor definition into a cursor declaration that keeps the cursor's
 * formatted name and its select query. It then attaches issue markers and clears the context's
 * cursor flags before returning.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCursorDefinitionReplacer : OraToSSCursorReplacer
    {
        protected override ISqlDeclarationItem NewNode(OraPlCursorDefinition node, OraToSnowContext ctx)
        {
            var cursorName = CommonUtils.EmitSqlName(node.CursorNameParameters.CursorName.GetName(NameFormat.FormattedName));
            var sfcursorDeclaration = Sf.CursorDeclaration(
                                                        cursorName,
                                                        Sql.CursorSetQueryOrName(new Choice<ISqlQuery, SqlName>(node.SelectQuery.QueryExpression))
                                                        );
            // The nested-cursor issue is added only when the node carries the nested decoration;
            // the local session variable issue below is added to every declaration.
            if (Decorations.GetNestedCursor(node, ctx.ItemInstance))
              EwiProcessor.AddEwiDecoration(sfcursorDeclaration, ctx, Miberia.Snow.Issues.IssueName.NestedCursorConversionNotSupported);
            EwiProcessor.AddEwiDecoration(sfcursorDeclaration, ctx, Miberia.Snow.Issues.IssueName.LocalSessionVariableOrData);
            // Both flags are cleared once the declaration is built, so nodes converted afterwards
            // are not treated as being inside this cursor.
            ctx.IsInCursor = false;
            ctx.IsInCursorForLoop = false;
            return sfcursorDeclaration;
        }
    }
}
