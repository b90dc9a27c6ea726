using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// I create a CTE body from an SQL query for DBT. It unwraps the single statement and returns it as an <see cref="ISqlDml"/>.
/// </summary>
internal sealed class SqlQueryCteBodyGenerator : ICteBodyGenerator
{
    public bool CanGenerate(ITranslationResult artifact) => artifact is ISqlQueryForDbt;

    public ISqlDml GenerateBody(ITranslationResult artifact, IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        var sqlQueryForDbt = artifact as ISqlQueryForDbt;
        // The cast above yields null for other artifacts, so this guard stops a null dereference
        // and reports the wrong type instead.
        if (artifact is not ISqlQueryForDbt) throw new ArgumentException("Expected ISqlQueryForDbt", nameof(artifact));

        var body = SqlUtils.UnwrapSingleStatement(sqlQueryForDbt.SqlQueryAst);
        // A single statement that is not DML, such as DDL, is rejected because a CTE body must be
        // a query.
        return body as ISqlDml
            ?? throw new InvalidOperationException($"Expected ISqlDml, found {body.GetType().Name}");
    }
}
