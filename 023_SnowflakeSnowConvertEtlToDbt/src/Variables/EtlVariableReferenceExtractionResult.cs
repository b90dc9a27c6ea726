/*
 * Wraps extracted references as a read-only collection that also records whether extraction
 * failed, so callers get any references together with the failure flag. Count and enumeration go
 * straight to the wrapped collection.
 */
using System.Collections;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

public sealed class EtlVariableReferenceExtractionResult : IReadOnlyCollection<EtlVariableReference>
{
  private readonly IReadOnlyCollection<EtlVariableReference> references;

  public EtlVariableReferenceExtractionResult(IReadOnlyCollection<EtlVariableReference> references, bool failed = false)
  {
    this.references = references;
    Failed = failed;
  }

  public int Count => references.Count;
  public bool Failed { get; }

  public IEnumerator<EtlVariableReference> GetEnumerator() => references.GetEnumerator();

  IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
