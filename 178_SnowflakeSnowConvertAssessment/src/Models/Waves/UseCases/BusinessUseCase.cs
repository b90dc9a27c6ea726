namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>
/// Controlled vocabularies for Business Use Case fields.
/// </summary>
public static class BusinessUseCaseVocabulary
{
    // Status. 'proposed' is gated on user approval; only 'confirmed' use cases
    // can drive a deployment action plan.
    public const string Proposed = "proposed";
    /// <summary>
    /// Status values are lower-case strings matched as written; a use case moves from "proposed" to
    /// "confirmed" only after the user approves it.
    /// </summary>
    public const string Confirmed = "confirmed";
    /// <summary>
    /// The status list holds exactly the two constants above, so any other status string falls
    /// outside the controlled vocabulary.
    /// </summary>
    public static readonly IReadOnlyList<string> Statuses = [Proposed, Confirmed];

    // Confidence.
    public const string High = "high";
    /// <summary>
    /// The confidence list runs from high to low; keep that order if consumers rank or display by
    /// position.
    /// </summary>
    public const string Medium = "medium";
    public const string Low = "low";
    public static readonly IReadOnlyList<string> Confidences = [High, Medium, Low];

    // Origin — how the use case was first produced.
    public const string OriginSeed = "seed";
    public const string OriginAnchor = "anchor";
    /// <summary>
    /// The on-demand and AI-analysis origins are camel-cased, unlike the other vocabulary values,
    /// and must be written exactly as they are here.
    /// </summary>
    public const string OriginOnDemand = "onDemand";
    public const string OriginAiAnalysis = "aiAnalysis";

    public static readonly IReadOnlyList<string> Origins = [
        OriginSeed,
        OriginAnchor,
        OriginOnDemand,
        OriginAiAnalysis,
    ];

    // missingEvidence kinds — when a UC is Confirmed but a channel was not
    // examined, surface that explicitly so a UC is never silently PASS.
    public const string MissingBi = "bi";
    /// <summary>
    /// Each missing-evidence kind names one channel that was not examined, so a confirmed use case
    /// is never reported as passing by silence.
    /// </summary>
    public const string MissingScheduler = "scheduler";
    public const string MissingUsage = "usage";
    public const string MissingLoader = "loader";
    public const string MissingExit = "exit";

    public static readonly IReadOnlyList<string> MissingEvidenceKinds = [
        MissingBi,
        MissingScheduler,
        MissingUsage,
        MissingLoader,
        MissingExit,
    ];
}

/// <summary>
/// One Business Use Case draft the agent has produced or refined. Citable
/// references (file:line) are carried in <see cref="Evidence"/> and used by
/// the deployability checker.
/// </summary>
public sealed record BusinessUseCaseDraft
{
    /// <summary>
    /// Every field is nullable because the agent writes this draft and may omit any of them;
    /// readers must handle null before checking the vocabularies.
    /// </summary>
    public string? Id { get; init; }

    public string? Name { get; init; }

    /// <summary>One sentence stating what this use case does in business terms.</summary>
    public string? Purpose { get; init; }

    /// <summary>
    /// The value is expected to come from the status list in the vocabulary class, though the type
    /// itself does not enforce this.
    /// </summary>
    public string? Status { get; init; }

    public string? Confidence { get; init; }

    /// <summary>
    /// The value is expected to be one of the origins in the vocabulary class; the seed ids apply
    /// only when it is "seed".
    /// </summary>
    public string? Origin { get; init; }

    /// <summary>
    /// FQN of the Seed Program this UC was Expanded from, when
    /// <see cref="Origin"/> is <c>"seed"</c>. Preserved verbatim when the
    /// same UC appears in a later rerun without a seed (e.g. when it was
    /// refined from an anchor afterwards). A multi-seed UC populates the
    /// list with every contributing seed in the order encountered, with
    /// duplicates collapsed.
    /// </summary>
    public IReadOnlyList<string>? SeedIds { get; init; }

    /// <summary>
    /// FQNs of the Programs that chain to or from this UC's seed. Equal to
    /// the <c>chaining</c> array of the matching
    /// <c>AISeedPrograms.json.seedPrograms[].chaining</c> element.
    /// </summary>
    public IReadOnlyList<string>? MemberIds { get; init; }

    /// <summary>One sentence: the business signal that drove this grouping.</summary>
    public string? WhyFound { get; init; }

    /// <summary>One sentence: the method used to find this group.</summary>
    public string? HowFound { get; init; }

    /// <summary>One sentence: the SnowConvert-side capability this group unlocks.</summary>
    public string? EnablesOnSnowflake { get; init; }

    /// <summary>
    /// Per-evidence file:line references, copied verbatim from the
    /// <see cref="AISlicingManifest.SeedPrograms"/>
    /// <c>SeedProgramDraft.businessSignals[].reference</c> list when the UC was
    /// Expanded from a Seed, or from
    /// <see cref="AISlicingManifest.ProposedTransitions"/>
    /// <c>BusinessSignal.reference</c> when refined from an Anchor. The
    /// deployability checker uses these as the evidence set to look up in
    /// the wave DAG.
    /// </summary>
    public IReadOnlyList<string>? Evidence { get; init; }

    /// <summary>
    /// Questions the agent could not settle while drafting; these stay with the entry for the user
    /// to answer.
    /// </summary>
    public IReadOnlyList<string>? OpenQuestions { get; init; }

    /// <summary>
    /// Channels not examined while authoring this entry; values describe the
    /// UC's deployability caveat (see <see cref="BusinessUseCaseVocabulary"/>).
    /// </summary>
    public IReadOnlyList<string>? MissingEvidence { get; init; }
}

/// <summary>
/// Top-level <c>AIBusinessUseCases.json</c> document — the file the AI MUST
/// write when Business Use Cases stage has findings.
/// </summary>
public sealed record BusinessUseCasesFile
{
    /// <summary>
    /// No default is set here, so a file that omits the schema version reads back as zero.
    /// </summary>
    public int SchemaVersion { get; init; }

    /// <summary>
    /// A null list means the use-cases key was absent, which is not the same as an empty list of
    /// findings.
    /// </summary>
    public IReadOnlyList<BusinessUseCaseDraft>? UseCases { get; init; }
}
