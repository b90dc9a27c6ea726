/*
 * Turns one parsed Redshift UNLOAD into an RSUnloadCopyIntoPlan for a Snowflake COPY INTO a
 * location. BuildPlan walks the options first. It collects format, delimiter, PARALLEL,
 * ALLOWOVERWRITE, EXTENSION and PARTITION BY in locals, and writes direct mappings into the plan's
 * FILE_FORMAT list, a local copy-option list or the diagnostics. After the loop it settles the
 * clashes between those settings, then assembles Options in a fixed order. Unlike the COPY mapper
 * it never declines the statement: an option without a counterpart is dropped with an issue.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.RSToSnow.Copy;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow.Unload;

/// <summary>Plan of one <c>UNLOAD</c> written as <c>COPY INTO 'destination' FROM (query)</c>.</summary>
public class RSUnloadCopyIntoPlan : RSCopyIntoPlanBase
{
    /// <summary>The unquoted TO path.</summary>
    public string Destination { get; set; } = string.Empty;
}

/// <summary>
/// Maps a Redshift <c>UNLOAD ... TO path [IAM_ROLE] [options]</c> to the options of a Snowflake
/// <c>COPY INTO &lt;location&gt;</c>: STORAGE_INTEGRATION, FILE_FORMAT, HEADER, OVERWRITE, SINGLE,
/// MAX_FILE_SIZE, FILE_EXTENSION and PARTITION_BY, with an issue for each option that changes or
/// has no counterpart.
/// </summary>
public static class RSUnloadCopyIntoMapper
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>Snowflake's largest MAX_FILE_SIZE (5 GB).</summary>
    private const long MaxFileSizeLimit = 5L * 1024 * 1024 * 1024;

    public static RSUnloadCopyIntoPlan BuildPlan(RSUnload node)
    {
        var plan = new RSUnloadCopyIntoPlan { Destination = RSCopyIntoMapper.Unquote(node.ObjectPath.Text) };
        FileType format = FileType.Csv;
        // csv records whether any FORMAT AS CSV appeared, separately from format, because it alone
        // decides whether the default delimiter applies.
        bool csv = false, single = false, overwrite = false;
        string? delimiter = null, extension = null;
        SqlExpr? partitionBy = null;
        bool partitionInclude = false;
        var copyOptions = new List<ISfCopyIntoOption>();

        foreach (IRSUnloadOption option in node.UnloadOptions)
        {
            switch (option)
            {
                case RSUnloadFormat unloadFormat:
                    string formatName = unloadFormat.FormatType.FileFormat.Text.ToUpperInvariant();
                    csv |= formatName == "CSV";
                    // Only JSON and PARQUET change the file type; CSV and any other format name
                    // give Csv, and the last format clause wins.
                    format = formatName switch { "JSON" => FileType.Json, "PARQUET" => FileType.Parquet, _ => FileType.Csv };
                    break;
                case RSPartitionBy partition:
                    partitionBy = PartitionExpression(partition);
                    // Only the presence of the INCLUDE keyword is recorded.
                    partitionInclude = partition.Include.HasValue;
                    break;
                case RSParallelOption parallel:
                    // OFF or FALSE requests a single file; because of |=, a later ON or TRUE does
                    // not undo an earlier OFF.
                    single |= parallel.OnOffOrTrueFalseKeyword.Text.ToUpperInvariant() is "OFF" or "FALSE";
                    break;
                case RSUnloadOptionWithKeyword keywordOption:
                    string name = keywordOption.Keyword.Text.ToUpperInvariant();
                    // Options other than the literal-value kind give null here, so the
                    // value-guarded cases below treat them as having no value.
                    string? value = (keywordOption as RSUnloadOptionAsLiteralValue)?.Value.Text;
                    switch (name)
                    {
                        case "DELIMITER": delimiter = value; break;
                        case "HEADER": copyOptions.Add(NameValue("HEADER", Sql.SingleNameExpr("TRUE"))); break;
                        case "ALLOWOVERWRITE": overwrite = true; break;
                        case "EXTENSION": extension = value; break;
                        case "ADDQUOTES": plan.FileFormatOptions.Add(NameValue("FIELD_OPTIONALLY_ENCLOSED_BY", Sql.LiteralExpr("\""))); break;
                        case "ESCAPE": plan.FileFormatOptions.Add(NameValue("ESCAPE", Sql.LiteralExpr("\\\\"))); break;
                        // The text keeps its quotes inside parentheses. NULL with no value falls
                        // to default and is reported as unsupported.
                        case "NULL" when value is not null: plan.FileFormatOptions.Add(NameValue("NULL_IF", Sql.SingleNameExpr("(" + value + ")"))); break;
                        case "GZIP" or "BZIP2" or "ZSTD":
                            plan.FileFormatOptions.Add(NameValue("COMPRESSION", Sql.SingleNameExpr(name == "BZIP2" ? "BZ2" : name)));
                            break;
                        case "MAXFILESIZE" when value is not null:
                            // The forced cast relies on value being non-null, which only the
                            // literal-value kind produces. When no unit is given, it counts as MB.
                            string unit = (keywordOption as RSUnloadOptionAsLiteralValue)!.UnitKeyword.HasValue
                                ? ((RSUnloadOptionAsLiteralValue)keywordOption).UnitKeyword.Value.Text.ToUpperInvariant() : "MB";
                            // Example traces: 100 MB gives 104857600 bytes, while 6 GB gives
                            // 6442450944, above the 5368709120 limit, so the issue is raised
                            // instead. An unparsable number also raises it, and any unit other
                            // than GB is read as MB.
                            if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal size)
                                && size * (unit == "GB" ? 1024m * 1024 * 1024 : 1024m * 1024) is var bytes && bytes <= MaxFileSizeLimit)
                            {
                                // Casting to long drops any fraction of a byte.
                                copyOptions.Add(NameValue("MAX_FILE_SIZE", Sql.SingleNameExpr(((long)bytes).ToString(System.Globalization.CultureInfo.InvariantCulture))));
                            }
                            else
                            {
                                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.UnloadMaxFileSizeNotRepresentable));
                            }
                            break;
                        default:
                            // MANIFEST, ENCRYPTED, REGION, CLEANPATH, ROWGROUPSIZE, FIXEDWIDTH ...
                            plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.UnloadOptionNotSupportedInSnowflake, name));
                            break;
                    }
                    break;
            }
        }

        plan.FormatType = format;
        // These clashes are settled before the extension check and the final OVERWRITE and SINGLE
        // emits, which read the cleared flags.
        if (partitionBy is not null)
        {
            if (!partitionInclude)
            {
                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.UnloadPartitionColumnsKeptInUnloadedData));
            }

            // Snowflake refuses OVERWRITE and SINGLE beside PARTITION_BY.
            if (overwrite)
            {
                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.UnloadOverwriteRemovedBesidePartitionBy));
                overwrite = false;
            }

            if (single)
            {
                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.UnloadOptionRejectedWithPartitionBy, "PARALLEL OFF"));
                single = false;
            }
        }

        // Redshift unloads delimited text with '|' unless told otherwise; CSV defaults to ','.
        if (format == FileType.Csv && (delimiter is not null || !csv))
        {
            plan.FileFormatOptions.Insert(0, NameValue("FIELD_DELIMITER",
                Sql.LiteralExpr(delimiter is null ? RSCopyIntoConstants.RedshiftDefaultDelimiter : RSCopyIntoMapper.Unquote(delimiter))));
        }

        if (extension is not null)
        {
            // A single file is written under the destination name as given, so no extension is added.
            if (single)
            {
                // With PARTITION BY, single was already cleared above, so in that case the
                // extension is kept.
                plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.UnloadFileExtensionIgnoredBesideSingleFile));
            }
            else
            {
                plan.FileFormatOptions.Add(NameValue("FILE_EXTENSION", Sql.LiteralExpr(RSCopyIntoMapper.Unquote(extension))));
            }
        }

        // Only the IAM_ROLE clause leads to STORAGE_INTEGRATION. Its name is built from the
        // destination path, and the setup issue always comes with it.
        if (node.IamRoleClause is not null)
        {
            plan.StorageIntegrationName = RSStorageIntegrationNameBuilder.Build(plan.Destination);
            plan.Options.Add(NameValue(RSCopyIntoConstants.StorageIntegrationOption, Sql.SingleNameExpr(plan.StorageIntegrationName)));
            plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.UnloadStorageIntegrationSetupRequired));
        }

        // Options end up ordered as STORAGE_INTEGRATION, FILE_FORMAT, then HEADER and
        // MAX_FILE_SIZE in source order, then PARTITION_BY, OVERWRITE and SINGLE.
        plan.Options.Add(Sf.FileFormatClause(Sf.FileFormat(Sf.FileTypeKeyword(format), plan.FileFormatOptions), true, true));
        plan.Options.AddRange(copyOptions);
        if (partitionBy is not null)
        {
            plan.Options.Add(Sf.CopyIntoPartitionBy(partitionBy));
        }

        if (overwrite)
        {
            plan.Options.Add(NameValue("OVERWRITE", Sql.SingleNameExpr("TRUE")));
        }

        if (single)
        {
            plan.Options.Add(NameValue("SINGLE", Sql.SingleNameExpr("TRUE")));
            plan.Diagnostics.Add(new RSCopyIntoDiagnostic(IssueName.UnloadParallelOffWrittenAsSingleFile));
        }

        return plan;
    }

    /// <summary>PARTITION BY (a, b) as Snowflake's path expression <c>'a=' || a || '/b=' || b</c>.</summary>
    private static SqlExpr? PartitionExpression(RSPartitionBy partition)
    {
        SqlExpr? result = null;
        foreach (ISqlPartitionByElement element in partition.Elements)
        {
            // The printed column text serves both as the label inside the literal and as the
            // column name expression.
            string column = element.PrettyPrint().Trim();
            SqlExpr prefix = Sql.LiteralExpr((result is null ? string.Empty : "/") + column + "=");
            SqlExpr part = Sql.Concatenation(prefix, Sql.SingleNameExpr(column));
            // Each element after the first gets a '/' prefix, so (a, b) gives ('a=' || a) ||
            // ('/b=' || b). An empty element list returns null, which BuildPlan treats as no
            // partitioning.
            result = result is null ? part : Sql.Concatenation(result, part);
        }

        return result;
    }

    private static SfNameExprValue NameValue(string name, SqlExpr value) => Sf.NameExprValue(Sql.SimpleName(name), true, value);
}
