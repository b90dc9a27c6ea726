/*
 * Represents a procedure body as a multi-line string atom. Its text is the body wrapped between $$
 * delimiter lines. Implicit conversions go to and from string, and equality is decided by the full
 * text.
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
  public  class SfProcedureBodyString : SqlAtom
  {
      /// <summary>
      /// For the value RETURN 1 with a line-feed newline, the stored text is $$, a line feed,
      /// RETURN 1, a line feed, $$. The newline comes from Environment.NewLine, so it differs by
      /// platform.
      /// </summary>
      internal SfProcedureBodyString(string value, ref EmitMetadata md)
      : base($"$${Environment.NewLine}{value}{Environment.NewLine}$$", ref md)
      {
      }

    private SfProcedureBodyString() { }
      
      protected override Flag Flags => Flag.MultiLineString;

      /// <summary>
      /// Returns Text with the delimiters included, not the value originally passed in. Converting
      /// a null node throws NullReferenceException.
      /// </summary>
      public static implicit operator string(SfProcedureBodyString largetString)
        => largetString.Text;

      public static implicit operator SfProcedureBodyString(string text)
        => SfEmit.Instance.ProcedureBodyString(text);

      public override bool SEquals(IAst other)
      {
        var n = other as SfProcedureBodyString;
        // Compares the full text, delimiters included, using ordinal string equality.
        return n != null && n.Text == Text;
      }

      #region Ast members
      [ExcludeFromCodeCoverage] protected override int AstType => SfConstants.ProcedureBodyString;
      [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
      [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))] private class Serializer : Atom.Serializer<SfProcedureBodyString>
      {
        protected override SfProcedureBodyString CreateObject(SerializerContext ctx)
        {
          return new SfProcedureBodyString();
        }
        public override long Key { get { return uniqueKey; } }
      }
      #endregion
      static SfProcedureBodyString() { InitToken = SfLanguageServices.InitToken; nodeIndex = GetNodeIndex(); }
    private const long uniqueKey = 639276724023095705;
    private static readonly Nil InitToken;
    private static readonly int nodeIndex;
  }
}
