/*
 * Provides the shared factory for TdLogAccessMacro nodes. The first read of Factory creates a
 * NodeFactory and caches it in a static field, and later reads return the cached instance.
 */
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdLogAccessMacro : Miberia.T12Data.Sql.Ast.TdLogAccessObject
    {
        private static Zenletia.Common.AST.Factory<
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro,
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro.Builder
            >
            factory;

        public static
            new Zenletia.Common.AST.Factory<
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro,
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro.Builder
            >
            Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                // The field is read once into a local, so the null check and the returned value
                // come from the same read.
                var f = factory;

                return null == f
                    ? (factory = new NodeFactory())
                    : f;
            }
        }
    }
}
