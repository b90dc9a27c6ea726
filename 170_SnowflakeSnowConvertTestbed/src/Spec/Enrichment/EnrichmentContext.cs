namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment
{
    internal sealed class EnrichmentContext
    {
        public List<string> Errors { get; } = [];

        public bool HasErrors => Errors.Count > 0;

        public List<EnrichmentChange> Applied { get; } = [];

        public List<EnrichmentChange> Skipped { get; } = [];

        public List<ContractFactReport> FactReport { get; } = [];

        public DateOnly RunDate { get; init; }

        public void RecordApplied(
            string type,
            string table,
            string column,
            string detail,
            string? sourceEvidence = null
        ) => Applied.Add(new EnrichmentChange(type, table, column, detail, sourceEvidence));

        public void RecordSkipped(
            string type,
            string table,
            string column,
            string detail,
            string? sourceEvidence = null
        ) => Skipped.Add(new EnrichmentChange(type, table, column, detail, sourceEvidence));

        /// <summary>
        /// Returns true when the value was rejected, so callers can skip it. NaN fails both
        /// comparisons and is not rejected.
        /// </summary>
        public bool RejectIfOutsideUnitInterval(double value, string directive, string subject, string valueLabel)
        {
            if (value is < 0.0 or > 1.0)
            {
                // Invariant culture keeps the decimal point fixed, so 0.5 prints as "0.5" and
                // never "0,5".
                Errors.Add(
                    $"{directive}: {subject} {valueLabel} {value.ToString(System.Globalization.CultureInfo.InvariantCulture)} is outside [0,1]."
                );
                return true;
            }

            return false;
        }
    }
}
