/*
 * Replica or Always, with explicit values 813 and 12.
 */
namespace Miberia.Pg.Sql.Ast;

public enum ReplicaAlwaysKeyword { Replica = 813, Always = 12 }
