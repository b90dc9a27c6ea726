 /*
  * Singleton binding manager that keeps the Hv binding logic but answers false to both overridden
  * checks.
  */
 using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.HvToSnow;

namespace Miberia.Snow.SparkToSnow;

using Zenletia.Common.AST;
    
[ExcludeFromCodeCoverage]
public class SparkBindingManager : HvBindingManager
{
    /// <summary>
    /// Created eagerly; the private constructor leaves this as the only instance.
    /// </summary>
    private static SparkBindingManager instance = new();

    private SparkBindingManager()
    {
    }

    public static SparkBindingManager Instance => instance;

    /// <summary>
    /// No Spark function call is ever treated as a UDF.
    /// </summary>
    public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
    {
        return false;
    }

    /// <summary>
    /// A single name is never taken as a column of a table.
    /// </summary>
    protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
    {
        return false;
    }
}
