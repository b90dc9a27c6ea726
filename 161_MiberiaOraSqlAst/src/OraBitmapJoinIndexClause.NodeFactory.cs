/*
 * Private factory behind OraBitmapJoinIndexClause.Factory. It creates error nodes either from a
 * source location or from raw text, and wraps an existing node in a Builder whose members start as
 * that node's members.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
    using Miberia.AnsiSql.AST;

    public partial class OraBitmapJoinIndexClause
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraBitmapJoinIndexClause, Builder>
        {
            protected override OraBitmapJoinIndexClause CreateErrorNode(ref LocationInfo location) {
                return new OraBitmapJoinIndexClause(ref location);
            }

            protected override OraBitmapJoinIndexClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraBitmapJoinIndexClause(text);
            }

            public override Builder CreateBuilder(OraBitmapJoinIndexClause node) {
                return new Builder(node);
            }
        }
    }
}
