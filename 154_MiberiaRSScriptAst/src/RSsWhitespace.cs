// Added: RSsWhitespace of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.RS.Script.Ast;

#region Handcoded node
/// <summary>
/// Whitespace is modelled as a comment so it can sit among other trivia.
/// </summary>
public class RSsWhitespace : CustomComment {
  private RSsWhitespace() {
  }

  internal RSsWhitespace(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }

  /// <summary>As above, for a location passed by value (124's comments filter).</summary>
  internal RSsWhitespace(string? spaces, Zenletia.Common.AST.LocationInfo loc) : this(spaces, ref loc) {
  }

  #region Overrides

  /// <summary>
  /// Two whitespace nodes are equal only when their text matches exactly.
  /// </summary>
  public override bool SEquals(IAst? other) => other is RSsWhitespace whitespace && whitespace.Text == Text;

  #endregion

  #region Serialization and Factory

  static readonly Zenletia.Common.Nil InitToken = RSsLanguageServices.InitToken;

  const long uniqueKey = 639276917637435677;

  [ExcludeFromCodeCoverage]
  protected override int AstType => RSsConstants.Whitespace;


  #region Nested type: Serializer

  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  class Serializer : CustomComment.Serializer<RSsWhitespace>, ISerializerDelegate {
    /// <summary>
    /// Creates an empty instance; the base serializer fills in the text afterwards.
    /// </summary>
    protected override RSsWhitespace CreateObject(SerializerContext ctx) => new RSsWhitespace();
    public override long Key => uniqueKey;
  }

  #endregion

  #endregion
}
#endregion
