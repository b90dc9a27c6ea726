/*
 * Like options, where All shares 9 with AllUserKeyword.All and Comments at 675 is highest.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgLikeOptionKeywords { All = 9, Comments = 675, Compression = 96, Constraints = 109, Indexes = 720, Storage = 840 }
