/*
 * Three language names numbered consecutively from 785 to 787 in declared order.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgLanguageNameKeywords { Plpgsql = 785, Plpythonu = 786, Plpython3u = 787 }
