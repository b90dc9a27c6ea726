/*
 * Holds the result of checking a procedure for inline conversion: a verdict, the numeric reason
 * codes behind an ineligible result, and the names of objects that could not be resolved. The
 * nested serializer writes the verdict packed and then both lists, and reads them back in the same
 * order; a list that reads back as missing or of another type becomes empty. Helpers cast the
 * codes back to reason values and join labels or names with commas.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;


namespace Miberia.Snow.Common.InlineProcedures;


public sealed class InlineProcedureEligibility
{

  /// <summary>
  /// The default is Ineligible, so an object made by CreateObject starts out ineligible until
  /// Deserialize sets the verdict.
  /// </summary>
  public InlineProcedureVerdict Verdict { get; set; } = InlineProcedureVerdict.Ineligible;

  public List<int> ReasonCodes { get; set; } = [];

  public List<string> UnresolvedObjectNames { get; set; } = [];

  [Export(typeof(ISerializerDelegate))]
  [ExcludeFromCodeCoverage]
  private class InlineProcedureEligibilitySerializer : SerializerDelegate<InlineProcedureEligibility>
  {
    public override long Key => 638920123456789012;

    protected override InlineProcedureEligibility CreateObject(
      SerializerContext ctx)
      => new();

    protected override void Serialize(InlineProcedureEligibility node, SerializerContext ctx)
    {
      // The field order here must match Deserialize exactly, or values land in the wrong
      // properties.
      ctx.WritePacked((uint)node.Verdict);
      ctx.Write(node.ReasonCodes);
      ctx.Write(node.UnresolvedObjectNames);
    }

    protected override void Deserialize(InlineProcedureEligibility node, SerializerContext ctx)
    {
      node.Verdict = (InlineProcedureVerdict)ctx.ReadPacked();
      node.ReasonCodes = ctx.Read() as List<int> ?? [];
      node.UnresolvedObjectNames = ctx.Read() as List<string> ?? [];
    }
  }

  /// <summary>
  /// Both eligible verdicts count as inline; only the hybrid-assumption one also sets
  /// HasUnresolvedHybridAssumption.
  /// </summary>
  public bool IsInline => Verdict is InlineProcedureVerdict.Eligible or InlineProcedureVerdict.EligibleWithUnresolvedHybridAssumption;

  public bool HasUnresolvedHybridAssumption => Verdict is InlineProcedureVerdict.EligibleWithUnresolvedHybridAssumption;

  public IEnumerable<InlineProcedureIneligibilityReason> Reasons => ReasonCodes.Select(code => (InlineProcedureIneligibilityReason)code);

  public string GetReasonListText()
    => string.Join(", ", Reasons.Select(InlineProcedureIneligibilityReasonLabels.GetLabel));

  public string GetUnresolvedObjectListText()
    => string.Join(", ", UnresolvedObjectNames);
}
