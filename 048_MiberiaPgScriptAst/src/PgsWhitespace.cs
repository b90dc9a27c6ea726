// Added: PgsWhitespace of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Script.Ast;

#region Handcoded node
/// <summary>
/// Whitespace is modelled as a comment so it can sit among other trivia.
/// </summary>
public class PgsWhitespace : CustomComment {
  private PgsWhitespace() {
  }

  internal PgsWhitespace(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }

  /// <summary>As above, for a location passed by value (124's comments filter).</summary>
  internal PgsWhitespace(string? spaces, Zenletia.Common.AST.LocationInfo loc) : this(spaces, ref loc) {
  }

  #region Overrides

  /// <summary>
  /// Two whitespace nodes are equal only when their text matches exactly.
  /// </summary>
  public override bool SEquals(IAst? other) => other is PgsWhitespace whitespace && whitespace.Text == Text;

  #endregion

  #region Serialization and Factory

  static readonly Zenletia.Common.Nil InitToken = PgsLanguageServices.InitToken;

  const long uniqueKey = 639276917483420277;

  [ExcludeFromCodeCoverage]
  protected override int AstType => PgsConstants.Whitespace;


  #region Nested type: Serializer

  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  class Serializer : CustomComment.Serializer<PgsWhitespace>, ISerializerDelegate {
    /// <summary>
    /// Creates an empty instance; the base serializer fills in the text afterwards.
    /// </summary>
    protected override PgsWhitespace CreateObject(SerializerContext ctx) => new PgsWhitespace();
    public override long Key => uniqueKey;
  }

  #endregion

  #endregion
}
#endregion
