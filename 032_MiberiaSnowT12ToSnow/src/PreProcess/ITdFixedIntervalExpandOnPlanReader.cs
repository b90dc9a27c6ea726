using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
  /// <summary>
  /// Attaches fixed-interval EXPAND ON plan information to a select body.
  /// </summary>
  public interface ITdFixedIntervalExpandOnPlanReader
  {
    /// <summary>
    /// Attaches the plan information to the given select body using the pre-process context.
    /// </summary>
    void Decorate(SqlSelectBody node, T12PreProcessContext ctx);
  }
}
