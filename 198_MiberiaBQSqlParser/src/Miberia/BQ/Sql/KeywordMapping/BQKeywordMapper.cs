/*
 * Resolves a lexer token to a BigQuery keyword enum value, looked up by the token's kind together
 * with the name of the enum family the caller wants. Token kinds come from both the BigQuery
 * parser's token set and the shared ANSI SQL token set, so one table covers inherited and
 * dialect-specific keywords. GetKeyword reads the table and casts the stored Enum back to the
 * requested type.
 */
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
        /// Keys pair a token kind with a family name, so a token is recognised only for the family
        /// it is listed under. The collection initializer calls Add, so a repeated pair throws when
        /// the table is first built.
        /// </summary>
        protected override Dictionary<(int, string), Enum> TokenToKeyword { get; } = new Dictionary<(int, string), Enum>()
        {
            {(Parser.Tokens._DATETIMETRUNC,"BQTruncOptionKeywords"), BQTruncOptionKeywords.Datetimetrunc},
            {(Parser.Tokens._DATETRUNC,"BQTruncOptionKeywords"), BQTruncOptionKeywords.Datetrunc},
            {(AnsiSql.Parser.Tokens._DAY,"BQTimeKeywords"), BQTimeKeywords.Day},
            {(AnsiSql.Parser.Tokens._EXCEPT,"BQExceptReplace"), BQExceptReplace.Except},
            {(AnsiSql.Parser.Tokens._FALSE,"BQPredicates"), BQPredicates.False},
            {(AnsiSql.Parser.Tokens._HOUR,"BQTimeKeywords"), BQTimeKeywords.Hour},
            {(AnsiSql.Parser.Tokens._MONTH,"BQTimeKeywords"), BQTimeKeywords.Month},
            {(AnsiSql.Parser.Tokens._NULL,"BQPredicates"), BQPredicates.Null},
            {(AnsiSql.Parser.Tokens._REPLACE,"BQExceptReplace"), BQExceptReplace.Replace},
            {(Parser.Tokens._BIGDECIMAL,"BQTypeAlias"), BQTypeAlias.Bigdecimal},
            {(Parser.Tokens._BIGNUMERIC,"BQTypeAlias"), BQTypeAlias.Bignumeric},
            {(Parser.Tokens._INT64,"BQTypeAlias"), BQTypeAlias.Int64},
            {(Parser.Tokens._FLOAT64,"BQTypeAlias"), BQTypeAlias.Float64},
            {(AnsiSql.Parser.Tokens._STRING,"BQTypeAlias"), BQTypeAlias.String},
            {(Parser.Tokens._BYTES,"BQTypeAlias"), BQTypeAlias.Bytes},
            {(Parser.Tokens._TIMESTAMPTRUNC,"BQTruncOptionKeywords"), BQTruncOptionKeywords.Timestamptrunc},
            {(AnsiSql.Parser.Tokens._TRUE,"BQPredicates"), BQPredicates.True},
            {(AnsiSql.Parser.Tokens._UNKNOWN,"BQPredicates"), BQPredicates.Unknown},
            {(AnsiSql.Parser.Tokens._VALUE,"BQStructValue"), BQStructValue.Value},
            {(AnsiSql.Parser.Tokens._YEAR,"BQTimeKeywords"), BQTimeKeywords.Year},
            {(AnsiSql.Parser.Tokens._INTERVAL,"BQTypeAlias"), BQTypeAlias.Interval},
            {(AnsiSql.Parser.Tokens._JSON,"BQTypeAlias"), BQTypeAlias.Json},
            {(AnsiSql.Parser.Tokens._MAX,"BQMaxMin"), BQMaxMin.Max},
            {(AnsiSql.Parser.Tokens._MIN,"BQMaxMin"), BQMaxMin.Min},
            {(AnsiSql.Parser.Tokens._ADD,"BQAddOrDrop"), BQAddOrDrop.Add},
            {(AnsiSql.Parser.Tokens._DROP,"BQAddOrDrop"), BQAddOrDrop.Drop},

        };

        public override E GetKeyword<E>(Token token, string enumName)
        {
            // The family name is compared exactly and case-sensitively. For example, asking for
            // the DAY token under "BQPredicates" misses and returns the enum's zero value.
            if (!TokenToKeyword.TryGetValue((token.kind, enumName), out var keyword))
                return default(E);
            // Unboxing requires E to be the stored value's enum type; asking for MAX under
            // "BQMaxMin" with E as BQTypeAlias throws InvalidCastException.
            return (E)(object)keyword;
        }
    }
}
