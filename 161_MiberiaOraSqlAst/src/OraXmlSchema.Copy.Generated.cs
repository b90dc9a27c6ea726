/*
 * Produces copies of an XML schema node and rebuilds the node for tree replacement. Copy replaces
 * the URL expression when one is given and otherwise reuses the current one.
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
        public OraXmlSchema Copy(
            SqlExpr xmlSchemaURL = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The XMLSchema keyword is always taken from this node; passing null keeps the
            // existing XmlSchemaURL.
            OraXmlSchema node = OraEmit.Instance.CreateXmlSchema(this.XMLSchema, xmlSchemaURL ?? this.XmlSchemaURL);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
return OraEmit.Instance.CreateXmlSchema( ctx.Apply<OraKeyword>(this.XMLSchema), ctx.Apply<SqlExpr>(this.XmlSchemaURL));

        }

    }
}
