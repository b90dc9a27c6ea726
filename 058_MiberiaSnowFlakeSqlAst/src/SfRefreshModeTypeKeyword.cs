/*
 * Defines the keyword atom for RefreshModeType values. The kind is cast to the shared Keyword type
 * and kept by SfKeyword. An implicit conversion builds the node from a RefreshModeType through
 * SfEmit. A nested exported serializer recreates instances through the parameterless constructor.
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
  public  class SfRefreshModeTypeKeyword : SfKeyword
  {
      internal SfRefreshModeTypeKeyword(RefreshModeType kind, ref EmitMetadata md)
      : base((Keyword)kind, ref md)
      {
      }

      /// <summary>
      /// Besides the kind, this overload passes the text to keep, together with AtomMetadata
      /// instead of EmitMetadata.
      /// </summary>
      internal SfRefreshModeTypeKeyword(string text, RefreshModeType kind, ref AtomMetadata md)
      : base(text, (Keyword)kind, ref md)
      {
      }

    protected SfRefreshModeTypeKeyword() { }
    public static implicit operator SfRefreshModeTypeKeyword(RefreshModeType kind)
    => SfEmit.Instance.RefreshModeTypeKeyword(kind);

      #region Ast members
      [ExcludeFromCodeCoverage] protected override int AstType => SfConstants.RefreshModeTypeKeyword;
      [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Computed once, when the static field is initialized, and returned by NodeIndex.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();
      [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))] protected class Serializer : Atom.Serializer<SfRefreshModeTypeKeyword>
      {
        protected override SfRefreshModeTypeKeyword CreateObject(SerializerContext ctx)
        {
          return new SfRefreshModeTypeKeyword();
        }
        /// <summary>
        /// Returns this class's own uniqueKey constant.
        /// </summary>
        public override long Key { get { return uniqueKey; } }
      }
      #endregion
    private const long uniqueKey = 639276724023096077;
  }
}
