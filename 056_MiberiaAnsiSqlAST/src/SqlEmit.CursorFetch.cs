/*
 * Builds a cursor fetch orientation from an optional orientation node and an optional FROM or IN
 * keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlCursorFetchOrientation CursorFetchOrientation(SqlFetchOrientation orientation = null, FromOrInKeyword? fromOrIn = null, Comments comments = default)
    {
        // A null fromOrIn enum gives an empty Option. Otherwise Instance builds the keyword node
        // with the given comments, and that node converts to the Option.
        return CreateCursorFetchOrientation(Option.New(orientation), fromOrIn is null ? Option<SqlFromOrInKeyword>.Empty : Instance.FromOrInKeyword(fromOrIn.Value, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlCursorFetchOrientation CreateCursorFetchOrientation(Option<SqlFetchOrientation> orientation, Option<SqlFromOrInKeyword> fromOrIn)
    {
        // When both parts are absent, the constructor overload taking this default LocationInfo by
        // reference is used; if either part is present, the plain constructor is used.
        var location = default(LocationInfo);
        return orientation.HasValue || fromOrIn.HasValue ? new SqlCursorFetchOrientation(orientation, fromOrIn) : new SqlCursorFetchOrientation(orientation, fromOrIn, ref location);
    }
}
