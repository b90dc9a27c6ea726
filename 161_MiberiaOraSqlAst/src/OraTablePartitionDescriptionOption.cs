/*
 * Declares the abstract base of both partition description option nodes shown here; it adds no
 * members of its own. Each constructor forwards unchanged to OraCompound, which offers several
 * construction modes: a regular node, an error node from a location, a node from raw text, or one
 * wrapping a PlainAtom.
 */
namespace Miberia.Ora.Sql.Ast
{
  using System.Diagnostics.CodeAnalysis;
  using System.Collections.Immutable;
  using System.ComponentModel.Composition;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
  
  /// <summary>
  /// Represents a table partition description option node
  /// </summary>
  public abstract class OraTablePartitionDescriptionOption : OraCompound
  {
    /// <summary>
    /// Constant name for this type of node
    /// </summary>
    public const string NodeName = "TablePartitionDescriptionOption";
  
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionOption(int __filler)
      : base(0)
    {
    }
  
    /// <summary>
    /// The caller decides through isError whether the node is marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionOption(Sequence<PlainAtom> text)
      : base(text)
    {
    }
  
    /// <summary>
    /// Always passes true as isError, so every node built through this overload is an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected OraTablePartitionDescriptionOption(PlainAtom node)
      : base(node)
    {
    }
  }
}
