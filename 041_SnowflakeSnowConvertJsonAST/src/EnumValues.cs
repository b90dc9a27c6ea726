namespace Snowflake.SnowConvert.Json.AST
{
    /// <summary>
    /// Keywords within Json grammar
    /// </summary>
    internal static class EnumValues
    {
        // <summary>
        // Get the equivalent text of a keyword.
        // </summary>
        // <param name="kind">The keyword to get the text</param>
        // <returns>Keyword text</returns>
        private static string GetText(Keyword kind) {
			// Keyword values index KeywordTexts directly, so the enum order must match the array
			// order.
			int num = (int)kind;
			// Rejects values outside the array, such as casts of unknown integers, instead of
			// letting an index error escape.
			if (num < 0 || num >= KeywordTexts.Length)
			{
				throw new System.InvalidOperationException(string.Empty);
			}
			return KeywordTexts[num];
		}

        // <summary>
        // Get the equivalent text of a punctuator.
        // </summary>
        // <param name="kind">The punctuator to get the text</param>
        // <returns>Punctuator text</returns>
        private static string GetText(Punctuator kind)
        {
            string result = null;
            switch (kind)
            {
                case Punctuator.Comma:
                    result = ",";
                    break;
                case Punctuator.Lbrace:
                    result = "{";
                    break;
                case Punctuator.Rbrace:
                    result = "}";
                    break;
                case Punctuator.Lbracket:
                    result = "[";
                    break;
                case Punctuator.Rbracket:
                    result = "]";
                    break;
                case Punctuator.Colon:
                    result = ":";
                    break;
                default:
                    // Any punctuator without a case throws, so a new enum member needs a case
                    // added here.
                    throw new System.InvalidOperationException();
            }
            return result;
        }

        // <summary>
        // Convert a Kind into its string equivalent
        // </summary>
        // <returns>A string representing the Keyword</returns>
        public static string ToText(this Keyword kw) {
            return GetText(kw);
        }

        // <summary>
        // Convert a punctuator Kind into its string equivalent
        // </summary>
        // <returns>A string representing the punctuator</returns>
        public static string ToText(this Punctuator pt)
        {
            return GetText(pt);
        }

        /// <summary>
        /// Indexed by the Keyword value; entries must stay in the same order as the enum.
        /// </summary>
        private static readonly string[] KeywordTexts = {
			"true", 
			"false", 
			"null"
		};

	}
}
