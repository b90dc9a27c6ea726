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
	// The whole name with its qualifiers as written, under the names the dialect symbol tables and
	// converters ask for it (181, 099, 032, 186, 187, 199, 211, 023, 087, 089, 125, 010): keys are
	// normalized by the key factories and comparisons ignore case, so these read the same parts.
	FullyQualified = SimpleQualified, Normalized = SimpleQualified, CaseInsensitive = SimpleQualified,
	Complete = SimpleQualified,
	// The short name that two names are compared by (037 DtsxName: the last segment of a package path).
	Comparer = 0b100000,
	// The T-SQL converter (099) asks for the whole name as written under these names, and for its last
	// segment under Plain/Unqualified/Id: aliases of SimpleQualified and Simple.
	Original = SimpleQualified, Default = SimpleQualified, Source = SimpleQualified, Normal = SimpleQualified,
	Full = SimpleQualified, Standard = SimpleQualified, Plain = Simple, Unqualified = Simple, Id = Simple,
}
} // namespace Miberia.AnsiSql.AST
