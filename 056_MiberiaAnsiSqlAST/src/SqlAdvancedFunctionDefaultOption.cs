/*
 * Abstract base for advanced-function default-option nodes. It declares no members and only
 * forwards each constructor form to SqlCompound, which gives subclasses such as
 * SqlAdvancedFunctionValueOption ordinary, located, text-based and error-node construction.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST 
{
  public abstract class SqlAdvancedFunctionDefaultOption : SqlCompound
  {
    public const string NodeName = "AdvancedFunctionDefaultOption";
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlAdvancedFunctionDefaultOption(int __filler) : base(0)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlAdvancedFunctionDefaultOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlAdvancedFunctionDefaultOption(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }
    /// <summary>
    /// The location-only form always passes true as the error flag, so it builds error nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlAdvancedFunctionDefaultOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlAdvancedFunctionDefaultOption(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }
  }
}
