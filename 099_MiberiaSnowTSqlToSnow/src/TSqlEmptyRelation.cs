using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Shared shape builder for the `SELECT NULL AS col, ... WHERE 1=0`
    /// virtual-empty-relation pattern: a relation with no rows whose
    /// projection matches the columns of the object it replaces.
    /// </summary>
    public static class TSqlEmptyRelation
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Builds the `WHERE 1=0` no-rows filter clause.
        /// </summary>
        public static SqlWhereClause BuildNoRowsFilter()
        {
            // The comparison 1=0 is always false, so the relation always has zero rows while still
            // exposing its columns.
            return Sql.WhereClause(
                Sql.Eql(
                    Sql.SignedNumericLiteral((SqlLiteral)1),
                    Sql.SignedNumericLiteral((SqlLiteral)0)));
        }

        /// <summary>
        /// Builds the standalone `SELECT NULL AS col, ... WHERE 1=0`
        /// subquery. Caller decides whether to wrap it as a derived table
        /// or use it elsewhere.
        /// </summary>
        public static SqlSubQuery BuildQuery(
            IEnumerable<(string Name, Func<SqlDataType> DataType)> projection)
        {
            // The column list is materialized once because the sequence factory takes a list; an
            // empty projection yields a SELECT with no columns, so callers must pass at least one
            // entry.
            var columns = projection.Select(BuildNullColumn).ToList();
            var selectBody = Sql.SelectBody(
                null,
                Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(columns),
                Sql.SelectBodySequence(BuildNoRowsFilter()));
            return Sql.SubQuery(Sql.Select(selectBody), true, true);
        }

        /// <summary>
        /// Builds the canonical empty-relation shape: a derived table whose
        /// SELECT projects `NULL AS col` for each (name, dataType) in
        /// <paramref name="projection"/>, paired with the original correlation
        /// name (or the unqualified target name as an alias) so downstream
        /// qualified references keep resolving.
        /// </summary>
        public static SqlDerivedTableFactor BuildDerivedTable(
            IEnumerable<(string Name, Func<SqlDataType> DataType)> projection,
            SqlTableOrQueryFactor node)
        {
            return BuildDerivedTable(BuildQuery(projection), node);
        }

        /// <summary>
        /// Variant taking a pre-built `SqlSubQuery`.
        /// </summary>
        public static SqlDerivedTableFactor BuildDerivedTable(
            SqlSubQuery query,
            SqlTableOrQueryFactor node)
        {
            return Sql.DerivedTableFactor(
                query,
                TableFactorOptionEmitter.CreateSequence(
                    TSqlEmptyRelation.ResolveCorrelationName(node)));
        }

        /// <summary>
        /// Resolves the correlation name to attach to a derived-table wrapper
        /// emitted in place of the original table reference. An explicit
        /// correlation name takes precedence; otherwise the unqualified target
        /// name is reused as the alias so downstream qualified references keep
        /// resolving.
        /// </summary>
        public static SqlAsCorrelationName ResolveCorrelationName(SqlTableOrQueryFactor node)
        {
            // An explicit alias wins so references written against it keep working after the table
            // becomes a derived table.
            var explicitAlias = node.GetOption<SqlAsCorrelationName>();
            if (explicitAlias != null)
            {
                return explicitAlias;
            }

            // Only the last name part is used, so `db.sys.certificates` gets the alias
            // `certificates` and a column reference such as `certificates.name` still binds.
            var targetName = CommonUtils.StripIdentifierDelimiters(node.TableOrQuery.Names.Last());
            return Sql.AsCorrelationName(
                true,
                Sql.SimpleName((SqlIdent)targetName));
        }

        /// <summary>
        /// Wraps `NULL` in a typed cast and aliases it as `name`. Used for
        /// each projection slot in the virtual empty relation.
        /// </summary>
        public static SqlExpr BuildNullColumn((string Name, Func<SqlDataType> DataType) projection)
        {
            // NULL is cast to the target type so each empty column keeps its declared type rather
            // than an untyped NULL.
            var cast = Sql.CastSpecification(
                Sql.CastOperand(
                    (SqlExpr)Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
                Sql.CastTargetType(projection.DataType()));
            return Sql.ExprAlias(
                cast,
                Sql.AsClause(Sql.SimpleName((SqlIdent)projection.Name), true));
        }

        // ---- Type helpers -----
        // Projections are built cell-by-cell with small helpers that
        // return a closure producing a `SqlDataType`.

        public static SqlDataType Simple(SqlTypeAlias typeAlias)
            => Sql.SimpleDataType(Sql.TypeAliasKeyword(typeAlias));

        /// <summary>
        /// These return factories rather than built types so every use gets its own data-type node
        /// instead of sharing one instance across trees.
        /// </summary>
        public static Func<SqlDataType> BigInt()
            => () => Simple(SqlTypeAlias.Bigint);

        public static Func<SqlDataType> Integer()
            => () => Simple(SqlTypeAlias.Integer);

        /// <summary>
        /// The length becomes the type's size argument; for example NVarChar with 128 emits
        /// NVARCHAR(128).
        /// </summary>
        public static SqlDataType Sized(SqlTypeAlias typeAlias, int length)
        {
            return Sql.SimpleDataType(
                Sql.TypeAliasKeyword(typeAlias),
                Sql.DataTypeSize(Sql.LiteralPrecision((SqlLiteral)length)));
        }
    }
}
