#pragma warning disable 0162
#pragma warning disable 1591

using System;

namespace Miberia.AnsiSql.AST {
/// <summary>
/// OverrideSeparator is 0b10110 (22), which also contains the Qualified (2) and TypeNameSuffix (4)
/// bits. Testing either of those flags is therefore true whenever OverrideSeparator is set.
/// </summary>
[Flags]
public enum NameFormat {
	Simple = 0b0001, Qualified = 0b0010, TypeNameSuffix = 0b0100, TypeParams = 0b1000, 
	OverrideSeparator = 0b10110, SimpleQualified = Simple|Qualified, Name = Simple|
	TypeNameSuffix|TypeParams, Fullname = Simple|Qualified|TypeNameSuffix|TypeParams,
}
} // namespace Miberia.AnsiSql.AST
