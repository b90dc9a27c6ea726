/*
 * Records a prepare-scan event for every variable a local DECLARE introduces. Names are tagged as
 * character variables when the declaration sits directly in the routine's outermost compound
 * statement and has a character data type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdLocalVariablePrepareScanPreProcess : BaseSearchAstDelegate<SqlLocalVariableDeclare, T12PreProcessContext>
    {
        /// <summary>
        /// Runs only when ShouldMigrateToSnowScript is set and some prepare-scan event has already
        /// been recorded.
        /// </summary>
        protected override bool IsApplicable(SqlLocalVariableDeclare node, T12PreProcessContext ctx) =>
            ctx.ShouldMigrateToSnowScript && ctx.PrepareScanEvents.Count > 0;

        protected override void EnterNodeLogic(SqlLocalVariableDeclare node, T12PreProcessContext ctx)
        {
            var kind = PrepareScanEventKind.OtherVariable;

            // A nested declaration, one without a data type, or one with a non-character type
            // records its names as other variables.
            if (IsOutermostDeclaration(ctx) &&
                node.DataType is { HasValue: true } dataType &&
                dataType.Value is SqlDataTypeAttribute attribute &&
                TdPrepareCharacterType.IsCharacter(attribute.DataType))
            {
                kind = PrepareScanEventKind.CharacterVariable;
            }

            // DECLARE a, b with a single type records two events of the same kind, each under its
            // normalized name.
            foreach (var name in node.VariablesNames.Names)
            {
                PrepareScanEvent.Record(ctx, new PrepareScanEvent(kind, PrepareScanEvent.NormalizeName(name.GetName(AnsiSql.AST.NameFormat.SqlText)), null));
            }
        }

        /// <summary>
        /// True when exactly one compound statement encloses the declaration, that is, when it sits at the top level of the routine body.
        /// </summary>
        private static bool IsOutermostDeclaration(T12PreProcessContext ctx)
        {
            var found = false;
            // Returns false at the second enclosing compound statement; with no enclosing compound
            // statement the result is also false.
            foreach (var ancestor in ctx.GetParents())
            {
                if (ancestor is SqlCompoundStat)
                {
                    if (found)
                    {
                        return false;
                    }
                    found = true;
                }
            }
            return found;
        }
    }
}
