using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Seam for rewriting a Redshift <c>WITH</c> clause into its Snowflake equivalent. The
/// result is a replacement statement sequence.
/// </summary>
public interface IRSWithClauseHelper
{
    /// <summary>
    /// A single WITH clause may become several statements, so a sequence is returned.
    /// </summary>
    IEnumerable<ICompound> TransformWithClause(SqlWithCte node, ToSnowContext ctx);
}
