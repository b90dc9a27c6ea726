/*
 * Replaces each cursor properties node, in the four exported conversions, with one built from no
 * cursor options, so any options written on the source cursor are dropped from the output.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.Cursors;

[Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class PgCursorPropertiesReplacer : SingleReplaceAstDelegate<SqlCursorProperties, SqlCursorProperties, PgToSnowContext>
{
    protected override SqlCursorProperties NewNode(SqlCursorProperties node, PgToSnowContext ctx)
    {
        return Sql.CursorProperties(cursorOptions: null!);
    }
}
