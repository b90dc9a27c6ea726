/*
 * Contract that turns a CREATE SCHEMA node and a Snowflake comment clause into an array of
 * compound nodes.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.PgToSnow;

public interface IPgCreateSchemaHelper
{
    ICompound[] ReplaceCreateSchema(SqlCreateSchema node, SfCommentClause commentClause);
}
