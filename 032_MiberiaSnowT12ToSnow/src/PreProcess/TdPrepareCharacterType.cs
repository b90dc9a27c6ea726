using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    using Miberia.AnsiSql.AST;

    public static class TdPrepareCharacterType
    {
        /// <summary>
        /// Only plain SqlDataType values count; any other ISqlDataType implementation is reported
        /// as non-character.
        /// </summary>
        public static bool IsCharacter(ISqlDataType type)
        {
            return type is SqlDataType data &&
                    (data.Value == SqlType.VARCHAR ||
                    data.Value == SqlType.STRING ||
                    data.Value == SqlType.TEXT ||
                    data.Value == SqlType.CHAR ||
                    data.Value == SqlType.CHARACTER ||
                    data.Value == SqlType.NCHAR ||
                    data.Value == SqlType.NVARCHAR);
        }
    }
}
