/*
 * Builds SQL syntax-tree fragments for reading rows back from a table's error table and for
 * turning error logging on. Every method is independent and keeps no state, creating nodes only
 * through the shared emitter singletons. The alias builders emit select items named after the
 * double-quoted original column name. Each reads its value from a bare field, from a field of
 * ERROR_METADATA, or from an upper-cased key of ERROR_DATA. The ERROR_DATA read is wrapped so an
 * array value yields its first element. ERROR_LOGGING = TRUE is expressed either as a DDL
 * configuration element or as a full ALTER TABLE statement.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common
{
    public static class ErrorTableSelectUtils
    {
        /// <summary>
        /// Shorthands for the emitter singletons through which every builder here creates its
        /// nodes.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        public const string ErrorTableFunctionName = "ERROR_TABLE";
        public const string ErrorMetadataColumn = "ERROR_METADATA";
        public const string ErrorDataColumn = "ERROR_DATA";

        /// <summary>
        /// Wraps a semi-structured access as <c>IFF(IS_ARRAY(access), GET(access, 0), access)</c>,
        /// so an array value yields its first element.
        /// </summary>
        public static SqlFunctionExpr BuildSafeErrorDataAccess(SfSemiStructuredAccessExpression access)
        {
            var isArrayCheck = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("IS_ARRAY")), Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(access),
            }));

            // Index 0 picks the first element; when the value is not an array, IFF returns the
            // plain access instead, so scalar values pass through unchanged.
            var getElement = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("GET")), Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(access),
                Sql.Argument(Sql.LiteralExpr(0)),
            }));

            return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("IFF")), Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(isArrayCheck),
                Sql.Argument(getElement),
                Sql.Argument(access),
            }));
        }

        /// <summary>
        /// Builds a table-valued function call <c>ERROR_TABLE(&lt;baseName&gt;)</c>,
        /// optionally followed by the given correlation name.
        /// </summary>
        public static SqlTableValuedFunctionCall BuildErrorTableFunction(string baseName, SqlAsCorrelationName? alias = null)
        {
            // With no alias the option list is null, so BuildErrorTableFunction("T") yields just
            // ERROR_TABLE(T) with no correlation name.
            var tvf = Sql.TableValuedFunctionCall(
                Sql.SimpleName(Sql.Ident(ErrorTableFunctionName)),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.SingleNameExpr(Sql.Ident(baseName))),
                }),
                alias != null ? new List<ISqlTableFactorOption> { alias } : null);
            return tvf;
        }

        /// <summary>
        /// The field is selected as a bare name and aliased with the original name in double
        /// quotes, which keeps its casing: ("amount", "X") gives X AS "amount".
        /// </summary>
        public static SqlExprAlias BuildErrColumnTopLevelAlias(string originalName, string topLevelField)
        {
            return Sql.ExprAlias(
                Sql.SingleNameExpr(Sql.Ident(topLevelField)),
                Sql.AsClause(Sql.SimpleName(Sql.Ident($"\"{originalName}\""))));
        }

        public static SqlExprAlias BuildErrColumnMetadataAlias(string originalName, string metadataField)
        {
            // The value comes from a semi-structured access of metadataField inside the
            // ERROR_METADATA column, again aliased as the quoted original name.
            var metadataAccess = Sf.SemiStructuredAccessExpression(
                Sql.SingleNameExpr(Sql.Ident(ErrorMetadataColumn)),
                Sql.SimpleName(Sql.Ident(metadataField)));
            return Sql.ExprAlias(metadataAccess, Sql.AsClause(Sql.SimpleName(Sql.Ident($"\"{originalName}\""))));
        }

        public static SqlExprAlias BuildErrColumnPayloadAlias(string originalName, SqlExpr? qualifier = null)
        {
            // The payload expression and its alias use the same name with different casing: the
            // key is upper-cased by BuildErrColumnPayload, while the alias keeps the original
            // spelling.
            return Sql.ExprAlias(BuildErrColumnPayload(originalName, qualifier), Sql.AsClause(Sql.SimpleName(Sql.Ident($"\"{originalName}\""))));
        }

        public static SqlFunctionExpr BuildErrColumnPayload(string originalName, SqlExpr? qualifier = null)
        {
            var accessBase = (SqlExpr)Sql.SingleNameExpr(Sql.Ident(ErrorDataColumn));
            // With a qualifier such as e, the base becomes e.ERROR_DATA, so "amount" yields
            // IFF(IS_ARRAY(e.ERROR_DATA:AMOUNT), GET(..., 0), ...).
            if (qualifier != null)
            {
                accessBase = Sql.MemberAccessExpr(qualifier, Sql.SimpleName(Sql.Ident(ErrorDataColumn)));
            }
            return BuildSafeErrorDataAccess(Sf.SemiStructuredAccessExpression(
                accessBase,
                Sql.SimpleName(Sql.Ident(originalName.ToUpper()))));
        }

        /// <summary>
        /// Builds an <c>ERROR_LOGGING = TRUE</c> DDL configuration element.
        /// </summary>
        public static SfSimpleDdlConfigurationElement BuildErrorLoggingOption()
        {
            return Sf.SimpleDdlConfigurationElement(
                Sf.DdlConfigurationKeyword(DdlConfigurationOption.ErrorLogging),
                Sf.DdlLiteralConfigurationValue(SqlLiteral.True));
        }

        /// <summary>
        /// Builds an <c>ALTER TABLE &lt;name&gt; SET ERROR_LOGGING = TRUE</c> statement.
        /// A dotted table name (e.g. <c>schema.tableName</c>) is turned into a multi-part name.
        /// </summary>
        public static SfAlterTable BuildAlterTableSetErrorLogging(string tableName)
        {
            // Each dot starts a new name part, folded left: "db.s.t" becomes DotName(DotName(db,
            // s), t). A name without dots stays a single simple name.
            var parts = tableName.Split('.');
            SqlName name = Sql.SimpleName(parts[0]);
            for (int i = 1; i < parts.Length; i++)
            {
                name = Sql.DotName(name, Sql.SimpleName(Sql.Ident(parts[i])));
            }
            // The single SET item is ERROR_LOGGING, given a Boolean TRUE literal.
            SfAlterSetObjectProperties alterSet = Sf.AlterSetObjectProperties(
                new List<SqlNameExprValue>()
                {
                    Sql.NameExprValue(
                        Sql.SimpleName(Sql.Ident("ERROR_LOGGING")),
                        true,
                        Sql.LiteralExpr(Sql.Literal("TRUE", LiteralKind.Boolean))),
                });
            return Sf.AlterTable(name, alterSet, null);
        }
    }
}
