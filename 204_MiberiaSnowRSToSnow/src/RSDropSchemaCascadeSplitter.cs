/*
 * Holds the checks and the per-name conversion shared by both DROP SCHEMA CASCADE replacers.
 */
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Shared DROP SCHEMA CASCADE multi-name split for the multi-name and single-name replacers.
    /// </summary>
    public static class RSDropSchemaCascadeSplitter
    {
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// An empty name list never counts as cascade, so Split is never given zero names by either
        /// replacer.
        /// </summary>
        public static bool IsCascade(RSDropSchema dropSchema) =>
            dropSchema.DropBehavior.Value is SqlCascadeDropBehavior && dropSchema.SchemaNames.Any();

        public static IEnumerable<SfDropSchema> Split(RSDropSchema dropSchema)
        {
            // Each name becomes its own Snowflake DROP SCHEMA with the original IF EXISTS and an
            // explicit CASCADE. The sequence is lazy and is built when it is enumerated.
            return dropSchema.SchemaNames.Select(schemaName =>
                Sf.DropSchema(schemaName, dropSchema.IfExists.Value,
                    Sf.CascadeRestrictKeyword(CascadeRestrict.Cascade)));
        }
    }
}
