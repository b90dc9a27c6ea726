using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

/// <summary>
/// A message the Rust engine writes to stdout while it serves a call.
/// </summary>
/// <remarks>
/// The <c>type</c> member names the variant. It is the enum's variant name in PascalCase, which the
/// default camel-casing of <see cref="JsonSerializerDefaults.Web"/> would change to the wrong text, so every
/// variant declares its own name.
/// </remarks>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "type")]
[JsonDerivedType(typeof(RustHello), "Hello")]
[JsonDerivedType(typeof(RustInfo), "Info")]
[JsonDerivedType(typeof(RustPlan), "Plan")]
[JsonDerivedType(typeof(RustPhaseStarted), "PhaseStarted")]
[JsonDerivedType(typeof(RustPhaseFinished), "PhaseFinished")]
[JsonDerivedType(typeof(RustFileFinished), "FileFinished")]
[JsonDerivedType(typeof(RustNotes), "Notes")]
[JsonDerivedType(typeof(RustCancelled), "Cancelled")]
[JsonDerivedType(typeof(RustSummary), "Summary")]
[JsonDerivedType(typeof(RustError), "Error")]
internal abstract record RustMessage;
