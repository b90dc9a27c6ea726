using Snowflake.SnowConvert.EtlToDbt.Models.Enums;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
///   Reference-input Link decoded from a Lookup stage's
///   <c>&lt;Link Name="…" Type="REFLINK" …&gt;</c> with its paired
///   <c>LinkConstraint</c> nested sub-record. Decoded once per stage and stored
///   in the <see cref="DsxLookupDecode"/>'s <c>ReferenceLinks</c> collection.
///   XFM's own sub-population decoder produces a separate
///   <c>DsxLookupLinkPopulation</c> from its <c>REFLINK/STREAMLINK</c>
///   container records — the two representations are not unified at this
///   layer; profiles that need both project freely.
/// </summary>
/// <remarks>
///   Compact-form fields are inline tokens on the Link's
///   <c>&lt;Property Name="Derivation"&gt;</c> CDATA. In full-form fields
///   are stored as nested <c>LinkConstraint</c> sub-records and
///   <c>&lt;Property Name="Caseless"&gt;</c> under a
///   <c>CMetaBagProperty Name="LinkKeys"</c>. Boolean flag fields encode as
///   empty Property CDATA (flag presence, not 1/0). The decoder normalises
///   both representations into the same shape; consumers never branch on
///   which case applies. See
///   references/components/lookup/dsx-format-reference.md
/// </remarks>
/// <param name="LinkName">
///   The Link's <c>&lt;Property Name="Name"&gt;</c> value. Canonical reference
///   the per-key <see cref="DsxLookupKeyPredicate.StreamLinkName"/> points at.
/// </param>
/// <param name="UpstreamStageId">
///   The Link's <c>&lt;Property Name="SrcRec"&gt;</c> value — the stage id of
///   the upstream stage feeding this reference link. Note: the Lookup's own
///   <c>AS</c>-result Link is the row that carries the stage id in
///   <c>VAId</c>; <c>SrcRec</c> on a REFLINK is the upstream feeder reference.
/// </param>
/// <param name="JoinType">
///   Folded from the compact <c>Derivation</c> tokens (<c>innerjoin</c>,
///   <c>leftouterjoin</c>, <c>rightouterjoin</c>, <c>fullouterjoin</c>) or the
///   full-form <c>CMetaBagProperty Name="DefaultSettings"
///   NameInMetaBag="RefKeyMatch"</c> value. <c>Lookup</c> when neither is
///   present.
/// </param>
/// <param name="Deduplicate">
///   The presence of the <c>key</c> token in the compact Derivation, or the
///   full-form <c>memory="duplicates"</c> substring on the
///   <c>CMetaBagProperty Name="DefaultSettings"</c> value. Reference links are
///   already de-duplicated by the codemod's bookkeeping (reference columns
///   only); the flag is recovered for parity inspection.
/// </param>
/// <param name="Keys">
///   The Link's <c>LinkConstraint/KeyField</c> entries in declaration order.
///   See <see cref="DsxLookupKeyPredicate"/>. Empty for lookup-condition links.
/// </param>
/// <param name="Condition">
///   The <c>LinkConstraint/Condition</c> expression, verbatim trimmed. Null when
///   the constraint has no condition (equijoin-only lookup). Lookup-expression
///   links carry conditions like <c>Job.PRODUCT_CD</c>.
/// </param>
/// <param name="DropWhenConditionNotMet">
///   The <c>LinkConstraint/CaseLessAndDrop</c> flag — presence of the empty
///   Property CDATA means drop when the join condition does not match. See
///   references/components/lookup/dsx-format-reference.md.
/// </param>
/// <param name="AbortWhenLookupFails">
///   The <c>LinkConstraint/CaseLess</c> flag — presence of the empty Property
///   CDATA means abort the job on lookup failure (DataStage's fail mode).
///   Combined with <see cref="DropWhenConditionNotMet"/> for OnLookupFailure.
/// </param>
public sealed record DsxLookupReferenceLink(
    string LinkName,
    string UpstreamStageId,
    JoinType JoinType,
    bool Deduplicate,
    IReadOnlyList<DsxLookupKeyPredicate> Keys,
    string? Condition,
    bool DropWhenConditionNotMet,
    bool AbortWhenLookupFails);
