/*
 * Reports one child slot for the node and creates the NodeFactory lazily on first access of
 * Factory, caching it in the static factory field.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;

    partial class OraInsertionTargetTableExpression
    {
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get 
            {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<OraInsertionTargetTableExpression, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
    }
}
