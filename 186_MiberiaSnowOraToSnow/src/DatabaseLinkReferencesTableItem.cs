/*
 * Represents one row of a markdown report table listing which code units reference a database
 * link. Items are built either by setting the five string properties or from a positional list of
 * cell values. RepresentAsRows turns them back into a single table row in the same column order.
 * Equality and hashing cover all five fields, so identical rows compare equal.
 */
using System;
using System.Collections.Generic;
using Markdig.Extensions.Tables;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Readme;

namespace Miberia.Snow.OraToSnow
{
    public class DatabaseLinkReferencesTableItem : IMarkdownTableItem
    {
        public string DbLinkName { get; init; } = string.Empty;
        public string ReferencingCodeUnitType { get; init; } = string.Empty;
        public string ReferencingCodeUnitSchema { get; init; } = string.Empty;
        public string ReferencingCodeUnitName { get; init; } = string.Empty;
        public string References { get; init; } = string.Empty;

        public DatabaseLinkReferencesTableItem()
        {
        }

        /// <summary>
        /// Reads cells by position: link name, unit type, schema, unit name, references. The list
        /// needs at least five entries, and any entries after the fifth are ignored.
        /// </summary>
        public DatabaseLinkReferencesTableItem(IList<string> itemValues)
        {
            this.DbLinkName = itemValues[0];
            this.ReferencingCodeUnitType = itemValues[1];
            this.ReferencingCodeUnitSchema = itemValues[2];
            this.ReferencingCodeUnitName = itemValues[3];
            this.References = itemValues[4];
        }

        /// <summary>
        /// Always yields exactly one row, with cells in the same order the list constructor reads
        /// them.
        /// </summary>
        public IEnumerable<TableRow> RepresentAsRows()
        {
            return new[]
                   {
                        MarkdownTableModifier.CreateTableRow(new[] { this.DbLinkName, this.ReferencingCodeUnitType, this.ReferencingCodeUnitSchema, this.ReferencingCodeUnitName, this.References }),
                   };
        }

        /// <summary>
        /// Hashes the same five fields that Equals compares, keeping equal items in the same hash
        /// bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(this.DbLinkName,
                this.ReferencingCodeUnitType,
                this.ReferencingCodeUnitSchema,
                this.ReferencingCodeUnitName,
                this.References);
        }

        /// <summary>
        /// Uses string.Equals, which compares ordinally and is case-sensitive, so values differing
        /// only in case are different items.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is DatabaseLinkReferencesTableItem o && 
                    this.DbLinkName.Equals(o.DbLinkName) && 
                    this.ReferencingCodeUnitType.Equals(o.ReferencingCodeUnitType) && 
                    this.ReferencingCodeUnitSchema.Equals(o.ReferencingCodeUnitSchema) && 
                    this.ReferencingCodeUnitName.Equals(o.ReferencingCodeUnitName) && 
                    this.References.Equals(o.References);
        }

        public override string ToString()
        {
            return $"DATABASE LINK NAME: {this.DbLinkName}\n" +
                   $"REFERENCING CODE UNIT TYPE: {this.ReferencingCodeUnitType}\n" +
                   $"REFERENCING CODE UNIT SCHEMA: {this.ReferencingCodeUnitSchema}\n" +
                   $"REFERENCING CODE UNIT NAME: {this.ReferencingCodeUnitName}\n" +
                   $"REFERENCES: {this.References}\n";
        }
    }
}
