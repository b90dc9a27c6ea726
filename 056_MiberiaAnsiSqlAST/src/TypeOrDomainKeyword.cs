/*
 * Type and Domain carry Keyword ordinals 589 and 171.
 */
#pragma warning disable 0162
#pragma warning disable 1591

using System;

namespace Miberia.AnsiSql.AST {
public enum TypeOrDomainKeyword {
	Type = 589, Domain = 171
}
} // namespace Miberia.AnsiSql.AST
