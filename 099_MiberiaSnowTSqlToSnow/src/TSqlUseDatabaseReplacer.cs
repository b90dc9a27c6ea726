/*
 * Converts a T-SQL USE statement into a Snowflake USE DATABASE statement and records the current
 * database in the context. The target name is the context's custom database name when one is set,
 * and otherwise the statement's name. If the bindable registry for the current item's source has a
 * token for that name, the token is used instead. The name from the original node is registered
 * and mapped to the target in UseDatabasesMappings.
 */
namespace Miberia.Snow.TSqlToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools.Transform;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.BindableDatabase;
    using Miberia.Snow.Common.Interfaces;
    using Miberia.Snow.Common.Replacers;
    using Miberia.SnowFlake.Sql.Ast;
    using Miberia.Transact.Sql.Ast;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// The Use Replacer
    /// Extends <see cref="TopLevelUnitReplaceAstDelegate{TSource, TTarget, TContext}"/>.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlUseDatabaseReplacer : TopLevelUnitReplaceAstDelegate<TSqlUseStatement, ISqlStatement, TSqlToSnowContext>
    {
        /// <summary>
        /// The bindable database registry
        /// </summary>
        private readonly IBindableDatabaseRegistry bindableDatabaseRegistry;

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlUseDatabaseReplacer"/> class.
        /// </summary>
        /// <param name="bindableDatabaseRegistry">The bindable database registry.</param>
        [ImportingConstructor]
        public TSqlUseDatabaseReplacer(IBindableDatabaseRegistry bindableDatabaseRegistry)
        {
            this.bindableDatabaseRegistry = bindableDatabaseRegistry;
        }

        protected override ISqlStatement NewNode(TSqlUseStatement node, TSqlToSnowContext ctx)
        {
            // This name is read from the node as it is now. The next line reads it from the
            // original node, and the two can differ.
            ctx.CurrentUseDatabaseName = node.Name.GetName(NameFormat.Plain);
            var currentUseDatabaseName = ((TSqlUseStatement)ctx.OriginalNode).Name.GetName(NameFormat.Plain);

            // The registry can be null. In that case nothing is registered and no token is looked
            // up.
            var dbRegistry = bindableDatabaseRegistry.ForSqlConversionOnly(ctx.CurrentItem.Source);
            dbRegistry?.Register(currentUseDatabaseName);

            var actualDatabaseName = string.IsNullOrEmpty(ctx.CustomDatabaseName) ? node.Name.GetName(NameFormat.Plain) : ctx.CustomDatabaseName;
            // A null registry counts as having no token, so the name stays as chosen.
            if (dbRegistry?.TryGetToken(actualDatabaseName, out var bindValue) ?? false)
            {
                actualDatabaseName = bindValue;
            }

            // TryAdd keeps the first target recorded for a name. A later USE of the same name does
            // not replace it.
            ctx.UseDatabasesMappings.TryAdd(currentUseDatabaseName, actualDatabaseName);
            ctx.CurrentUseDatabaseTargetName = actualDatabaseName;

            return Sf.UseStatement(StorageKind.Database, Sql.SimpleName(actualDatabaseName));
        }
    }
}
