using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// Validation target paired with the physical index/key columns read for it.
/// </summary>
internal sealed record KeyedValidationEntry(
    CatalogTable Table,
    IReadOnlyList<string> IndexColumns,
    bool IsView);
