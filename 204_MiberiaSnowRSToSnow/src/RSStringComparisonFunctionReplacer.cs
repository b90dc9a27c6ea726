/*
 * Exports an RS->Snow string-comparison replacer that reuses the Pg one, and also treats Boolean
 * as a type whose trailing spaces are ignored.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSStringComparisonFunctionReplacer : PgStringComparisonFunctionReplacer
    {
        protected override bool TypeIgnoredTrailingSpaces(SqlType type) =>
            type == SqlType.Boolean || base.TypeIgnoredTrailingSpaces(type);
    }
}
