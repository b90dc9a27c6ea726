/*
 * Turns references in a dbt SQL query artifact into dbt ref syntax through DbtRefRewriter, using
 * the map from formatted to original names. It returns a copy of the artifact that carries the
 * rewritten AST.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;


/// <summary>
/// Rewrites the SQL query to use the DBT  <c>ref</c> syntax for referenced models.
/// </summary>
internal sealed class SqlQueryReferenceRewriter : IReferenceRewriter
{
    public bool CanRewrite(ITranslationResult artifact) => artifact is ISqlQueryForDbt;

    public ITranslationResult Rewrite(ITranslationResult artifact, IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        var sqlQueryForDbt = artifact as ISqlQueryForDbt;
        if (sqlQueryForDbt is null) throw new ArgumentException("Expected ISqlQueryForDbt", nameof(artifact));

        var rewritten = DbtRefRewriter.RewriteRefsForChainMembers(sqlQueryForDbt.SqlQueryAst, formattedToOriginal);
        // Only intermediate and mart queries receive the rewritten AST, through a with-copy. Any
        // other ISqlQueryForDbt is returned as it came, and the rewrite is discarded.
        ISqlQueryForDbt result = sqlQueryForDbt switch
        {
            IntermediateQueryForDbt intermediate => intermediate with { SqlQueryAst = rewritten },
            MartQueryForDbt mart => mart with { SqlQueryAst = rewritten },
            _ => sqlQueryForDbt,
        };
        return result;
    }
}
