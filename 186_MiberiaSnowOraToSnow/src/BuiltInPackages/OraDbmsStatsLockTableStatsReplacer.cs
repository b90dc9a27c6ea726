/*
 * Drops DBMS_STATS.LOCK_TABLE_STATS calls during Ora->Snow conversion by giving the shared no-op
 * base this routine's qualified name and the tag "LOCK". It adds no removal check of its own.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.BuiltInPackages;

/// <summary>
/// Removes DBMS_STATS.LOCK_TABLE_STATS, a no-op Oracle tuning hint.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraDbmsStatsLockTableStatsReplacer : OraDbmsStatsNoOpReplacerBase
{
    /// <summary>
    /// Holds the same text that the constructor passes to the base as a literal.
    /// </summary>
    private const string LockStatisticsOperation = "LOCK";

    [ImportingConstructor]
    public OraDbmsStatsLockTableStatsReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        : base(oraBuiltInPackageUtils, "DBMS_STATS.LOCK_TABLE_STATS", "LOCK")
    {
    }
}
