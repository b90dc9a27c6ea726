namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>Token request authentication.</summary>
public sealed record TestbedHttpAuth(TestbedHttpAuthKind Kind, string Method, string UrlVariable, string UrlParameter, string Url, string GrantType);
