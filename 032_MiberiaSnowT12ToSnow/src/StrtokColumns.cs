/*
 * Maps a named column to a SQL data type through the parallel Aliases and DataTypes lists. A
 * column whose type root name is an exact numeric type becomes INTEGER, and every other type
 * becomes FLOAT.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    public class StrtokColumns
    {
        private readonly HashSet<string> exactNumericTypes = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            "BIT",
            "NUMERIC",
            "DECIMAL",
            "DEC",
            "INTEGER",
            "INT",
            "INT8",
            "SMALLINT",
            "BIGINT",
            "TINYINT"
        };

        public Dictionary<string, string> AliasesAndMappings { get; set; } = new();
        public List<string> Aliases { get; set; } = new();
        public List<SqlDataType> DataTypes { get; set; } = new();

        public SqlDataType GetDataTypeForColumn(string name)
        {
            SqlEmit emit = SqlEmit.Instance;
            // List.IndexOf compares case-sensitively. A name not in Aliases gives -1, and the next
            // line then throws ArgumentOutOfRangeException.
            int index = Aliases.IndexOf(name);
            SqlDataType dataType = DataTypes[index];

            // The root name is compared without regard to case, so DECIMAL(10,2) and decimal both
            // yield INTEGER.
            if (exactNumericTypes.Contains(dataType.GetName(NameFormat.RootName)))
            {
                return emit.SimpleDataType(
                    emit.TypeAliasKeyword(SqlTypeAlias.INTEGER),
                    null
                    );
            }

            return emit.SimpleDataType(
                emit.TypeAliasKeyword(SqlTypeAlias.FLOAT),
                null
                );
        }

        
    }
}
