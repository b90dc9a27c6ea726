/*
 * Registers an assessment delegate for semicolon-terminated declaration items, and overrides the
 * applicability check to accept only items whose enclosing routine is a procedure.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Counts nested routines inside procedures during pre-conversion assessment and stores the result.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class OraDeclarationItemInProceduresCollector
        : OraBaseAssessmentCollector<SqlDeclarationItemWithSemiColon>
    {
        protected override string Key => "NestedRoutinesInProcedures";

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraPreConversionAssessmentContext ctx)
        {
            // The as-cast yields null when Item is missing or not an ISqlDeclarationItem, so such
            // nodes are rejected before the parent lookup runs.
            var item = node.Item as ISqlDeclarationItem;
            // This is an exact, case-sensitive match on "Procedure", so items under any other
            // parent type are excluded.
            return item != null
                && OraDecorations.GetParentRoutineType(item, ctx.ItemInstance) == "Procedure";
        }
    }
}
