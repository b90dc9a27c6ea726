/*
 * Supplies the key and filter for a type collector over array-or-table definitions, keeping only
 * VARRAY definitions that sit directly under a CREATE TYPE definition.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCreateTypeArrayBodyCollector : OraBaseTypeCollector<OraCreateTypeArrayOrTableDefinition>
    {
        protected override string Key
            => "ArrayTypeBodies";

        /// <summary>
        /// Both tests must hold: the definition must start with a VARRAY start node, and its parent
        /// in the context must be a CREATE TYPE definition.
        /// </summary>
        protected override bool IsApplicable(OraCreateTypeArrayOrTableDefinition node, OraPreConversionAssessmentContext ctx)
            => node.DefinitionStart.Value is OraCreateTypeVarrayStart && ctx.Parent is SqlCreateTypeDefinition;
    }
}
