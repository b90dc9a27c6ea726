/*
 * System_Time 544 matches Keyword.SystemTime; Business_Time 52 matches its namesake.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum SystemBusinessTimeKeyword {
	System_Time = 544, Business_Time = 52
}
} // namespace Miberia.AnsiSql.AST
