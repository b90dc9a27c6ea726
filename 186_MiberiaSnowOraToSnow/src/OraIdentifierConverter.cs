/*
 * Configures an identifier converter for Oracle sources against Snowflake reserved keywords.
 * Reserved words get a suffix whatever their keyword context, dollar signs are replaced, and no
 * extra valid characters are declared. The target language comes from the migration data service's
 * procedure target language.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow
{
    [Export]
    public class OraIdentifierConverter: IdentifierConverter
    {
        [ImportingConstructor]
        public OraIdentifierConverter(IEwiProcessor ewiProcessor, IMigrationDataService migrationDataService) : base ( ewiProcessor, migrationDataService.ProcedureTargetLanguage, SourceLanguage.Oracle)
        {

        }

        public override IReservedKeywordsInformation ReservedKeywordsInformation => SnowflakeReservedKeywords.Instance;

        public override ReservedKeywordConversionBehaviors ReservedKeywordConversion => ReservedKeywordConversionBehaviors.AddSuffixToFix | ReservedKeywordConversionBehaviors.IgnoreKeywordContext;
        
        public override InvalidCharactersConversionBehaviors InvalidCharactersConversion => InvalidCharactersConversionBehaviors.ReplaceDollarSign;

        public override string OutputLanguageValidIdentCharacters => string.Empty;

        protected override string TransformToUpperCase(string keyword)
        {
            // A double-quoted identifier keeps its case, because quoting makes SQL names
            // case-sensitive. For example, "myCol" stays "myCol", while myCol becomes MYCOL.
            if (keyword.StartsAndEndsWithDoubleQuotes())
            {
                return keyword;
            }
            return keyword.ToUpper();
        }
    }
}
