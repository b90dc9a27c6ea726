/*
 * Cluster and Oids carry explicit values, so reordering the members leaves their integers
 * unchanged.
 */
namespace Miberia.Pg.Sql.Ast;

public enum ClusterOidsKeyword
{
    Cluster = 80, Oids = 773
}
