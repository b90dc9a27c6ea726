namespace Miberia.Transact.Parser;

using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using System.Linq;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;

public partial class TSqlParser : SqlParser
{
	#region Adapter Methods

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlCloseSymmetricKey"/> node.
	/// </summary>
	/// <param name="close">CLOSE token.</param>
	/// <param name="closeSymmetricOption">Close symmetric key option.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlCloseSymmetricKey"/>.</returns>
	protected virtual Miberia.Transact.Sql.Ast.TSqlCloseSymmetricKey CreateCloseSymmetricKey(Token close, Miberia.Transact.Sql.Ast.ITSqlCloseSymmetricOption closeSymmetricOption)
	{
		return new Miberia.Transact.Sql.Ast.TSqlCloseSymmetricKey(ToAtom(close, Miberia.AnsiSql.AST.Keyword.Close), closeSymmetricOption);
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="SqlDefaultColumnConstraint"/> node.
	/// </summary>
	/// <param name="ndef">Constraint name definition.</param>
	/// <param name="defaultClause">Default clause.</param>
	/// <param name="withValues">With values clause.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlDefaultColumnConstraint"/>.</returns>
	protected virtual SqlDefaultColumnConstraint CreateDefaultColumnConstraint(SqlConstraintNameDefinition ndef, SqlDefaultClause defaultClause, Miberia.Transact.Sql.Ast.TSqlWithValues withValues)
	{
		// Without a WITH VALUES clause the plain default-constraint overload is used, so the
		// dialect-specific node only appears when that clause is present.
		if (withValues == null)
			return CreateDefaultColumnConstraint(ndef, defaultClause);

		return new Miberia.Transact.Sql.Ast.TSqlDefaultColumnConstraint(ndef, defaultClause, withValues);
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlWithValues"/> node.
	/// </summary>
	/// <param name="tkWith">WITH token.</param>
	/// <param name="tkValues">VALUES token.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlWithValues"/>.</returns>
	protected virtual Miberia.Transact.Sql.Ast.TSqlWithValues CreateWithValues(Token tkWith, Token tkValues)
	{
		return new Miberia.Transact.Sql.Ast.TSqlWithValues(ToAtom(tkWith, Miberia.AnsiSql.AST.Keyword.With), ToAtom(tkValues, Miberia.AnsiSql.AST.Keyword.Values));
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlUniqueIndexConstraintDefinition"/> node.
	/// </summary>
	/// <param name="uniqueSpecification">Unique specification.</param>
	/// <param name="nonclustered">NONCLUSTERED token.</param>
	/// <param name="hash">HASH token.</param>
	/// <param name="lpar">(.</param>
	/// <param name="columnNames">Column names.</param>
	/// <param name="commas">Commas separating the columns.</param>
	/// <param name="rpar">).</param>
	/// <param name="with">WITH token.</param>
	/// <param name="bucketClause">Bucket clause.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlUniqueIndexConstraintDefinition"/>.</returns>
	protected virtual Miberia.Transact.Sql.Ast.TSqlUniqueIndexConstraintDefinition CreateUniqueIndexConstraintDefinition(SqlUniqueSpecification uniqueSpecification, Token nonclustered, Token hash, Token lpar, IList<SqlColumnNameElement> columnNames, IList<Token> commas, Token rpar, Token with, Miberia.Transact.Sql.Ast.TSqlBucketClause bucketClause)
	{
		// This form of unique index has no slot for the second optional in the column list, so
		// Option.Empty is passed there on purpose.
		return new Miberia.Transact.Sql.Ast.TSqlUniqueIndexConstraintDefinition(uniqueSpecification, ToAtom(nonclustered, Miberia.Transact.Sql.Ast.Keyword.Nonclustered), ToAtom(hash, Miberia.Transact.Sql.Ast.Keyword.Hash), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(columnNames, commas), Option.Empty, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), bucketClause);
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlUniqueIndexColumnConstraint"/> node.
	/// </summary>
	/// <param name="cndef">Constraint name definition that contains the unique index constraint.</param>
	/// <param name="unique">Unique specification.</param>
	/// <param name="nonclustered">NONCLUSTERED token.</param>
	/// <param name="hashClause">Hash clause.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlUniqueIndexColumnConstraint"/>.</returns>
	protected virtual Miberia.Transact.Sql.Ast.TSqlUniqueIndexColumnConstraint CreateUniqueIndexColumnConstraint(SqlConstraintNameDefinition cndef, SqlUniqueSpecification unique, Token nonclustered, Miberia.Transact.Sql.Ast.TSqlHashBucketClause hashClause)
	{
		return new Miberia.Transact.Sql.Ast.TSqlUniqueIndexColumnConstraint(cndef, unique, ToAtom(nonclustered, Miberia.Transact.Sql.Ast.Keyword.Nonclustered), hashClause);
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlExprAlias"/> node.
	/// </summary>
	/// <param name="columnAlias">Column alias name.</param>
	/// <param name="eql">= token (optional).</param>
	/// <param name="valueExpr">Value expression.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlExprAlias"/>.</returns>
	protected virtual Miberia.Transact.Sql.Ast.TSqlExprAlias CreateExprAlias(SqlName columnAlias, Token eql, SqlExpr valueExpr)
	{
		// The equals token is optional here, as the doc comment says, and it is passed to ToAtom
		// as is.
		return new Miberia.Transact.Sql.Ast.TSqlExprAlias(columnAlias, ToAtom(eql, Miberia.AnsiSql.AST.Operator.Equal), valueExpr);
	}
	/// <summary>
	/// Determines whether the literal can be the definition of a
	/// column alias that has only a name when stored as a result
	/// of an expression.
	/// </summary>
	/// <param name="literal">Literal token.</param>
	/// <returns>True if the literal token can eb the definition of a
	/// column alias; otherwise, false.</returns>
	protected virtual bool IsStringLiteralColumnAlias(Token literal)
	{
		// A literal can name a column alias only when DecodeColumnName gives a non-null result.
		// Any literal it rejects must be parsed some other way.
		return Miberia.Transact.Sql.Ast.TSqlStringLiteralAliasIdent.DecodeColumnName(literal.val) != null;
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="SqlName"/> node
	/// when the name is being defined by a string literal separated
	/// from the actual expression value with an equals sign.
	/// </summary>
	/// <param name="literal">Literal token.</param>
	/// <returns>An instance of <see cref="SqlName"/>.</returns>
	protected virtual SqlName CreateStringLiteralColumnAliasName(Token literal)
	{
		// CreateAtomMetadata fills this local by reference and returns a reference to it. The
		// local has to stay alive until the ident constructor has read it.
		AtomMetadata metadata = default;
		// The ident keeps the raw literal text, quotes and all, so the alias can be decoded or
		// written back later.
		return SqlEmit.Instance.SimpleName(new Miberia.Transact.Sql.Ast.TSqlStringLiteralAliasIdent(literal.val, ref base.CreateAtomMetadata(literal, ref metadata, false)));
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlCreateTypeFromBody"/> node.
	/// </summary>
	/// <param name="from">FROM token.</param>
	/// <param name="dataType">Type declaration.</param>
	/// <param name="notNullClause">Not null clause.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlCreateTypeFromBody"/>.</returns>
	protected virtual SqlCreateTypeBaseBody CreateCreateTypeFromBody(Token from, SqlDataType dataType, SqlNotNullClause notNullClause)
	{
		return new Miberia.Transact.Sql.Ast.TSqlCreateTypeFromBody(ToAtom(from, Miberia.AnsiSql.AST.Keyword.From), dataType, notNullClause);
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlForSystemTimeContainedIn"/> node.
	/// </summary>
	/// <param name="fr">FOR token.</param>
	/// <param name="st">SYSTEM_TIME token.</param>
	/// <param name="contained">CONTAINED token.</param>
	/// <param name="in_">IN token.</param>
	/// <param name="expr">Parenthetical list of two expressions.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlForSystemTimeContainedIn"/>.</returns>
	protected virtual Miberia.Transact.Sql.Ast.TSqlForSystemTimeContainedIn CreateForSystemTimeContainedIn(Token fr, Token st, Token contained, Token in_, SqlParenthesizedExpr expr)
	{
		// SYSTEM_TIME goes through ToSystemBusinessTimeKeyword instead of a fixed keyword, so one
		// helper maps that period keyword for every temporal form.
		return new Miberia.Transact.Sql.Ast.TSqlForSystemTimeContainedIn(
			ToAtom(fr, Miberia.AnsiSql.AST.Keyword.For), ToSystemBusinessTimeKeyword(st), ToAtom(contained, Miberia.Transact.Sql.Ast.Keyword.Contained), ToAtom(in_, Miberia.AnsiSql.AST.Keyword.In), expr);
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlForSystemTimeAll"/> node.
	/// </summary>
	/// <param name="fr">FOR token.</param>
	/// <param name="st">SYSTEM_TIME token.</param>
	/// <param name="all">ALL token.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlForSystemTimeAll"/>.</returns>
	protected virtual Miberia.Transact.Sql.Ast.TSqlForSystemTimeAll CreateForSystemTimeAll(Token fr, Token st, Token all)
	{
		// This uses the same period-keyword mapping as the CONTAINED IN form, so the two temporal
		// nodes stay consistent.
		return new Miberia.Transact.Sql.Ast.TSqlForSystemTimeAll(ToAtom(fr, Miberia.AnsiSql.AST.Keyword.For), ToSystemBusinessTimeKeyword(st), ToAtom(all, Miberia.AnsiSql.AST.Keyword.All));
	}
	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlAuthorizationName"/> node.
	/// </summary>
	/// <param name="authorization">AUTHORIZATION token.</param>
	/// <param name="name">User name.</param>
	/// <returns>An instance of <see cref="Miberia.Transact.Sql.Ast.TSqlAuthorizationName"/>.</returns>
	protected virtual Miberia.Transact.Sql.Ast.TSqlAuthorizationName CreateAuthorizationName(Token authorization, SqlName name)
	{
		return new Miberia.Transact.Sql.Ast.TSqlAuthorizationName(ToAtom(authorization, Miberia.AnsiSql.AST.Keyword.Authorization), name);
	}
	/// <summary>
	/// Creates the name of the column using the two tokens
	/// that have been identified as identifiers separated by a dot.
	/// </summary>
	/// <param name="part1">First part of the name.</param>
	/// <param name="part2">Second part of the name.</param>
	/// <returns>A token that contains the full text of the two column name parts
	/// in sequence.</returns>
	protected virtual Token CombineIdentAtName(Token part1, Token part2)
	{
		// The combined token keeps the kind of the first part, so the parser goes on treating the
		// joined text as the same kind of identifier it started with.
		return Zenletia.Common.Tools.Parser.Scanner.Combine(part1, part2, part1.kind);
	}
	/// <summary>
	/// Creates a token representing multiple consecutive dots.
	/// </summary>
	/// <param name="dot">The first dot token.</param>
	/// <param name="nextDot">Another dot token following the first.</param>
	/// <returns>The combined dots as a single token.</returns>
	protected virtual Token CombineDots(Token dot, Token nextDot)
	{
		// The joined dots are marked as a double-dot token whatever their count.
		// HasEmptyPartBeyondThreeParts then reads the length of that text to count the empty
		// parts.
		return Zenletia.Common.Tools.Parser.Scanner.Combine(dot, nextDot, Tokens._DOUBLEDOT);
	}
	/// <summary>
	/// Determines whether the parts of a name contain empty items
	/// that would make the name have more than three items.
	/// Example is [a].[b].c..e.
	/// When nothing is found false is returned.
	/// </summary>
	/// <param name="names">Name parts captured by the parser.</param>
	/// <param name="dots">Dot tokens including empty parts.</param>
	/// <returns>True when the textual version of the name has more than
	/// three parts that would make it not valid; otherwise false.</returns>
	protected static bool HasEmptyPartBeyondThreeParts(
		IList<Token> names, IList<Token> dots)
	{
		// The names should have one more item than the dots.
		if (names == null || dots == null || names.Count != dots.Count + 1)
			return false;

		// Each dot token beyond a single dot marks an empty name part. The value is the token text
		// length minus one, so "." adds 0 and ".." adds 1. For [a].[b].c..e the names are a, b, c
		// and e, the dots are ".", ".", "..", ".", and the empty count is 1.
		var countEmpty = dots.Sum(dot => dot.val.Length - 1);
		// A name with no empty parts always returns false, however many parts it has. Only a name
		// that relies on ".." and would go past three parts counts. In the example, 4 names plus 1
		// empty part gives 5, which is more than 3, so the result is true.
		return countEmpty > 0 && names.Count + countEmpty > 3;
	}

	public virtual Miberia.Transact.Sql.Ast.TSqlRollbackName CreateRollbackName(Miberia.AnsiSql.AST.SqlName name)
	{
		return new Miberia.Transact.Sql.Ast.TSqlRollbackName(name);
	}

	#endregion

	#region Helper Methods

	private bool ShouldUseSquaredBracketsInAlias()
	{
		return isSquaredAlias;
	}

	#region External Data Source Factories

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlCreateExternalDataSource"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlCreateExternalDataSource CreateCreateExternalDataSource(Token create, Token external, Token data, Token source, SqlName name, Token with, Token lpar, IList<Miberia.Transact.Sql.Ast.ITSqlExternalDataSourceOption> options, IList<Token> commas, Token rpar)
	{
		// ToCommaSeq pairs each option with the commas between them. There should be one fewer
		// comma than options.
		return new Miberia.Transact.Sql.Ast.TSqlCreateExternalDataSource(
			ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(external, Miberia.AnsiSql.AST.Keyword.External), ToAtom(data, Miberia.AnsiSql.AST.Keyword.Data), ToAtom(source, Miberia.AnsiSql.AST.Keyword.Source), name, ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(options, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlExternalDataSourceLocation"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlExternalDataSourceLocation CreateExternalDataSourceLocation(Token location, Token eq, SqlExpr value)
	{
		return new Miberia.Transact.Sql.Ast.TSqlExternalDataSourceLocation(ToAtom(location, Miberia.AnsiSql.AST.Keyword.Location), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), value);
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlExternalDataSourceCredential"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlExternalDataSourceCredential CreateExternalDataSourceCredential(Token credential, Token eq, SqlName value)
	{
		return new Miberia.Transact.Sql.Ast.TSqlExternalDataSourceCredential(ToAtom(credential, Miberia.Transact.Sql.Ast.Keyword.Credential), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), value);
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlExternalDataSourceType"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlExternalDataSourceType CreateExternalDataSourceType(Token type, Token eq, SqlName value)
	{
		return new Miberia.Transact.Sql.Ast.TSqlExternalDataSourceType(ToAtom(type, Miberia.AnsiSql.AST.Keyword.Type), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), value);
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlExternalDataSourcePushdown"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlExternalDataSourcePushdown CreateExternalDataSourcePushdown(Token pushdown, Token eq, Token onOff)
	{
		// The ON or OFF value is built by CreateOnOffKeyword, not ToAtom, because either keyword
		// may appear in that slot.
		return new Miberia.Transact.Sql.Ast.TSqlExternalDataSourcePushdown(
			ToAtom(pushdown, Miberia.Transact.Sql.Ast.Keyword.Pushdown), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), CreateOnOffKeyword(onOff));
	}

	#endregion

	#region External File Format Factories

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlCreateExternalFileFormat"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlCreateExternalFileFormat CreateCreateExternalFileFormat(Token create, Token external, Token file, Token format, SqlName name, Token with, Token lpar, IList<ISqlCreateTableOption> options, IList<Token> commas, Token rpar)
	{
		return new Miberia.Transact.Sql.Ast.TSqlCreateExternalFileFormat(
			ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(external, Miberia.AnsiSql.AST.Keyword.External), ToAtom(file, Miberia.AnsiSql.AST.Keyword.File), ToAtom(format, Miberia.AnsiSql.AST.Keyword.Format), name, ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(options, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlExternalFileFormatType"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlExternalFileFormatType CreateExternalFileFormatType(Token formatType, Token eq, Choice<SqlKeyword, SqlName> value)
	{
		// The format type may be a known keyword or a free name, and the Choice keeps whichever
		// one was parsed.
		return new Miberia.Transact.Sql.Ast.TSqlExternalFileFormatType(ToAtom(formatType, Miberia.Transact.Sql.Ast.Keyword.Format_Type), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), value);
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlExternalFileFormatOptions"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlExternalFileFormatOptions CreateExternalFileFormatOptions(Token formatOptions, Token lpar, IList<Miberia.Transact.Sql.Ast.TSqlFileFormatOptionItem> items, IList<Token> commas, Token rpar)
	{
		// Item commas are paired the same way as the options in the statement node.
		return new Miberia.Transact.Sql.Ast.TSqlExternalFileFormatOptions(
			ToAtom(formatOptions, Miberia.Transact.Sql.Ast.Keyword.Format_Options), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlFileFormatOptionItem"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlFileFormatOptionItem CreateFileFormatOptionItem(SqlName name, Token eq, SqlExpr value)
	{
		return new Miberia.Transact.Sql.Ast.TSqlFileFormatOptionItem(name, ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), value);
	}

	#endregion

	#region External Table Option Factories

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlTableOptionDataSource"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlTableOptionDataSource CreateTableOptionDataSource(Token ds, Token eq, SqlName name)
	{
		return new Miberia.Transact.Sql.Ast.TSqlTableOptionDataSource(ToAtom(ds, Miberia.Transact.Sql.Ast.Keyword.Data_Source), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), name);
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlTableOptionExternalLocation"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlTableOptionExternalLocation CreateTableOptionExternalLocation(Token location, Token eq, SqlExpr value)
	{
		return new Miberia.Transact.Sql.Ast.TSqlTableOptionExternalLocation(ToAtom(location, Miberia.AnsiSql.AST.Keyword.Location), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), value);
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlTableOptionFileFormat"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlTableOptionFileFormat CreateTableOptionFileFormat(Token ff, Token eq, SqlName name)
	{
		return new Miberia.Transact.Sql.Ast.TSqlTableOptionFileFormat(ToAtom(ff, Miberia.Transact.Sql.Ast.Keyword.File_Format), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), name);
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlTableOptionRejectType"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlTableOptionRejectType CreateTableOptionRejectType(Token rt, Token eq, SqlName name)
	{
		return new Miberia.Transact.Sql.Ast.TSqlTableOptionRejectType(ToAtom(rt, Miberia.Transact.Sql.Ast.Keyword.Reject_Type), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), name);
	}

	/// <summary>
	/// Factory method for the creation of a <see cref="Miberia.Transact.Sql.Ast.TSqlTableOptionRejectValue"/> node.
	/// </summary>
	protected virtual Miberia.Transact.Sql.Ast.TSqlTableOptionRejectValue CreateTableOptionRejectValue(Token rv, Token eq, SqlExpr value)
	{
		return new Miberia.Transact.Sql.Ast.TSqlTableOptionRejectValue(ToAtom(rv, Miberia.Transact.Sql.Ast.Keyword.Reject_Value), ToAtom(eq, Miberia.AnsiSql.AST.Operator.Equal), value);
	}

	#endregion

	#endregion

	/// <summary>
	/// General initializer tokens.
	/// </summary>
	protected static FollowSet TSqlInitializerTokens
	{
		// A new set is built on every read. Callers combine it with the + operator rather than
		// holding on to a shared instance.
		get
		{
			// These are the tokens that can begin a statement in this dialect. A left parenthesis
			// is included, so a parenthesised statement start also ends an optional tail.
			return new FollowSet.Builder
				{
					Tokens._BACKUP,
					Tokens._BULK,
					Tokens._DBCC,
					Tokens._DEALLOCATE,
					Tokens._DISCONNECT,
					Tokens._LPAR,
					Tokens._RESTORE,
					Tokens._REVERT,
					Tokens._USE,
				};
		}
	}

	/// <summary>
	/// Holds the common recovery strategy parameters for the grant statement.
	/// This overrides the definitions in <see cref="SqlParser"/>.
	/// </summary>
	protected override RecoverySetup GrantStatementRecovery
	{
		get
		{
			// With a default start set, grant recovery is not tied to a leading keyword. It
			// resynchronises only at a semicolon or batch separator.
			return new RecoverySetup(
				10,
				"Grant Statement",
				default(StartSet),
				SemicolonSet + GoFollow,
				StandardNesting,
				false);
		}
	}

	/// <summary>
	/// Holds the common recovery strategy parameters for the deny statement.
	/// this has more strict follow set params than the original to allow error checking.
	/// </summary>
	static RecoverySetup DenyStatementRecovery
	{
		get
		{
			// Deny recovery starts only at DENY. Because a following body statement also ends the
			// skip, one broken DENY does not swallow the next statement.
			return new RecoverySetup(
				10,
				"Deny Statement",
				new StartSet.Builder { Tokens._DENY, },
				BodyStatementFollow + SemicolonSet + GoFollow,
				BodyStatementNesting,
				false);
		}
	}

	/// <summary>
	/// Gets the follow set that indicates that an optional construct after the
	/// final item in an optional sequence has ended.
	/// </summary>
	protected override FollowSet OptionalsLastRecovery
	{
		// GO and the statement-initial tokens are added to the base set, so an unfinished optional
		// tail ends as soon as the next batch or statement starts.
		get { return GoFollow + TSqlInitializerTokens + base.OptionalsLastRecovery; }
	}

	/// <summary>
	/// Gets the follow set for the Alter statement without checking if it is left recursive.
	/// </summary>
	protected override FollowSet AlterFollowSet
	{
		// An ALTER statement may end at its own follow tokens or at a semicolon.
		get { return AlterFollow + SColonFollow; }
	}

	static NestingPairs CreateBodyStatementNesting()
	{
		// The pairs are opener then closer. CASE is paired with END so that an END inside an
		// expression is not taken as the end of a block.
		return new NestingPairs.Builder
			{
				{ Tokens._LPAR, Tokens._RPAR },
				{ Tokens._LBRACE, Tokens._RBRACE },
				{ Tokens._LBRACK, Tokens._RBRACK },
				{ Tokens._CASE, Tokens._END_ },
			};
	}

	/// <summary>
	/// The statement alternative is tried first and the labeled statement only after it fails. Each
	/// attempt works on its own saved cursor fragment, so a failed try leaves no tokens consumed.
	/// </summary>
	ISqlStatement Statement(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		int mark = 0;
		Fragment<Token> fragment;
		// When MλAlloc fails, no branch body runs and mark stays at its last value before Reset.
		// For the first branch that value is 0.
		if (s.MλAlloc(ref cursor))
		{
			mark = cursor.c.RootIndex;
			// Save sets a restore point, so Rollback can discard whatever the inner parse
			// consumed.
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			// StatementFollow limits where the inner statement may end. This is what lets the
			// labeled-statement branch get its turn on the same tokens.
			ISqlStatement statement = Statement(in fragment, StatementFollow);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlStatement>(statement))
			{
				cursor.c.Rollback();
			}
			else
			{
				// On success the order is Sync, Commit, then SyncParent. The consumed position is
				// kept and passed up to the parent fragment before returning.
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return statement;
			}
		}
		// Reset to the saved root index puts the cursor back to its state before the attempt, so
		// the next alternative starts from the same token.
		cursor.c.Reset(mark);

		if (s.MλAlloc(ref cursor))
		{
			mark = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SqlBaseLabeledStat labeledStat = LabeledStat(ref fragment);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlBaseLabeledStat>(labeledStat))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return labeledStat;
			}
		}
		cursor.c.Reset(mark);
		// A null result means neither alternative matched. Callers have to treat it as no
		// statement found, not as an error node.
		return null;
	}
}
