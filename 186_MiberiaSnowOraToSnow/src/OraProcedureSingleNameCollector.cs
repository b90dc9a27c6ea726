/*
 * Base for collectors that match single-name expressions in procedures against a name a subclass
 * gives, ignoring case. The name is compared first, so the base procedure check runs only on a
 * match.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public abstract class OraProcedureSingleNameCollector : OraBaseProcedureElementCollector<SqlSingleNameExpr>
{
    protected abstract string ExprName { get; }

    protected override bool IsApplicable(SqlSingleNameExpr node, OraPreConversionAssessmentContext ctx)
        => node.GetName().Equals(ExprName, StringComparison.OrdinalIgnoreCase) && base.IsApplicable(node, ctx);
}
