/*
 * Turns one parsed Redshift COPY into an RSCopyIntoPlan for a Snowflake COPY INTO. BuildPlan reads
 * the source location first. It then walks the options in order: format clauses go to
 * TryMapFormat, and named options go to its own credential, delimiter and format checks or else to
 * TryMapOption. Both helpers append to the plan's FILE_FORMAT option list, to its diagnostics, or
 * to a local list of copy options. A helper that returns false has set UntranslatableReason (or
 * lets BuildPlan set it), and BuildPlan then returns at once. Only after the loop are the
 * delimiter, storage integration, FILE_FORMAT clause and copy options assembled, in that order.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow.Copy;

/// <summary>
/// Plans the Snowflake COPY INTO of a Redshift <c>COPY table FROM location options</c>: its location,
/// runtime target or location, STORAGE_INTEGRATION, FILE_FORMAT and copy options, and the issues
/// of options whose behaviour differs. An option with no Snowflake counterpart declines the plan.
/// </summary>
public static class RSCopyIntoMapper
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>Options that only tune Redshift's load and have no effect to keep.</summary>
    private static readonly HashSet<string> IgnoredOptions = ["COMPUPDATE", "STATUPDATE", "ACCEPTANYDATE", "ROUNDEC", "EXPLICIT_IDS"];

    /// <summary>Credential options, replaced by the location's storage integration.</summary>
    private static readonly HashSet<string> CredentialOptions = ["CREDENTIALS", "ACCESS_KEY_ID", "SECRET_ACCESS_KEY", "SESSION_TOKEN", "WITH CREDENTIALS"];

    /// <summary>The reason a COPY whose target is built at runtime is kept.</summary>
    public static string RuntimeTargetReason(RSCopyFromLocation copy) => RSCopyIntoConstants.RuntimeTargetNotSupportedReason;

    /// <summary>The text of a quoted literal without its quotes ('a''b' gives a'b); other text as it stands.</summary>
    public static string Unquote(string text)
    {
        // Both ends must be single quotes and the text at least two characters long, so a lone
        // quote or an unquoted value such as 5 comes back unchanged. Doubled quotes inside are the
        // SQL escape and collapse to one.
        if (text is { Length: >= 2 } && text[0] == '\'' && text[^1] == '\'')
        {
            return text[1..^1].Replace("''", "'");
        }

        // A null argument gives an empty string, not null.
        return text ?? string.Empty;
    }

    /// <summary>
    /// When UntranslatableReason is set, the plan was returned part-way, before FormatType, the
    /// delimiter and any entry of Options were filled in. FileFormatOptions may already hold
    /// entries from earlier options.
    /// </summary>
    public static RSCopyIntoPlan BuildPlan(RSCopyFromLocation node, ToSnowContext ctx)
    {
        var plan = new RSCopyIntoPlan();
        // A quoted literal location becomes plain text in Location. Otherwise the location is a
        // name, kept as an expression in RuntimeLocation, and that later stops a storage
        // integration from being chosen.
        if (node.Location.HasValue1)
        {
            plan.Location = Unquote(node.Location.Value1.Text);
        }
        else if (node.Location.HasValue2)
        {
            plan.RuntimeLocation = Sql.SingleNameExpr(node.Location.Value2.GetName(NameFormat.SimpleQualified));
        }

        // The target is always a name here, so RuntimeTarget stays unset: a target built at
        // runtime is declined by the callers with RuntimeTargetReason.
        FileType format = FileType.Csv;
        // Holds the raw option text, quotes included, until the FIELD_DELIMITER step unquotes it.
        string? delimiter = null;
        // Set by IAM_ROLE or by any credential option; the credential values themselves are never
        // copied into the plan.
        bool hasCredentials = false;
        // Kept apart from plan.Options so these entries can be appended after STORAGE_INTEGRATION
        // and FILE_FORMAT.
        var copyOptions = new List<ISfCopyIntoOption>();
        foreach (IRSCopyOption option in node.CopyOptions)
        {
            switch (option)
            {
                case RSIamRoleClause:
                    hasCredentials = true;
                    break;
                case RSCopyFormat copyFormat:
                    // format is passed by ref, so a FORMAT AS clause replaces the file type chosen
                    // so far; a later option can still replace it again, and the last one wins.
                    if (!TryMapFormat(copyFormat, plan, copyOptions, ref format))
                    {
                        // TryMapFormat has already set UntranslatableReason, so the remaining
                        // options are not read.
                        return plan;
                    }
                    break;
                case RSCopyOption copyOption:
                    // Upper-casing lets the case-sensitive HashSet lookups and the string
                    // comparisons below match whatever letter case the SQL used.
                    string name = copyOption.Name.GetName(NameFormat.SimpleQualified).ToUpperInvariant();
                    // The value keeps its quotes; each mapping decides for itself whether to
                    // unquote it.
                    string? value = copyOption.Value.HasValue ? copyOption.Value.Value.Text : null;
                    if (CredentialOptions.Contains(name))
                    {
                        hasCredentials = true;
                    }
                    else if (name == "DELIMITER")
                    {
                        delimiter = value;
                    }
                    else if (name == "CSV")
                    {
                        format = FileType.Csv;
                    }
                    else if (name is "JSON" or "PARQUET" or "ORC" or "AVRO")
                    {
                        // A bare format keyword only sets the file type; unlike FORMAT AS JSON, a
                        // bare JSON adds no MATCH_BY_COLUMN_NAME.
                        format = name switch { "JSON" => FileType.Json, "PARQUET" => FileType.Parquet, "ORC" => FileType.Orc, _ => FileType.Avro };
                    }
                    else if (!TryMapOption(name, value, plan, copyOptions))
                    {
                        // The option name goes into the reason, e.g. MANIFEST is neither mapped
                        // nor ignored, so it gives "the option MANIFEST has no Snowflake COPY INTO
                        // equivalent".
                        plan.UntranslatableReason ??= $"the option {name} has no Snowflake COPY INTO equivalent";
                        return plan;
                    }
                    break;
            }
        }

        // Set only after the loop, so a plan declined inside the loop keeps the default
        // FormatType.
        plan.FormatType = format;
        // Redshift reads delimited text with '|' unless told otherwise; CSV defaults to ',' in both.
        if (format == FileType.Csv && (delimiter is not null || !IsCsvFormat(node)))
        {
            // Example traces: with no format option the type stays Csv and IsCsvFormat is false,
            // so RedshiftDefaultDelimiter is used; CSV with no DELIMITER inserts nothing and
            // leaves Snowflake's comma. Index 0 places the delimiter ahead of the options added
            // during the loop.
            plan.FileFormatOptions.Insert(0, NameValue("FIELD_DELIMITER", Sql.LiteralExpr(delimiter is null ? RSCopyIntoConstants.RedshiftDefaultDelimiter : Unquote(delimiter))));
        }

        // A runtime location has no literal text to derive an integration name from, so its
        // credentials are dropped without a STORAGE_INTEGRATION.
        if (hasCredentials && plan.RuntimeLocation is null)
        {
            plan.StorageIntegrationName = RSStorageIntegrationNameBuilder.Build(plan.Location);
            plan.Options.Add(NameValue(RSCopyIntoConstants.StorageIntegrationOption, Sql.SingleNameExpr(plan.StorageIntegrationName)));
        }

        // This must come after every write to plan.FileFormatOptions, including the delimiter
        // insert, because the FILE_FORMAT clause is built from that list here.
        plan.Options.Add(Sf.FileFormatClause(Sf.FileFormat(Sf.FileTypeKeyword(format), plan.FileFormatOptions), true, true));
        // Resulting order of Options: STORAGE_INTEGRATION if present, then FILE_FORMAT, then the
        // copy options in the order of their source options.
        plan.Options.AddRange(copyOptions);
        return plan;
    }

    /// <summary>
    /// True when any option names CSV, either as a bare option or as a FORMAT AS clause, in any
    /// letter case. It only decides whether the default delimiter applies.
    /// </summary>
    private static bool IsCsvFormat(RSCopyFromLocation node)
        => node.CopyOptions.Any(option => option is RSCopyOption o && o.Name.GetName(NameFormat.SimpleQualified).Equals("CSV", System.StringComparison.OrdinalIgnoreCase)
            || option is RSCopyFormat f && f.FormatType.FileFormat.Text.Equals("CSV", System.StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Sets format for the clause, or sets UntranslatableReason and returns false.
    /// </summary>
    private static bool TryMapFormat(RSCopyFormat copyFormat, RSCopyIntoPlan plan, List<ISfCopyIntoOption> copyOptions, ref FileType format)
    {
        string formatName = copyFormat.FormatType.FileFormat.Text.ToUpperInvariant();
        // The clause argument is unquoted before use: for CSV it is the enclosing character, and
        // for JSON it is 'auto' or a JSONPaths file.
        string? argument = copyFormat.Argument.HasValue ? Unquote(copyFormat.Argument.Value.Text) : null;
        switch (formatName)
        {
            case "CSV":
                format = FileType.Csv;
                if (argument is not null)
                {
                    // The CSV argument becomes the optional enclosing character.
                    plan.FileFormatOptions.Add(NameValue("FIELD_OPTIONALLY_ENCLOSED_BY", Sql.LiteralExpr(argument)));
                }
                return true;
            case "JSON":
                format = FileType.Json;
                // 'auto' matches keys to columns by name; a JSONPaths file has no counterpart.
                if (argument is null || argument.StartsWith("auto", System.StringComparison.OrdinalIgnoreCase))
                {
                    copyOptions.Add(NameValue("MATCH_BY_COLUMN_NAME", Sql.SingleNameExpr("CASE_INSENSITIVE")));
                    // For example, FORMAT AS JSON with no argument, or with 'auto', gets the
                    // mixed-case-keys issue; only an argument of exactly 'auto ignorecase', in any
                    // case, avoids it.
                    if (!string.Equals(argument, "auto ignorecase", System.StringComparison.OrdinalIgnoreCase))
                    {
                        plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.CopyJsonAutoMatchesMixedCaseKeys));
                    }
                    return true;
                }
                // Any argument not starting with auto is taken as a JSONPaths file and declines
                // the COPY.
                plan.UntranslatableReason = "a JSONPaths file has no Snowflake COPY INTO equivalent";
                return false;
            case "PARQUET":
                format = FileType.Parquet;
                return true;
            case "ORC":
                format = FileType.Orc;
                return true;
            case "AVRO":
                format = FileType.Avro;
                return true;
            default:
                plan.UntranslatableReason = $"the format {formatName} has no Snowflake COPY INTO equivalent";
                return false;
        }
    }

    /// <summary>Maps one option into the plan's file format or copy options; false when it has no counterpart.</summary>
    private static bool TryMapOption(string name, string? value, RSCopyIntoPlan plan, List<ISfCopyIntoOption> copyOptions)
    {
        // Builds the shared TRUE value for each flag option below.
        SqlExpr True() => Sql.SingleNameExpr(RSCopyIntoConstants.TrueValue);
        switch (name)
        {
            // Cases guarded by a non-null value fall to default when the option has no value.
            // Those names are not in IgnoredOptions, so the whole COPY is then declined.
            case "IGNOREHEADER" when value is not null:
                // The header row count is emitted as written, as a bare name expression.
                plan.FileFormatOptions.Add(NameValue("SKIP_HEADER", Sql.SingleNameExpr(value)));
                return true;
            case "QUOTE" when value is not null:
                plan.FileFormatOptions.Add(NameValue("FIELD_OPTIONALLY_ENCLOSED_BY", Sql.LiteralExpr(Unquote(value))));
                return true;
            case "REMOVEQUOTES":
                plan.FileFormatOptions.Add(NameValue("FIELD_OPTIONALLY_ENCLOSED_BY", Sql.LiteralExpr("\"")));
                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.CopyRemoveQuotesParsedAsEnclosure));
                return true;
            case "DATEFORMAT" when value is not null:
                plan.FileFormatOptions.Add(NameValue("DATE_FORMAT", Sql.LiteralExpr(Unquote(value))));
                return true;
            case "TIMEFORMAT" when value is not null:
                plan.FileFormatOptions.Add(NameValue("TIMESTAMP_FORMAT", Sql.LiteralExpr(Unquote(value))));
                return true;
            case "NULL" when value is not null:
                // The text keeps its quotes inside parentheses, e.g. NULL AS 'NA' gives NULL_IF =
                // ('NA').
                plan.FileFormatOptions.Add(NameValue("NULL_IF", Sql.SingleNameExpr("(" + value + ")")));
                return true;
            case "EMPTYASNULL":
                plan.FileFormatOptions.Add(NameValue("EMPTY_FIELD_AS_NULL", True()));
                return true;
            case "BLANKSASNULL":
                // Maps like EMPTYASNULL, plus an issue for whitespace-only fields.
                plan.FileFormatOptions.Add(NameValue("EMPTY_FIELD_AS_NULL", True()));
                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.CopyBlanksAsNullKeepsWhitespaceFields));
                return true;
            case "TRIMBLANKS":
                plan.FileFormatOptions.Add(NameValue("TRIM_SPACE", True()));
                return true;
            case "ENCODING" when value is not null:
                plan.FileFormatOptions.Add(NameValue("ENCODING", Sql.LiteralExpr(Unquote(value))));
                return true;
            case "ESCAPE":
                // The C# string "\\\\" passes two backslash characters to LiteralExpr.
                plan.FileFormatOptions.Add(NameValue("ESCAPE", Sql.LiteralExpr("\\\\")));
                return true;
            case "FILLRECORD":
                plan.FileFormatOptions.Add(NameValue("ERROR_ON_COLUMN_COUNT_MISMATCH", Sql.SingleNameExpr("FALSE")));
                return true;
            case "GZIP" or "BZIP2" or "ZSTD":
                // Snowflake spells bzip2 compression BZ2; GZIP and ZSTD pass through unchanged.
                plan.FileFormatOptions.Add(NameValue("COMPRESSION", Sql.SingleNameExpr(name == "BZIP2" ? "BZ2" : name)));
                return true;
            case "ACCEPTINVCHARS":
                plan.FileFormatOptions.Add(NameValue("REPLACE_INVALID_CHARACTERS", True()));
                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.CopyAcceptInvCharsReplacementDiffers));
                return true;
            case "TRUNCATECOLUMNS":
                copyOptions.Add(NameValue("TRUNCATECOLUMNS", True()));
                return true;
            case "MAXERROR":
                // MAXERROR 0 is Snowflake's default (abort); more rows skip them as ON_ERROR = CONTINUE does.
                if (value is not null && value.Trim() != "0")
                {
                    copyOptions.Add(NameValue(RSCopyIntoConstants.OnErrorOption, Sql.SingleNameExpr(RSCopyIntoConstants.ContinueValue)));
                }
                return true;
            case "IGNOREALLERRORS":
                copyOptions.Add(NameValue(RSCopyIntoConstants.OnErrorOption, Sql.SingleNameExpr(RSCopyIntoConstants.ContinueValue)));
                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.CopyIgnoreAllErrorsSkipsRowInsteadOfSubstituting));
                return true;
            case "REGION":
                // REGION is dropped from the statement but reported.
                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.CopyRegionRemoved));
                return true;
            default:
                // Load-tuning options in IgnoredOptions return true and vanish silently; any other
                // name returns false and declines the COPY.
                return IgnoredOptions.Contains(name);
        }
    }

    private static SfNameExprValue NameValue(string name, SqlExpr value) => Sf.NameExprValue(Sql.SimpleName(name), true, value);
}
