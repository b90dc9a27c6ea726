using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State
{
    /// <summary>
    /// Verification-state record of one predicate diagnostic: its reason, when present, and the
    /// comparison expression the diagnostic is rendered against.
    /// </summary>
    [MessagePackObject(AllowPrivate = true)]
    internal sealed record PredicateDiagnosticState
    {
        /// <summary>Reason text, or empty when there is none (key 0).</summary>
        [Key(0)]
        public string Reason { get; init; } = string.Empty;

        /// <summary>Rendered comparison expression (key 1).</summary>
        [Key(1)]
        public string Expression { get; init; } = string.Empty;
    }
}
