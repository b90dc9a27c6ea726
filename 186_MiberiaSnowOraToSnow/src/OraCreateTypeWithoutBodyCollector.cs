/*
 * Supplies the TypesWithoutBody key and a filter that keeps only CREATE TYPE statements with no
 * body.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreateTypeWithoutBodyCollector : OraBaseTypeCollector<SqlCreateType>
    {
        protected override string Key
            => "TypesWithoutBody";

        protected override bool IsApplicable(SqlCreateType node, OraPreConversionAssessmentContext ctx)
        {
            // A CREATE TYPE whose optional body is absent passes; a type that carries a body is
            // skipped here.
            Option<SqlCreateTypeBaseBody> createTypeBody = node.CreateTypeBody;
            return !createTypeBody.HasValue;
        }
    }
}
