/*
 * Translates a parsed token into a Redshift keyword enum value, choosing among several enums by
 * the name of the enum the caller asks for. A single table keyed by token kind plus enum name
 * holds every mapping, and GetKeyword reads it with one dictionary lookup. Token kinds come from
 * three token sets (the shared Tokens, the Pg ones and the RS ones), so a keyword that a base
 * grammar already tokenizes can still map into a Redshift enum. The same token kind can sit under
 * several enum names, as _ALL does under four and _ZSTD under two. The enum name the caller passes
 * decides which value comes back.
 */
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
    /// The collection initializer builds this table once per instance and calls Add for each entry,
    /// so two entries with the same token kind and enum name would throw ArgumentException when the
    /// mapper is constructed. Keys use nameof for the enum name except the serializable and
    /// snapshot entries, which are keyed by the literal string RSSerializableOrSnapshotKeyword, so
    /// a lookup reaches them only when that exact string is passed. Values are stored as boxed Enum
    /// so that members of different enum types fit in one table.
    /// </summary>
    protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } = new()
    {
        { (Tokens._ALL, nameof(RSAllOrDefaultKeywords)), RSAllOrDefaultKeywords.All },
        { (Tokens._ALL, nameof(RSDistSyleOptionKeywords)), RSDistSyleOptionKeywords.All },
        { (Tokens._ALL, nameof(RSForPrivilegeKeywords)), RSForPrivilegeKeywords.All },
        { (Tokens._ALL, nameof(RSAllOrPredicateKeywords)), RSAllOrPredicateKeywords.All },

        { (RSTokens._ASSUMEROLE, nameof(RSActionKeywords)), RSActionKeywords.Assumerole },

        { (RSTokens._AUTO, nameof(RSAutoNone)), RSAutoNone.Auto },
        { (RSTokens._AUTO, nameof(RSDistSyleOptionKeywords)), RSDistSyleOptionKeywords.Auto },

        { (RSTokens._AZ64, nameof(RSEncodingKeywords)), RSEncodingKeywords.Az64 },

        { (RSTokens._BYTEDICT, nameof(RSEncodingKeywords)), RSEncodingKeywords.Bytedict },

        { (RSTokens._CASE_INSENSITIVE, nameof(RSSensitiveOrInsensitiveKeywords)), RSSensitiveOrInsensitiveKeywords.Case_insensitive },
        { (RSTokens._CASE_SENSITIVE, nameof(RSSensitiveOrInsensitiveKeywords)), RSSensitiveOrInsensitiveKeywords.Case_sensitive },

        { (RSTokens._COMPOUND, nameof(RSCompoundInterleavedKeywords)), RSCompoundInterleavedKeywords.Compound },

        { (Tokens._COPY_, nameof(RSForPrivilegeKeywords)), RSForPrivilegeKeywords.Copy },

        { (RSTokens._DATASHARE, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.DataShare },

        { (Tokens._DEFAULT, nameof(RSAllOrDefaultKeywords)), RSAllOrDefaultKeywords.Default },

        { (Tokens._DELTA, nameof(RSEncodingKeywords)), RSEncodingKeywords.Delta },

        { (RSTokens._DELTA32K, nameof(RSEncodingKeywords)), RSEncodingKeywords.Delta32k },

        { (Tokens._DROP, nameof(RSActionKeywords)), RSActionKeywords.Drop },

        { (RSTokens._EVEN, nameof(RSDistSyleOptionKeywords)), RSDistSyleOptionKeywords.Even },

        { (RSTokens._EXPLAIN, nameof(RSExplainOrIgnoreKeywords)), RSExplainOrIgnoreKeywords.Explain },

        { (RSTokens._GB, nameof(RSDataUnitKeywords)), RSDataUnitKeywords.Gb },

        { (Tokens._GROUP, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.Group },

        { (RSTokens._HLLSKETCH, nameof(RSTypeAlias)), RSTypeAlias.Hllsketch },

        { (Tokens._STRING, nameof(RSTypeAlias)), RSTypeAlias.String },

        { (RSTokens._SUPER, nameof(RSTypeAlias)), RSTypeAlias.Super },

        { (RSTokens._IAM_ROLE, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.Iam_role },

        { (Tokens._IGNORE_, nameof(RSExplainOrIgnoreKeywords)), RSExplainOrIgnoreKeywords.Ignore },

        { (RSTokens._INTERLEAVED, nameof(RSCompoundInterleavedKeywords)), RSCompoundInterleavedKeywords.Interleaved },

        { (RSTokens._KB, nameof(RSDataUnitKeywords)), RSDataUnitKeywords.Kb },

        { (Tokens._KEY, nameof(RSDistSyleOptionKeywords)), RSDistSyleOptionKeywords.Key },

        { (RSTokens._LZO, nameof(RSEncodingKeywords)), RSEncodingKeywords.Lzo },

        { (RSTokens._MB, nameof(RSDataUnitKeywords)), RSDataUnitKeywords.Mb },

        { (RSTokens._MODEL, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.Model },

        { (RSTokens._MOSTLY16, nameof(RSEncodingKeywords)), RSEncodingKeywords.Mostly16 },
        { (RSTokens._MOSTLY32, nameof(RSEncodingKeywords)), RSEncodingKeywords.Mostly32 },
        { (RSTokens._MOSTLY8, nameof(RSEncodingKeywords)), RSEncodingKeywords.Mostly8 },

        { (Tokens._NO, nameof(RSYesOrNoKeywords)), RSYesOrNoKeywords.No },

        { (Tokens._NONE, nameof(RSAutoNone)), RSAutoNone.None },

        { (RSTokens._PREDICATE, nameof(RSAllOrPredicateKeywords)), RSAllOrPredicateKeywords.Predicate },

        { (RSTokens._RAW, nameof(RSEncodingKeywords)), RSEncodingKeywords.Raw },

        { (Tokens._ROLE, nameof(RSObjectPrivilegeKeywords)), RSObjectPrivilegeKeywords.Role },

        { (PgTokens._RULE, nameof(RSActionKeywords)), RSActionKeywords.Rule },

        { (RSTokens._RUNLENGTH, nameof(RSEncodingKeywords)), RSEncodingKeywords.RunLength },

        { (Tokens._SERIALIZABLE, "RSSerializableOrSnapshotKeyword"), RSSerializableOrSnapshotKeywords.Serializable },

        { (RSTokens._SNAPSHOT, "RSSerializableOrSnapshotKeyword"), RSSerializableOrSnapshotKeywords.Snapshot },

        { (RSTokens._TB, nameof(RSDataUnitKeywords)), RSDataUnitKeywords.Tb },

        { (RSTokens._TEXT255, nameof(RSEncodingKeywords)), RSEncodingKeywords.Text255 },

        { (RSTokens._TEXT32K, nameof(RSEncodingKeywords)), RSEncodingKeywords.Text32k },

        { (RSTokens._UNLOAD, nameof(RSForPrivilegeKeywords)), RSForPrivilegeKeywords.Unload },

        { (RSTokens._YES, nameof(RSYesOrNoKeywords)), RSYesOrNoKeywords.Yes },

        { (RSTokens._ZSTD, nameof(RSEncodingKeywords)), RSEncodingKeywords.Zstd },

        // --- OnOffOrTrueFalse ---
        { (Tokens._ON, nameof(RSOnOffOrTrueFalseKeywords)), RSOnOffOrTrueFalseKeywords.On },
        { (Tokens._OFF, nameof(RSOnOffOrTrueFalseKeywords)), RSOnOffOrTrueFalseKeywords.Off },
        { (Tokens._TRUE, nameof(RSOnOffOrTrueFalseKeywords)), RSOnOffOrTrueFalseKeywords.True },
        { (Tokens._FALSE, nameof(RSOnOffOrTrueFalseKeywords)), RSOnOffOrTrueFalseKeywords.False },

        // --- UnloadOopt ---
        { (RSTokens._ADDQUOTES, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.AddQuotes },
        { (RSTokens._ALLOWOVERWRITE, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.AllowOverwrite },
        { (RSTokens._BZIP2, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.BZIP2 },
        { (RSTokens._CLEANPATH, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.CleanPath },
        { (PgTokens._DELIMITER, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.Delimiter },
        { (PgTokens._ENCRYPTED, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.Encrypted },
        { (Tokens._ESCAPE, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.Escape },
        { (PgTokens._EXTENSION, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.Extension },
        { (RSTokens._FIXEDWIDTH, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.FixedWidth },
        { (PgTokens._GZIP, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.GZIP },
        { (PgTokens._HEADER, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.Header },
        { (Tokens._MANIFEST, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.Manifest },
        { (RSTokens._MAXFILESIZE, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.MaxFileSize },
        { (Tokens._NULL, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.Null },
        { (Tokens._PARALLEL, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.Parallel },
        { (RSTokens._REGION, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.Region },
        { (RSTokens._ROWGROUPSIZE, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.RowGroupSize },
        { (RSTokens._ZSTD, nameof(RSUnloadOptionKeywords)), RSUnloadOptionKeywords.ZSTD },

        // --- DataFileFormat ---
        { (Tokens._AVRO, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.Avro },
        { (Tokens._ORC, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.Orc },
        { (Tokens._PARQUET, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.Parquet },
        { (RSTokens._RCFILE, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.Rcfile },
        { (RSTokens._SEQUENCEFILE, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.Sequencefile },
        { (RSTokens._TEXTFILE, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.Textfile },
        { (Tokens._CSV, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.Csv },
        { (Tokens._JSON, nameof(RSDataFileFormatKeywords)), RSDataFileFormatKeywords.Json },

        // --- ContinueExitHandler ---
        { (RSTokens._CONTINUE_HANDLER, nameof(RSContinueExitHandlerKeywords)), RSContinueExitHandlerKeywords.Continue_handler },
        { (RSTokens._EXIT_HANDLER, nameof(RSContinueExitHandlerKeywords)), RSContinueExitHandlerKeywords.Exit_handler },
    };

    /// <summary>
    /// Looks up the value that the token stands for within the enum named by enumName. For example,
    /// a token of kind Tokens._ALL with enumName nameof(RSForPrivilegeKeywords) yields
    /// RSForPrivilegeKeywords.All. The same token with nameof(RSEncodingKeywords) has no entry and
    /// yields default(E). Only token.kind is read; the token's text plays no part, so any token
    /// kinds sharing one integer value would resolve alike.
    /// </summary>
    public override E GetKeyword<E>(Token token, string enumName)
    {
        // The cast through object unboxes the stored Enum, so E must be the very enum type stored
        // under that key, or a nullable of it. A different type throws InvalidCastException rather
        // than returning default. A miss returns default(E), which for a plain enum is its zero
        // value and can't be told apart from a member whose value is zero.
        return TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword) ? (E)(object)keyword : default;
    }
}
