// Added: AnsisWhitespace of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsWhitespace of 103_MiberiaCalScriptAst.
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ansi.Script.Ast;

#region Handcoded node
/// <summary>
/// Whitespace is modelled as a comment so it can sit among other trivia.
/// </summary>
public class AnsisWhitespace : CustomComment {
  private AnsisWhitespace() {
  }

  internal AnsisWhitespace(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }

  /// <summary>As above, for a location passed by value (124's comments filter).</summary>
  internal AnsisWhitespace(string? spaces, Zenletia.Common.AST.LocationInfo loc) : this(spaces, ref loc) {
  }

  #region Overrides

  /// <summary>
  /// Two whitespace nodes are equal only when their text matches exactly.
  /// </summary>
  public override bool SEquals(IAst? other) => other is AnsisWhitespace whitespace && whitespace.Text == Text;

  #endregion

  #region Serialization and Factory

  static readonly Zenletia.Common.Nil InitToken = AnsisLanguageServices.InitToken;

  const long uniqueKey = 639276917435415477;

  [ExcludeFromCodeCoverage]
  protected override int AstType => AnsisConstants.Whitespace;


  #region Nested type: Serializer

  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  class Serializer : CustomComment.Serializer<AnsisWhitespace>, ISerializerDelegate {
    /// <summary>
    /// Creates an empty instance; the base serializer fills in the text afterwards.
    /// </summary>
    protected override AnsisWhitespace CreateObject(SerializerContext ctx) => new AnsisWhitespace();
    public override long Key => uniqueKey;
  }

  #endregion

  #endregion
}
#endregion
