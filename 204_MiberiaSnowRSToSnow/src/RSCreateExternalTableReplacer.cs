/*
 * Turns an RS CREATE EXTERNAL TABLE node into a Snowflake create-table node. BeforeChildren reads
 * the table's options into an ExternalTableMetadata on the context. For Parquet data it also
 * installs Iceberg conversion resources for the child conversions, and AfterChildren clears those
 * resources and the external-table flag. The metadata itself stays on the context for
 * ReplaceTopLevel and the option builders. ReplaceTopLevel either builds an Iceberg table or
 * re-emits the external table, and both paths flag an empty column list and add a comment clause
 * when tagging utils exist.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
	[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
	public class RSCreateExternalTableReplacer : TopLevelUnitReplaceAstDelegate<SqlCreateExternalTable, SqlCreateTable, RSToSnowContext>
	{
		/// <summary>
		/// Both imports use AllowDefault, so they can be null despite the null-forgiving
		/// assignment; every use goes through ?. for that reason.
		/// </summary>
		private readonly ISqlObjectTaggingUtils ObjectTaggingUtils;
		private readonly IExternalVolumeMapper VolumeMapper;
		private readonly IPrettyPrinterService PrettyPrinterService;
		private readonly IEnumerable<ISfTableTypeConverter> TableTypeConverters;
		private readonly IEnumerable<ISfColumnTypeConverter> ColumnTypeConverters;
		private static readonly SfEmit Sf = SfEmit.Instance;

		public override PriorityLevel SCPriority => PriorityLevel.Medium;

		/// <summary>
		/// Looked up on every access and null when no imported converter targets Snowflake Iceberg.
		/// </summary>
		private ISfTableTypeConverter IcebergTableTypeConverter =>
			TableTypeConverters.FirstOrDefault(x => x.TargetType == SfTableType.SnowflakeIceberg);

		private ISfColumnTypeConverter IcebergColumnTypeConverter =>
			ColumnTypeConverters.FirstOrDefault(x => x.TargetTableType == SfTableType.SnowflakeIceberg);

		[ImportingConstructor]
		public RSCreateExternalTableReplacer(
			[Import(AllowDefault = true)] ISqlObjectTaggingUtils? objectTaggingUtils,
			[Import(AllowDefault = true)] IExternalVolumeMapper? volumeMapper,
			IPrettyPrinterService prettyPrinterService,
			[ImportMany] IEnumerable<ISfTableTypeConverter> tableTypeConverters,
			[ImportMany] IEnumerable<ISfColumnTypeConverter> columnTypeConverters)
		{
			ObjectTaggingUtils = objectTaggingUtils!;
			VolumeMapper = volumeMapper!;
			PrettyPrinterService = prettyPrinterService;
			TableTypeConverters = tableTypeConverters;
			ColumnTypeConverters = columnTypeConverters;
		}

		protected override void BeforeChildren(SqlCreateExternalTable node, RSToSnowContext ctx)
		{
			ctx.IsExternalTable = true;

			// Must run before the IsParquet check below, which reads the metadata it creates.
			ExtractExternalTableMetadata(node, ctx);

			// Resources need both Iceberg converters. Without them a Parquet table still takes the
			// Iceberg path in ReplaceTopLevel, but its children are converted without these
			// resources.
			if (ctx.ExternalTableMetadata?.IsParquet == true
				&& IcebergTableTypeConverter is not null
				&& IcebergColumnTypeConverter is not null)
			{
				ctx.CurrentTableConversionResources = new TableConversionResources(
					IcebergTableTypeConverter,
					IcebergColumnTypeConverter,
					PrettyPrinterService);
			}

			base.BeforeChildren(node, ctx);
		}

		protected override void AfterChildren(SqlCreateExternalTable node, RSToSnowContext ctx)
		{
			// Reset so statements converted later are not treated as external tables.
			ctx.IsExternalTable = false;

			ctx.CurrentTableConversionResources = null;

			base.AfterChildren(node, ctx);
		}

		protected override bool ReplaceTopLevel(SqlCreateExternalTable node, RSToSnowContext ctx, out SqlCreateTable result)
		{
			var hasContents = node.TableContentsSource.HasValue
				&& node.TableContentsSource.Value is SqlTableElementList;

			// Only Parquet tables with an explicit column list become Iceberg tables. Any other
			// format, or a table with no element list, falls through to the plain external table
			// below.
			if (ctx.ExternalTableMetadata?.IsParquet == true && hasContents)
			{
				result = BuildIcebergTable(node, ctx);

				if (result.TableContentsSource.Value is SqlTableElementList tel && tel.TableElements.IsEmpty)
					EwiProcessor.AddEwiDecoration(result, ctx, IssueName.EmptyTableDefinition);

				// When tagging utils are present, result is replaced by the version carrying the
				// comment clause; otherwise it is left as built.
				ObjectTaggingUtils?.AddCommentClauseToTable(result, ctx, out result);
				return true;
			}

			// Rebuilt from the node's own start, name, contents and options, with the third
			// argument set to null.
			result = Sql.CreateExternalTable(node.TableStart, node.TableName, null, node.TableContentsSource.Value, node.CreateTableOptions);

			if (result.TableContentsSource.Value is SqlTableElementList elements && elements.TableElements.IsEmpty)
				EwiProcessor.AddEwiDecoration(result, ctx, IssueName.EmptyTableDefinition);

			ObjectTaggingUtils?.AddCommentClauseToTable(result, ctx, out result);
			return true;
		}

		private void ExtractExternalTableMetadata(SqlCreateExternalTable node, RSToSnowContext ctx)
		{
			// A new metadata object replaces the previous one on every table, so values from an
			// earlier statement cannot carry over. If an option kind repeats, the last one wins.
			var metadata = new ExternalTableMetadata();
			ctx.ExternalTableMetadata = metadata;

			foreach (var option in node.CreateTableOptions)
			{
				switch (option)
				{
					case RSLocation s3Location:
						// Quotes and spaces around the literal are removed before the path is
						// parsed or passed to the volume mapper.
						var s3Path = s3Location.Path.GetValue().Trim('\'', '"', ' ');
						metadata.BaseLocation = ExtractBaseLocationFromS3Path(s3Path);
						// Falls back to a fixed volume name when no mapper is imported or the
						// mapper returns null.
						metadata.VolumeName = VolumeMapper?.ResolveVolume(s3Path) ?? "my_external_volume";
						break;

					case RSStoredAs storedAs:
						switch (storedAs.FileFormat)
						{
							case RSDataFileTypeFormat fileTypeFormat:
								var formatKeyword = fileTypeFormat.FileFormat.Kind;
								metadata.FileFormat = fileTypeFormat.FileFormat.Text.ToUpperInvariant();
								metadata.IsParquet = formatKeyword == (Miberia.RS.Sql.Ast.Keyword)RSDataFileFormatKeywords.Parquet;
								break;
							case RSDataFileInputFormat inputFormat:
								var inputClass = inputFormat.InputClassName.GetValue().Trim('\'', '"', ' ');
								// Any input class whose name contains "parquet", in any case,
								// counts as Parquet; every other class is recorded as INPUTFORMAT.
								metadata.IsParquet = inputClass.Contains("parquet", StringComparison.OrdinalIgnoreCase);
								metadata.FileFormat = metadata.IsParquet ? "PARQUET" : "INPUTFORMAT";
								break;
						}
						break;

					case RSPartitionedBy partitionedBy:
						metadata.HasPartitions = true;
						metadata.PartitionColumns = partitionedBy.Columns;
						break;
				}
			}
		}

		private string ExtractBaseLocationFromS3Path(string s3Path)
		{
			if (!s3Path.StartsWith("s3://", StringComparison.OrdinalIgnoreCase))
				return s3Path.EndsWith("/") ? s3Path : s3Path + "/";

			var withoutProtocol = s3Path.Substring(5).TrimEnd('/');
			var firstSlashIndex = withoutProtocol.IndexOf('/');

			if (firstSlashIndex < 0)
				return "/"; // Bucket only, no prefix

			var prefix = withoutProtocol.Substring(firstSlashIndex + 1);
			return prefix.EndsWith("/") ? prefix : prefix + "/";
		}

		private SqlCreateTable BuildIcebergTable(SqlCreateExternalTable node, RSToSnowContext ctx)
		{
			var contents = MergePartitionColumns(node, ctx);
			var options = BuildIcebergOptions(ctx);
			var icebergStart = CreateIcebergTableStart(node.TableStart);

			return Sql.CreateTable(icebergStart, node.TableName, null, contents, options);
		}

		/// <summary>
		/// Keeps OR REPLACE from the original start. IF NOT EXISTS is carried over only when the
		/// start is a SqlCreateExternalTableStart and is null otherwise.
		/// </summary>
		private static ISqlCreateTableStart CreateIcebergTableStart(ISqlCreateTableStart originalStart)
			=> Sf.CreateIcebergTableStart(originalStart.GetOrReplace(), null, (originalStart as SqlCreateExternalTableStart)?.GetIfNotExists());

		private ISqlTableElement AdjustIcebergColumnType(ISqlTableElement element, RSToSnowContext ctx)
		{
			// Table constraints and columns without a type pass through unchanged.
			if (element is not SqlColumnDefinition colDef || !colDef.ColumnType.HasValue)
				return element;

			// Timestamps get microsecond precision; TIMESTAMP_TZ becomes TIMESTAMP_LTZ
			if (colDef.ColumnType.Value is SqlDateTimeType dtType)
			{
				// Both plain and NTZ timestamps become TIMESTAMP_NTZ(6), and the column name and
				// options are kept.
				if (dtType.DateTime is SqlTimestamp || dtType.DateTime is SqlTimestampNTZ)
				{
					var precision = Sql.DataTypeSize(Sql.LiteralPrecision(6));
					var timestampNTZ = Sql.DateTimeType(SqlEmit.Instance.TimestampNTZ(precision));
					return Sql.ColumnDefinition(colDef.ColumnName, timestampNTZ, colDef.ColumnOptions);
				}

				if (dtType.DateTime is SfTimestampTZ)
				{
					var precision = Sql.DataTypeSize(Sql.LiteralPrecision(6));
					var timestampLTZ = Sql.DateTimeType(SqlEmit.Instance.TimestampLTZ(precision));
					return Sql.ColumnDefinition(colDef.ColumnName, timestampLTZ, colDef.ColumnOptions);
				}
			}

			if (colDef.ColumnType.Value is SqlSimpleDataType simpleType)
			{
				// UUID columns are kept as they are and only marked with an issue on the type.
				if (simpleType.Value == (SqlType)Miberia.Pg.Sql.Ast.PgType.Uuid)
				{
					EwiProcessor?.AddEwiDecoration(colDef.ColumnType.Value, ctx, IssueName.IcebergUuidUnsupported, CommentPos.Right);
					return element;
				}

				if (simpleType.Value == SqlType.Geometry || simpleType.Value == SqlType.Geography)
				{
					var typeName = simpleType.Value == SqlType.Geometry ? "GEOMETRY" : "GEOGRAPHY";
					EwiProcessor?.AddEwiDecoration(colDef.ColumnType.Value, ctx, IssueName.IcebergGeometryUnsupported, CommentPos.Right, typeName);
					return element;
				}

				// Only sized types go through the Iceberg converter, and only when such a
				// converter was imported.
				if (simpleType.DataTypeSize.HasValue && IcebergColumnTypeConverter is not null)
				{
					var originalSize = simpleType.DataTypeSize.Value;
					var convertedSize = IcebergColumnTypeConverter.ConvertTypeSize(simpleType.Value, originalSize);

					// Reference equality is the change test: a converter that returns the same
					// size instance leaves the column untouched, and any new instance rebuilds the
					// type with its original alias.
					if (!ReferenceEquals(convertedSize, originalSize))
					{
						var adjustedType = Sql.SimpleDataType(simpleType.TypeAlias, convertedSize);
						return Sql.ColumnDefinition(colDef.ColumnName, adjustedType, colDef.ColumnOptions);
					}
				}
			}

			return element;
		}

		private SqlTableElementList MergePartitionColumns(SqlCreateExternalTable node, RSToSnowContext ctx)
		{
			// Guard only; ReplaceTopLevel calls BuildIcebergTable just when an element list
			// exists.
			if (!node.TableContentsSource.HasValue || node.TableContentsSource.Value is not SqlTableElementList tableElements)
				return Sql.TableElementList(Sequence<ISqlTableElement, SqlComma>.Empty);

			var metadata = ctx.ExternalTableMetadata;
			if (metadata is null || !(metadata.HasPartitions && metadata.PartitionColumns is not null))
			{
				var adjusted = new List<ISqlTableElement>();
				foreach (var element in tableElements.TableElements)
					adjusted.Add(AdjustIcebergColumnType(element, ctx));
				return Sql.TableElementList(adjusted);
			}

			// Partition columns are appended after the data columns
			var elements = new List<ISqlTableElement>();

			foreach (var element in tableElements.TableElements)
				elements.Add(AdjustIcebergColumnType(element, ctx));

			// Partition columns come after the data columns and get the same type adjustments, so
			// a partition column is declared in the table as well as named in PARTITION BY.
			foreach (var element in metadata.PartitionColumns.TableElements)
				elements.Add(AdjustIcebergColumnType(element, ctx));

			return Sql.TableElementList(elements);
		}

		private List<ISqlCreateTableOption> BuildIcebergOptions(RSToSnowContext ctx)
		{
			var options = new List<ISqlCreateTableOption>();
			var metadata = ctx.ExternalTableMetadata;

			if (metadata?.HasPartitions == true && metadata.PartitionColumns is not null)
			{
				var partitionNames = new List<ISqlPartitionByElement>();
				foreach (var element in metadata.PartitionColumns.TableElements)
				{
					// Only column definitions give partition names. If none are found, PARTITION
					// BY is omitted, but PATH_LAYOUT may still be added.
					if (element is SqlColumnDefinition colDef)
						partitionNames.Add(colDef.ColumnName);
				}

				if (partitionNames.Count > 0)
					options.Add(Sql.PartitionBy(partitionNames));

				// PATH_LAYOUT is emitted only for partitioned tables and only when the mapper
				// returns a non-empty layout.
				var pathLayout = VolumeMapper?.GetPathLayout();
				if (!string.IsNullOrEmpty(pathLayout))
				{
					options.Add(Sql.NameExprValue(
						Sql.SimpleName("PATH_LAYOUT"), true,
						Sql.LiteralExpr(pathLayout)));
				}
			}

			// Use VolumeName from ExternalTableMetadata (if path-based), otherwise fall back to default
			var volumeName = metadata?.VolumeName ?? "my_external_volume";
			// Options are emitted in a fixed order: partitioning, EXTERNAL_VOLUME, CATALOG =
			// 'SNOWFLAKE', then BASE_LOCATION when the location produced one.
			options.Add(Sql.NameExprValue(
				Sql.SimpleName("EXTERNAL_VOLUME"), true,
				Sql.LiteralExpr(volumeName)));

			options.Add(Sql.NameExprValue(
				Sql.SimpleName("CATALOG"), true,
				Sql.LiteralExpr("SNOWFLAKE")));

			if (!string.IsNullOrEmpty(metadata?.BaseLocation))
			{
				options.Add(Sql.NameExprValue(
					Sql.SimpleName("BASE_LOCATION"), true,
					Sql.LiteralExpr(metadata.BaseLocation)));
			}

			return options;
		}
	}
}
