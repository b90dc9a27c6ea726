/*
 * Turns a PostgreSQL CREATE DATABASE into a Snowflake standard CREATE DATABASE IF NOT EXISTS for
 * the Pg, GP and Nz conversions. ReplaceTopLevel filters the source options through
 * RemoveAttributes and appends the object-tag comment when there is one. It then builds the new
 * statement with a name from BindDatabaseName. That method asks the injected bindable-database
 * registry for a view of the current source file, registers the name there, and uses a token in
 * place of the name when the registry returns one.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Replacers;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCreateDatabaseReplacer :
        BaseTopLevelReplaceAstDelegate<PgCreateDatabase, SqlCreateDatabase, ToSnowContext>
    {
        /// <summary>
        /// The registry is supplied through composition; each call to BindDatabaseName asks it for
        /// a view limited to one source file.
        /// </summary>
        private readonly IBindableDatabaseRegistry bindableDatabaseRegistry;

        [ImportingConstructor]
        public PgCreateDatabaseReplacer(IBindableDatabaseRegistry bindableDatabaseRegistry)
        {
            this.bindableDatabaseRegistry = bindableDatabaseRegistry;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool ReplaceTopLevel(
            PgCreateDatabase node,
            ToSnowContext ctx,
            out SqlCreateDatabase result)
        {
            // This is null when no object tag applies; the option list then goes on without a
            // comment clause.
            SfCommentClause objectTagComment = ObjectTaggingProvider.GetObjectTagComment(ctx);

            // Encoding, owner and connection-limit options are dropped. Every other option is kept
            // in its original order.
            var nodeAttributes = RemoveAttributes(node.Options);
            if (objectTagComment != null)
            {
                nodeAttributes.Add(objectTagComment);
            }

            // The two null arguments leave those parts of the statement unset. IF NOT EXISTS is
            // always on, so running the output again does not fail on a database that already
            // exists.
            result = Sf.CreateStandardDatabase(
                BindDatabaseName(node.Name, ctx),
                null,
                null,
                Sql.IfNotExists(true),
                nodeAttributes);

            return true;
        }

        private SqlName BindDatabaseName(SqlName name, ToSnowContext ctx)
        {
            var sourceFile = ctx.CurrentItem.Source;
            // The registry may be null for this source file; both uses below check for that, and
            // the original name is then returned unchanged.
            var registry = bindableDatabaseRegistry.ForSqlConversionOnly(sourceFile);
            var name1 = name.GetName(NameFormat.Simple);
            // The name is registered before the lookup, in its simple form, so the lookup asks
            // about the same string that was just registered.
            registry?.Register(name1);
            if (registry != null && registry.TryGetToken(name1, out var token))
            {
                // The token replaces the whole name as a single unqualified name.
                return Sql.SimpleName(token);
            }

            return name;
        }

        private static System.Collections.Generic.List<ISqlDdlOption> RemoveAttributes(
            Sequence<ISqlDdlOption> nodeAttributes)
        {
            var uncertainAttributes = new System.Collections.Generic.List<ISqlDdlOption>();
            foreach (var attribute in nodeAttributes)
            {
                if (!ShouldRemove(attribute))
                {
                    uncertainAttributes.Add(attribute);
                }
            }

            return uncertainAttributes;
        }

        /// <summary>
        /// These three PostgreSQL option types are matched; any other option returns false and is
        /// kept by RemoveAttributes.
        /// </summary>
        private static bool ShouldRemove(ISqlDdlOption attribute)
        {
            return attribute is PgEncodingAttribute or PgOwnerAttribute or PgConnectionLimitOption;
        }
    }
}
