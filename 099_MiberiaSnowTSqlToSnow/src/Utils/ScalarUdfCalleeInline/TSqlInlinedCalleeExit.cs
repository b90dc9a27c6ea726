namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;

/// <summary>
/// The exit an inlined scalar UDF callee's statements are rewritten toward: every RETURN becomes an assignment of the
/// returned value to <see cref="ResultVariable"/> followed by a break of the loop labelled <see cref="LoopLabel"/>.
/// </summary>
public sealed record TSqlInlinedCalleeExit(string ResultVariable, string LoopLabel);
