/*
 * Supplies TdShowStatement's factory. The two CreateErrorNode overrides build error nodes from a
 * source location or from raw text, and CreateBuilder wraps an existing node in a Builder seeded
 * from its Object and Name.
 */
namespace Miberia.T12Data.Sql.Ast;

partial class TdShowStatement
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdShowStatement, TdShowStatement.Builder>
    {
        protected override TdShowStatement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new TdShowStatement(ref location);
        }

        protected override TdShowStatement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new TdShowStatement(text);
        }

        public override TdShowStatement.Builder CreateBuilder(TdShowStatement node)
        {
            return new TdShowStatement.Builder(node);
        }

    }
}
