using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.RS.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow.Copy;

/// <summary>
/// Plan of one COPY INTO translation; a static Location and a RuntimeLocation describe the same
/// source in two forms, and branch arms are only built when RuntimeLocation stays null.
/// </summary>
public class RSCopyIntoPlan : RSCopyIntoPlanBase
{
    //even if this is a string, we need to maintain it as location
    public string Location { get; set; } = string.Empty;

    // The full location when it is a runtime expression instead of a quoted static literal.
    public SqlExpr? RuntimeLocation { get; set; }

    // A COPY INTO destination that is only known at runtime.
    public SqlExpr? RuntimeTarget { get; set; }
}
