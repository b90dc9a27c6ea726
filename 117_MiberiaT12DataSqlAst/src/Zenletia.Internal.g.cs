using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Linq;
using System.Collections.Immutable;
namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdEmit : Emit
	{
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpHashIndex HelpHashIndex(SqlName name, Comments comments = default)
		{
			return this.CreateHelpHashIndex(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hash, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdIndent Indent(bool? no = default, TdSizeAssign sizeAssign = default, Comments comments = default)
		{
			return this.CreateIndent((no ?? this.indentNoDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Indent, comments), Option.New(sizeAssign));
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdColumnsPrimaryTimeIndex ColumnsPrimaryTimeIndex(SqlNameList columnsList = default, Comments comments = default)
		{
			return this.CreateColumnsPrimaryTimeIndex(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Columns, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), columnsList ?? SqlEmit.Instance.NameList(), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdDropIndexDefinition DropIndexDefinition(Choice<SqlName, TdColumnNamesSequence> indexDefintion, Comments comments = default)
		{
			return this.CreateDropIndexDefinition(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), indexDefintion);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdIndex Index(bool? unique = default, SqlName indexName = default, bool? all = default, TdMultipleColumns indexColumns = default, TdOrdering ordering = default, TdLoading loading = default, bool? comma = default, Comments comments = default)
		{
			return this.CreateIndex((unique ?? this.indexUniqueDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unique, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Option.New(indexName), (all ?? this.indexAllDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty, indexColumns ?? this.MultipleColumns(), Option.New(ordering), Option.New(loading), (comma ?? this.indexCommaDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdNoPrimaryIndex NoPrimaryIndex(bool? comma = default, Comments comments = default)
		{
			return this.CreateNoPrimaryIndex(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), (comma ?? this.noPrimaryIndexCommaDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdPrimaryAMP PrimaryAMP(bool? index = default, SqlName indexName = default, TdMultipleColumns indexColumns = default, bool? comma = default, Comments comments = default)
		{
			return this.CreatePrimaryAMP(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary, comments), this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.AMP, comments), (index ?? this.primaryAMPIndexDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments) : Option<SqlKeyword>.Empty, Option.New(indexName), indexColumns ?? this.MultipleColumns(), (comma ?? this.primaryAMPCommaDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdPrimaryIndex PrimaryIndex(bool? unique = default, SqlName indexName = default, TdMultipleColumns indexColumns = default, bool? comma = default, Comments comments = default)
		{
			return this.CreatePrimaryIndex((unique ?? this.primaryIndexUniqueDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unique, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Option.New(indexName), indexColumns ?? this.MultipleColumns(), (comma ?? this.primaryIndexCommaDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdPrimaryTimeIndex PrimaryTimeIndex(SqlName name = default, Sequence<ITdOptionPrimaryTimeIndex, SqlComma> options = default, Comments comments = default)
		{
			return this.CreatePrimaryTimeIndex(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Time, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Option.New(name), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), options ?? Sequence<ITdOptionPrimaryTimeIndex, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdIdentOrNotNamed IdentOrNotNamed(Choice<SqlName, TdNotNamed> value)
		{
			return this.CreateIdentOrNotNamed(value);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdImplicitConcatenation ImplicitConcatenation(Sequence<SqlExpr> values = default)
		{
			return this.CreateImplicitConcatenation(values ?? Sequence<SqlExpr>.Empty);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpConstraint HelpConstraint(SqlName name, Comments comments = default)
		{
			return this.CreateHelpConstraint(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint, comments), name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdFromHelpTableName FromHelpTableName(Sequence<SqlName, SqlComma> names = default, Comments comments = default)
		{
			return this.CreateFromHelpTableName(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), names ?? Sequence<SqlName, SqlComma>.Empty);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdIncludeKeyword IncludeKeyword(Comments comments = default)
		{
			return this.CreateIncludeKeyword(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Include, comments));
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdFromHelpErrorTable FromHelpErrorTable(SqlName name, Comments comments = default)
		{
			return this.CreateFromHelpErrorTable(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Error, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpVolatileTable HelpVolatileTable(SqlName name, Comments comments = default)
		{
			return this.CreateHelpVolatileTable(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Volatile, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpErrorTable HelpErrorTable(SqlName name, Comments comments = default)
		{
			return this.CreateHelpErrorTable(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Error, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpSession HelpSession(Comments comments = default)
		{
			return this.CreateHelpSession(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Session, comments));
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdForeignTableSubqueryOrName CreateForeignTableSubqueryOrName(Choice<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrName)
		{
			return new TdForeignTableSubqueryOrName(foreignTableSubqueryOrName);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpIndex HelpIndex(TdTemporary temporary = default, SqlName name = default, TdMultipleColumns column = default, Comments comments = default)
		{
			return this.CreateHelpIndex(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Option.New(temporary), Option.New(name), Option.New(column));
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdFromHelpTableName CreateFromHelpTableName(SqlKeyword from, Sequence<SqlName, SqlComma> names)
		{
			return new TdFromHelpTableName(from, names);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpTable HelpTable(SqlName name, Comments comments = default)
		{
			return this.CreateHelpTable(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpJoinIndex HelpJoinIndex(SqlName name, Comments comments = default)
		{
			return this.CreateHelpJoinIndex(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Join, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdIncludeKeyword CreateIncludeKeyword(TdKeyword include)
		{
			return new TdIncludeKeyword(include);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdFromHelpErrorTable CreateFromHelpErrorTable(SqlKeyword from, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name)
		{
			return new TdFromHelpErrorTable(from, error, table, @for, name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpMacro HelpMacro(SqlName macroName, Comments comments = default)
		{
			return this.CreateHelpMacro(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Macro, comments), macroName);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpVolatileTable CreateHelpVolatileTable(TdKeyword help, SqlKeyword @volatile, SqlKeyword table, SqlName name)
		{
			return new TdHelpVolatileTable(help, @volatile, table, name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpConstraint CreateHelpConstraint(TdKeyword help, SqlKeyword constraint, SqlName name)
		{
			return new TdHelpConstraint(help, constraint, name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpErrorTable CreateHelpErrorTable(TdKeyword help, SqlKeyword error, SqlKeyword table, SqlKeyword @for, SqlName name)
		{
			return new TdHelpErrorTable(help, error, table, @for, name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdHelpColumn HelpColumn(Sequence<TdExprOrNameAsterisk, SqlComma> columns = default, TdFromHelpTable from = default, Comments comments = default)
		{
			return this.CreateHelpColumn(this.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments), columns ?? Sequence<TdExprOrNameAsterisk, SqlComma>.Empty, Option.New(from));
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpHashIndex CreateHelpHashIndex(TdKeyword help, SqlKeyword hash, SqlKeyword index, SqlName name)
		{
			return new TdHelpHashIndex(help, hash, index, name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpTable CreateHelpTable(TdKeyword help, SqlKeyword table, SqlName name)
		{
			return new TdHelpTable(help, table, name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpMacro CreateHelpMacro(TdKeyword help, TdKeyword macro, SqlName macroName)
		{
			return new TdHelpMacro(help, macro, macroName);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpIndex CreateHelpIndex(TdKeyword help, SqlKeyword index, Option<TdTemporary> temporary, Option<SqlName> name, Option<TdMultipleColumns> column)
		{
			return new TdHelpIndex(help, index, temporary, name, column);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdIdentOrNotNamed CreateIdentOrNotNamed(Choice<SqlName, TdNotNamed> value)
		{
			return new TdIdentOrNotNamed(value);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpJoinIndex CreateHelpJoinIndex(TdKeyword help, SqlKeyword join, SqlKeyword index, SqlName name)
		{
			return new TdHelpJoinIndex(help, join, index, name);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpSession CreateHelpSession(TdKeyword help, SqlKeyword session)
		{
			return new TdHelpSession(help, session);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdImplicitConcatenation CreateImplicitConcatenation(Sequence<SqlExpr> values)
		{
			if (values.IsEmpty)
			{
				LocationInfo location = default(LocationInfo);
				return new TdImplicitConcatenation(values, ref location);
			}
			return new TdImplicitConcatenation(values);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdHelpColumn CreateHelpColumn(TdKeyword help, SqlKeyword column, Sequence<TdExprOrNameAsterisk, SqlComma> columns, Option<TdFromHelpTable> from)
		{
			return new TdHelpColumn(help, column, columns, from);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdColumnsPrimaryTimeIndex CreateColumnsPrimaryTimeIndex(SqlKeyword columns, SqlPunctuator lpar, SqlNameList columnsList, SqlPunctuator rpar)
		{
			return new TdColumnsPrimaryTimeIndex(columns, lpar, columnsList, rpar);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdPrimaryIndex CreatePrimaryIndex(Option<SqlKeyword> unique, SqlKeyword primary, SqlKeyword index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma)
		{
			return new TdPrimaryIndex(unique, primary, index, indexName, indexColumns, comma);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdDropIndexDefinition CreateDropIndexDefinition(SqlKeyword index, Choice<SqlName, TdColumnNamesSequence> indexDefintion)
		{
			return new TdDropIndexDefinition(index, indexDefintion);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdIndex CreateIndex(Option<SqlKeyword> unique, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, TdMultipleColumns indexColumns, Option<TdOrdering> ordering, Option<TdLoading> loading, Option<SqlPunctuator> comma)
		{
			return new TdIndex(unique, index, indexName, all, indexColumns, ordering, loading, comma);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdNoPrimaryIndex CreateNoPrimaryIndex(SqlKeyword no, SqlKeyword primary, SqlKeyword index, Option<SqlPunctuator> comma)
		{
			return new TdNoPrimaryIndex(no, primary, index, comma);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdPrimaryAMP CreatePrimaryAMP(SqlKeyword primary, TdKeyword aMP, Option<SqlKeyword> index, Option<SqlName> indexName, TdMultipleColumns indexColumns, Option<SqlPunctuator> comma)
		{
			return new TdPrimaryAMP(primary, aMP, index, indexName, indexColumns, comma);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdIndent CreateIndent(Option<SqlKeyword> no, TdKeyword indent, Option<TdSizeAssign> sizeAssign)
		{
			return new TdIndent(no, indent, sizeAssign);
		}
	}
}
