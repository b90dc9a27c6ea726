/*
 * Supplies the node factory for this type. Error nodes are made from either a source location or
 * raw text through the error-node constructors, and CreateBuilder wraps an existing node in a
 * Builder seeded from it. The static factory field caches the single instance that the Factory
 * property creates.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    
    partial class OraInsertionTargetTableExpression
    {
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInsertionTargetTableExpression, Builder>
        {
            protected override OraInsertionTargetTableExpression CreateErrorNode(ref LocationInfo location)
            {
                return new OraInsertionTargetTableExpression(ref location);
            }

            protected override OraInsertionTargetTableExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInsertionTargetTableExpression(text);
            }

            public override Builder CreateBuilder(OraInsertionTargetTableExpression node)
            {
                return new Builder(node);
            }
        }
    }
}
