/*
 * Represents a JavaScript identifier as a text atom and checks a candidate name against the
 * identifier character rules before an atom is made from it. CreateFrom and the implicit string
 * conversion both validate first and then emit the node through JSEmit, so an invalid string
 * throws instead of producing a node. Two identifiers compare equal on their text alone.
 */
namespace Zenletia.JavaScript.AST
{
  using System;
  using System.ComponentModel.Composition;
  using System.Globalization;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;

  public class JSIdent : JSAtom, IUnfixedAtom
  {
    [Export(typeof(ISerializerDelegate))]
    private class Serializer : Atom.Serializer<JSIdent>, ISerializerDelegate, IWellKnownDelegate
    {
      protected override JSIdent CreateObject(SerializerContext ctx)
      {
        return new JSIdent();
      }

      public override long Key
      {
        get
        {
          return JSIdent.uniqueKey;
        }
      }
    }

    private const long uniqueKey = 635931956093383988L;

    private JSIdent()
    {
    }

    internal JSIdent(string value, ref AtomMetadata md) : base(value, ref md)
    {
    }
    internal JSIdent(string value, ref EmitMetadata md) : base(value, ref md)
    {
    }

    /// <summary>
    /// The conversion throws ArgumentException, not ArgumentNullException, for a null, empty or
    /// invalid name, so assigning a string literal can fail at run time.
    /// </summary>
    public static implicit operator JSIdent(string name)
    {
      return CreateFrom(name);
    }

    public static JSIdent CreateFrom(string name)
    {
      ValidateIdentifier(name);
      return JSEmit.Instance.Ident(name, default(Comments));
    }

    public override bool SEquals(IAst other)
    {
      var jsIdent = other as JSIdent;
      // The comparison uses string ==, which is ordinal on Text alone. Null, or any node that is
      // not a JSIdent, compares unequal.
      return jsIdent != null && jsIdent.Text == this.Text;
    }

    public static void ValidateIdentifier(string ident)
    {
      int length;
      // The loop stops at the first rejected character, so reaching length proves that every
      // character passed. For "a1", i ends at 2 and the method returns. For "a-b", i stops at 1
      // and control falls through to the throw, as it does for null and "".
      if (ident != null && (length = ident.Length) > 0 && ValidFirstLetter(ident[0]))
      {
        var i = 1;
        while (i < length && ValidNextLetter(ident[i])) i++;
        if (i == length) return;
      }
      throw new ArgumentException(string.Format("'{0}' is not a valid identifier", ident));
    }

    /// <summary>
    /// Each UTF-16 char is classified on its own, so a surrogate half, whose category is Surrogate,
    /// fails both checks. Digits are accepted only after the first character, which makes "1a"
    /// invalid.
    /// </summary>
    static bool ValidFirstLetter(char c)
    {
      if (c == '_' || c == '$') return true;
      switch (char.GetUnicodeCategory(c)) {
        case UnicodeCategory.UppercaseLetter:
        case UnicodeCategory.LowercaseLetter:
        case UnicodeCategory.TitlecaseLetter:
        case UnicodeCategory.ModifierLetter:
        case UnicodeCategory.OtherLetter:
        case UnicodeCategory.LetterNumber:
          return true;
      }
      return false;
    }

    static bool ValidNextLetter(char c)
    {
      if (c == '_' || c == '$') return true;
      switch (char.GetUnicodeCategory(c)) {
        case UnicodeCategory.UppercaseLetter:
        case UnicodeCategory.LowercaseLetter:
        case UnicodeCategory.TitlecaseLetter:
        case UnicodeCategory.ModifierLetter:
        case UnicodeCategory.OtherLetter:
        case UnicodeCategory.NonSpacingMark:
        case UnicodeCategory.SpacingCombiningMark:
        case UnicodeCategory.DecimalDigitNumber:
        case UnicodeCategory.LetterNumber:
        case UnicodeCategory.Format:
        case UnicodeCategory.ConnectorPunctuation:
          return true;
      }
      return false;
    }
#pragma warning disable 414
    protected override int AstType
    {
      get
      {
        return JSConstants.Ident;
      }
    }

    protected override int NodeIndex { get { return nodeIndex; } }
    /// <summary>
    /// This is assigned once, when the type initializes, from Atom.GetNodeIndex, and NodeIndex
    /// returns it for every instance.
    /// </summary>
    private static readonly int nodeIndex = Atom.GetNodeIndex();
#pragma warning restore
  }
}
