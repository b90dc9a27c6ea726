/*
 * Registers a join index collector by reusing the materialized-view visitor base with the T12
 * context; the only member it supplies is the Key string the base works with.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCreateJoinIndexVisitor
        : BaseMaterializedViewVisitor<TdCreateJoinIndex, TdPreConversionAssessmentContext>
    {
        protected override string Key { get { return "JoinIndexesReferencingMultipleObjects"; } }
    }
}
