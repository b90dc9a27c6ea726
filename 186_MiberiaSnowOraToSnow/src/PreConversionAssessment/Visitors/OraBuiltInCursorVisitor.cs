/*
 * Flags a procedural object in the pre-conversion assessment whenever a member-access expression
 * names DBMS_SQL.OPEN_CURSOR.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.PreConversionAssessment;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreConversionAssessment.Visitors
{
    [Export(
        "PreConversionAssessmentContract ",
        typeof(IExtensibleAstDelegate))]
    public class OraBuiltInCursorVisitor
        : BaseAssessmentVisitor<SqlMemberAccessExpr, OraPreConversionAssessmentContext>
    {
        protected override void VisitLogic(
            SqlMemberAccessExpr node,
            OraPreConversionAssessmentContext ctx)
            => ctx.AddFlagImpactingProceduralObject("BuiltInCursor");

        /// <summary>
        /// Compares the name in its Original format, ordinally but ignoring case, so
        /// dbms_sql.open_cursor also matches while any other spelling of the path does not.
        /// </summary>
        protected override bool IsApplicable(
            SqlMemberAccessExpr node,
            OraPreConversionAssessmentContext ctx)
            => node.GetName(NameFormat.Original)
                .Equals("DBMS_SQL.OPEN_CURSOR",
                StringComparison.OrdinalIgnoreCase);
    }
}
