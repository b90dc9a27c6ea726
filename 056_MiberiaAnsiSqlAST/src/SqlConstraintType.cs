/*
 * Constraint flags, one bit each, combinable: NotNull|PrimaryKey is 6; None is 0, no bit set.
 */
#pragma warning disable 0162
#pragma warning disable 1591

using System;

namespace Miberia.AnsiSql.AST {
[Flags]
public enum SqlConstraintType {
	None = 0, Null = 1, NotNull = 2, PrimaryKey = 4, Unique = 8, Check = 16, 
	ForeignKey = 32, Default = 64, CaseSpecific = 128, Uppercase = 256, Identity = 512
}
} // namespace Miberia.AnsiSql.AST
