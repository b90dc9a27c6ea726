/*
 * Converts a PostgreSQL-style CREATE DATABASE into a Snowflake standard database creation that
 * always carries IF NOT EXISTS. Options that ShouldRemove recognizes are dropped: encoding, owner,
 * connection limit, catalog schema and ARN attributes. An object tag comment is appended when one
 * is available. The database name is registered with a per-source bindable database registry, and
 * a token from that registry replaces the name when one is found.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Replacers;
using Miberia.Pg.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.RS.Sql.Ast;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RsCreateDatabaseReplacer : BaseTopLevelReplaceAstDelegate<PgCreateDatabase, SqlCreateDatabase, ToSnowContext>
    {
        private readonly ISqlObjectTaggingUtils ObjectTaggingUtils;
        private readonly Common.Interfaces.IBindableDatabaseRegistry bindableDatabaseRegistry;

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        [ImportingConstructor]
        public RsCreateDatabaseReplacer([Import(AllowDefault = true)] ISqlObjectTaggingUtils objectTaggingUtils, Common.Interfaces.IBindableDatabaseRegistry bindableDatabaseRegistry)
        {
            this.ObjectTaggingUtils = objectTaggingUtils;
            this.bindableDatabaseRegistry = bindableDatabaseRegistry;
        }

        protected override bool ReplaceTopLevel(PgCreateDatabase node, ToSnowContext ctx, out SqlCreateDatabase result)
        {
            // Attempt to retrieve the comment for the database object tag
            var objectTagComment = ObjectTaggingProvider.GetObjectTagComment(ctx);

            // Remove any existing attributes from the node and add the retrieved comment if applicable
            var nodeOptions = RemoveAttributes(node.Options);
            // A null comment means no tag applies, so the option list stays exactly as filtered.
            if (objectTagComment is not null)
            {
                nodeOptions.Add(objectTagComment);
            }

            // Construct the result node
            var boundName = BindDatabaseName(node.Name, ctx);
#pragma warning disable MOB79 // Named arguments recovery expected completion
            result = (Sf.CreateStandardDatabase(name: boundName, options: nodeOptions, ifNotExists: Sql.IfNotExists()));
#pragma warning restore MOB79
            return true;
        }

        private SqlName BindDatabaseName(SqlName name, ToSnowContext ctx)
        {
            // CREATE DATABASE is the only place a database identifier is defined;
            // every other site is a read. Register-before-lookup tolerates use-before-create
            // source.
            var registry = bindableDatabaseRegistry.ForSqlConversionOnly(ctx.CurrentItem.Source);
            // The same simple-qualified string serves as the key for both Register and
            // TryGetToken, so the lookup sees exactly what was registered.
            string raw = name.GetName(NameFormat.SimpleQualified);
            // The registry can be null for this source; then neither call runs and the original
            // name node is returned.
            registry?.Register(raw);
            // When a token is found, the name is replaced by a simple name built from that token.
            if (registry is not null && registry.TryGetToken(raw, out var token))
                return Sql.SimpleName(token);
            return name;
        }

        /// <summary>
        /// Builds a new list instead of editing the node's sequence, and the remaining options keep
        /// their original order. An empty sequence gives an empty list, to which the tag comment
        /// may still be added.
        /// </summary>
        private List<ISqlDdlOption> RemoveAttributes(Sequence<ISqlDdlOption> nodeAttributes)
        {
            var options = new List<ISqlDdlOption>();

            foreach (var attribute in nodeAttributes)
            {
                if (!ShouldRemove(attribute))
                {
                    options.Add(attribute);
                }
            }

            return options;
        }

        /// <summary>
        /// Options are matched by type only, so whatever value one of these options holds is
        /// dropped along with it.
        /// </summary>
        private bool ShouldRemove(ISqlDdlOption attribute)
        {
            return attribute is PgEncodingAttribute // Refers to PG_ENCODING_MAP
                   || attribute is PgOwnerAttribute // Refers to PG_ROLE_MAP
                   || attribute is PgConnectionLimitOption // Refers to PG_DATABASE_CONNINFO_MAP (All Types)
                   || attribute is RSCatalogSchemaAttribute // Refers to RS_CATALOG_SCHEMA_MAP
                   || attribute is RSFromARNAttribute; // Refers to RS_FROM_ARN_MAP;
        }
    }
}
