/*
 * Class or Family choice with explicit values 673 and 700.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgClassFamilyKeywords { Class = 673, Family = 700 }
