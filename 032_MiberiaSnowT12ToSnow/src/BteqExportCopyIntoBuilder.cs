using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Builds the <see cref="SqlStat"/> that materializes a converted
    /// <c>.EXPORT</c> block as a Snowflake
    /// <c>COPY INTO @sc_export_stage/&lt;file&gt; FROM (SELECT …) FILE_FORMAT = (…) HEADER = … SINGLE = TRUE OVERWRITE = TRUE</c>
    /// statement.
    /// </summary>
    internal static class BteqExportCopyIntoBuilder
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// Stage every translated <c>.EXPORT</c> block writes through. The
        /// Snowflake <c>COPY INTO</c> target names the per-export file path
        /// under this stage; the matching <c>GET</c> statement reads from
        /// the same stage.
        /// </summary>
        public const string ExportStageName = "sc_export_stage";

        private const string CompressionOption = "COMPRESSION";
        private const string FieldDelimiterOption = "FIELD_DELIMITER";
        private const string FieldOptionallyEnclosedByOption = "FIELD_OPTIONALLY_ENCLOSED_BY";
        private const string RecordDelimiterOption = "RECORD_DELIMITER";
        private const string NullIfOption = "NULL_IF";
        private const string EscapeUnenclosedFieldOption = "ESCAPE_UNENCLOSED_FIELD";
        private const string HeaderOption = "HEADER";
        private const string SingleOption = "SINGLE";
        private const string OverwriteOption = "OVERWRITE";
        private const string DefaultRecordDelimiter = "\\n";
        private const string TrueLiteral = "TRUE";
        private const string FalseLiteral = "FALSE";
        private const string NoneLiteral = "NONE";

        public static SqlStat Build(BteqExportInfo exportInfo)
        {
            ArgumentNullException.ThrowIfNull(exportInfo);

            var statementBuilder = new SfStat.Builder { Semicolon = true };
            var copyIntoBuilder = statementBuilder.GetStatBuilder<SfCopyInto, SfCopyInto.Builder>(SfCopyInto.Factory);
            copyIntoBuilder.TargetName = BuildStageTargetName(exportInfo);
            copyIntoBuilder.SetSourceBuilder(BuildSourceFromBoundSelect(exportInfo));
            copyIntoBuilder.Options = BuildCopyOptions(exportInfo);
            return statementBuilder.Build();
        }

        /// <summary>
        /// Synthesizes the <c>@sc_export_stage/&lt;file&gt;</c> target
        /// reference the COPY INTO writes through and the matching
        /// <c>GET</c> reads through (via <c>BteqExportGetEmitter</c>).
        /// The literal stage name is <see cref="ExportStageName"/>; the
        /// path carries the per-export file name.
        /// </summary>
        private static SqlName BuildStageTargetName(BteqExportInfo exportInfo)
        {
            return Sql.SimpleName(Sql.Ident($"@{ExportStageName}/{exportInfo.SnowflakeFileName}"));
        }

        /// <summary>
        /// Wraps the already-bound SELECT in a parenthesized subquery,
        /// applying the export's row limit when one is set.
        /// </summary>
        private static SfCopyIntoFromClause.Builder BuildSourceFromBoundSelect(
            BteqExportInfo exportInfo)
        {
            var subQueryBuilder = new SqlSubQuery.Builder
            {
                Lpar = true,
                Rpar = true,
            };
            var queryBuilder = subQueryBuilder.GetQueryExpressionBuilder<SfQuerySyntax, SfQuerySyntax.Builder>(SfQuerySyntax.Factory);
            queryBuilder.Query = (ISqlQuery)exportInfo.BoundSelect;
            // When a row limit is set, the limited query replaces the bound SELECT; otherwise the
            // bound SELECT is unloaded as is.
            if (exportInfo.LimitRowCount is int rowCount)
            {
                queryBuilder.Query = (ISqlQuery)BteqExportRowLimitPlanner.Apply(exportInfo.BoundSelect, rowCount);
            }

            var sourceBuilder = new SfCopyIntoFromClause.Builder();
            sourceBuilder.SetSubQueryBuilder(subQueryBuilder);
            return sourceBuilder;
        }

        private static List<ISfCopyIntoOption> BuildCopyOptions(BteqExportInfo exportInfo)
        {
            // The format list always carries these four options in this order; NULL_IF and
            // ESCAPE_UNENCLOSED_FIELD are only appended after them, and only when null text is
            // set.
            var formatOptions = new List<SqlNameExprValue>
            {
                IdentifierOption(CompressionOption, NoneLiteral),
                ExprOption(FieldDelimiterOption, FieldDelimiterValue(exportInfo.FieldDelimiter)),
                IdentifierOption(FieldOptionallyEnclosedByOption, NoneLiteral),
                LiteralOption(RecordDelimiterOption, DefaultRecordDelimiter),
            };

            // A null NullString leaves NULL_IF out entirely, so Snowflake's default null handling
            // applies; an empty string still emits NULL_IF with that value.
            if (exportInfo.NullString != null)
            {
                // The null text is escaped before it becomes a literal, so quotes or backslashes
                // in it do not end the string early.
                var escapedNullString = exportInfo.NullString.EscapeForSnowflakeStringLiteral();
                var nullStringValue = Sql.LiteralExpr(escapedNullString);
                List<SqlExpr> nullStringArguments =
                [
                    nullStringValue,
                ];
                var nullStringSequence = Sql.ParenthesizedExpr(nullStringArguments);
                formatOptions.Add(ExprOption(NullIfOption, nullStringSequence));
                // Unescaped unloading is requested only when the null text could otherwise be
                // rewritten on output, so it still matches the configured marker in the file.
                if (NullTextNeedsUnescapedUnload(exportInfo.NullString, exportInfo.FieldDelimiter))
                {
                    formatOptions.Add(IdentifierOption(EscapeUnenclosedFieldOption, NoneLiteral));
                }
            }

            var fileFormatClause = Sf.FileFormatClause(
                Sf.FileFormat(
                    Sf.FileTypeKeyword(FileType.Csv),
                    formatOptions),
                true,
                true);

            // SINGLE = TRUE writes one file at the staged path the GET reads, and OVERWRITE = TRUE
            // lets a rerun replace the file left by an earlier run.
            return
            [
                fileFormatClause,
                IdentifierOption(HeaderOption, exportInfo.EmitHeader ? TrueLiteral : FalseLiteral),
                IdentifierOption(SingleOption, TrueLiteral),
                IdentifierOption(OverwriteOption, TrueLiteral),
            ];
        }

        /// <summary>
        /// True when the null text holds a backslash or contains the field delimiter. For example,
        /// with delimiter "|" and null text "a|b" this returns true; with "NULL" and "|" it returns
        /// false.
        /// </summary>
        private static bool NullTextNeedsUnescapedUnload(string nullString, string? fieldDelimiter)
        {
            if (nullString.Contains('\\'))
            {
                return true;
            }

            // An empty or null delimiter never matches, since every string contains the empty
            // string and the check would always pass.
            return fieldDelimiter is { Length: > 0 } && nullString.Contains(fieldDelimiter);
        }

        /// <summary>
        /// Bare <c>NONE</c> literal denotes "no field delimiter" in the
        /// emitted form; surface it as a single name reference rather
        /// than a quoted string so the serializer renders <c>NONE</c>
        /// without quotes.
        /// </summary>
        private static SqlExpr FieldDelimiterValue(string? fieldDelimiter)
        {
            // A null delimiter means no delimiter and is rendered as a bare NONE; any other value,
            // the empty string included, becomes a quoted literal.
            if (fieldDelimiter is null)
            {
                return Sql.SingleNameExpr(NoneLiteral);
            }

            return Sql.LiteralExpr(fieldDelimiter);
        }

        /// <summary>
        /// The value is emitted as a bare name, so keywords such as TRUE, FALSE and NONE come out
        /// unquoted.
        /// </summary>
        private static SfNameExprValue IdentifierOption(string optionName, string identifierValue)
        {
            return Sf.NameExprValue(
                Sql.SimpleName(optionName),
                equal: true,
                value: Sql.SingleNameExpr(identifierValue));
        }

        /// <summary>
        /// The value is emitted as a quoted string literal, as RECORD_DELIMITER needs.
        /// </summary>
        private static SfNameExprValue LiteralOption(string optionName, string literalValue)
        {
            return Sf.NameExprValue(
                Sql.SimpleName(optionName),
                equal: true,
                value: Sql.LiteralExpr(literalValue));
        }

        private static SfNameExprValue ExprOption(string optionName, SqlExpr optionValue)
        {
            return Sf.NameExprValue(
                Sql.SimpleName(optionName),
                equal: true,
                value: optionValue);
        }
    }
}
