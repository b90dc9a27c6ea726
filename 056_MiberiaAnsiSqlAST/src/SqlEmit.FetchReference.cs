/*
 * Builds a fetch reference node from a required reference and an optional simple value
 * specification.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFetchReference FetchReference(SqlReference reference, SqlSimpleValueSpecification simpleValueSpecification = null)
    {
        // The value specification defaults to null, so callers may omit it; it is wrapped with
        // Option.New before reaching the internal creator.
        return CreateFetchReference(reference, Option.New(simpleValueSpecification));
    }

    [ExcludeFromCodeCoverage]
    internal SqlFetchReference CreateFetchReference(SqlReference reference, Option<SqlSimpleValueSpecification> simpleValueSpecification)
    {
        return new SqlFetchReference(reference, simpleValueSpecification);
    }
}
