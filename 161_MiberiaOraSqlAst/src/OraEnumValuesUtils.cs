/*
 * Maps keyword and literal-kind enum values to their text with one shared lookup table.
 */
using System;
using System.Collections.Immutable;

using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraEnumValuesUtils : EnumValuesUtils
	{

        /// <summary>
        /// Single shared instance; the protected constructor leaves room only for subclasses.
        /// </summary>
        static public readonly OraEnumValuesUtils Instance = new OraEnumValuesUtils();






        protected OraEnumValuesUtils()
        { }

        public override string GetText(Miberia.AnsiSql.AST.LiteralKind kw)
        {
            // The enum's integer value indexes OraKeywordExt.Values, so a LiteralKind and a
            // Keyword with the same number get the same text.
            string text = OraKeywordExt.Values[(int)kw];
            // A null entry means the table holds no text for that value, which throws instead of
            // returning null.
            if (text == null)
            {
                throw new InvalidOperationException("Missing Keyword");
            }

            return text;
        }

        public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
        {
            string text = OraKeywordExt.Values[(int)kw];
            if (text == null)
            {
                throw new InvalidOperationException("Missing Keyword");
            }

            return text;
        }
	}
}
