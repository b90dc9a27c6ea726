/*
 * Fixes IdentifierConverter's behaviour for procedural code. The target decides whether reserved
 * words come from the Snowflake Scripting list or the JavaScript list, and the source language
 * decides how double quotes are removed. '#' is mapped to _HASHTAG_ (Transact '@' is dropped),
 * keywords get a leading underscore, and other invalid characters become UTF-8 hex codes. The
 * overrides are get-only, so assigning these properties through the base setters does not change
 * what they return.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common;

[Export("ProceduralIdentifierConverter", typeof(IdentifierConverter))]
public class ProceduralIdentifierConverter : IdentifierConverter
{
    /// <summary>
    /// Left null until first read, then built once and reused.
    /// </summary>
    private Dictionary<string, string> characterMappings;

    [ImportingConstructor]
    public ProceduralIdentifierConverter(IEwiProcessor ewiProcessor, IMigrationDataService migrationDataService, SourceLanguage language) : base(ewiProcessor, migrationDataService.ProcedureTargetLanguage, language)
    {
        characterMappings = null;
    }

    public override IReservedKeywordsInformation ReservedKeywordsInformation => ToSnowScript ? SnowflakeScriptingReservedKeywords.Instance : JavaScriptReservedKeywords.Instance;

    /// <summary>
    /// Only Oracle and PostgreSQL keep case when quotes are removed. Every other language, listed
    /// or not, is upper-cased.
    /// </summary>
    public override DoubleQuotesConversionBehavior DoubleQuotesConversion =>
        Language switch
        {
            SourceLanguage.Oracle => DoubleQuotesConversionBehavior.RemoveCaseSensitive,
            SourceLanguage.PostgreSQL => DoubleQuotesConversionBehavior.RemoveCaseSensitive,
            SourceLanguage.Teradata => DoubleQuotesConversionBehavior.RemoveCaseInsensitive,
            SourceLanguage.Transact => DoubleQuotesConversionBehavior.RemoveCaseInsensitive,
            _ => DoubleQuotesConversionBehavior.RemoveCaseInsensitive
        };

    public override IDictionary<string, string> CharacterMappings
    {
        get
        {
            if (characterMappings == null)
            {
                characterMappings = new() {
                    { "#", "_HASHTAG_"}
                };
                // In the mapping step, Transact "@my#var" becomes "my_HASHTAG_var"; for other
                // languages the "@" is kept.
                if (Language == SourceLanguage.Transact)
                    characterMappings.Add("@", string.Empty);
            }
            return characterMappings;
        }
    }

    public override InvalidCharactersConversionBehaviors InvalidCharactersConversion => InvalidCharactersConversionBehaviors.RenameWithUtfCode;
    public override ReservedKeywordConversionBehaviors ReservedKeywordConversion => ReservedKeywordConversionBehaviors.AddUnderscore;
}
