/*
 * Describes Teradata source to the shared assessment by mapping AST node type names to top-level
 * categories for objects and queries. The keys come from nameof on the node classes, so renaming a
 * node class keeps the keys in step. It also lists the root script node types, the extra per-table
 * checks with their rate kinds, score weights for a few object types, and node sets marked
 * supported or unsupported. The class is exported to MEF as IObjectDefinition under "Teradata",
 * the same contract name that TeradataCodeUnitValidator imports.
 */
using System.Collections.Generic;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;
using Miberia.Snow.T12ToSnow;
using System;

namespace Miberia.Snow.T12ToSnow
{
	[Export("Teradata", typeof(IObjectDefinition))]
    public class TdObjectDefinition : ObjectDefinition
    {
        public override string SourceLanguage
        {
            get
            {
                // This is the same string as the export contract name on the class.
                return "Teradata";
            }
        }

        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames
        {
            get
            {
                // A new dictionary is built on each access, so edits to a returned instance don't
                // carry over to later reads. SqlCreateIndex and TdCreateIndex both map to Index,
                // so the generic and Teradata index nodes are counted in one category. The five
                // Tds...Unit entries give each script unit kind its own category.
                return new Dictionary<string, TopLevelType>
                {
                    { nameof(SqlCreateFunction), TopLevelType.Function },
                    { nameof(SqlCreateIndex), TopLevelType.Index },
                    { nameof(SqlCreateProcedure), TopLevelType.Procedure },
                    { nameof(SqlCreateSchema), TopLevelType.Schema },
                    { nameof(SqlCreateTable), TopLevelType.Table },
                    { nameof(SqlCreateTrigger), TopLevelType.Trigger },
                    { nameof(SqlCreateType), TopLevelType.Type },
                    { nameof(SqlCreateView), TopLevelType.View },

                    { nameof(TdCreateIndex), TopLevelType.Index },
                    { nameof(TdCreateJoinIndex), TopLevelType.JoinIndex },
                    { nameof(TdCreateMacro), TopLevelType.Macro },
                    { nameof(TdsBteqUnit), TopLevelType.Bteq }, //bteq
                    { nameof(TdsFloadUnit), TopLevelType.FLoad }, //fload
                    { nameof(TdsMloadUnit), TopLevelType.MLoad }, //mload
                    { nameof(TdsTptUnit), TopLevelType.Tpt }, //tpt
                    { nameof(TdsTpumpUnit), TopLevelType.Tpump } //tpump
                };
            }
        }

        public override HashSet<string> RootType
        {
            get
            {
                // A new set is built on each access. It holds the general TdsUnit name plus the
                // same five specific script unit names that appear in TopLevelObjectTypeNames.
                return new HashSet<string>
                {
                    nameof(TdsUnit),
                    nameof(TdsBteqUnit),//bteq
                    nameof(TdsFloadUnit), //fload
                    nameof(TdsMloadUnit), //mload
                    nameof(TdsTptUnit), //tpt
                    nameof(TdsTpumpUnit) //tpump

                };
            }
        }

        public override IEnumerable<CustomTopLevelObject> CustomizedTopLevelObjects
        {
            // This is an iterator, so each enumeration yields the 26 table checks afresh and in
            // this order. Every check is tied to TopLevelType.Table, and each pairs a check name
            // with the rate kind it is measured by.
            get 
            {
                // Table objects can't be validated as other object types (Schema, View, ...).
                // An additional validation is performed to consider supported tables that contain
                // completark columns, PKs, FKs, wrong names, case insensitive columns, and so on.
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithCheckConstraintColumns", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithUniquePrimaryIndexColumns", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithPrimaryKeyColumns", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithForeignKeyColumns", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithInvalidColumnNames", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnNamesThatRequireDoubleQuotes", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithSetOption", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithTemporalColumns", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithGlobalTemporaryOption", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithQueueOption", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsOfTypeNumberWithNoPrecision", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsOfTypeInterval", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsOfTypePeriod", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsOfTypeBlob", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsOfTypeClob", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsOfTypeGeospatial", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsOfTypeXmlOrJson", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithBinaryTypeColumnsWithDefaultValue", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithTimeTypeColumnsWithDefaultValue", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithFloatTypeColumnsWithDefaultValue", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithIdentityDefaultValueColumns", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithSessionDefaultValueColumns", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsWithFormatSpecified", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsWithPartitionByOption", "ConversionRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithColumnsWithUppercaseOption", "ConversionRate");
                // This is the only check measured by OccurrenceRate; all the checks above it use
                // ConversionRate.
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithCaseInsensitiveCollationColumns", "OccurrenceRate");
            }
        }

        protected override IDictionary<string, double> TypeScores
        {
            get
            {
                // OrdinalIgnoreCase makes lookups match regardless of letter case, so
                // "sqlcreateview" also finds 75. Only five type names have an entry: functions,
                // procedures and macros get 100, while views and join indexes get 75. As with the
                // other getters, a new dictionary is built on each access.
                return new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
                {
                    { nameof(SqlCreateFunction), 100 },
                    { nameof(SqlCreateProcedure), 100 },
                    { nameof(TdCreateMacro), 100 },
                    { nameof(SqlCreateView), 75 },
                    { nameof(TdCreateJoinIndex), 75 }
                };
            }
        }

        /// <summary>
        /// Unlike the getters above, this dictionary is created once per instance, and the same
        /// object is returned on every access. The Teradata and generic delete nodes share one
        /// category, as do the two update nodes, and SqlSetOperation is counted as Select.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; } = new Dictionary<string, TopLevelType>
        {
            { nameof(SqlSelect), TopLevelType.Select },
            { nameof(TdDelete), TopLevelType.Delete },
            { nameof(SqlDeleteStatement), TopLevelType.Delete },
            { nameof(TdUpdateStatement), TopLevelType.Update },
            { nameof(SqlUpdateStatement), TopLevelType.Update },
            { nameof(SqlInsertStatement), TopLevelType.Insert },
            { nameof(SqlSetOperation), TopLevelType.Select},
        };

        /// <summary>
        /// Like the query map, this set is created once per instance and shared across reads.
        /// </summary>
        public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>
        {
            //Teradata specific top-level code unit nodes that brings support for teradata conversion in Snowflake
            nameof(TdCreateConstraint),
            nameof(TdAlterConstraint),
            nameof(TdCreateDatasetSchema)
        };

        /// <summary>
        /// SqlCreateTrigger is listed here and also appears in TopLevelObjectTypeNames under the
        /// Trigger category.
        /// </summary>
        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>
        {
            // All the top-code units that are unsupported and marked with an EWI
            nameof(SqlCreateTrigger),
            nameof(SqlGrantStatement)
        };
    }
}
