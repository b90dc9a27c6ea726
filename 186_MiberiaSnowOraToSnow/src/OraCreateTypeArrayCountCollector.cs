/*
 * Supplies the TypeArrayCount key and a parent-only filter for the inherited type collector over
 * array-or-table definitions.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreateTypeArrayCountCollector : OraBaseTypeCollector<OraCreateTypeArrayOrTableDefinition>
    {
        protected override string Key
            => "TypeArrayCount";

        /// <summary>
        /// The definition start is not checked, so any array-or-table definition whose parent is a
        /// CREATE TYPE definition matches.
        /// </summary>
        protected override bool IsApplicable(OraCreateTypeArrayOrTableDefinition node, OraPreConversionAssessmentContext ctx)
            => ctx.Parent is SqlCreateTypeDefinition;
    }
}
