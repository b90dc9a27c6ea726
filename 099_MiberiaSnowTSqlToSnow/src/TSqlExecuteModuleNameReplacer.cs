/*
 * Rewrites the first part of a three-part procedure name in an EXECUTE to a token from the
 * bindable database registry, for T-SQL and Sy sources. IsApplicable checks the shape of the name
 * and that the registry is enabled for the current item's source. NewNode registers the first part
 * as a database name and looks up its token. It then rebuilds the name with the token first,
 * keeping the middle and last parts, and copies the node with only the name changed.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Interfaces;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlExecuteModuleNameReplacer
    : TSqlSingleReplaceAstDelegate<TSqlModuleName, TSqlModuleName, TSqlToSnowContext>
    {
        private readonly IBindableDatabaseRegistry bindableDatabaseRegistry;

        [ImportingConstructor]
        public TSqlExecuteModuleNameReplacer(IBindableDatabaseRegistry bindableDatabaseRegistry)
        {
            this.bindableDatabaseRegistry = bindableDatabaseRegistry;
        }

        protected override bool IsApplicable(TSqlModuleName node, TSqlToSnowContext context)
        {
            // Required shape is a dot name whose left is a dot name whose left is a simple name,
            // nested as ((a.b).c). A two-part name has a simple-name left and fails here.
            var twoPartName = node.Name as SqlDotName;
            if (twoPartName != null && twoPartName.Left is SqlDotName dbo
                && dbo.Left is SqlSimpleName)
            {
                var registry = bindableDatabaseRegistry.ForSqlConversionOnly(context.CurrentItem.Source);
                return registry != null && registry.IsEnabled;
            }
            return false;
        }

        protected override TSqlModuleName NewNode(TSqlModuleName node, TSqlToSnowContext ctx)
        {
            var fullName = (SqlDotName)node.Name;
            var dbo = (SqlDotName)fullName.Left;
            var dbName = dbo.Left.GetName(NameFormat.Normalized);
            // Register runs before TryGetToken, even when no token comes back; without a token the
            // node is returned unchanged.
            bindableDatabaseRegistry.Register(dbName);
            if (!bindableDatabaseRegistry.TryGetToken(dbName, out var token))
            {
                return node;
            }

            // Example: Sales.dbo.GetOrders becomes token.dbo.GetOrders, where the token is cast to
            // SqlIdent for the new first part.
            var newSprocName = Sql.DotName(
                Sql.DotName(
                    Sql.SimpleName((SqlIdent)token),
                    dbo.Right),
                fullName.Right);
            var newNode = node.Copy(name: newSprocName);
            
            return newNode;
        }
    }
}
