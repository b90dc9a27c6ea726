/*
 * Abstract base for execute-body option nodes such as SqlExecuteBodyInto; it adds only a node name
 * and hands each of its constructor forms straight to SqlCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
#nullable enable
namespace Miberia.AnsiSql.AST
{
  public abstract class SqlExecuteBodyOption : SqlCompound
  {
    /// <summary> The node's name. </summary>
    public new const string NodeName = @"ExecuteBodyOption";
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyOption(int __filler) : base(0)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    /// <summary>
    /// Builds an error node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyOption(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// Builds an error node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyOption(PlainAtom node) : base(node) {}
  }
}
