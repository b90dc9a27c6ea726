/*
 * Overrides the PostgreSQL template reader's setup so it returns one "Compound" entry holding
 * Netezza constant codes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Netezza.Sql.Ast {
    [ExcludeFromCodeCoverage]
    public class NzTemplateReader:PgTemplateReader {

        /// <summary>
        /// Each call builds and returns a new dictionary, not a shared instance.
        /// </summary>
        protected override Dictionary<String, int[]> Setup() {
            Dictionary<String, int[]> settings = new Dictionary<String, int[]>();

            // Ten constant codes sit under the single key "Compound", which is added only once.
            settings.Add("Compound", new int[]{ NzConstants.DataVersionRetentionTime, NzConstants.DistributeOn, NzConstants.DistributeOnHash,
                NzConstants.DistributeOnRandom, NzConstants.ExternalTableOnClause, NzConstants.ExternalTableSameas, NzConstants.OrganizeOn,
                NzConstants.OrganizeOnColumn, NzConstants.OrganizeOnNone, NzConstants.RowSecurity});

            return settings;
        }
    }
}
