/*
 * Records, for each OLE DB destination in a data flow, the external column each mapped input
 * column is written to, keyed by the destination table. Visit filters components by class ID and
 * resolves the destination's object name. AssignmentsOf builds one record per resolvable column
 * mapping, and the results are appended to the mining store entry for the package's file. Nothing
 * is recorded when no store was imported.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Testbed;
using SelveDor.Lineage;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis
{
    // Records, per table, what a data-flow OLE DB destination assigns to each column.
    [Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
    public sealed class SsisDestinationAssignmentTestbedCollector
        : EtlPreConversionAssessmentDelegate<DtsxComponent, SsisPreConversionAssessmentContext>
    {
        /// <summary>
        /// Null when no store was exported; Visit checks this before doing any work.
        /// </summary>
        private readonly ITestbedMiningStore store;

        // A missing store (no result directory was resolved) leaves the delegate inert.
        [ImportingConstructor]
        public SsisDestinationAssignmentTestbedCollector([Import(AllowDefault = true)] ITestbedMiningStore store)
        {
            this.store = store;
        }

        // Every external column mapped into the destination becomes one assignment whose value is the
        // input column's cached name (or its name). A column with no external metadata match or no
        // identifier is left out rather than recorded under a guessed name.
        internal static IReadOnlyList<AssignmentRecord> AssignmentsOf(
            DtsxComponent destination, string destinationName, SqlSymbolKeyFactory keyFactory)
        {
            var records = new List<AssignmentRecord>();

            // An unparseable destination name gives no table key, so no assignment can be
            // recorded.
            var table = EtlEmbeddedSqlReader.IdentifierKey(destinationName, keyFactory);
            if (table is null)
            {
                return records;
            }

            // Inputs without an input-column collection are skipped.
            foreach (var input in destination.Inputs.Where(i => i.InputColumns is not null))
            {
                foreach (var column in input.InputColumns!.Columns)
                {
                    var externalId = column.ExternalMetadataColumnId.Value?.Value.AsString();
                    // The recorded column is the name of the external metadata column whose RefId
                    // matches this input column's external id.
                    var cachedName = input.ExternalMetadataColumns?.Columns
                        .FirstOrDefault(candidate => candidate.RefId.Value.AsString() == externalId)
                        ?.Name.Value?.Value.AsString();
                    var destinationColumn = column.CachedName.Value?.Value.AsString() ?? column.Name.Value?.Value.AsString();

                    // Any blank id, external name, or input name drops just this column, not the
                    // whole destination.
                    if (string.IsNullOrWhiteSpace(externalId)
                        || string.IsNullOrWhiteSpace(cachedName)
                        || string.IsNullOrWhiteSpace(destinationColumn))
                    {
                        continue;
                    }

                    records.Add(new AssignmentRecord(
                        Table: table,
                        Column: OleDbCommandSqlAnalyzer.CleanIdentifier(cachedName),
                        Value: destinationColumn)
                    {
                        ValueKind = "column_expression"
                    });
                }
            }

            return records;
        }

        protected override void Visit(DtsxComponent node, SsisPreConversionAssessmentContext ctx)
        {
            // Only OLE DB destinations are handled, with the class ID compared case-insensitively.
            if (store is null
                || !string.Equals(node.ComponentClassID.Value.AsString(), "Microsoft.OLEDBDestination", System.StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var destination = EtlDestinationIndex.ObjectNameOf(node, ctx);
            if (string.IsNullOrEmpty(destination))
            {
                return;
            }

            var keyFactory = ctx.EmbeddedSqlKeyFactory;

            foreach (var assignment in AssignmentsOf(node, destination, keyFactory))
            {
                // All destinations in one package file add to the same store entry, looked up by
                // the parent file path.
                store.GetOrAdd(ctx.ParentFilePath).Assignments.Add(assignment);
            }
        }
    }
}
