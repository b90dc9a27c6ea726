using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>Mining-side classification of one catalog column (or one expression result) into the shared category/precision/scale shape.</summary>
internal readonly record struct ColumnTypeClassification(TestbedTypeCategory Category = default,
    int? Precision = null, int? Scale = null);
