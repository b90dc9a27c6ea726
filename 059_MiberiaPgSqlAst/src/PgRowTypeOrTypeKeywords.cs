/*
 * Rowtype or Type, where the 589 of Type matches PgCommentOnObjectKeywords.Type.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgRowTypeOrTypeKeywords { Rowtype = 819, Type = 589 }
