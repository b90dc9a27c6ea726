/*
 * Builds a dynamic table creation node from a name and a view query, and marks cases that need
 * manual follow-up. Replace fills the TARGET_LAG and WAREHOUSE options from the optional flags
 * service. When those settings are missing, it uses placeholder values and attaches an issue
 * marker. CheckForIntervalColumns runs on Replace's result and marks it when interval columns are
 * present and the interval flag is on. Both methods tolerate a missing flags service, issue
 * processor or tagging provider.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Common.Replacers
{
    [Export]
    public class DynamicTableReplacer {

        private readonly IEwiProcessor ewiProcessor;
        private readonly IObjectTaggingProvider objectTaggingProvider;
        /// <summary>
        /// This is imported with AllowDefault, so it may be null; every use first goes through a
        /// null-conditional or an emptiness check.
        /// </summary>
        private readonly IMigrationDataService ConversionFlagsService;

        private static SfEmit Sf { get => SfEmit.Instance; }
        private static SqlEmit Sql { get => SqlEmit.Instance; }

        [ImportingConstructor]
        public DynamicTableReplacer(IEwiProcessor ewiProcessor, IObjectTaggingProvider objectTaggingProvider,
        [Import(AllowDefault = true)] IMigrationDataService conversionFlagsService) : base()
        {
            this.ewiProcessor = ewiProcessor;
            this.objectTaggingProvider = objectTaggingProvider;
            ConversionFlagsService = conversionFlagsService;
        }

        public SfCreateDynamicTable Replace(SqlName name, SqlViewQuery query, ToSnowContext ctx, List<ISqlCreateTableOption>? optionalTableOptions = null, bool orReplace = true)
        {
            var targetLag = string.IsNullOrEmpty(ConversionFlagsService?.TargetLagValue) ? "1 day" : ConversionFlagsService.TargetLagValue;
            var ddlTargetLag = Sf.SimpleDdlConfigurationElement(Sf.DdlConfigurationKeyword(DdlConfigurationOption.Target_Lag), Sf.DdlLiteralConfigurationValue(Sql.NlString(targetLag)));
            var warehouseName = string.IsNullOrEmpty(ConversionFlagsService?.WarehouseName) ? "UPDATE_DUMMY_WAREHOUSE" : FormatWarehouseName();
            var ddlWarehouse = Sf.SimpleDdlConfigurationElement(Sf.DdlConfigurationKeyword(DdlConfigurationOption.Warehouse), Sf.DdlIdentConfigurationValue(Sql.SimpleName(warehouseName)));

            // The marker goes on the TARGET_LAG element when either default was used, including
            // when the configured lag is literally "1 day".
            if ("1 day".Equals(targetLag) || "UPDATE_DUMMY_WAREHOUSE".Equals(warehouseName)) {
                ewiProcessor?.AddEwiDecoration(ddlTargetLag, ctx, IssueName.DynamicTableCustomParamsRequired);
            }


            List<ISqlCreateTableOption> optionsSequence = new()
            {
                ddlTargetLag,
                ddlWarehouse
            };

            
            // Caller-supplied options are appended after TARGET_LAG and WAREHOUSE, in their given
            // order.
            optionalTableOptions?.ForEach(option => { optionsSequence.Add(option); });
            objectTaggingProvider?.AddObjectTagCommentAsDdlOption(optionsSequence, ctx);
            var sqlOrReplace = orReplace ? Sql.OrReplace() : null;
            return Sf.CreateDynamicTable(name, query, sqlOrReplace, optionsSequence);
        }

        public void CheckForIntervalColumns(SfCreateDynamicTable result, SqlName originalSourceName, ToSnowContext ctx)
        {
            // A null service and an unset or false flag both skip the check, since != true also
            // covers null.
            if (ConversionFlagsService?.UseIntervalDatatype != true)
                return;

            var originalSourceNameString = originalSourceName.GetName(NameFormat.SimpleQualified);

            // Returns silently when the name resolves to nothing, to a symbol that is not a data
            // origin object, or to one without a query.
            if (ctx.SymbolResolver.GetSymbol<DdlSymbol>(originalSourceNameString) is not IDataOriginObject originSourceSymbol || originSourceSymbol.Query is null)
                return;

            // A column counts as interval if its type is the interval symbol type or its type
            // value is Interval; a null type never matches.
            if (originSourceSymbol.Query.Symbols.OfType<IColumnSymbol>().Any(col => col.Type is SqlIntervalSymbolType || col.Type?.Value == SqlType.Interval))
            {
                ewiProcessor?.AddEwiDecoration(result, ctx, IssueName.SnowflakeDoesntSupportIntervalDatatypeForStreamsDTs);
            }
        }

        /// <summary>
        /// This is only reached after WarehouseName was checked non-empty. Plain identifiers and
        /// names already wrapped in double or single quotes pass through unchanged. Anything else
        /// is double-quoted with inner quotes doubled, so my-wh becomes "my-wh" and a"b becomes
        /// "a""b".
        /// </summary>
        private string FormatWarehouseName()
        {
            string warehouseNameString = ConversionFlagsService.WarehouseName;
            Regex accentuatedCharsRegex = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_$]*$");
            var quotesRegex = new Regex(@"^"".*""$|^'.*'$");
            var formattedName = !accentuatedCharsRegex.IsMatch(warehouseNameString) && !quotesRegex.IsMatch(warehouseNameString) ? $"\"{warehouseNameString.Replace("\"", "\"\"")}\"" : warehouseNameString;
            return formattedName;
        }
    }
}
