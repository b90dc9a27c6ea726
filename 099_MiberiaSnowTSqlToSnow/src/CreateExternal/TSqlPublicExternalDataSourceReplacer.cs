/*
 * Turns CREATE EXTERNAL DATA SOURCE into a Snowflake CREATE OR REPLACE STAGE carrying a URL. The
 * source must have TYPE HADOOP, a LOCATION that normalizes as a wasbs Azure Blob URL, and no
 * CREDENTIAL option. IsApplicable and NewNodes both call TryGetDeclarationFacts, which scans the
 * options once and reports the type, the normalized URL and whether a credential is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.CreateExternal;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.CreateExternal;

[Export(typeof(Miberia.Snow.TSqlToSnow.ITSqlsStatHandler))]
public class TSqlPublicExternalDataSourceReplacer : TSqlsStatHandler
{
    private const string UrlOption = "URL";

    public override PriorityLevel SCPriority => PriorityLevel.ObjectDefinition;

    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
    {
        // Any CREDENTIAL option excludes the statement. The source type output is not used beyond
        // the check inside TryGetDeclarationFacts.
        return node.Statement is TSqlCreateExternalDataSource dataSource
            && TryGetDeclarationFacts(dataSource, out var sourceType, out _, out var hasCredential)
            && !hasCredential;
    }

    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // The fact check is repeated to obtain the normalized URL. If it fails, the original
        // statement is returned unchanged.
        if (node.Statement is not TSqlCreateExternalDataSource dataSource
            || !TryGetDeclarationFacts(dataSource, out _, out var normalizedUrl, out _))
        {
            return [node];
        }

        List<ISfStageOption> stageOptions =
        [
            Sf.NameExprStageOption(Sql.NameExprValue(Sql.SimpleName(UrlOption), true, Sql.LiteralExpr(Sql.Literal(normalizedUrl))))
        ];

        // The stage name is the data source name with identifier delimiters stripped. OR REPLACE
        // is set and IF NOT EXISTS is not.
        var stage = Sf.CreateStage(
            Sql.SimpleName(CommonUtils.StripIdentifierDelimiters(dataSource.Name.GetName(NameFormat.Normalized))),
            orReplace: Sql.OrReplace(),
            ifNotExist: default,
            options: stageOptions);

        return [TSqls.Stat(stage, TSqls.StatementTermination(StatementTerminationEnum.Semicolon))];
    }

    private static bool TryGetDeclarationFacts(
        TSqlCreateExternalDataSource dataSource,
        out string sourceType,
        out string azureUrl,
        out bool hasCredential)
    {
        sourceType = string.Empty;
        azureUrl = string.Empty;
        var location = string.Empty;
        hasCredential = false;

        foreach (var option in dataSource.Options)
        {
            switch (option)
            {
                case TSqlExternalDataSourceType sourceTypeOption:
                    sourceType = sourceTypeOption.Value.GetName(NameFormat.Normalized);
                    break;
                case TSqlExternalDataSourceLocation locationOption:
                    // A LOCATION whose value is not a literal is treated as an empty string.
                    location = (locationOption.Value as ISqlLiteral)?.GetLiteral(LiteralFormat.Unquoted) ?? string.Empty;
                    break;
                case TSqlExternalDataSourceCredential:
                    hasCredential = true;
                    break;
            }
        }

        // When an option kind appears more than once, the last one wins. The type must equal
        // HADOOP, ignoring case, before the URL is normalized. If it does not, azureUrl keeps its
        // empty initial value.
        return sourceType.Equals("HADOOP", StringComparison.OrdinalIgnoreCase)
            && TSqlPolyBaseExternalObjectFacts.TryNormalizeWasbsAzureBlobUrl(location, out azureUrl);
    }
}
