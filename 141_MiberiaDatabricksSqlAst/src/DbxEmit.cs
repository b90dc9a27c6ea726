/*
 * Builds Databricks SQL syntax-tree nodes through one shared instance. Public factory methods fill
 * in defaults and build the fixed tokens a node needs, such as the ANSI semicolon or the AS and OF
 * keywords, then hand everything to internal Create methods that only call the node constructors.
 * Token factories for operators, punctuators and keywords attach emit metadata built from the
 * Databricks language services and the given comments.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Databricks.Sql.Ast {
    /// <summary>
    /// This object contains methods for creating new objects, that are used to create (extend) a Databricks SQL AST.
    /// </summary>
    public class DbxEmit : Emit {

        public static readonly DbxEmit Instance = new();

        /// <summary>
        /// Read by Stat only when its semicolon argument is null; as a bool field it starts as
        /// false, so Stat(s) alone yields no semicolon.
        /// </summary>
        private bool statSemicolonDefaultValue;

        [ExcludeFromCodeCoverage]
        private DbxEmit() {
        }

        /// <summary>
        /// The comments go on the semicolon token, not on the statement, and are dropped when no
        /// semicolon is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxStat Stat(ISqlStatement stat, bool? semicolon = null, Comments comments = default) =>
            CreateStat(stat,
                (semicolon ?? statSemicolonDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty);

        [ExcludeFromCodeCoverage]
        internal DbxStat CreateStat(ISqlStatement stat, Option<SqlPunctuator> semicolon) =>
            new(stat, semicolon);

        /// <summary>
        /// The same comments are attached to both the AS and OF keywords, and null options become
        /// an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxDeltaTableReference DeltaTableReference(SqlName tableOrQuery, DbxVersionOrTimestampKeyword versionOrTimestamp,
            SqlExpr versionExpression, Sequence<ISqlTableFactorOption> options = null, Comments comments = default) =>
            CreateDeltaTableReference(tableOrQuery, versionOrTimestamp, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), versionExpression, options ?? Sequence<ISqlTableFactorOption>.Empty);

        [ExcludeFromCodeCoverage]
        internal DbxDeltaTableReference CreateDeltaTableReference(SqlName tableOrQuery, DbxVersionOrTimestampKeyword versionOrTimestamp,
            SqlKeyword aas, SqlKeyword of,
            SqlExpr versionExpression, Sequence<ISqlTableFactorOption> options) =>
            new(tableOrQuery, versionOrTimestamp, aas, of, versionExpression, options);

        /// <summary>
        /// Each call starts from a new Comments value, so separate calls never share comment lists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null) => new Comments().Add(above, left, right, below);

        [ExcludeFromCodeCoverage]
        public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null) => new Comments().Add(atomText, above, left, right, below);

        /// <summary>
        /// CreateEmitMetadata fills md with the Databricks language services and the comments, and
        /// that result is passed by reference into the token constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxOperator Operator(Operator kind, Comments comments = default) => new(kind, ref CreateEmitMetadata(DbxLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public DbxPunctuator Punctuator(Punctuator kind, Comments comments = default) => new(kind, ref CreateEmitMetadata(DbxLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public DbxTypeAliasKeyword TypeAliasKeyword(DbxTypeAlias kind, Comments comments = default) => new(kind, ref CreateEmitMetadata(DbxLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public DbxVersionOrTimestampKeyword VersionOrTimestampKeyword(VersionOrTimestamp kind, Comments comments = default) => new(kind, ref CreateEmitMetadata(DbxLanguageServices.Instance, comments, out EmitMetadata md));

        [ExcludeFromCodeCoverage]
        public DbxKeyword Keyword(Keyword kind, Comments comments = default) => new(kind, ref CreateEmitMetadata(DbxLanguageServices.Instance, comments, out EmitMetadata md));
    }
}
