/*
 * Three modify modes whose declared order differs from value order, with Read_only at 796 before
 * Read_write at 797.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgFinalFuncModifyKeywords { Read_only = 796, Shareable = 831, Read_write = 797 }
