// Added: HvsWhitespace of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Hv.Script.Ast;

#region Handcoded node
/// <summary>
/// Whitespace is modelled as a comment so it can sit among other trivia.
/// </summary>
public class HvsWhitespace : CustomComment {
  private HvsWhitespace() {
  }

  internal HvsWhitespace(string? spaces, ref Zenletia.Common.AST.LocationInfo loc) : base(spaces, ref loc) {
  }

  /// <summary>As above, for a location passed by value (124's comments filter).</summary>
  internal HvsWhitespace(string? spaces, Zenletia.Common.AST.LocationInfo loc) : this(spaces, ref loc) {
  }

  #region Overrides

  /// <summary>
  /// Two whitespace nodes are equal only when their text matches exactly.
  /// </summary>
  public override bool SEquals(IAst? other) => other is HvsWhitespace whitespace && whitespace.Text == Text;

  #endregion

  #region Serialization and Factory

  static readonly Zenletia.Common.Nil InitToken = HvsLanguageServices.InitToken;

  const long uniqueKey = 639276723799000110;

  [ExcludeFromCodeCoverage]
  protected override int AstType => HvsConstants.Whitespace;


  #region Nested type: Serializer

  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  class Serializer : CustomComment.Serializer<HvsWhitespace>, ISerializerDelegate {
    /// <summary>
    /// Creates an empty instance; the base serializer fills in the text afterwards.
    /// </summary>
    protected override HvsWhitespace CreateObject(SerializerContext ctx) => new HvsWhitespace();
    public override long Key => uniqueKey;
  }

  #endregion

  #endregion
}
#endregion
