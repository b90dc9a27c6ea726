using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.RS.Sql.Ast;
using PgTokens = Miberia.Pg.Sql.Parser.Tokens;
using RSTokens = Miberia.RS.Sql.Parser.Tokens;

namespace Miberia.RS.Sql.KeywordMapping;

/// <summary>
/// Redshift keyword mapper. Maps tokens to RS keyword enumerations.
/// </summary>
public class RSKeywordMapper : SqlKeywordMapperBase<RSKeywordMapper>
{
    /// <summary>
    /// Keys pair a token kind with the name of the expected keyword group, so one token can map to
    /// different values by context: ALL resolves to four different enums and AUTO to two, depending
    /// on which group the caller asks for. Each (kind, name) pair must stay unique, since a
    /// duplicate key makes the collection initializer throw when the dictionary is built. Token
    /// kinds come from three token classes (Tokens, PgTokens, RSTokens); two entries from different
    /// classes that happen to share an integer value would collide here in the same way. The group
    /// name is compared as an exact, case-sensitive string. Most entries use nameof so the key
    /// follows a rename of the enum; the two entries for SERIALIZABLE and SNAPSHOT use the literal
    /// "RSSerializableOrSnapshotKeyword", which is not the enum's name, so a caller passing
    /// nameof(RSSerializableOrSnapshotKeywords) gets no match for them. ZSTD appears twice on
    /// purpose, once as a column encoding and once as an unload option, each returning its own enum
    /// value.
    /// </summary>
    protected override Dictionary<(int kind, string enumName), Enum> TokenToKeyword { get; } = new()
    {
        { (Tokens._ALL, nameof(RSAllOrDefaultKeywords)), RSAllOrDefaultKeywords.ALL_ },
        { (Tokens._ALL, nameof(RSDistSyleOptionKeywords)), RSDistSyleOptionKeywords.ALL_ },
        { (Tokens._ALL, nameof(RSForPrivilegeKeywords)), RSForPrivilegeKeywords.ALL_ },
        { (Tokens._ALL, nameof(RSAllOrPredicateKeywords)), RSAllOrPredicateKeywords.ALL_ },

        { (RSTokens._ASSUMEROLE, nameof(RSActionKeywords)), RSActionKeywords.ASSUMEROLE },

        { (RSTokens._AUTO, nameof(RSAutoNone)), RSAutoNone.AUTO_ },
        { (RSTokens._AUTO, nameof(RSDistSyleOptionKeywords)), RSDistSyleOptionKeywords.AUTO_ },

        { (RSTokens._AZ64, nameof(RSEncodingKeywords)), RSEncodingKeywords.AZ64 },

        { (RSTokens._BYTEDICT, nameof(RSEncodingKeywords)), RSEncodingKeywords.BYTEDICT_ },

        { (RSTokens._CASE_INSENSITIVE, nameof(RSSensitiveOrInsensitiveKeywords)), RSSensitiveOrInsensitiveKeywords.INSENSITIVE_ },
        { (RSTokens._CASE_SENSITIVE, nameof(RSSensitiveOrInsensitiveKeywords)), RSSensitiveOrInsensitiveKeywords.SENSITIVE_ },

        { (RSTokens._COMPOUND, nameof(RSCompoundInterleavedKeywords)), RSCompoundInterleavedKeywords.COMPOUND_ },

        { (Tokens._COPY_, nameof(RSForPrivilegeKeywords)), RSForPrivilegeKeywords.COPY_ },

        { (RSTokens._DATASHARE, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.DATASHARE_ },

        { (Tokens._DEFAULT, nameof(RSAllOrDefaultKeywords)), RSAllOrDefaultKeywords.DEFAULT_ },

        { (Tokens._DELTA, nameof(RSEncodingKeywords)), RSEncodingKeywords.DELTA },

        { (RSTokens._DELTA32K, nameof(RSEncodingKeywords)), RSEncodingKeywords.DELTA32K },

        { (Tokens._DROP, nameof(RSActionKeywords)), RSActionKeywords.DROP },

        { (RSTokens._EVEN, nameof(RSDistSyleOptionKeywords)), RSDistSyleOptionKeywords.EVEN_ },

        { (RSTokens._EXPLAIN, nameof(RSExplainOrIgnoreKeywords)), RSExplainOrIgnoreKeywords.EXPLAIN },

        { (RSTokens._GB, nameof(RSDataUnitKeywords)), RSDataUnitKeywords.GB },

        { (Tokens._GROUP, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.GROUP_ },

        { (RSTokens._HLLSKETCH, nameof(RSTypeAlias)), RSTypeAlias.HLLSKETCH_ },

        { (Tokens._STRING, nameof(RSTypeAlias)), RSTypeAlias.STRING_ },

        { (RSTokens._SUPER, nameof(RSTypeAlias)), RSTypeAlias.SUPER_ },

        { (RSTokens._IAM_ROLE, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.IAM_ROLE_ },

        { (Tokens._IGNORE_, nameof(RSExplainOrIgnoreKeywords)), RSExplainOrIgnoreKeywords.IGNORE_ },

        { (RSTokens._INTERLEAVED, nameof(RSCompoundInterleavedKeywords)), RSCompoundInterleavedKeywords.INTERLEAVED },

        { (RSTokens._KB, nameof(RSDataUnitKeywords)), RSDataUnitKeywords.KB },

        { (Tokens._KEY, nameof(RSDistSyleOptionKeywords)), RSDistSyleOptionKeywords.KEY_ },

        { (RSTokens._LZO, nameof(RSEncodingKeywords)), RSEncodingKeywords.LZO },

        { (RSTokens._MB, nameof(RSDataUnitKeywords)), RSDataUnitKeywords.MB },

        { (RSTokens._MODEL, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.MODEL_ },

        { (RSTokens._MOSTLY16, nameof(RSEncodingKeywords)), RSEncodingKeywords.MOSTLY16 },
        { (RSTokens._MOSTLY32, nameof(RSEncodingKeywords)), RSEncodingKeywords.MOSTLY32 },
        { (RSTokens._MOSTLY8, nameof(RSEncodingKeywords)), RSEncodingKeywords.MOSTLY8 },

        { (Tokens._NO, nameof(RSYesOrNoKeywords)), RSYesOrNoKeywords.NO_ },

        { (Tokens._NONE, nameof(RSAutoNone)), RSAutoNone.NONE_ },

        { (RSTokens._PREDICATE, nameof(RSAllOrPredicateKeywords)), RSAllOrPredicateKeywords.PREDICATE_ },

        { (RSTokens._RAW, nameof(RSEncodingKeywords)), RSEncodingKeywords.RAW },

        { (Tokens._ROLE, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.ROLE_ },

        { (PgTokens._RULE, nameof(RSActionKeywords)), RSActionKeywords.RULE },

        { (RSTokens._RUNLENGTH, nameof(RSEncodingKeywords)), RSEncodingKeywords.RUNLENGTH },

        { (Tokens._SERIALIZABLE, "RSSerializableOrSnapshotKeyword"), RSSerializableOrSnapshotKeywords.SERIALIZABLE },

        { (RSTokens._SNAPSHOT, "RSSerializableOrSnapshotKeyword"), RSSerializableOrSnapshotKeywords.SNAPSHOT_ },

        { (RSTokens._TB, nameof(RSDataUnitKeywords)), RSDataUnitKeywords.TB },

        { (RSTokens._TEXT255, nameof(RSEncodingKeywords)), RSEncodingKeywords.TEXT255 },

        { (RSTokens._TEXT32K, nameof(RSEncodingKeywords)), RSEncodingKeywords.TEXT32K },

        { (RSTokens._UNLOAD, nameof(RSForPrivilegeKeywords)), RSForPrivilegeKeywords.UNLOAD_ },

        { (RSTokens._YES, nameof(RSYesOrNoKeywords)), RSYesOrNoKeywords.YES_ },

        { (RSTokens._ZSTD, nameof(RSEncodingKeywords)), RSEncodingKeywords.ZSTD },

        // --- OnOffOrTrueFalse ---
        { (Tokens._ON, nameof(RSOnOffOrTrueFalseKeywords)), RSOnOffOrTrueFalseKeywords.ON_ },
        { (Tokens._OFF, nameof(RSOnOffOrTrueFalseKeywords)), RSOnOffOrTrueFalseKeywords.OFF_ },
        { (Tokens._TRUE, nameof(RSOnOffOrTrueFalseKeywords)), RSOnOffOrTrueFalseKeywords.TRUE_ },
        { (Tokens._FALSE, nameof(RSOnOffOrTrueFalseKeywords)), RSOnOffOrTrueFalseKeywords.FALSE_ },

        // --- UnloadOopt ---
        { (RSTokens._ADDQUOTES, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.ADDQUOTES },
        { (RSTokens._ALLOWOVERWRITE, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.ALLOWOVERWRITE },
        { (RSTokens._BZIP2, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.BZIP2 },
        { (RSTokens._CLEANPATH, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.CLEANPATH },
        { (PgTokens._DELIMITER, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.DELIMITER_ },
        { (PgTokens._ENCRYPTED, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.ENCRYPTED_ },
        { (Tokens._ESCAPE, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.ESCAPE_ },
        { (PgTokens._EXTENSION, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.EXTENSION_ },
        { (RSTokens._FIXEDWIDTH, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.FIXEDWIDTH_ },
        { (PgTokens._GZIP, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.GZIP_ },
        { (PgTokens._HEADER, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.HEADER_ },
        { (Tokens._MANIFEST, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.MANIFEST_ },
        { (RSTokens._MAXFILESIZE, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.MAXFILESIZE_ },
        { (Tokens._NULL, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.NULL_ },
        { (Tokens._PARALLEL, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.PARALLEL_ },
        { (RSTokens._REGION, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.REGION_ },
        { (RSTokens._ROWGROUPSIZE, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.ROWGROUPSIZE_ },
        { (RSTokens._ZSTD, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.ZSTD_ },

        // --- DataFileFormat ---
        { (Tokens._AVRO, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.AVRO },
        { (Tokens._ORC, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.ORC },
        { (Tokens._PARQUET, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.PARQUET },
        { (RSTokens._RCFILE, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.RCFILE },
        { (RSTokens._SEQUENCEFILE, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.SEQUENCEFILE },
        { (RSTokens._TEXTFILE, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.TEXTFILE },
        { (Tokens._CSV, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.CSV },
        { (Tokens._JSON, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.JSON },

        // --- ContinueExitHandler ---
        { (RSTokens._CONTINUE_HANDLER, nameof(RSContinueExitHandlerKeywords)), RSContinueExitHandlerKeywords.CONTINUE_ },
        { (RSTokens._EXIT_HANDLER, nameof(RSContinueExitHandlerKeywords)), RSContinueExitHandlerKeywords.EXIT_ },
    };

    /// <summary>
    /// Looks up the keyword for the token's kind within the named group. A pair with no entry
    /// returns default(E), which for an enum is the member whose value is zero, so callers cannot
    /// tell "no match" from a real keyword stored at zero unless their enums reserve that value.
    /// For example, asking for (ZSTD, "RSUnloadOptionKeywords") gives RSUnloadOptionKeywords.ZSTD_,
    /// while asking for (ZSTD, "RSDataUnitKeywords") gives default.
    /// </summary>
    public override E GetKeyword<E>(Token token, string enumName)
    {
        // The stored value is typed as Enum, so it is unboxed through object into E. This only
        // succeeds when E is exactly the enum type stored under that group name. If the name and E
        // disagree, the cast throws InvalidCastException instead of returning default.
        return TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword) ? (E)(object)keyword : default;
    }
}
