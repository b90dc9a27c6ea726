/*
 * Converts the BigQuery URIS table option, an array of file URIs, into a Snowflake PATTERN option
 * plus a LOCATION option pointing at @EXTERNAL_STAGE. Each URI is split into an external location
 * and a file path. Paths with '*' become regex wildcards, plain paths are recorded on the context,
 * and URIs without a path get numbered FILE_PATH placeholders. Warnings are attached to both
 * options, and the LOCATION option is left on ctx.LocationOption while PATTERN replaces the
 * original node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.Text.RegularExpressions;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQUrisTableOptionReplacer : BQDdlOptionReplacer
{
    protected override string OptionName => "URIS";

    private readonly Regex bucketUriWithFilePath = new Regex(@"(?<externalLocation>\w+:\/\/[\w-]+(\.blob\.core\.windows\.net\/[\w-]+)?)\/(?<filePath>.*)", RegexOptions.Compiled);

    /// <summary>
    /// The option is handled only when its value is present and is an argument wrapping an array
    /// literal. Any other shape returns false.
    /// </summary>
    protected override bool CustomIsApplicable(SqlNameExprValue node, ToSnowContext ctx)
    {
        var valOption = node.Value;
        if (valOption.HasValue &&
            valOption.Value is SqlArgument sqla &&
            sqla.Expr is BQArrayLiteralExpr)
        {
            return true;
        }

        return false;
    }

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        // The counter numbers the placeholders and is also used after the loop to decide whether
        // PATTERN gets its warning.
        int placeholderCounter = 0;
        List<string> filePaths = new List<string>();
        var valOption = node.Value;
        var urisExpression = ((BQArrayLiteralExpr)((SqlArgument)valOption.Value).Expr);
        // This default text is used in the stage warning only when no URI matches the regex.
        // Otherwise the location of the last matching URI wins.
        var externalLocation = "AN EXTERNAL LOCATION";
        foreach (var sqlExpr in urisExpression.Expressions)
        {
            var fullPath = LiteralEmitterUtils.RemoveQuotes(sqlExpr.GetValue());
            var cleanFilePath = GetFilePathFromUri(fullPath, ctx, ref placeholderCounter, ref externalLocation);

            filePaths.Add(cleanFilePath);
        }

        var patternValue = string.Join('|', filePaths);
        var patternOption = Sql.NameExprValue(
                                    Sql.SimpleName("PATTERN"),
                                    true,
                                    Sql.LiteralExpr(patternValue));

        // A PatternNotResolved warning is added when at least one URI produced a FILE_PATH
        // placeholder.
        if (placeholderCounter > 0)
        {
            EwiProcessor.AddEwiDecoration(patternOption, ctx, IssueName.PatternNotResolved);
        }

        var locationOption = Sql.NameExprValue(
                                        Sql.SimpleName("LOCATION"),
                                        true,
                                        Sql.SingleNameExpr("@EXTERNAL_STAGE"));

        // The warning always carries the resolved or default external location as its argument.
        EwiProcessor.AddEwiDecoration(locationOption, ctx, IssueName.ExternalTableRequiresExternalStage, default(CommentPos), externalLocation);

        // Only PATTERN is returned as the replacement. LOCATION travels through the context for
        // other code to read.
        ctx.LocationOption = locationOption;
        return patternOption;
    }

    private string GetFilePathFromUri(string fullPath, ToSnowContext ctx, ref int placeholderCounter, ref string externalLocation)
    {
        if (bucketUriWithFilePath.IsMatch(fullPath))
        {
            var bucketUriWithFilePathMatch = bucketUriWithFilePath.Match(fullPath);
            externalLocation = bucketUriWithFilePathMatch.Groups["externalLocation"].Value;
            var filePath = bucketUriWithFilePathMatch.Groups["filePath"].Value;
            // Every '*' becomes '.*', and no other character is changed.
            if (filePath.Contains('*'))
            {
                // Sample 1: (BQ: gs://tempmyuri2/files/* → Snow: pattern: 'files/.*')
                return filePath.Replace("*", ".*");
            }

            // Only a path without '*' is recorded, and a later plain path overwrites an earlier
            // one.
            ctx.FilePathWithoutWildcard = filePath;

            return filePath;
        }

        // Sample 3: pattern like 'FILE_PATH0'  (BQ: gs://tempmyuri3) 
        return $"FILE_PATH{placeholderCounter++}";
    }
}
