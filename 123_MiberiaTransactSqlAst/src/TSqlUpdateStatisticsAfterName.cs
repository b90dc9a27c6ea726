/*
 * Abstract base with no members of its own; each constructor passes its arguments unchanged to
 * TSqlCompound, so subclasses pick the unchecked, located, text-backed or error-node form.
 */
namespace Miberia.Transact.Sql.Ast
{
  using Zenletia.Common.AST;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using System.ComponentModel.Composition;
  using Miberia.AnsiSql.AST;
  
  public abstract class TSqlUpdateStatisticsAfterName : TSqlCompound
  {
    public const string NodeName = "UpdateStatisticsAfterName";
  
    [ExcludeFromCodeCoverage]
    protected TSqlUpdateStatisticsAfterName(int __filler) : 
            base(0)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected TSqlUpdateStatisticsAfterName(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected TSqlUpdateStatisticsAfterName(Sequence<PlainAtom> text) : 
            base(text)
    {
    }
  
    /// <summary>
    /// This form always marks the node as an error by passing isError true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlUpdateStatisticsAfterName(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected TSqlUpdateStatisticsAfterName(PlainAtom node) : 
            base(node)
    {
    }
  }
}
