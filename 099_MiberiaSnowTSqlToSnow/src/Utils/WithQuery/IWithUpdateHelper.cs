using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

/// <summary>The contract of <see cref="WithUpdateTransformerHelper"/>, as its callers use it.</summary>
public interface IWithUpdateHelper
{
    bool IsAppplicable(ISqlStatement query);
    SqlUpdateStatement Transform(SqlWithCte withQuery);
}
