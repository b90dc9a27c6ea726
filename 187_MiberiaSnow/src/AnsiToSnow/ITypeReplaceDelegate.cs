/*
 * Contract for delegates that list the SQL types they handle and transform them, optionally
 * removing the size.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

public interface ITypeReplaceDelegate
{
    IEnumerable<SqlType> TypesToReplace { get; }

    SqlDataType Transform(IType type, ToSnowContext ctx, bool removeSize = false);
}
