/*
 * MaxValue or MinValue, with explicit values 320 and 335.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgMaxvalueOrMinvalueKeywords { MaxValue = 320, MinValue = 335 }
