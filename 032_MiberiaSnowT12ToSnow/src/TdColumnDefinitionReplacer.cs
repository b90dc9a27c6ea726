/*
 * Rewrites column definitions for Snowflake. BeforeChildren resets the shared VARCHAR flag and
 * saves timestamp, period and interval details into the local context. ReplaceNode then chooses
 * the new type: VARCHAR when the shared flag is set, otherwise a TIMESTAMP_TZ conversion,
 * including inside PERIOD. It then adds or drops case-sensitivity options, sorts the options and
 * attaches EWI comments. Along the way it raises table-wide flags on the shared context for JSON
 * columns and query-level collation.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdColumnDefinitionReplacer
   : TdSingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, T12ToSnowReplacerContext, ColumnDefinitionContext>
{
   /// <summary>
   /// AddIntervalComment compares the recorded type kind with this value to pick the period EWI
   /// over the interval one.
   /// </summary>
   private const string PeriodTypeName = "PERIOD";
   private const string Varchar = "VARCHAR";
   /// <summary>
   /// Collation text written into every COLLATE clause this replacer adds.
   /// </summary>
   private const string EnglishAndCaseInsensitiveConst = "en-ci";

   /// <summary>
   /// Optional import, so it may be null. When it is null, no COLLATE is added, query-level
   /// collation is never flagged, and every TdCaseSpecificColumnConstraint option is dropped.
   /// </summary>
   private readonly TdSessionModeConversionService? TdSessionModeConversionService;

   [ImportingConstructor]
   public TdColumnDefinitionReplacer(
      [Import(AllowDefault = true)] TdSessionModeConversionService tdSessionModeConversionService)
   {
      this.TdSessionModeConversionService = tdSessionModeConversionService;
   }

   /// <inheritdoc />
   protected override void BeforeChildren(SqlColumnDefinition node, T12ToSnowReplacerContext ctx, ref ColumnDefinitionContext localCtx)
   {
      // Reset for each column so a VARCHAR decision made for an earlier column does not carry
      // over.
      ctx.ColumnTypeToVarchar = false;

      TdColumnDefinitionReplacementUtils.SaveTimestampInitialState(node, ref localCtx);

      // Period
      if (ctx.UsePeriodDatatype && node.ColumnType.Value is TdPeriodType periodType)
      {
         TdColumnDefinitionReplacementUtils.SavePeriodTimestampInitialState(periodType, ref localCtx);
      }

      // Period and Interval
      if (this.IsIntervalOrPeriod(node.ColumnType.Value, out var innerType))
      {
         // The printed original type is kept for the EWI message, and a non-null value is what
         // later makes AddIntervalComment act.
         localCtx.PeriodOrIntervalValue = CommonUtils.PrettyPrint(node.ColumnType.Value, ctx.CurrentFileLocator);
         localCtx.PeriodOrIntervalType = innerType;
      }

      base.BeforeChildren(node, ctx, ref localCtx);
   }

   protected override bool IsApplicable(SqlColumnDefinition node, T12ToSnowReplacerContext context,
                                        out ColumnDefinitionContext localCtx)
   {
      // Starts every candidate from a default context so no state from another column remains.
      localCtx = default;
      // Teradata column definitions qualify only when they have a COMPRESS option and a name,
      // while other definitions need only a name. Both kinds are skipped inside an XML regular
      // column definition.
      if (node is TdColumnDefinition teradataDefinitionColumn)
      {
         return teradataDefinitionColumn.PosColumnOptions.Any(IsCompressColumnOption) &&
                teradataDefinitionColumn.ColumnName is not null &&
                context.Parent is not TdXmlRegularColumnDefinition;
      }

      return node.ColumnName is not null && context.Parent is not TdXmlRegularColumnDefinition;
   }

   protected override bool ReplaceNode(SqlColumnDefinition node, T12ToSnowReplacerContext ctx,
                                       ref ColumnDefinitionContext localCtx,
                                       out SqlColumnDefinition result)
   {
      // The type before any child rewriting is taken from the original node; it is used to
      // register invalid types and to filter options.
      var originalDataType = (ctx.OriginalNode as SqlColumnDefinition)?.ColumnType.Value;

      // VARCHAR takes priority. Next, a PERIOD whose converted inner type is a date-time type is
      // copied with that new inner type. Any other type goes through the plain conversion, which
      // returns it unchanged when no time-zone clause was recorded.
      SqlDataType resultType = ctx.ColumnTypeToVarchar
         ? Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))
         : localCtx.HasToChangeToTimestampTZ &&
           node.ColumnType.Value is TdPeriodType periodColumnType &&
           TdColumnDefinitionReplacementUtils.ChangeTimestampDataType(localCtx, periodColumnType.DateTime) is SqlDateTimeType periodDateTimeType
            ? periodColumnType.Copy(periodDateTimeType, ctx) 
            : TdColumnDefinitionReplacementUtils.ChangeTimestampDataType(localCtx, node.ColumnType.Value);

      // Records the original and resulting types on the current table's conversion resources, if
      // any exist.
      ctx.CurrentTableConversionResources?.RegisterInvalidDataType(originalDataType, resultType.Value);

      // The COLLATE clause is added before filtering; the filter keeps it because it is not a
      // case-specific constraint. The options list is a copy, so the input node's options are not
      // changed.
      var newColumnOptions = this.AddCollateCaseInsensitive(resultType, node.ColumnOptions.ToList(), ctx)
                                 .Where(option => this.ShouldPreserveColumnOption(option, originalDataType))
                                 .ToList();

      var columnName = ColumnDefinitionUtils.ProcessColumnName(node.ColumnName, ctx);
      result = Sql.ColumnDefinition(columnName, resultType, Sequence.Create(this.OrderList(newColumnOptions)));

      this.AddIntervalComment(node, ctx, localCtx);
      this.CheckIfTableHasJsonColumns(ctx);
      // The result was just built, so this reports whether Sql.ColumnDefinition produced a node.
      return result is not null;
   }


   private List<ISqlColumnDefinitionOption> OrderList(List<ISqlColumnDefinitionOption> options)
   {
      // Every option must implement ISqlOrderSensitiveOption, or the cast throws. OrderBy is
      // stable, so options with equal priority keep their relative order.
      return options.OrderBy(x => ((ISqlOrderSensitiveOption)x).GetOutputPriority()).ToList();
   }

   private void AddIntervalComment(SqlColumnDefinition result, T12ToSnowReplacerContext ctx, ColumnDefinitionContext localCtx)
   {
      if (localCtx.PeriodOrIntervalValue is null)
      {
         return;
      }

      if (ctx.OriginalNode is SqlColumnDefinition original)
      {
         // A calculated-column EWI naming the AS clause is added before the period or interval
         // EWI.
         if (original.ColumnOptions.FirstOrDefault(item => item is SqlAsClause) is SqlAsClause
             asClause)
         {
            this.EwiProcessor.AddEwiDecoration(result,
                                               ctx,
                                               IssueName.CalculatedColumnDetected,
                                               CommentPos.After,
                                               asClause.Name.GetName(NameFormat.FullName));
         }
      }

      // A recorded "PERIOD" gets the period EWI. The only other recorded kind, "INTERVAL", gets
      // the EWI saying the printed type migrated to VARCHAR.
      if (localCtx.PeriodOrIntervalType.Equals(PeriodTypeName))
      {
         this.EwiProcessor.AddEwiDecoration(result,
                                            ctx,
                                            IssueName.PeriodDataTypeDetected,
                                            CommentPos.After);
      }
      else
      {
         this.EwiProcessor.AddEwiDecoration(result,
                                            ctx,
                                            IssueName.IntervalDataTypeMigratedToVarchar,
                                            CommentPos.After, localCtx.PeriodOrIntervalValue, Varchar, string.Empty);
      }
   }

   private bool IsIntervalOrPeriod(SqlDataType node, out string type)
   {
      // For example, an SqlIntervalType gives "INTERVAL" and true, while any other non-period type
      // gives an empty string and false.
      type = node switch
      {
         SqlIntervalType => "INTERVAL",
         TdPeriodType => PeriodTypeName,
         _ => string.Empty
      };
      return !string.IsNullOrEmpty(type);
   }

   private void CheckIfTableHasJsonColumns(T12ToSnowReplacerContext ctx)
   {
      // This only ever sets the flag, so one JSON column marks the table for the rest of its
      // columns.
      if (ctx.OriginalNode is SqlColumnDefinition original &&
          original.ColumnType is { HasValue: true } columnType && columnType.Value is TdJsonType)
      {
         ctx.TableHasJsonColumns = true;
      }
   }

   private List<ISqlColumnDefinitionOption> AddCollateCaseInsensitive(SqlDataType? dataType,
                                                                      List<ISqlColumnDefinitionOption> columnOptions,
                                                                      T12ToSnowReplacerContext context)
   {
      // A null data type counts as not a string type.
      var isStringDataType = dataType?.Value is SqlType.Char or SqlType.Varchar or SqlType.Clob or SqlType.Json or SqlType.Xml;
      // True when the column has no COLLATE clause yet.
      var isCaseSensitive =
         !columnOptions.Any(option => option is SfCollateClause);
      // True when the column has no TdCaseSpecificColumnConstraint option.
      var hasCaseSpecificDefinition =
         !columnOptions.Any(option => option is TdCaseSpecificColumnConstraint);
      var useCollateForCaseSpecification = this.TdSessionModeConversionService is { UseCollateForCaseSpecification: true, SessionMode: TdSessionMode.Ansi };
      var shouldCheckForTableLevelCollate = isStringDataType && isCaseSensitive && hasCaseSpecificDefinition;
      var shouldAddColumnLevelCollate = useCollateForCaseSpecification && shouldCheckForTableLevelCollate;
      // In ANSI mode without collate-based case handling, an eligible string column marks the
      // table for query-level collation instead of getting a column COLLATE.
      if (this.TdSessionModeConversionService is { UseCollateForCaseSpecification: false, SessionMode: TdSessionMode.Ansi } && shouldCheckForTableLevelCollate)
      {
         context.TableHasQueryLevelCollation = true;
      }
      if (shouldAddColumnLevelCollate)
      {
         // Produces COLLATE 'en-ci' for an eligible string column when the service is in ANSI mode
         // with collate-based case handling.
         var collateClause = SfEmit.Instance.CollateClause(SqlEmit.Instance.LiteralExpr(
                                                             SqlEmit.Instance.Literal(
                                                                EnglishAndCaseInsensitiveConst)));
         columnOptions.Add(collateClause); // Collate the column as English Case Insensitive
      }

      return columnOptions;
   }

   private bool ShouldPreserveColumnOption(ISqlColumnDefinitionOption option, SqlDataType type)
   {
      // Treated as false when the optional service was not imported, like the null-tolerant checks in
      // AddCollateCaseInsensitive.
      var isCaseSpecificAndUsesCollation = this.TdSessionModeConversionService is { UseCollateForCaseSpecification: true };
      // Options that are not case-specific are always kept. Case-specific options survive only on
      // original JSON or XML types when collate-based handling is configured. For example, a
      // case-specific option on a VARCHAR column is dropped.
      var isNotCaseSpecific = option is not TdCaseSpecificColumnConstraint;
      var isCaseSpecificOnValidComplexDataTypes = option is TdCaseSpecificColumnConstraint &&
                                                  (type is TdJsonType or TdXmlType);

      return isNotCaseSpecific || isCaseSpecificAndUsesCollation && isCaseSpecificOnValidComplexDataTypes;
   }

   /// <summary>
   /// Used by IsApplicable to require a COMPRESS option on Teradata columns.
   /// </summary>
   private bool IsCompressColumnOption(ISqlColumnDefinitionOption option) => option is TdCompressColumnConstraint;
   
}
