/*
 * Supplies the factory and the serializer for TSqlOrderBy nodes. The factory is created on first
 * use and then reused. It makes error nodes from a location or from raw text, and it wraps an
 * existing node in a Builder that uses that node as its origin. The serializer writes the five
 * children in a fixed order and reads them back in that same order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public partial class TSqlOrderBy
{
    /// <summary>
    /// Returned as the serializer's Key, tagging serialized records of this node type.
    /// </summary>
    private const long uniqueKey = 639276723842534590;

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlOrderBy, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlOrderBy, Builder>
    {
        protected override TSqlOrderBy CreateErrorNode(ref LocationInfo location) => new TSqlOrderBy(ref location);

        protected override TSqlOrderBy CreateErrorNode(Sequence<PlainAtom> text) => new TSqlOrderBy(text);

        public override Builder CreateBuilder(TSqlOrderBy node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlOrderBy>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TSqlOrderBy node, SerializerContext ctx)
        {
            ctx.Write(node.Order); 
            ctx.Write(node.By); 
            node.Columns.Serialize(ctx); 
            node.ResultOffset.Serialize(ctx);
            node.Fetch.Serialize(ctx);
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the reads happen in the same order as the
        /// writes above. The trailing 0 selects the protected constructor, which skips
        /// MemberValidation.
        /// </summary>
        protected override TSqlOrderBy CreateObject(SerializerContext ctx) => new TSqlOrderBy((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlOrderByValue, SqlComma>.Read(ctx), Option<SqlResultOffsetClause>.Read(ctx), Option<SqlFetchFirstClause>.Read(ctx), 0);
    }
}
