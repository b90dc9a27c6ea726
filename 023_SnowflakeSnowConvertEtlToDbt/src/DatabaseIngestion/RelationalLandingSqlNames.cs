using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// Presentation and AST helpers for resolved relational landing identities.
/// The identity remains structured; these helpers do not string-parse its
/// display form.
/// </summary>
public static class RelationalLandingSqlNames
{
    public static SqlName BuildQualifiedName(RelationalLandingIdentity landing)
    {
        ArgumentNullException.ThrowIfNull(landing);
        // The landing is passed as separate parts to the shared target-name builder, so no display
        // string is parsed back into a name.
        return TargetTranslatorBase.BuildQualifiedTargetName(
            landing.Database,
            landing.Schema,
            landing.Table);
    }

    public static string FormatDisplayName(RelationalLandingIdentity landing)
    {
        ArgumentNullException.ThrowIfNull(landing);
        return FormatDisplayName(landing.Database, landing.Schema, landing.Table);
    }

    public static string FormatDisplayName(string? database, string? schema, string table)
    {
        // Null or blank parts are dropped along with their separator, so (null, "dbo", "T") shows
        // as "dbo.T" and never as ".dbo.T".
        return string.Join('.', new[] { database, schema, table }
            .Where(part => !string.IsNullOrWhiteSpace(part)));
    }
}
