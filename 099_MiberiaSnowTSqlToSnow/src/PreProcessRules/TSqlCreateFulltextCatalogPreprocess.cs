using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Handles CREATE FULLTEXT CATALOG statements.
///     Snowflake has no full-text catalogs, so the statement is dropped with a comment.
///     For full-text queries, prefer the Search() function, with
///     search optimization on FULL_TEXT for the searched columns if needed.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCreateFulltextCatalogPreprocess
    : BaseSearchAstDelegate<TSqlCreateFulltextCatalog, TSqlPreProcessContext>
{
    /// <summary>
    /// Public reason text shown in the issue comment, pointing readers to the SEARCH function for
    /// full-text queries.
    /// </summary>
    public const string RemovalReason =
        "CREATE FULLTEXT CATALOG HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO FULL-TEXT CATALOGS. " +
        "FOR FULL-TEXT QUERIES, USE THE SEARCH FUNCTION, AND ADD SEARCH OPTIMIZATION ON FULL_TEXT FOR " +
        "THE SEARCHED COLUMNS IF NEEDED.";

    protected override void Visit(TSqlCreateFulltextCatalog node, TSqlPreProcessContext ctx)
    {
        // Reuses the partition issue code; the reason text is what tells readers this is about
        // full-text catalogs.
        Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.UnsupportedPartition,
            RemovalReason);
    }
}
