/*
 * Builds a VALUES table factor. The public method creates the VALUES keyword with the given
 * comments and replaces null arguments or options with empty sequences. As a result, a call with
 * no arguments gives a node holding only the keyword and two empty sequences.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFromValues FromValues(Sequence<SqlExpr, SqlComma> arguments = null, Sequence<ISqlTableFactorOption> options = null, Comments comments = default)
    {
        return CreateFromValues(
            Instance.Keyword(AST.Keyword.Values, comments),
            arguments ?? Sequence<SqlExpr, SqlComma>.Empty,
            options ?? Sequence<ISqlTableFactorOption>.Empty
        );
    }

    [ExcludeFromCodeCoverage]
    internal SqlFromValues CreateFromValues(SqlKeyword values, Sequence<SqlExpr, SqlComma> arguments, Sequence<ISqlTableFactorOption> options)
    {
        return new SqlFromValues(values, arguments, options);
    }
}
