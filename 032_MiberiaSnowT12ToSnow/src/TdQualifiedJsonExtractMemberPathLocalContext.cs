namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Carries a member path for a T12 JSON extraction.
/// </summary>
public readonly struct TdQualifiedJsonExtractMemberPathLocalContext(string memberPath)
{
	/// <summary>
	/// Set once at construction; the struct is readonly, so the path never changes afterwards.
	/// </summary>
	public string MemberPath { get; } = memberPath;
}
