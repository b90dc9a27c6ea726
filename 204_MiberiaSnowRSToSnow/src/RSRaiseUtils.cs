/*
 * Tells whether a RAISE statement is bare: it has no level keyword and an empty option list.
 */
using Zenletia.Common.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    public static class RSRaiseUtils
    {
        public static bool IsBareRaise(PgRaiseStat raiseStat)
        {
            Option<PgRaiseLevelKeyword> level = raiseStat.Level;
            return !level.HasValue && raiseStat.Options.Count == 0;
        }
    }
}
