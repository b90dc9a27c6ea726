/*
 * Models an operator token as an atom that stores its Operator kind as a ushort, and supplies the
 * text lookup for Operator values. SetKind stores a kind and, on request, returns its text through
 * OperatorExt.ToText, which indexes the Values table by the enum's integer value. GetText performs
 * the same lookup but rejects a null entry. Two SfOperator nodes compare equal by kind alone.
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
  public  class SfOperator : SqlAtom
  {
      internal SfOperator(Operator kind, ref EmitMetadata md)
      : base((int) kind, ref md)
      {
      }

      internal SfOperator(string text, Operator kind, ref AtomMetadata md)
      : base(text, (int) kind, ref md)
      {
      }

    protected SfOperator() { }
    /// <summary>
    /// Unlike the keyword nodes, converting from Operator requires an explicit cast. The conversion
    /// builds the node through SfEmit.
    /// </summary>
    public static explicit operator SfOperator(Operator keyword)
    => SfEmit.Instance.Operator(keyword);

      #region Ast members
      [ExcludeFromCodeCoverage] protected override int AstType => SfConstants.Operator;
      [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
      [ExcludeFromCodeCoverage] public  Operator Kind { get { return unchecked ( (Operator)kind); } }
      [ExcludeFromCodeCoverage] protected override int IntKind { get { return kind; } }
      [ExcludeFromCodeCoverage] protected override string SetKind(int value, bool getText)
      {
        // The unchecked cast keeps only the low 16 bits, so a value of 65537 is stored as kind 1.
        kind = unchecked ( (ushort) value);
        return getText ? OperatorExt.ToText(unchecked ( (Operator) kind))
        : null;
      }
      [ExcludeFromCodeCoverage] public override bool SEquals(IAst other)
      {
        var n = other as SfOperator;
        // Text is not compared, so two operators with the same kind but different stored text are
        // equal.
        return n != null && n.kind == this.kind;
      }
      [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))] private class Serializer : Atom.Serializer<SfOperator>
      {
        protected override SfOperator CreateObject(SerializerContext ctx)
        {
          return new SfOperator();
        }
        public override long Key { get { return uniqueKey; } }
      }
      #endregion
      /// <summary>
      /// Assigns InitToken from SfLanguageServices first and then the node index, in that order.
      /// </summary>
      static SfOperator() { InitToken = SfLanguageServices.InitToken; nodeIndex = GetNodeIndex(); }
    private const long uniqueKey = 639276724023095527;
    private static readonly Nil InitToken;
    private static readonly int nodeIndex;
    private ushort kind;
  }
  // The Operator enumeration is the one in DictionariesEnum.cs (a repeat of it stood here).

  public static class OperatorExt
  {
    static OperatorExt()
    {
      // The check runs once, on the first use of OperatorExt. Any table length other than the
      // expected count throws during type initialization.
      if (Values.Length != 0) throw new InvalidOperationException("Operator enumeration is out of sync.");
    }

    #region Access to textual representation

    public static string ToText(this Operator keyword)
    => Values[unchecked ( (int) keyword)];

    #endregion
    /// <summary>
    /// Unlike ToText, this method throws InvalidOperationException when the table entry for the
    /// kind is null.
    /// </summary>
    public static string GetText(Operator kw)
    {
      var text = Values[(int) kw];
      if (text == null) throw new InvalidOperationException("Missing Operator");
      return text;
    }

    private static readonly string[] Values = new string []
    {
    };
  }
}
