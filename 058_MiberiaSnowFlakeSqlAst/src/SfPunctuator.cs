/*
 * Models a punctuation token as an atom that stores its Punctuator kind as a ushort, and maps each
 * kind to its text through PunctuatorExt. SetKind keeps the kind and, when asked, returns the text
 * from the Values table indexed by the enum's integer value, so the table order must follow the
 * enumeration. Equality compares kinds only.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common;

namespace Miberia.SnowFlake.Sql.Ast
{
  public  class SfPunctuator : SqlAtom
  {
      internal SfPunctuator(Punctuator kind, ref EmitMetadata md)
      : base((int) kind, ref md)
      {
      }

      internal SfPunctuator(string text, Punctuator kind, ref AtomMetadata md)
      : base(text, (int) kind, ref md)
      {
      }

    protected SfPunctuator() { }
      #region Ast members
      [ExcludeFromCodeCoverage] protected override int AstType => SfConstants.Punctuator;
      [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
      [ExcludeFromCodeCoverage] public  Punctuator Kind { get { return unchecked ( (Punctuator)kind); } }
      [ExcludeFromCodeCoverage] protected override int IntKind { get { return kind; } }
      [ExcludeFromCodeCoverage] protected override string SetKind(int value, bool getText)
      {
        // Keeps only the low 16 bits of value. With getText true, a value of 4 returns the text
        // ":=".
        kind = unchecked ( (ushort) value);
        return getText ? PunctuatorExt.ToText(unchecked ( (Punctuator) kind))
        : null;
      }
      [ExcludeFromCodeCoverage] public override bool SEquals(IAst other)
      {
        var n = other as SfPunctuator;
        // Two punctuators with the same kind are equal even if their stored text differs.
        return n != null && n.kind == this.kind;
      }
      [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))] protected class Serializer : Atom.Serializer<SfPunctuator>
      {
        protected override SfPunctuator CreateObject(SerializerContext ctx)
        {
          return new SfPunctuator();
        }
        public override long Key { get { return uniqueKey; } }
      }
      #endregion
      static SfPunctuator() { InitToken = SfLanguageServices.InitToken; nodeIndex = GetNodeIndex(); }
    private const long uniqueKey = 639276724023095881;
    private static readonly Nil InitToken;
    private static readonly int nodeIndex;
    private ushort kind;
  }
  // The Punctuator enumeration is the one in DictionariesEnum.cs (Arrow ... Pipe), which the emitter
  // and the converters name; this file's repeat of it (DollarArrow ... MinusGtGt, another version)
  // is dropped and the text table below follows the kept enumeration's order.
  public static class PunctuatorExt
  {
    static PunctuatorExt()
    {
      // Ten entries are expected. Any other length throws during type initialization, before any
      // lookup runs.
      if (Values.Length != 10) throw new InvalidOperationException("Punctuator enumeration is out of sync.");
    }

    // This method transforms the id kind to its string representation
    public static string ToText(this Punctuator keyword)
    => Values[unchecked ( (int) keyword)];
    /// <summary>
    /// Index 0 is "-&gt;" and index 9 is "|". A kind outside 0 to 9 makes ToText throw
    /// IndexOutOfRangeException.
    /// </summary>
    private static readonly string[] Values = new string []
    {
      "->",
      "%>",
      "<%",
      "$$",
      ":=",
      "$",
      "**",
      "$$",
      "=>",
      "|",
    };
  }
}
