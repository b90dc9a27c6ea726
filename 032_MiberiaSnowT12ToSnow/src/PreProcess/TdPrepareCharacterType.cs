/*
 * Classifies a SQL data type as character-typed for the prepared-statement scan.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    using Miberia.AnsiSql.AST;

    public static class TdPrepareCharacterType
    {
        public static bool IsCharacter(ISqlDataType type)
        {
            // Only a SqlDataType whose kind is one of the seven listed string types counts; any
            // other ISqlDataType yields false.
            return type is SqlDataType data &&
                    (data.Value == SqlType.Varchar ||
                    data.Value == SqlType.String ||
                    data.Value == SqlType.Text ||
                    data.Value == SqlType.Char ||
                    data.Value == SqlType.Character ||
                    data.Value == SqlType.NChar ||
                    data.Value == SqlType.NVarchar);
        }
    }
}
