/*
 * Supplies the NestedTypeBodies key and filter for array-or-table definitions under a CREATE TYPE
 * definition.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreateTypeNestedTableBodyCollector : OraBaseTypeCollector<OraCreateTypeArrayOrTableDefinition>
    {
        protected override string Key
            => "NestedTypeBodies";

        /// <summary>
        /// A definition start that is a plain SqlKeyword, not the VARRAY start the array-body
        /// collector tests for, selects this key; the parent must still be a CREATE TYPE
        /// definition.
        /// </summary>
        protected override bool IsApplicable(OraCreateTypeArrayOrTableDefinition node, OraPreConversionAssessmentContext ctx)
            => node.DefinitionStart.Value is SqlKeyword && ctx.Parent is SqlCreateTypeDefinition;
    }
}
