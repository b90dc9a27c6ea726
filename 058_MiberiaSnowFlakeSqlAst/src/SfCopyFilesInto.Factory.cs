/*
 * Supplies the factory and the binary serializer for SfCopyFilesInto nodes. NodeFactory makes
 * error nodes from a location or from raw text, and wraps existing nodes in Builders. Serializer
 * writes the six children in a fixed order, and CreateObject reads them back in that same order.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfCopyFilesInto
{
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<SfCopyFilesInto, Builder>
    {
        protected override SfCopyFilesInto CreateErrorNode(ref LocationInfo location)
        {
            return new SfCopyFilesInto(ref location, isError: true);
        }

        protected override SfCopyFilesInto CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfCopyFilesInto(text);
        }

        public override Builder CreateBuilder(SfCopyFilesInto node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfCopyFilesInto>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(SfCopyFilesInto node, SerializerContext ctx)
        {
            // The write order here must match the read order in CreateObject. Swapping two writes
            // would hand a keyword to an expression parameter, and the casts there would fail.
            ctx.Write(node.Copy_);
            ctx.Write(node.Files);
            ctx.Write(node.Into);
            ctx.Write(node.Destination);
            ctx.Write(node.From);
            ctx.Write(node.Source);
        }

        protected override SfCopyFilesInto CreateObject(SerializerContext ctx)
        {
            // C# evaluates the ctx.Read() arguments left to right, so each parameter gets the
            // child written in that position. The trailing 0 picks the protected constructor,
            // which assigns the members without running MemberValidation.
            return new SfCopyFilesInto((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
        }
    }
}
