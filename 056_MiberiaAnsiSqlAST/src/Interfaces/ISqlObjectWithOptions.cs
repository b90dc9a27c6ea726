// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlObjectWithOptions : ISqlCompound
{
    /// <summary>The DDL options written on the object (199 BQNodeExtensions reads them; SqlCreateTable and
    /// SqlCreateView already have this method).</summary>
    System.Collections.Generic.IEnumerable<ISqlDdlOption> GetConfigurationOptions();
}
