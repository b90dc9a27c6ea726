/*
 * Supplies keyword text for the Spark dialect by overriding the EnumValuesUtils lookups to read
 * SparkKeywordExt.Values, through one shared Instance.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using System;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public class SparkEnumValuesUtils : EnumValuesUtils
    {
        public static readonly SparkEnumValuesUtils Instance = new SparkEnumValuesUtils();
        protected SparkEnumValuesUtils()
        {

        }

        /// <summary>
        /// LiteralKind values index the same table as keywords; a null slot throws
        /// InvalidOperationException and a value past the end throws IndexOutOfRangeException.
        /// </summary>
        public override string GetText(LiteralKind kw)
        {
            var text = SparkKeywordExt.Values[(int)kw];
            if(text == null)
                throw new InvalidOperationException("Missing Keyword");

            return text;
        }

        public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
        {
            var text = SparkKeywordExt.Values[(int)kw];
            if (text == null)
                throw new InvalidOperationException("Missing Keyword");

            return text;
        }
    }
}
