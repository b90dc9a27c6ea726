/*
 * Provides TdShowTable's factory. Error nodes are built from a location or from raw text through
 * the error constructors, and CreateBuilder seeds a TdShowTable.Builder from an existing node so
 * it can be edited and rebuilt.
 */
namespace Miberia.T12Data.Sql.Ast;

partial class TdShowTable
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdShowTable, TdShowTable.Builder>
    {
        protected override TdShowTable CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new TdShowTable(ref location);
        }

        protected override TdShowTable CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new TdShowTable(text);
        }

        public override TdShowTable.Builder CreateBuilder(TdShowTable node)
        {
            return new TdShowTable.Builder(node);
        }

    }
}
