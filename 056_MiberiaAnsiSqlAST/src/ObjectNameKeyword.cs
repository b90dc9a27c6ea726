/*
 * Sixteen members, each at its Keyword ordinal, Collation 85 through View 622; Sequence 503
 * matches Keyword.Sequence_.
 */
#pragma warning disable 0162
#pragma warning disable 1591

using System;

namespace Miberia.AnsiSql.AST {
public enum ObjectNameKeyword {
	Collation = 85, Column = 88, Database = 137, Domain = 171, Function = 225, 
	Index = 257, Language = 287, Parameter = 411, Procedure = 437, Schema = 492, 
	Sequence = 503, Table = 548, Tablespace = 551, Translation = 579, Type = 589, 
	View = 622
}
} // namespace Miberia.AnsiSql.AST
