/*
 * Defines the keyword atom whose kind is an ObjectConstructName value. The value is cast to the
 * shared Keyword type and stored by the SfKeyword base. An implicit conversion builds the node
 * through SfEmit wherever an ObjectConstructName is given. The nested exported serializer
 * recreates instances through the parameterless constructor.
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
  public  class SfObjectConstructKeyword : SfKeyword
  {
      internal SfObjectConstructKeyword(ObjectConstructName kind, ref EmitMetadata md)
      : base((Keyword)kind, ref md)
      {
      }

      internal SfObjectConstructKeyword(string text, ObjectConstructName kind, ref AtomMetadata md)
      : base(text, (Keyword)kind, ref md)
      {
      }

    /// <summary>
    /// Called by the nested Serializer's CreateObject to create an empty instance.
    /// </summary>
    protected SfObjectConstructKeyword() { }
    public static implicit operator SfObjectConstructKeyword(ObjectConstructName kind)
    => SfEmit.Instance.ObjectConstructKeyword(kind);

      #region Ast members
      [ExcludeFromCodeCoverage] protected override int AstType => SfConstants.ObjectConstructKeyword;
      [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Computed once, when the static field is initialized, and returned by NodeIndex.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();
      [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))] protected class Serializer : Atom.Serializer<SfObjectConstructKeyword>
      {
        protected override SfObjectConstructKeyword CreateObject(SerializerContext ctx)
        {
          return new SfObjectConstructKeyword();
        }
        public override long Key { get { return uniqueKey; } }
      }
      #endregion
    private const long uniqueKey = 639276724023095363;
  }
}
