/*
 * Removes SET TEMPORARY OPTION statements whose option is MINIMIZE_STORAGE during preprocessing,
 * and leaves every other option statement in place.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SySetTemporaryOptionMinimizeStoragePreprocess : BaseSearchAstDelegate<SySetTemporaryOptionStatement, SyPreProcessContext>
    {
        protected override void Visit(SySetTemporaryOptionStatement node, SyPreProcessContext ctx)
        {
            // The plain option name is compared case-insensitively, so minimize_storage and
            // MINIMIZE_STORAGE both match and the statement is removed.
            if (node.OptionName.GetName(NameFormat.Plain)
                .Equals("MINIMIZE_STORAGE", StringComparison.OrdinalIgnoreCase))
            {
                Decorations.SetShouldBeRemoved(node, ctx.ItemInstance);
            }
        }
    }
}
