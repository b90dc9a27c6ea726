/*
 * Abstract base for timestamp data-type nodes such as LTZ and NTZ, whose constructors only pass
 * their arguments on to SqlDateTime.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST {
  /// <summary>
  /// GENERATED TREE NODE. DO NOT MODIFY! Grammar file: src/Libraries/ansisql.ebnf Template: tree_node.cs.erb
  /// </summary>
  public abstract class SqlTimestampTime : SqlDateTime {
    public const string NodeName = "TimestampTime";
    [ExcludeFromCodeCoverage]
    protected SqlTimestampTime(int __filler) : base(0) {}
    [ExcludeFromCodeCoverage]
    protected SqlTimestampTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [ExcludeFromCodeCoverage]
    protected SqlTimestampTime(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// Passes isError true, so a node built from a location alone is always an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTimestampTime(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
    protected SqlTimestampTime(PlainAtom node) : base(node) {}
  }
}
