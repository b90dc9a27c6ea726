/*
 * Handles routine argument types of COMMENT ON ROUTINE in the Pg and GP pipelines. No NewNode is
 * overridden here, so the base replacement behaviour applies, and only while the context's
 * IsInsideComment flag is set.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    // To handle missing argument names in COMMENT ON ROUTINE
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgObjectArgTypeReplacer : SingleReplaceAstDelegate<SqlCommentOnRoutineArgType, SqlCommentOnRoutineArgType, PgToSnowContext>
    {
        protected override bool IsApplicable(SqlCommentOnRoutineArgType node, PgToSnowContext context)
        {
            // The flag lives on the shared PgToSnowContext and must be set before children of the
            // comment are visited.
            return context.IsInsideComment;
        }
    }
}
