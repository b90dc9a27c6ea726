/*
 * Whitespace node kept alongside comments. Equality looks only at its text, and it has its own
 * node index and serializer key. The Serializer builds instances through the private constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Cal.Script.Ast;

#region Handcoded node
public class CalsWhitespace : CustomComment, ICalsComment {
  private CalsWhitespace() {
  }

  internal CalsWhitespace(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }

  #region Overrides

  /// <summary>
  /// Location is ignored, so two whitespace nodes with the same text at different positions compare
  /// equal.
  /// </summary>
  public override bool SEquals(IAst? other) => other is CalsWhitespace whitespace && whitespace.Text == Text;

  #endregion

  #region Serialization and Factory

  static readonly Zenletia.Common.Nil InitToken = CalsLanguageServices.InitToken;

  const long uniqueKey = 639276723835415477;

  [ExcludeFromCodeCoverage]
  protected override int AstType => CalsConstants.Whitespace;

  /// <summary>
  /// Taken once, when the type is initialized, and shared by every instance of this class.
  /// </summary>
  static readonly int nodeIndex = Atom.GetNodeIndex();
  [ExcludeFromCodeCoverage]
  protected override int NodeIndex => nodeIndex;

  #region Nested type: Serializer

  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  class Serializer : CustomComment.Serializer<CalsWhitespace>, ISerializerDelegate {
    /// <summary>
    /// The private parameterless constructor is reachable here because Serializer is nested in this
    /// class.
    /// </summary>
    protected override CalsWhitespace CreateObject(SerializerContext ctx) => new CalsWhitespace();
    public override long Key => uniqueKey;
  }

  #endregion

  #endregion
}
#endregion
