using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    public static class NlssortToCollate
    {
        /// <summary>
        /// Key is the first element in the name after the converstion from that the oracle NlsLanguage is: Ex:NLS_SORT=French_M --> French_M, key - French
        /// Key is all lower characters for improved search performance
        /// </summary>
        internal static readonly Dictionary<string, string> LanguageMapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {"arabic", "ar"},
            {"bulgarian", "bg"},
            {"catalan", "ca"},
            {"croatian", "hr"},
            {"czech", "cs"},
            {"danish", "da"},
            {"dutch", "nl"},
            {"estonian", "et"},
            {"finnish", "fi"},
            {"french", "fr"},
            {"german", "de"},
            {"greek", "el"},
            {"hebrew", "he"},
            {"hungarian", "hu"},
            {"icelandic", "is"},
            {"indonesian", "id"},
            {"italian", "it"},
            {"latvian", "lv"},
            {"lithuanian", "lt"},
            {"malay", "ms"},
            {"norwegian", "no"},
            {"polish", "pl"},
            {"romanian", "ro"},
            {"russian", "ru"},
            {"slovak", "sk"},
            {"slovenian", "sl"},
            {"spanish", "es"},
            {"swedish", "sv"},
            {"turkish", "tr"},
            {"ukrainian", "uk"},
            {"vietnamese", "vi"},
        };


        public static SqlFunctionExpr Transform(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // Any other argument shape, such as a non-literal sort argument or a single argument,
            // still becomes COLLATE, but with an empty collation string.
            if (node.ArgumentList.Arguments.Count != 2 || node.ArgumentList.Arguments[1] is not SqlArgument argument ||
                argument.Expr is not SqlLiteralExpr literalExpr)
            {
                return EmitCollateFunction(node, string.Empty);
            }

            // Drops the quotes, keeps the text after the last space or '=', and lowercases it,
            // e.g. 'NLS_SORT=French_AI' gives "french_ai".
            var literalValue = literalExpr.Literal.Text.Trim('\'')
                .Split(' ', '=').Last().ToLower(); //French with simgle quote

            bool ai = false;
            bool ci = false;

            CheckForAIorCI(ref literalValue, ref ai, ref ci);


            // Languages missing from the mapping fall back to an empty collation instead of
            // failing.
            if (!LanguageMapping.ContainsKey(literalValue))
            {
                return EmitCollateFunction(node, string.Empty);
            }

            // ok we have the inside language required

            var newValue = GetCollateSpecification(literalValue, ai, ci);
            return EmitCollateFunction(node, newValue);
        }

        private static void CheckForAIorCI(ref string literalValue, ref bool ai, ref bool ci)
        {
            // Only one suffix is removed, so "german_ci" gives "german" with ci set; any other
            // variant ending such as "_m" in "french_m" is then dropped, leaving the language.
            if (literalValue.EndsWith("_ci"))
            {
                ci = true;
                literalValue = literalValue.Substring(0, literalValue.Length - 3);
            }
            else if (literalValue.EndsWith("_ai"))
            {
                ai = true;
                literalValue = literalValue.Substring(0, literalValue.Length - 3);
            }

            var underscore = literalValue.IndexOf('_');
            if (underscore >= 0)
            {
                literalValue = literalValue.Substring(0, underscore);
            }
        }

        private static string GetCollateSpecification(string literalValue, bool ai, bool ci)
        {
            var newValue = LanguageMapping[literalValue];

            // Accent-insensitive also implies case-insensitive and wins when both flags are set,
            // though CheckForAIorCI only ever sets one of them.
            if (ai)
            {
                newValue += "-ai-ci";
            }
            else if (ci)
            {
                newValue += "-ci";
            }

            return newValue;
        }

        /// <summary>
        /// Builds COLLATE(first argument, 'newValue'), always taking the first original argument
        /// and dropping the rest.
        /// </summary>
        private static SqlFunctionExpr EmitCollateFunction(SqlFunctionExpr node,string newValue)
        {
            var emit = SqlEmit.Instance;
            return emit.FunctionExpr(
                name: emit.SingleNameExpr((SqlIdent)"COLLATE"),
                argumentList: emit.ArgumentList(
                        (Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase> { node.ArgumentList.Arguments.First,
                            emit.Argument(emit.LiteralExpr((SqlLiteral)newValue))}
                    )
                );
        }
    }
}
