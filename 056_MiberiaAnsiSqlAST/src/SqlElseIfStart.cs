/*
 * Abstract base for else-if start nodes: it adds only a node-name constant and protected
 * constructors that pass each construction form straight to SqlCompound.
 */
namespace Miberia.AnsiSql.AST {
  using Zenletia.Common;
  using Zenletia.Common.AST;

  public abstract class SqlElseIfStart : SqlCompound {
    public const string NodeName = "ElseIfStart";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlElseIfStart(int __filler) : base(0) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlElseIfStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlElseIfStart(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Unlike the two-argument overload, this one fixes isError to true instead of letting the
    /// caller choose it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlElseIfStart(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlElseIfStart(PlainAtom node) : base(node) {
    }
  }
}
