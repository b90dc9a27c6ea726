/*
 * Ten branch kinds take implicit values 0 to 9, IF first, not Keyword ordinals.
 */
#pragma warning disable 0162
#pragma warning disable 1591


namespace Miberia.AnsiSql.AST {
public enum SqlBranchKind {
	IF, ELSEIF, ELSE, CASE_WHEN, WHILE, MERGE, MERGE_WHEN_MATCHED, MERGE_WHEN_NOT_MATCHED, 
	MERGE_WHEN_NOT_MATCHED_BY_TARGET, MERGE_WHEN_NOT_MATCHED_BY_SOURCE
}
} // namespace Miberia.AnsiSql.AST
