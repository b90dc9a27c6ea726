namespace Miberia.Snow.Common.BindableDatabase;

/// <summary>
/// One database binding recorded by the registry. The canonical form
/// is the dedup and token-key identity; the two spellings are the source
/// name without delimiters and its snow form.
/// </summary>
public sealed record DatabaseBinding(
    string Canonical,
    string SourceSpelling,
    string SnowSpelling);
