/*
 * Supplies the factory behind OraXmlSchema.Factory. It creates error nodes from a location or from
 * raw text, and builders seeded from an existing node.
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
    partial class OraXmlSchema
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXmlSchema, Builder>
        {
            protected override OraXmlSchema CreateErrorNode(ref LocationInfo location)
            {
                return new OraXmlSchema(ref location);
            }
            protected override OraXmlSchema CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXmlSchema(text);
            }
            public override Builder CreateBuilder(OraXmlSchema node)
            {
                // The builder copies XmlSchemaURL from the node, so BuildImpl can produce an
                // edited copy through Copy.
                return new Builder(node);
            }
        }
    }
}
