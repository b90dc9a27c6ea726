/*
 * Provides the node factory and the MEF-exported serializer for COMPILE nodes. The factory creates
 * error nodes and builders. The serializer writes the six children in slot order and reads them
 * back in that same order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast;

public partial class TdsCompile
{
  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TdsCompile, Builder>
  {
    /// <summary>
    /// Error nodes hold only a location or raw text, with no children.
    /// </summary>
    protected override TdsCompile CreateErrorNode(ref LocationInfo location)
    {
      return new TdsCompile(ref location);
    }

    protected override TdsCompile CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new TdsCompile(text);
    }

    public override Builder CreateBuilder(TdsCompile node)
    {
      return new Builder(node);
    }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsCompile>
    {
        protected override void WriteChildren(TdsCompile node, SerializerContext ctx)
        {
            node.Point.Serialize(ctx);
            ctx.Write<TdsKeyword>(node.Compile);
            ctx.Write<TdsKeyword>(node.File);
            node.Equals.Serialize(ctx);
            ctx.Write<TdsPath>(node.FileName);
            node.With.Serialize(ctx);
        }

        protected override TdsCompile CreateObject(SerializerContext ctx)
        {
            // Reads must follow the order used in WriteChildren exactly, or children would be cast
            // to the wrong type.
            Option<TdsOperator> point = Option<TdsOperator>.Read(ctx);
            TdsKeyword compile = (TdsKeyword)ctx.Read();
            TdsKeyword file = (TdsKeyword)ctx.Read();
            Option<TdsOperator> equals = Option<TdsOperator>.Read(ctx);
            TdsPath fileName = (TdsPath)ctx.Read();
            Option<TdsWithParameter> with = Option<TdsWithParameter>.Read(ctx);
            // Uses the unvalidated constructor, so deserialized nodes skip MemberValidation.
            return new TdsCompile(point, compile, file, equals, fileName, with, 0);
        }

        public Serializer()
        {
        }
        /// <summary>
        /// Matches uniqueKey in TdsCompile and identifies this node type in serialized data.
        /// </summary>
        public override long Key
        {
            get
            {
                return 639276723738487784L;
            }
        }
    }
}
