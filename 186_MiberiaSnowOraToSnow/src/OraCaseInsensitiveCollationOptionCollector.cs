/*
 * Counts collation clauses in tables whose collation name the context treats as case-insensitive,
 * using the key below. Visit applies the check itself, marks the context as holding such a column,
 * and only then hands the node to the base visit.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCaseInsensitiveCollationOptionCollector : OraBaseTableElementCollector<OraCollate>
{
    protected override string Key => "CaseInsensitiveCollationColumns";

    protected override bool IsApplicable(OraCollate node, OraPreConversionAssessmentContext ctx)
        => base.IsApplicable(node, ctx) && ctx.IsInsensitiveCollation(node.CollationName);

    protected override void Visit(OraCollate node, OraPreConversionAssessmentContext ctx)
    {
        if (IsApplicable(node, ctx))
        {
            // A node that fails the check neither sets this flag nor reaches the base visit.
            ctx.TableHasInsensitiveCollationColumn = true;
            base.Visit(node, ctx);
        }
    }
}
