/*
 * Object kinds with explicit values, where Table shares 548 with PgDataTableKeywords.Table, so an
 * integer cast between the two keeps that name.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgCommentOnObjectKeywords
{
    Collation = 85, Column = 88, Conversion = 680, Database = 137, Domain = 171, Extension = 699, Index = 257, Publication = 793, Role = 478, Schema = 492, Sequence = 503, Server = 505,
    Subscription = 843, Table = 548, Tablespace = 551, Type = 589, View = 622
}
