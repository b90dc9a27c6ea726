/*
 * Subset of Operator with matching values, so casting LikeOp, which is 86, to Operator yields
 * Operator.LikeOp.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgLikeOperators { LikeOp = 86, IlikeOp = 87, NotLikeOp = 88, NotIlikeOp = 89 }
