/*
 * Replaces each Hive map type with a SQL variant type for the Hive, Spark and Dbx rule sets. When
 * the optional migration data service enables interval data types and one of the map's listed
 * types is an interval, the new variant node carries the IntervalDelegate issue decoration.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvMapTypeReplacer : SingleReplaceAstDelegate<HvMapType, SqlVariantType, HvToSnowContext>
    {
        private readonly IMigrationDataService MigrationDataService;

        [ImportingConstructor]
        public HvMapTypeReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            MigrationDataService = migrationDataService;
        }
        protected override SqlVariantType NewNode(HvMapType node, HvToSnowContext ctx)
        {
            SqlVariantType variantType = Sql.VariantType();

            // The null-conditional comparison treats a missing service the same as
            // UseIntervalDatatype being false, so no decoration is added in either case.
            if (MigrationDataService?.UseIntervalDatatype == true)
            {
                if (ContainsIntervalType(node))
                {
                    EwiProcessor.AddEwiDecoration(variantType, ctx, IssueName.IntervalDelegate);
                }
            }

            return variantType;
        }

        /// <summary>
        /// Checks only the top-level entries of DataTypeArray.Types. An interval nested inside
        /// another type in the list is not found, and an empty list returns false.
        /// </summary>
        private static bool ContainsIntervalType(HvMapType node)
        {
            foreach (SqlDataType dataType in node.DataTypeArray.Types)
            {
                if (dataType is SqlIntervalType)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
