// Added: NzsWhitespace of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsWhitespace of 048_MiberiaPgScriptAst.
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Netezza.Script.Ast;

#region Handcoded node
/// <summary>
/// Whitespace is modelled as a comment so it can sit among other trivia.
/// </summary>
public class NzsWhitespace : CustomComment {
  private NzsWhitespace() {
  }

  internal NzsWhitespace(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }

  /// <summary>As above, for a location passed by value (124's comments filter).</summary>
  internal NzsWhitespace(string? spaces, Zenletia.Common.AST.LocationInfo loc) : this(spaces, ref loc) {
  }

  #region Overrides

  /// <summary>
  /// Two whitespace nodes are equal only when their text matches exactly.
  /// </summary>
  public override bool SEquals(IAst? other) => other is NzsWhitespace whitespace && whitespace.Text == Text;

  #endregion

  #region Serialization and Factory

  static readonly Zenletia.Common.Nil InitToken = NzsLanguageServices.InitToken;

  const long uniqueKey = 639277017483420277;

  [ExcludeFromCodeCoverage]
  protected override int AstType => NzsConstants.Whitespace;


  #region Nested type: Serializer

  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  class Serializer : CustomComment.Serializer<NzsWhitespace>, ISerializerDelegate {
    /// <summary>
    /// Creates an empty instance; the base serializer fills in the text afterwards.
    /// </summary>
    protected override NzsWhitespace CreateObject(SerializerContext ctx) => new NzsWhitespace();
    public override long Key => uniqueKey;
  }

  #endregion

  #endregion
}
#endregion
