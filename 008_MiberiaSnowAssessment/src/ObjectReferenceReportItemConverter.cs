/*
 * Converts Reference records into report rows through the base converter and drops the Cell_Id
 * column unless the lightweight version is running.
 */
using System.ComponentModel.Composition;
using System.Text.Json;
using System.Transactions;
using System;
using Miberia.Common.Utils;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment;

[Export(typeof(ITableRecordConverter<Reference>))]
public class ObjectReferenceReportItemConverter : SnowTableRecordConverter<Reference>
{
    private readonly bool isLightWeightVersion;

    /// <summary>
    /// With AllowDefault, a missing IsLightWeightVersion export leaves the flag false, so Cell_Id
    /// is left out.
    /// </summary>
    [ImportingConstructor]
    public ObjectReferenceReportItemConverter([Import("IsLightWeightVersion", AllowDefault = true)] bool isLightWeightVersion)
    {
        this.isLightWeightVersion = isLightWeightVersion;
    }

    /// <summary>
    /// Leaves the Cell_Id column out of the CSV unless the lightweight
    /// version is running.
    /// </summary>
    protected override Func<string, bool> ColumnFilter => ShouldIgnoreCellId;

    private bool ShouldIgnoreCellId(string columnName) => columnName == "Cell_Id" && !isLightWeightVersion;
}
