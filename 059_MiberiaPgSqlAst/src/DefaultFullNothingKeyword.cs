/*
 * Three options whose declared order differs from value order, which runs Default, Full, Nothing.
 */
namespace Miberia.Pg.Sql.Ast;

public enum DefaultFullNothingKeyword { Default = 147, Nothing = 767, Full = 224 }
