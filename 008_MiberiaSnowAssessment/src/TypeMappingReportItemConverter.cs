/*
 * Exports via MEF a SnowTableRecordConverter for TypeMappingReportItem rows.
 */
using System.ComponentModel.Composition;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ITableRecordConverter<TypeMappingReportItem>))]
public class TypeMappingReportItemConverter() : SnowTableRecordConverter<TypeMappingReportItem>;
