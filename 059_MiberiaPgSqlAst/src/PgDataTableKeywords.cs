/*
 * Data or Table, where Table shares the value 548 with PgCommentOnObjectKeywords.Table.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgDataTableKeywords { Data = 136, Table = 548 }
