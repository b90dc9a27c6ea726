using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Utilities;

/// <summary>
/// Holds the conversion context and the Oracle SELECT body used for SELECT emission.
/// </summary>
public class OraSelectEmitterUtilities
{
    private readonly OraToSnowContext context;
    private readonly OraSelectBody selectBody;

    public OraSelectEmitterUtilities(
        OraToSnowContext context,
        OraSelectBody selectBody)
    {
        // Both arguments are required; null is rejected at construction so later use never has to
        // check.
        this.context = context ?? throw new ArgumentNullException(nameof(context));
        this.selectBody = selectBody ?? throw new ArgumentNullException(nameof(selectBody));
    }
}
