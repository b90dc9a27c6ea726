/*
 * Choice between Concurrently and Finalize, with explicit integer values 676 and 706.
 */
namespace Miberia.Pg.Sql.Ast;

public enum ConcurrentlyFinalize { Concurrently = 676, Finalize = 706 }
