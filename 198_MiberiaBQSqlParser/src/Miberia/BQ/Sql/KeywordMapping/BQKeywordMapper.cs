using Miberia.BQ.Sql.Ast;
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser.KeywordMapping;

namespace Miberia.BQ.Sql.KeywordMapping
{
    public class BQKeywordMapper : SqlKeywordMapperBase<BQKeywordMapper>
    {
        /// <summary>
        /// Keys pair a token kind from either the dialect parser or the ANSI parser with a category
        /// name that must match what callers pass as enumName; a duplicate key makes the
        /// initializer throw on construction.
        /// </summary>
        protected override Dictionary<(int, string), Enum> TokenToKeyword { get; } = new Dictionary<(int, string), Enum>()
        {
            {(Parser.Tokens._DATETIMETRUNC,"BQTruncOptionKeywords"), BQTruncOptionKeywords._DATETIME},
            {(Parser.Tokens._DATETRUNC,"BQTruncOptionKeywords"), BQTruncOptionKeywords._DATE},
            {(AnsiSql.Parser.Tokens._DAY,"BQTimeKeywords"), BQTimeKeywords._DAY},
            {(AnsiSql.Parser.Tokens._EXCEPT,"BQExceptReplace"), BQExceptReplace._EXCEPT},
            {(AnsiSql.Parser.Tokens._FALSE,"BQPredicates"), BQPredicates._FALSE},
            {(AnsiSql.Parser.Tokens._HOUR,"BQTimeKeywords"), BQTimeKeywords._HOUR},
            {(AnsiSql.Parser.Tokens._MONTH,"BQTimeKeywords"), BQTimeKeywords._MONTH},
            {(AnsiSql.Parser.Tokens._NULL,"BQPredicates"), BQPredicates._NULL},
            {(AnsiSql.Parser.Tokens._REPLACE,"BQExceptReplace"), BQExceptReplace._REPLACE},
            {(Parser.Tokens._BIGDECIMAL,"BQTypeAlias"), BQTypeAlias._BIGDECIMAL},
            {(Parser.Tokens._BIGNUMERIC,"BQTypeAlias"), BQTypeAlias._BIGNUMERIC},
            {(Parser.Tokens._INT64,"BQTypeAlias"), BQTypeAlias._INT64},
            {(Parser.Tokens._FLOAT64,"BQTypeAlias"), BQTypeAlias._FLOAT64},
            {(AnsiSql.Parser.Tokens._STRING,"BQTypeAlias"), BQTypeAlias._STRING},
            {(Parser.Tokens._BYTES,"BQTypeAlias"), BQTypeAlias._BYTES},
            {(Parser.Tokens._TIMESTAMPTRUNC,"BQTruncOptionKeywords"), BQTruncOptionKeywords._TIMESTAMP},
            {(AnsiSql.Parser.Tokens._TRUE,"BQPredicates"), BQPredicates._TRUE},
            {(AnsiSql.Parser.Tokens._UNKNOWN,"BQPredicates"), BQPredicates._UNKNOWN},
            {(AnsiSql.Parser.Tokens._VALUE,"BQStructValue"), BQStructValue._VALUE},
            {(AnsiSql.Parser.Tokens._YEAR,"BQTimeKeywords"), BQTimeKeywords._YEAR},
            {(AnsiSql.Parser.Tokens._INTERVAL,"BQTypeAlias"), BQTypeAlias._INTERVAL},
            {(AnsiSql.Parser.Tokens._JSON,"BQTypeAlias"), BQTypeAlias._JSON},
            {(AnsiSql.Parser.Tokens._MAX,"BQMaxMin"), BQMaxMin._MAX},
            {(AnsiSql.Parser.Tokens._MIN,"BQMaxMin"), BQMaxMin._MIN},
            {(AnsiSql.Parser.Tokens._ADD,"BQAddOrDrop"), BQAddOrDrop._ADD},
            {(AnsiSql.Parser.Tokens._DROP,"BQAddOrDrop"), BQAddOrDrop._DROP},

        };

        public override E GetKeyword<E>(Token token, string enumName)
        {
            // Lookup needs both the token kind and the category name, so the same token maps only
            // within categories listed here; an unlisted pairing, or a name differing in case,
            // returns default(E), the enum's zero value.
            if (!TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword))
                return default(E);
            // The stored value is boxed as Enum, so it is cast through object; if E is not the
            // enum type stored under this key, the unboxing cast throws InvalidCastException.
            return (E)(object)keyword;
        }
    }
}
