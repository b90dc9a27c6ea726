namespace Miberia.Transact.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
    using AnsiOperator = Miberia.AnsiSql.AST.Operator;

	public partial class TSqlEmit: Emit
    {

        [ExcludeFromCodeCoverage]
        public TSqlAssemblyPermissionSet AssemblyPermissionSet(SqlName level, Comments comments = null)
        {
            // The WITH PERMISSION_SET clause is built with the Equal operator. The single-option
            // forms below, such as CREDENTIAL, LOCATION and TYPE, use Assignment instead. Keep the
            // operator kind each node already uses, since the two are distinct values in the ANSI
            // operator set.
            return CreateAssemblyPermissionSet(SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), 
                                                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Permission_Set, comments), 
                                                SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), 
                                                level);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAssemblyPermissionSet CreateAssemblyPermissionSet(SqlKeyword @with, TSqlKeyword permission_Set, SqlOperator equal, SqlName level)
        {
            // The internal Create methods take every token already built and pass them straight to
            // the node constructor. The public methods above are the ones that create the standard
            // tokens.
            return new TSqlAssemblyPermissionSet(@with, permission_Set, equal, level);
        }

        [ExcludeFromCodeCoverage]
        public TSqlCreateAssembly CreateAssembly(SqlName name, TSqlAuthorizationName authorization = null, Sequence<SqlExpr, SqlComma> sources = null, TSqlAssemblyPermissionSet permissionSet = null, Comments comments = null)
        {
            // A null sources argument becomes an empty sequence, so the node always holds a
            // sequence rather than null. The FROM keyword is still created when no sources are
            // given, so an empty list yields FROM with nothing after it. The optional
            // AUTHORIZATION and WITH PERMISSION_SET parts are wrapped with Option.New.
            return CreateCreateAssembly(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), 
                                        Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Assembly, comments), name, Option.New(authorization), 
                                        SqlEmit.Instance.Keyword(AnsiKeyword.From, comments), 
                                        sources == null ? Sequence<SqlExpr, SqlComma>.Empty : sources, Option.New(permissionSet));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlCreateAssembly CreateCreateAssembly(SqlKeyword create, TSqlKeyword assembly, SqlName name, Option<TSqlAuthorizationName> authorization, SqlKeyword from, Sequence<SqlExpr, SqlComma> sources, Option<TSqlAssemblyPermissionSet> permissionSet)
        {
            return new TSqlCreateAssembly(create, assembly, name, authorization, from, sources, permissionSet);
        }

        [ExcludeFromCodeCoverage]
        public TSqlDatabaseFileSpec DatabaseFileSpec(SqlExpr logicalFileName, SqlExpr osFileName, Comments comments = null)
        {
            // The same comments object is attached to every token created here, the parentheses,
            // both keywords, both operators and the comma. The two value expressions are passed in
            // by the caller and are left as given. The shape is always the full pair, NAME =
            // logical name followed by FILENAME = OS file name, inside parentheses.
            return CreateDatabaseFileSpec(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), 
                                            SqlEmit.Instance.Keyword(AnsiKeyword.Name, comments), 
                                            SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), 
                                            logicalFileName, 
                                            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), 
                                            Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Filename, comments), 
                                            SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), 
                                            osFileName, 
                                            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDatabaseFileSpec CreateDatabaseFileSpec(SqlPunctuator lpar, SqlKeyword name, SqlOperator equal, SqlExpr logicalFileName, SqlPunctuator comma, TSqlKeyword filename, SqlOperator equal2, SqlExpr osFileName, SqlPunctuator rpar)
        {
            return new TSqlDatabaseFileSpec(lpar, name, equal, logicalFileName, comma, filename, equal2, osFileName, rpar);
        }

        [ExcludeFromCodeCoverage]
        public TSqlDatabaseSnapshotClause DatabaseSnapshotClause(SqlName sourceDatabase, Sequence<TSqlDatabaseFileSpec, SqlComma> fileSpecs = null, Comments comments = null)
        {
            // The file specifications sit between ON and AS SNAPSHOT OF, matching the T-SQL order
            // for a database snapshot. A null fileSpecs becomes an empty sequence, but the ON
            // keyword is still created, so callers that want no ON clause cannot express that
            // through this method.
            return CreateDatabaseSnapshotClause(SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), 
                                                fileSpecs == null ? Sequence<TSqlDatabaseFileSpec, SqlComma>.Empty : fileSpecs, 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments), 
                                                Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Snapshot, comments), 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.Of, comments), sourceDatabase);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDatabaseSnapshotClause CreateDatabaseSnapshotClause(SqlKeyword on, Sequence<TSqlDatabaseFileSpec, SqlComma> fileSpecs, SqlKeyword aas, TSqlKeyword snapshot, SqlKeyword of, SqlName sourceDatabase)
        {
            return new TSqlDatabaseSnapshotClause(on, fileSpecs, aas, snapshot, of, sourceDatabase);
        }

        [ExcludeFromCodeCoverage]
        public TSqlCreateExternalDataSource CreateExternalDataSource(SqlName name, Sequence<ITSqlExternalDataSourceOption, SqlComma> options = null, Comments comments = null)
        {
            // A null options argument becomes an empty sequence, but WITH and both parentheses are
            // always created. An empty option list therefore still yields WITH ( ).
            return CreateCreateExternalDataSource(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.External, comments), 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.Data, comments), 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.Source, comments), 
                                                name, 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), 
                                                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), options == null ? Sequence<ITSqlExternalDataSourceOption, SqlComma>.Empty : options, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlCreateExternalDataSource CreateCreateExternalDataSource(SqlKeyword create, SqlKeyword external, SqlKeyword data, SqlKeyword source, SqlName name, SqlKeyword @with, SqlPunctuator lpar, Sequence<ITSqlExternalDataSourceOption, SqlComma> options, SqlPunctuator rpar)
        {
            return new TSqlCreateExternalDataSource(create, external, data, source, name, @with, lpar, options, rpar);
        }

        [ExcludeFromCodeCoverage]
        public TSqlCreateExternalFileFormat CreateExternalFileFormat(SqlName name, Sequence<ISqlCreateTableOption, SqlComma> options = null, Comments comments = null)
        {
            // This follows the same pattern as the external data source. A null options argument
            // becomes empty, while WITH and the parentheses are always present. The options are
            // typed as create-table options, so any ISqlCreateTableOption can be placed in the
            // list.
            return CreateCreateExternalFileFormat(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.External, comments), 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.File, comments), 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.Format, comments), 
                                                name, 
                                                SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), 
                                                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), options == null ? Sequence<ISqlCreateTableOption, SqlComma>.Empty : options, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlCreateExternalFileFormat CreateCreateExternalFileFormat(SqlKeyword create, SqlKeyword external, SqlKeyword file, SqlKeyword format, SqlName name, SqlKeyword @with, SqlPunctuator lpar, Sequence<ISqlCreateTableOption, SqlComma> options, SqlPunctuator rpar)
        {
            return new TSqlCreateExternalFileFormat(create, external, file, format, name, @with, lpar, options, rpar);
        }

        [ExcludeFromCodeCoverage]
        public TSqlExternalDataSourceCredential ExternalDataSourceCredential(SqlName value, Comments comments = null)
        {
            // CREDENTIAL is a T-SQL keyword and comes from this emitter, while the Assignment
            // operator comes from the ANSI emitter.
            return CreateExternalDataSourceCredential(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Credential, comments),
                                                       SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlExternalDataSourceCredential CreateExternalDataSourceCredential(TSqlKeyword credential, SqlOperator equals, SqlName value)
        {
            return new TSqlExternalDataSourceCredential(credential, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TSqlExternalDataSourceLocation ExternalDataSourceLocation(SqlExpr value, Comments comments = null)
        {
            return CreateExternalDataSourceLocation(SqlEmit.Instance.Keyword(AnsiKeyword.Location, comments), 
                                            SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlExternalDataSourceLocation CreateExternalDataSourceLocation(SqlKeyword location, SqlOperator equals, SqlExpr value)
        {
            return new TSqlExternalDataSourceLocation(location, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TSqlExternalDataSourcePushdown ExternalDataSourcePushdown(OnOffKeyword onOff, Comments comments = null)
        {
            // The on/off value is turned into a keyword token by the shared emitter, and it
            // receives the same comments as PUSHDOWN and the operator.
            return CreateExternalDataSourcePushdown(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Pushdown, comments), 
                                                SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), 
                                                SqlEmit.Instance.OnOffKeyword(onOff, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlExternalDataSourcePushdown CreateExternalDataSourcePushdown(TSqlKeyword pushdown, SqlOperator equals, SqlOnOffKeyword onOff)
        {
            return new TSqlExternalDataSourcePushdown(pushdown, equals, onOff);
        }

        [ExcludeFromCodeCoverage]
        public TSqlExternalDataSourceType ExternalDataSourceType(SqlName value, Comments comments = null)
        {
            return CreateExternalDataSourceType(SqlEmit.Instance.Keyword(AnsiKeyword.Type, comments), 
                                        SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlExternalDataSourceType CreateExternalDataSourceType(SqlKeyword type, SqlOperator equals, SqlName value)
        {
            return new TSqlExternalDataSourceType(type, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TSqlExternalFileFormatOptions ExternalFileFormatOptions(Sequence<TSqlFileFormatOptionItem, SqlComma> items = null, Comments comments = null)
        {
            // A null items argument becomes an empty sequence, and FORMAT_OPTIONS is always
            // followed by a pair of parentheses, even when the list is empty.
            return CreateExternalFileFormatOptions(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Format_Options, comments), 
                                                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), items == null ? Sequence<TSqlFileFormatOptionItem, SqlComma>.Empty : items, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlExternalFileFormatOptions CreateExternalFileFormatOptions(TSqlKeyword format_Options, SqlPunctuator lpar, Sequence<TSqlFileFormatOptionItem, SqlComma> items, SqlPunctuator rpar)
        {
            return new TSqlExternalFileFormatOptions(format_Options, lpar, items, rpar);
        }

        [ExcludeFromCodeCoverage]
        public TSqlExternalFileFormatType ExternalFileFormatType(Choice<SqlKeyword, SqlName> value, Comments comments = null)
        {
            // The value is a choice between a keyword and a name, so a format type can be given
            // either as a known keyword or as a plain identifier.
            return CreateExternalFileFormatType(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Format_Type, comments), 
                                        SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlExternalFileFormatType CreateExternalFileFormatType(TSqlKeyword format_Type, SqlOperator equals, Choice<SqlKeyword, SqlName> value)
        {
            return new TSqlExternalFileFormatType(format_Type, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TSqlFileFormatOptionItem FileFormatOptionItem(SqlName name, SqlExpr value, Comments comments = null)
        {
            // The option name is taken from the caller rather than from a fixed keyword. Only the
            // Assignment operator is created here, so the comments land on that operator and not
            // on the name.
            return CreateFileFormatOptionItem(name, SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlFileFormatOptionItem CreateFileFormatOptionItem(SqlName name, SqlOperator equals, SqlExpr value)
        {
            return new TSqlFileFormatOptionItem(name, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TSqlTableOptionDataSource TableOptionDataSource(SqlName value, Comments comments = null)
        {
            return CreateTableOptionDataSource(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Data_Source, comments), 
                                        SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionDataSource CreateTableOptionDataSource(TSqlKeyword data_Source, SqlOperator equals, SqlName value)
        {
            return new TSqlTableOptionDataSource(data_Source, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TSqlTableOptionExternalLocation TableOptionExternalLocation(SqlExpr value, Comments comments = null)
        {
            // This uses the same LOCATION keyword and Assignment operator as the external data
            // source location. It is a separate node type so that it can serve as a table option.
            return CreateTableOptionExternalLocation(SqlEmit.Instance.Keyword(AnsiKeyword.Location, comments), 
                                            SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionExternalLocation CreateTableOptionExternalLocation(SqlKeyword location, SqlOperator equals, SqlExpr value)
        {
            return new TSqlTableOptionExternalLocation(location, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TSqlTableOptionFileFormat TableOptionFileFormat(SqlName value, Comments comments = null)
        {
            return CreateTableOptionFileFormat(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.File_Format, comments), 
                                    SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionFileFormat CreateTableOptionFileFormat(TSqlKeyword file_Format, SqlOperator equals, SqlName value)
        {
            return new TSqlTableOptionFileFormat(file_Format, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TSqlTableOptionRejectType TableOptionRejectType(SqlName value, Comments comments = null)
        {
            return CreateTableOptionRejectType(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Reject_Type, comments), 
                                        SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionRejectType CreateTableOptionRejectType(TSqlKeyword reject_Type, SqlOperator equals, SqlName value)
        {
            return new TSqlTableOptionRejectType(reject_Type, equals, value);
        }

        [ExcludeFromCodeCoverage]
        public TSqlTableOptionRejectValue TableOptionRejectValue(SqlExpr value, Comments comments = null)
        {
            return CreateTableOptionRejectValue(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Reject_Value, comments), 
                                    SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionRejectValue CreateTableOptionRejectValue(TSqlKeyword reject_Value, SqlOperator equals, SqlExpr value)
        {
            return new TSqlTableOptionRejectValue(reject_Value, equals, value);
        }

		[ExcludeFromCodeCoverage]
		public TSqlCreateFulltextCatalog CreateFulltextCatalog(SqlName name, TSqlFulltextCatalogFilegroup filegroup = null, TSqlFulltextCatalogPath path = null, TSqlFulltextCatalogAccentSensitivity accentSensitivity = null, TSqlFulltextCatalogAsDefault asDefault = null, TSqlAuthorizationName authorization = null, Comments comments = null)
		{
			// Each optional clause goes through Option.New, so callers leave out FILEGROUP, IN
			// PATH, ACCENT_SENSITIVITY, AS DEFAULT or AUTHORIZATION by leaving that argument at
			// its default. The argument order here is the order in which the node holds its
			// children, and it follows the T-SQL clause order. Reordering it would change how the
			// catalog statement is laid out.
			return CreateCreateFulltextCatalog(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Fulltext, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Catalog, comments), name, Option.New(filegroup), Option.New(path), Option.New(accentSensitivity), Option.New(asDefault), Option.New(authorization))
			;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlCreateFulltextCatalog CreateCreateFulltextCatalog(SqlKeyword create, TSqlKeyword fulltext, SqlKeyword catalog, SqlName name, Option<TSqlFulltextCatalogFilegroup> filegroup, Option<TSqlFulltextCatalogPath> path, Option<TSqlFulltextCatalogAccentSensitivity> accentSensitivity, Option<TSqlFulltextCatalogAsDefault> asDefault, Option<TSqlAuthorizationName> authorization)
		{
			return new TSqlCreateFulltextCatalog(create, fulltext, catalog, name, filegroup, path, accentSensitivity, asDefault, authorization);
		}

		[ExcludeFromCodeCoverage]
		public TSqlFulltextCatalogAccentSensitivity FulltextCatalogAccentSensitivity(OnOffKeyword onOff, Comments comments = null)
		{
			// ACCENT_SENSITIVITY carries its own WITH keyword and uses the Equal operator, unlike
			// the external option nodes, which use Assignment.
			return CreateFulltextCatalogAccentSensitivity(SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Accent_Sensitivity, comments), SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments))
			;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogAccentSensitivity CreateFulltextCatalogAccentSensitivity(SqlKeyword @with, TSqlKeyword accent_Sensitivity, SqlOperator equal, SqlOnOffKeyword onOff)
		{
			return new TSqlFulltextCatalogAccentSensitivity(@with, accent_Sensitivity, equal, onOff);
		}

		[ExcludeFromCodeCoverage]
		public TSqlFulltextCatalogAsDefault FulltextCatalogAsDefault(Comments comments = null)
		{
			// AS DEFAULT has no value part, so the node holds only its two keywords.
			return CreateFulltextCatalogAsDefault(SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Default, comments))
			;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogAsDefault CreateFulltextCatalogAsDefault(SqlKeyword aas, SqlKeyword @default)
		{
			return new TSqlFulltextCatalogAsDefault(aas, @default);
		}

		[ExcludeFromCodeCoverage]
		public TSqlFulltextCatalogFilegroup FulltextCatalogFilegroup(SqlName filegroupName, Comments comments = null)
		{
			// ON FILEGROUP is followed by the caller's name with no operator between them.
			return CreateFulltextCatalogFilegroup(SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Filegroup, comments), filegroupName)
			;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogFilegroup CreateFulltextCatalogFilegroup(SqlKeyword on, TSqlKeyword filegroup, SqlName filegroupName)
		{
			return new TSqlFulltextCatalogFilegroup(on, filegroup, filegroupName);
		}

		[ExcludeFromCodeCoverage]
		public TSqlFulltextCatalogPath FulltextCatalogPath(SqlExpr rootPath, Comments comments = null)
		{
			// IN PATH is followed by the caller's root path expression with no operator between
			// them.
			return CreateFulltextCatalogPath(SqlEmit.Instance.Keyword(AnsiKeyword.In, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Path, comments), rootPath);
		}

		[ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogPath CreateFulltextCatalogPath(SqlKeyword @in, SqlKeyword path, SqlExpr rootPath)
		{
			return new TSqlFulltextCatalogPath(@in, path, rootPath);
		}
	}
}
