/*
 * Range, List or Hash, whose values do not follow declared order: 447, 738, 241.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgRangeOrListOrHashKeywords { Range = 447, List = 738, Hash = 241 }
