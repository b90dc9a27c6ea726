namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    public partial class TSqlEmit : Emit
    {

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlRollbackAfterValue CreateRollbackAfterValue(SqlKeyword rollback, SqlKeyword after, SqlLiteral number, Option<TSqlKeyword> seconds)
        {
            return new TSqlRollbackAfterValue(rollback, after, number, seconds);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlRollbackImmediate RollbackImmediate(Comments comments = default)
        {
            // Both ROLLBACK and IMMEDIATE receive the same comments object, so any comments given
            // are attached to each keyword.
            return this.CreateRollbackImmediate(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Rollback, comments), AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Immediate, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlRollbackImmediate CreateRollbackImmediate(SqlKeyword rollback, SqlKeyword immediate)
        {
            return new TSqlRollbackImmediate(rollback, immediate);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlScopedConfigurationSetOption ScopedConfigurationSetOption(ITSqlAlterDatabaseScopedOption value, TSqlForSecondary forSecondary = default, Comments comments = default)
        {
            // The optional FOR SECONDARY part is passed first but is separate from SET. The
            // comments go only to the SET keyword.
            return this.CreateScopedConfigurationSetOption(Option.New(forSecondary), AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), value);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlScopedConfigurationSetOption CreateScopedConfigurationSetOption(Option<TSqlForSecondary> forSecondary, SqlKeyword set, ITSqlAlterDatabaseScopedOption value)
        {
            return new TSqlScopedConfigurationSetOption(forSecondary, set, value);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlSetOptionKeywordExpr SetOptionKeywordExpr(SqlName keyword, Choice<SqlKeyword, AnsiSql.AST.SqlLiteralExpr> setValue, Comments comments = default)
        {
            // The value is either a keyword or a literal expression. The = operator is always
            // inserted between the name and the value.
            return this.CreateSetOptionKeywordExpr(keyword, AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), setValue);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlSetOptionKeywordExpr CreateSetOptionKeywordExpr(SqlName keyword, SqlOperator equal, Choice<SqlKeyword, AnsiSql.AST.SqlLiteralExpr> setValue)
        {
            return new TSqlSetOptionKeywordExpr(keyword, equal, setValue);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlSetOptionSpecWithTermination SetOptionSpecWithTermination(Sequence<ITSqlOptionSpec, SqlComma> optionSpecs = default, TSqlWithTermination withTermination = default, Comments comments = default)
        {
            // A null optionSpecs becomes the empty sequence, so the node never holds a null list.
            // SET is always emitted, even with no specs.
            return this.CreateSetOptionSpecWithTermination(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), (optionSpecs is null) ? Sequence<ITSqlOptionSpec, SqlComma>.Empty : optionSpecs, Option.New(withTermination));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlSetOptionSpecWithTermination CreateSetOptionSpecWithTermination(SqlKeyword set, Sequence<ITSqlOptionSpec, SqlComma> optionSpecs, Option<TSqlWithTermination> withTermination)
        {
            return new TSqlSetOptionSpecWithTermination(set, optionSpecs, withTermination);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlWithTermination WithTermination(ITSqlTermination termination, Comments comments = default)
        {
            return this.CreateWithTermination(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), termination);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlWithTermination CreateWithTermination(SqlKeyword with, ITSqlTermination termination)
        {
            return new TSqlWithTermination(with, termination);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAddDropCredential AddDropCredential(TSqlAddDropKeyword keyword, AnsiSql.AST.SqlName credentialName, Comments comments = default)
        {
            // Only the CREDENTIAL keyword is created here. The add or drop keyword comes in
            // already built, so comments passed here do not reach it.
            return this.CreateAddDropCredential(keyword, Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Credential, comments), credentialName);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAddDropCredential CreateAddDropCredential(TSqlAddDropKeyword keyword, TSqlKeyword credential, AnsiSql.AST.SqlName credentialName)
        {
            return new TSqlAddDropCredential(keyword, credential, credentialName);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAlterLoginStatement AlterLoginStatement(AnsiSql.AST.SqlName loginName, AnsiSql.AST.ISqlAlterLoginBody body, Comments comments = default)
        {
            // ALTER comes from the ANSI set and LOGIN from the T-SQL set, and both receive the
            // same comments.
            return this.CreateAlterLoginStatement(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Alter, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Login, comments), loginName, body);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAlterLoginStatement CreateAlterLoginStatement(SqlKeyword alter, TSqlKeyword login, AnsiSql.AST.SqlName loginName, AnsiSql.AST.ISqlAlterLoginBody body)
        {
            return new TSqlAlterLoginStatement(alter, login, loginName, body);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlCheckOnOff CheckOnOff(TSqlCheckPolicyExpirationKeyword keyword, OnOffKeyword onOffKeyword, Comments comments = default)
        {
            // The on/off value is wrapped into a keyword token here with the same comments as the
            // = operator.
            return this.CreateCheckOnOff(keyword, AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(onOffKeyword, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlCheckOnOff CreateCheckOnOff(TSqlCheckPolicyExpirationKeyword keyword, SqlOperator equal, SqlOnOffKeyword onOffKeyword)
        {
            return new TSqlCheckOnOff(keyword, equal, onOffKeyword);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlNoCredential NoCredential(Comments comments = default)
        {
            // NO and CREDENTIAL each receive the same comments.
            return this.CreateNoCredential(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Credential, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlNoCredential CreateNoCredential(SqlKeyword no, TSqlKeyword credential)
        {
            return new TSqlNoCredential(no, credential);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlOldPassword OldPassword(AnsiSql.AST.SqlLiteralExpr value, Comments comments = default)
        {
            // Token order is OLD_PASSWORD, =, value.
            return this.CreateOldPassword(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Old_password, comments), AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), value);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlOldPassword CreateOldPassword(TSqlKeyword old_password, SqlOperator equal, AnsiSql.AST.SqlLiteralExpr value)
        {
            return new TSqlOldPassword(old_password, equal, value);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlPasswordOption PasswordOption(TSqlMustChangeUnlockKeyword firstOption, TSqlMustChangeUnlockKeyword secondOption = default)
        {
            // The second must-change or unlock keyword is optional, and the first is required.
            return this.CreatePasswordOption(firstOption, Option.New(secondOption));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlPasswordOption CreatePasswordOption(TSqlMustChangeUnlockKeyword firstOption, Option<TSqlMustChangeUnlockKeyword> secondOption)
        {
            return new TSqlPasswordOption(firstOption, secondOption);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlSetOptionAssign SetOptionAssign(TSqlSetOptionAssignKeyword keyword, AnsiSql.AST.SqlName value, Comments comments = default)
        {
            // The = operator is always placed between the keyword and the name value.
            return this.CreateSetOptionAssign(keyword, AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), value);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlSetOptionAssign CreateSetOptionAssign(TSqlSetOptionAssignKeyword keyword, SqlOperator equal, AnsiSql.AST.SqlName value)
        {
            return new TSqlSetOptionAssign(keyword, equal, value);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlSetPassword SetPassword(AnsiSql.AST.SqlExpr value, bool? hashed = default, TSqlSetPasswordOption passwordOption = default, Comments comments = default)
        {
            // A null hashed falls back to setPasswordHashedDefaultValue, and a resolved true
            // inserts the HASHED keyword after the value. Token order is PASSWORD, =, value, then
            // optional HASHED, then the optional password option. The same comments are passed to
            // both PASSWORD and HASHED.
            return this.CreateSetPassword(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Password, comments), AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), value, (hashed ?? this.setPasswordHashedDefaultValue) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Hashed, comments) : Option<TSqlKeyword>.Empty, Option.New(passwordOption));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlSetPassword CreateSetPassword(TSqlKeyword password, SqlOperator equal, AnsiSql.AST.SqlExpr value, Option<TSqlKeyword> hashed, Option<TSqlSetPasswordOption> passwordOption)
        {
            return new TSqlSetPassword(password, equal, value, hashed, passwordOption);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlStatusOption StatusOption(AnsiSql.AST.SqlEnableDisableKeyword keyword)
        {
            // Thin wrapper with no comments parameter, because the enable or disable keyword
            // arrives already built.
            return this.CreateStatusOption(keyword);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlStatusOption CreateStatusOption(AnsiSql.AST.SqlEnableDisableKeyword keyword)
        {
            return new TSqlStatusOption(keyword);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlWithAlterLoginOption WithAlterLoginOption(Sequence<AnsiSql.AST.ISqlSetOption, SqlComma> setOption = default, Comments comments = default)
        {
            // A null setOption becomes the empty sequence, so WITH is emitted with an empty option
            // list rather than a null one.
            return this.CreateWithAlterLoginOption(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), (setOption is null) ? Sequence<AnsiSql.AST.ISqlSetOption, SqlComma>.Empty : setOption);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlWithAlterLoginOption CreateWithAlterLoginOption(SqlKeyword with, Sequence<AnsiSql.AST.ISqlSetOption, SqlComma> setOption)
        {
            return new TSqlWithAlterLoginOption(with, setOption);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAlterRoleMember AlterRoleMember(TSqlAddDropKeyword addOrDrop, AnsiSql.AST.ISqlName databasePrincipal, Comments comments = default)
        {
            // Only MEMBER is created here. The add or drop keyword arrives already built.
            return this.CreateAlterRoleMember(addOrDrop, AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Member, comments), databasePrincipal);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAlterRoleMember CreateAlterRoleMember(TSqlAddDropKeyword addOrDrop, SqlKeyword member, AnsiSql.AST.ISqlName databasePrincipal)
        {
            return new TSqlAlterRoleMember(addOrDrop, member, databasePrincipal);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAlterRoleWithName AlterRoleWithName(AnsiSql.AST.ISqlName newName, Comments comments = default)
        {
            // Token order is WITH, NAME, =, new name, and all three created tokens share the given
            // comments.
            return this.CreateAlterRoleWithName(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Name, comments), AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), newName);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAlterRoleWithName CreateAlterRoleWithName(SqlKeyword with, SqlKeyword name, SqlOperator equal, AnsiSql.AST.ISqlName newName)
        {
            return new TSqlAlterRoleWithName(with, name, equal, newName);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAddClusteredBody AddClusteredBody(TSqlWithIndexOption delay = default, TSqlOnFileGroupDefault fileGroupDefault = default, Comments comments = default)
        {
            // CLUSTERED and COLUMNSTORE are always emitted. The delay option and the filegroup
            // default are each optional and independent.
            return this.CreateAddClusteredBody(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Clustered, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Columnstore, comments), Option.New(delay), Option.New(fileGroupDefault));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAddClusteredBody CreateAddClusteredBody(TSqlKeyword clustered, TSqlKeyword columnstore, Option<TSqlWithIndexOption> delay, Option<TSqlOnFileGroupDefault> fileGroupDefault)
        {
            return new TSqlAddClusteredBody(clustered, columnstore, delay, fileGroupDefault);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAddFileGroupBody AddFileGroupBody(bool? nonclustered = default, Sequence<AnsiSql.AST.SqlColumnNameElement, SqlComma> columns = default, TSqlOnFileGroupDefault filegroupDefault = default, Comments comments = default)
        {
            // A null nonclustered falls back to addFileGroupBodyNonclusteredDefaultValue. The
            // parentheses are always emitted, even when columns is null and the list is replaced
            // by an empty sequence, so the result can read "()".
            return this.CreateAddFileGroupBody((nonclustered ?? this.addFileGroupBodyNonclusteredDefaultValue) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Nonclustered, comments) : Option<TSqlKeyword>.Empty, AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (columns is null) ? Sequence<AnsiSql.AST.SqlColumnNameElement, SqlComma>.Empty : columns, AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Option.New(filegroupDefault));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAddFileGroupBody CreateAddFileGroupBody(Option<TSqlKeyword> nonclustered, SqlPunctuator lpar, Sequence<AnsiSql.AST.SqlColumnNameElement, SqlComma> columns, SqlPunctuator rpar, Option<TSqlOnFileGroupDefault> filegroupDefault)
        {
            return new TSqlAddFileGroupBody(nonclustered, lpar, columns, rpar, filegroupDefault);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAddIndexClause AddIndexClause(AnsiSql.AST.SqlName indexName, TSqlAddIndexBody indexBody = default, Comments comments = default)
        {
            // The index body is optional, so ADD INDEX name is a complete node on its own.
            return this.CreateAddIndexClause(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Add, comments), AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Index, comments), indexName, Option.New(indexBody));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAddIndexClause CreateAddIndexClause(SqlKeyword add, SqlKeyword index, AnsiSql.AST.SqlName indexName, Option<TSqlAddIndexBody> indexBody)
        {
            return new TSqlAddIndexClause(add, index, indexName, indexBody);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAddNonClusteredBody AddNonClusteredBody(TSqlNonClusteredClause nonClusteredClause = default)
        {
            // A null clause is replaced by NonClusteredClause() with no flag, so the keyword
            // depends on nonClusteredClauseNonclusteredDefaultValue. When that default is false,
            // the result is an empty clause and CreateAddNonClusteredBody takes its null-start
            // branch.
            return this.CreateAddNonClusteredBody(nonClusteredClause ?? Instance.NonClusteredClause());
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAddNonClusteredBody CreateAddNonClusteredBody(TSqlNonClusteredClause nonClusteredClause)
        {
            // A clause built with no NONCLUSTERED keyword holds no tokens, so GetStart returns
            // null and no location can be read from it. The body is then given an explicit default
            // LocationInfo. Any other clause takes the constructor that reads its location from
            // the child.
            if (nonClusteredClause.GetStart() is null)
            {
                LocationInfo location = default(LocationInfo);
                return new TSqlAddNonClusteredBody(nonClusteredClause, ref location);
            }
            else
            {
                return new TSqlAddNonClusteredBody(nonClusteredClause);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlBucketClause BucketClause(TSqlEqualDefault count, Comments comments = default)
        {
            // Token order is (, BUCKET_COUNT, count, ). Both parentheses and the keyword receive
            // the same comments.
            return this.CreateBucketClause(AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Bucket_Count, comments), count, AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlBucketClause CreateBucketClause(SqlPunctuator lpar, TSqlKeyword bucket_Count, TSqlEqualDefault count, SqlPunctuator rpar)
        {
            return new TSqlBucketClause(lpar, bucket_Count, count, rpar);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlHashBucketClause HashBucketClause(TSqlBucketClause bucketCount, AnsiSql.AST.SqlColumnNameList columns = default, Comments comments = default)
        {
            // The column list is optional and sits between HASH and WITH, giving HASH [(cols)]
            // WITH (BUCKET_COUNT ...).
            return this.CreateHashBucketClause(AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Hash, comments), Option.New(columns), AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), bucketCount);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlHashBucketClause CreateHashBucketClause(SqlKeyword hash, Option<AnsiSql.AST.SqlColumnNameList> columns, SqlKeyword with, TSqlBucketClause bucketCount)
        {
            return new TSqlHashBucketClause(hash, columns, with, bucketCount);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlNonClusteredClause NonClusteredClause(bool? nonclustered = default, Comments comments = default)
        {
            // A null flag falls back to nonClusteredClauseNonclusteredDefaultValue. True adds a
            // NONCLUSTERED keyword and false leaves the option empty, so NonClusteredClause() and
            // NonClusteredClause(false) differ only when that default is true.
            return this.CreateNonClusteredClause((nonclustered ?? this.nonClusteredClauseNonclusteredDefaultValue) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Nonclustered, comments) : Option<TSqlKeyword>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlNonClusteredClause CreateNonClusteredClause(Option<TSqlKeyword> nonclustered)
        {
            // With no NONCLUSTERED token the node has nothing to take a position from, so it gets
            // a default LocationInfo. When the keyword is present, the one-argument constructor is
            // used instead.
            if (!nonclustered.HasValue)
            {
                LocationInfo location = default(LocationInfo);
                return new TSqlNonClusteredClause(nonclustered, ref location);
            }
            else
            {
                return new TSqlNonClusteredClause(nonclustered);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlNonClusteredHashBucketClause NonClusteredHashBucketClause(bool? nonclustered = default, TSqlHashBucketClause hashBucketClause = default, Comments comments = default)
        {
            // A null flag falls back to nonClusteredHashBucketClauseNonclusteredDefaultValue. The
            // keyword is emitted only when the resolved value is true. With that default false and
            // no hash clause, this yields the fully empty node handled below.
            return this.CreateNonClusteredHashBucketClause((nonclustered ?? this.nonClusteredHashBucketClauseNonclusteredDefaultValue) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Nonclustered, comments) : Option<TSqlKeyword>.Empty, Option.New(hashBucketClause));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlNonClusteredHashBucketClause CreateNonClusteredHashBucketClause(Option<TSqlKeyword> nonclustered, Option<TSqlHashBucketClause> hashBucketClause)
        {
            // The default location is used only when both parts are absent. If either the keyword
            // or the hash bucket clause is present, the node is built without an explicit
            // location.
            if (!nonclustered.HasValue && !hashBucketClause.HasValue)
            {
                LocationInfo location = default(LocationInfo);
                return new TSqlNonClusteredHashBucketClause(nonclustered, hashBucketClause, ref location);
            }
            else
            {
                return new TSqlNonClusteredHashBucketClause(nonclustered, hashBucketClause);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAlterColumnAddDropColumnMaskedOption AlterColumnAddDropColumnMaskedOption(TSqlAddDropKeyword addOrDrop, TSqlColumnMaskedOption masked = default)
        {
            // A null masked is replaced by a ColumnMaskedOption() built with its own defaults, so
            // the node always carries a masked option.
            return this.CreateAlterColumnAddDropColumnMaskedOption(addOrDrop, (masked is null) ? Instance.ColumnMaskedOption() : masked);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAlterColumnAddDropColumnMaskedOption CreateAlterColumnAddDropColumnMaskedOption(TSqlAddDropKeyword addOrDrop, TSqlColumnMaskedOption masked)
        {
            return new TSqlAlterColumnAddDropColumnMaskedOption(addOrDrop, masked);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlAlterColumnAddDropColumnProperty AlterColumnAddDropColumnProperty(TSqlAddDropKeyword addOrDrop, Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> property)
        {
            // The property is either a property keyword or a NOT FOR REPLICATION option, and it is
            // passed through unchanged.
            return this.CreateAlterColumnAddDropColumnProperty(addOrDrop, property);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlAlterColumnAddDropColumnProperty CreateAlterColumnAddDropColumnProperty(TSqlAddDropKeyword addOrDrop, Choice<TSqlPropertyKeyword, TSqlNotForReplicationOption> property)
        {
            return new TSqlAlterColumnAddDropColumnProperty(addOrDrop, property);
        }
    }
}
