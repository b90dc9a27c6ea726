/*
 * Replaces a Hive USE statement with one or two Snowflake USE statements at the top level. A
 * dotted name is split into USE DATABASE for the left part and USE SCHEMA for the right part. Any
 * other name becomes a single USE DATABASE, and its target first passes through the
 * bindable-database registry.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Hv.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Maps a USE database statement to the corresponding USE DATABASE statement in Snowflake.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Is hive name for a tsql element.")]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    public class HvUseDatabaseReplacer : TopLevelUnitMultiReplaceAstDelegate<HvUseDatabase, ISqlStatement, HvToSnowContext>
    {
        private readonly IBindableDatabaseRegistry bindableDatabaseRegistry;

        /// <summary>
        /// The three AllowDefault imports may be null when nothing exports them, and they are
        /// passed to the base. The registry has no AllowDefault, so composition needs an export of
        /// it.
        /// </summary>
        [ImportingConstructor]
        public HvUseDatabaseReplacer(
            [Import(AllowDefault = true)] IAssessmentConfigurationProvider configurationProvider,
            [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData,
            IBindableDatabaseRegistry bindableDatabaseRegistry)
            : base(configurationProvider, codeUnitStateHandler, renamingData)
        {
            this.bindableDatabaseRegistry = bindableDatabaseRegistry;
        }

        protected override bool ReplaceTopLevel(HvUseDatabase node, HvToSnowContext ctx, out ISqlStatement[] result)
        {
            if (node.DatabaseName is SqlDotName sqlDotName)
            {
                
                // In this branch both parts are used as written, and the registry is not
                // consulted.
                result = new ISqlStatement[] 
                {
                    Sf.UseStatement(StorageKind.Database, sqlDotName.Left),
                    Sf.UseStatement(StorageKind.Schema, sqlDotName.Right)
                };

            }
            else
            {
                result = new ISqlStatement[] {
                    Sf.UseStatement(StorageKind.Database, BindDatabaseName(node.DatabaseName, ctx))
                };
            }
            // This always returns true, so every matched USE statement is replaced.
            return true;
        }
        /// <summary>
        /// Registers the database name with the bindable-database registry and substitutes the
        /// stored token for the USE statement's target. Returns the name unchanged without a registry.
        /// </summary>
        private SqlName BindDatabaseName(SqlName databaseName, HvToSnowContext ctx)
        {
            // The registry is narrowed to the current item's source; if that gives null, the name
            // stays as written.
            IBindableDatabaseRegistry registry = bindableDatabaseRegistry.ForSqlConversionOnly(ctx.CurrentItem.Source);
            if (registry is null) return databaseName;

            string originalName = databaseName.GetName(NameFormat.SimpleQualified);
            registry.Register(originalName);
            // If registration yields a token, that token replaces the name as a simple identifier,
            // so USE sales becomes USE DATABASE followed by the stored token. Without a token the
            // original name is kept.
            if (registry.TryGetToken(originalName, out string stored))
            {
                return Sql.SimpleName((SqlIdent)stored);
            }
            return databaseName;
        }
    }
}
