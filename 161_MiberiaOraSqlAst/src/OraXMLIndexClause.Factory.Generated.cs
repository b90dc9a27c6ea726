/*
 * Supplies the node factory that the Factory property hands out. Callers use it to create error
 * nodes from a location or from raw text, and to get a Builder seeded from an existing node.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    partial class OraXMLIndexClause
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXMLIndexClause, Builder>
        {
            protected override OraXMLIndexClause CreateErrorNode(ref LocationInfo location)
            {
                // Uses the constructor that marks the node as an error, leaving every member
                // unset.
                return new OraXMLIndexClause(ref location);
            }
            protected override OraXMLIndexClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXMLIndexClause(text);
            }
            public override Builder CreateBuilder(OraXMLIndexClause node)
            {
                return new Builder(node);
            }
        }
    }
}
