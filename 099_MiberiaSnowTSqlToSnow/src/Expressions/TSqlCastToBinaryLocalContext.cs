using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Expressions
{
    public struct TSqlCastToBinaryLocalContext
    {
        // Effective T-SQL byte length of the cast target, or null when not known.
        public int? EffectiveByteLength;

        // Character length to pad to, or null when no padding applies.
        public int? PadToCharacterLength;
    }
}
