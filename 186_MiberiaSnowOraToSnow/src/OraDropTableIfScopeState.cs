namespace Miberia.Snow.OraToSnow
{
    // Tracks one body while the DROP TABLE rewrite is deciding whether it can run.
    internal sealed class OraDropTableIfScopeState
    {
        /// <summary>
        /// The fallback bind is fixed at creation; the captured bind starts empty until one is
        /// found.
        /// </summary>
        internal OraDropTableIfScopeState(
            Miberia.Ora.Sql.Ast.OraStat owner,
            string fallbackBind)
        {
            Owner = owner;
            FallbackBind = fallbackBind;
        }

        internal Miberia.Ora.Sql.Ast.OraStat Owner { get; }

        internal string FallbackBind { get; }

        internal string CapturedBind { get; set; } = string.Empty;

        internal int DropTableCount { get; set; }
        internal bool IsRejected { get; set; }
    }
}
