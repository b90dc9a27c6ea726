/*
 * Defines the keyword atom for TimestampOffsetStatement values. The kind is cast to Keyword and
 * stored by SfKeyword. An implicit conversion turns a TimestampOffsetStatement into this node
 * through SfEmit. The nested exported serializer recreates instances through the protected
 * parameterless constructor.
 */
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

namespace Miberia.SnowFlake.Sql.Ast
{
  public  class SfTimestampOffsetStatementKeyword : SfKeyword
  {
      internal SfTimestampOffsetStatementKeyword(TimestampOffsetStatement kind, ref EmitMetadata md)
      : base((Keyword)kind, ref md)
      {
      }

      internal SfTimestampOffsetStatementKeyword(string text, TimestampOffsetStatement kind, ref AtomMetadata md)
      : base(text, (Keyword)kind, ref md)
      {
      }

    protected SfTimestampOffsetStatementKeyword() { }
    /// <summary>
    /// The conversion goes through SfEmit.Instance instead of calling a constructor of this class
    /// directly.
    /// </summary>
    public static implicit operator SfTimestampOffsetStatementKeyword(TimestampOffsetStatement kind)
    => SfEmit.Instance.TimestampOffsetStatementKeyword(kind);

      #region Ast members
      [ExcludeFromCodeCoverage] protected override int AstType => SfConstants.TimestampOffsetStatementKeyword;
      [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Evaluated once, during static initialization of this type, and returned by NodeIndex.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();
      [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))] protected class Serializer : Atom.Serializer<SfTimestampOffsetStatementKeyword>
      {
        protected override SfTimestampOffsetStatementKeyword CreateObject(SerializerContext ctx)
        {
          return new SfTimestampOffsetStatementKeyword();
        }
        /// <summary>
        /// Returns this class's own uniqueKey constant, which is how the serializer is keyed to
        /// this node type.
        /// </summary>
        public override long Key { get { return uniqueKey; } }
      }
      #endregion
    private const long uniqueKey = 639276724023096469;
  }
}
