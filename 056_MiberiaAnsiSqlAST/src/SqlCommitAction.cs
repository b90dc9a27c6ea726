/*
 * Abstract base for commit-action nodes: it adds only a node-name constant and protected
 * constructors that pass each construction form straight to SqlCompound.
 */
namespace Miberia.AnsiSql.AST {
  using Zenletia.Common;
  using Zenletia.Common.AST;

  public abstract class SqlCommitAction : SqlCompound {
    public const string NodeName = "CommitAction";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlCommitAction(int __filler) : base(0) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlCommitAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlCommitAction(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Unlike the two-argument overload, this one fixes isError to true instead of letting the
    /// caller choose it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlCommitAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlCommitAction(PlainAtom node) : base(node) {
    }
  }
}
