using Zenletia.Matchine;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static System.StringComparison;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using PgKeyword = Miberia.Pg.Sql.Ast.Keyword;
using Operator = Miberia.Pg.Sql.Ast.Operator;

namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser : SqlParser
	{
		#region Recoveries
		
		
		
		
		
		
		
		
		#endregion

		#region AliasParameter
		/// <summary>
		/// Factory method of production CreateAliasParameterProduction to generate:
		/// $ASTNode CreateAliasParameterProduction <- tkAlias:Token tkFor:Token parameter:"SqlName / SqlDollarExpression";
		/// </summary>
		/// <param name="name"></param>
		/// <param name="tkAlias"></param>
		/// <param name="tkFor"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		protected virtual ISqlDeclarationItem CreateAliasParameter(SqlName name, Token tkAlias, Token tkFor, Choice<SqlDollarExpression, SqlName> parameter)
			=> new PgAliasParameter(name, ToAtom(tkAlias, PgKeyword.Alias, false),ToAtom(tkFor, Keyword.For), parameter);
		#endregion
		
		#region AsColumnDefinition
		/// <summary>
		/// Factory method of production CreateAsColumnDefinitionProduction to generate:
		/// $ASTNode CreateAsColumnDefinitionProduction <- asAndAliasName:SqlAsCorrelationName elementList:SqlTableElementList;
		/// </summary>
		/// <param name="asAndAliasName"></param>
		/// <param name="elementList"></param>
		/// <returns></returns>
		protected virtual PgAsColumnDefinition CreateAsColumnDefinition(SqlAsCorrelationName asAndAliasName, SqlTableElementList elementList) 
			=> new PgAsColumnDefinition(asAndAliasName, elementList);
		#endregion
		
		#region CopyStatement
		/// <summary>
		/// Factory method of production CreateCopyStatementProduction to generate:
		/// $ASTNode CreateCopyStatementProduction <- tkCopy:Token tkBinary:Token? targetOrSource:PgCopyTargetOrSource options:PgCopyOption*;
		/// </summary>
		/// <param name="tkCopy"></param>
		/// <param name="tkBinary"></param>
		/// <param name="targetOrSource"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		protected virtual ISqlTopLevelStatement CreateCopyStatement(Token tkCopy, Token tkBinary, IPgCopyTargetOrSource targetOrSource, IList<IPgCopyOption> options) 
			=> new PgCopyStatement(ToAtom(tkCopy, Keyword.Copy_), ToAtom(tkBinary, Keyword.Binary), targetOrSource, options.ToSeq());
		/// <summary>
		/// Factory method of production CreateCopyColumnOptionProduction to generate:
		/// $ASTNode CreateCopyColumnOptionProduction <- name:SqlName columnList:(lpar:Punctuator SqlNameList rpar:Punctuator)?;
		/// </summary>
		/// <param name="name"></param>
		/// <param name="columnList"></param>
		/// <returns></returns>
		protected virtual PgCopyColumnOption CreateCopyColumnOption(SqlName name, SqlColumnNameList columnList) 
			=> new PgCopyColumnOption(name, columnList);
		/// <summary>
		/// Factory method of production CreateCopyBinaryOptionProduction to generate:
		/// $ASTNode CreateCopyBinaryOptionProduction <- tkBinary:Token;
		/// </summary>
		/// <param name="tkBinary"></param>
		/// <returns></returns>
		protected virtual PgCopyBinaryOption CreateCopyBinaryOption(Token tkBinary) 
			=> new PgCopyBinaryOption(ToAtom(tkBinary, Keyword.Binary));
		/// <summary>
		/// Factory method of production CreateCopyWithOptionProduction to generate:
		/// $ASTNode CreateCopyWithOptionProduction <- tkWith:Token;
		/// </summary>
		/// <param name="tkWith"></param>
		/// <returns></returns>
		protected virtual PgCopyWithOption CreateCopyWithOption(Token tkWith) 
			=> new PgCopyWithOption(ToAtom(tkWith, Keyword.With));
		/// <summary>
		/// Factory method of production CreateCopyCsvClauseOptionProduction to generate:
		/// $ASTNode CreateCopyCsvClauseOptionProduction <- tkCsv:Token csvOptions:PgCopyCsvOption*;
		/// </summary>
		/// <param name="tkCsv"></param>
		/// <param name="csvOptions"></param>
		/// <returns></returns>
		protected virtual PgCopyCsvClauseOption CreateCopyCsvClauseOption(Token tkCsv, IList<IPgCopyCsvOption> csvOptions) 
			=> new PgCopyCsvClauseOption(ToAtom(tkCsv, Keyword.Csv), csvOptions.ToSeq());
		/// <summary>
		/// Factory method of production CreateCopyDelimitersOptionProduction to generate:
		/// $ASTNode CreateCopyDelimitersOptionProduction <- tkUsing:Token? tkDelimiters:Token expr:SqlExpr;
		/// </summary>
		/// <param name="tkUsing"></param>
		/// <param name="tkDelimiters"></param>
		/// <param name="expr"></param>
		/// <returns></returns>
		protected virtual PgCopyDelimitersOption CreateCopyDelimitersOption(Token tkUsing, Token tkDelimiters, SqlExpr expr) 
			=> new PgCopyDelimitersOption(ToAtom(tkUsing, Keyword.Using), ToAtom(tkDelimiters, PgKeyword.Delimiters), expr);
		/// <summary>
		/// Factory method of production CreateCopyCsvForceNotNullProduction to generate:
		/// $ASTNode CreateCopyCsvForceNotNullProduction <- tkForce:Token tkNot:Token tkNull:Token columnList:SqlNameList;
		/// </summary>
		/// <param name="tkForce"></param>
		/// <param name="tkNot"></param>
		/// <param name="tkNull"></param>
		/// <param name="columnList"></param>
		/// <returns></returns>
		protected virtual PgCopyCsvForceNotNull CreateCopyCsvForceNotNull(Token tkForce, Token tkNot, Token tkNull, SqlNameList columnList)
			=> new PgCopyCsvForceNotNull(ToAtom(tkForce, Keyword.Force), ToAtom(tkNot, Keyword.Not), ToAtom(tkNull, Keyword.Null), columnList);
		/// <summary>
		/// Factory method of production CreateCopyCsvForceQuoteProduction to generate:
		/// $ASTNode CreateCopyCsvForceQuoteProduction <- tkForce:Token tkQuote:Token ( Operator / SqlNameList );
		/// </summary>
		/// <param name="tkForce"></param>
		/// <param name="tkQuote"></param>
		/// <param name="operatorOrColumn"></param>
		/// <returns></returns>
		protected virtual PgCopyCsvForceQuote CreateCopyCsvForceQuote(Token tkForce, Token tkQuote, Choice<SqlOperator, SqlNameList> operatorOrColumn)
			=> new PgCopyCsvForceQuote(ToAtom(tkForce, Keyword.Force), ToAtom(tkQuote, PgKeyword.Quote), operatorOrColumn);
		/// <summary>
		/// Factory method of production CreateCopyFromOrToOptionProduction to generate:
		/// $ASTNode CreateCopyFromOrToOptionProduction <- tkFromOrTo:Token ( SqlExpr / PgCopyFromOption );
		/// </summary>
		/// <param name="tkFromOrTo"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		protected virtual PgCopyFromOrToClauseOption CreateCopyFromOrToClauseOption(Token tkFromOrTo, Choice<SqlExpr, IPgCopyFromOption> options)
			=> new PgCopyFromOrToClauseOption(ToFromKeyword(tkFromOrTo), options);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkQuery:Token lpar:Punctuator query:SqlQuery* rpar:Punctuator;
		/// </summary>
		/// <param name="lpar"></param>
		/// <param name="query"></param>
		/// <param name="rpar"></param>
		/// <returns></returns>
		protected virtual PgCopyQueryOption CreateCopyQueryOption(Token lpar, IList<ISqlQuery> query, Token rpar)
			=> new PgCopyQueryOption(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), query.ToSeq(), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkWith:Token lpar:Punctuator parameters:PgWithParam (comma:Punctuator parameter:PgWithParam)* rpar:Punctuator;
		/// </summary>
		/// <param name="tkWith"></param>
		/// <param name="lpar"></param>
		/// <param name="parameters"></param>
		/// <param name="commas"></param>
		/// <param name="rpar"></param>
		/// <returns></returns>
		protected virtual PgCopyWithClauseOption CreateCopyWithClauseOption(Token tkWith, Token lpar, IList<IPgCopyWithOption> parameters, IList<Token> commas, Token rpar) 
			=> new PgCopyWithClauseOption(ToAtom(tkWith, Keyword.With), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),ToCommaSeq(parameters, commas), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		/// <summary>
		/// Factory method of production CreateCopyWhereClauseOptionProduction to generate:
		/// $ASTNode CreateCopyWhereClauseOptionProduction <- tkWhere:Token expr:SqlExpr;
		/// </summary>
		/// <param name="tkWhere"></param>
		/// <param name="expr"></param>
		/// <returns></returns>
		protected virtual PgCopyWhereClauseOption CreateCopyWhereClauseOption(Token tkWhere, SqlExpr expr) 
			=> new PgCopyWhereClauseOption(ToAtom(tkWhere, Keyword.Where), expr);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkDelimiters:Token tkAs:Token? expr:SqlExpr;
		/// </summary>
		/// <param name="tkDelimiter"></param>
		/// <param name="tkAs"></param>
		/// <param name="expr"></param>
		/// <returns></returns>
		protected virtual PgCopyWithDelimiter CreateCopyWithDelimiter(Token tkDelimiter, Token tkAs, SqlExpr expr) 
			=> new PgCopyWithDelimiter(ToAtom(tkDelimiter, PgKeyword.Delimiter),ToAtom(tkAs, Keyword.Aas), expr);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkEncoding:Token SqlExpr;
		/// </summary>
		/// <param name="tkEncoding"></param>
		/// <param name="expr"></param>
		/// <returns></returns>
		protected virtual PgCopyWithEncoding CreateCopyWithEncoding(Token tkEncoding, SqlExpr expr) 
			=> new PgCopyWithEncoding(ToAtom(tkEncoding, PgKeyword.Encoding), expr);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkEscape:Token tkAs:Token? expr:SqlExpr;
		/// </summary>
		/// <param name="tkEscape"></param>
		/// <param name="tkAs"></param>
		/// <param name="expr"></param>
		/// <returns></returns>
		protected virtual PgCopyWithEscape CreateCopyWithEscape(Token tkEscape, Token tkAs, SqlExpr expr) 
			=> new PgCopyWithEscape(ToAtom(tkEscape, Keyword.Escape),ToAtom(tkAs, Keyword.Aas), expr);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkForce:PgKeyword SqlColumnNameList;
		/// </summary>
		/// <param name="tkForceNotNull"></param>
		/// <param name="columnList"></param>
		/// <returns></returns>
		protected virtual PgCopyWithForceNotNull CreateCopyWithForceNotNull(Token tkForceNotNull, SqlColumnNameList columnList) 
			=> new PgCopyWithForceNotNull(ToAtom(tkForceNotNull, PgKeyword.Force_not_null), columnList);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkForce:PgKeyword SqlColumnNameList;
		/// </summary>
		/// <param name="tkForceNull"></param>
		/// <param name="columnList"></param>
		/// <returns></returns>
		protected virtual PgCopyWithForceNull CreateCopyWithForceNull(Token tkForceNull, SqlColumnNameList columnList) 
			=> new PgCopyWithForceNull(ToAtom(tkForceNull, PgKeyword.Force_null), columnList);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkForce:PgKeyword (SqlOperator/SqlColumnNameList);
		/// </summary>
		/// <param name="tkForceQuote"></param>
		/// <param name="operatorOrColumns"></param>
		/// <returns></returns>
		protected virtual PgCopyWithForceQuote CreateCopyWithForceQuote(Token tkForceQuote, Choice<SqlOperator, SqlColumnNameList> operatorOrColumns) 
			=> new PgCopyWithForceQuote(ToAtom(tkForceQuote, PgKeyword.Force_quote), operatorOrColumns);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkForce:PgKeyword SqlName;
		/// </summary>
		/// <param name="tkFormat"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		protected virtual PgCopyWithFormat CreateCopyWithFormat(Token tkFormat, SqlName name) 
			=> new PgCopyWithFormat(ToAtom(tkFormat, Keyword.Format), name);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkForce:PgKeyword SqlName;
		/// </summary>
		/// <param name="tkFreeze"></param>
		/// <param name="expr"></param>
		/// <returns></returns>
		protected virtual PgCopyWithFreeze CreateCopyWithFreeze(Token tkFreeze, SqlExpr expr) 
			=> new PgCopyWithFreeze(ToAtom(tkFreeze, PgKeyword.Freeze), expr);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkForce:PgKeyword SqlName;
		/// </summary>
		/// <param name="tkHeader"></param>
		/// <returns></returns>
		protected virtual PgCopyWithHeader CreateCopyWithHeader(Token tkHeader) 
			=> new PgCopyWithHeader(ToAtom(tkHeader, PgKeyword.Header));
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkForce:PgKeyword SqlLiteral / SqlKeyword;
		/// </summary>
		/// <param name="tkHeader"></param>
		/// <param name="exprOrMatch"></param>
		/// <returns></returns>
		protected virtual PgCopyWithHeaderExpr CreateCopyWithHeaderExpr(Token tkHeader, Choice<SqlLiteralExpr, SqlKeyword> exprOrMatch) 
			=> new PgCopyWithHeaderExpr(ToAtom(tkHeader, PgKeyword.Header), exprOrMatch);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkNull:Token tkAs:Token? expr:SqlExpr;
		/// </summary>
		/// <param name="tkNull"></param>
		/// <param name="tkAs"></param>
		/// <param name="expr"></param>
		/// <returns></returns>
		protected virtual PgCopyWithNull CreateCopyWithNull(Token tkNull, Token tkAs, SqlExpr expr) 
			=> new PgCopyWithNull(ToAtom(tkNull, Keyword.Null),ToAtom(tkAs, Keyword.Aas), expr);
		/// <summary>
		/// Factory method of production CreateCopyWithClauseOptions to generate:
		/// $ASTNode CreateCopyWithClauseOptions <- tkQuote:Token tkAs:Token? expr:SqlExpr;
		/// </summary>
		/// <param name="tkQuote"></param>
		/// <param name="tkAs"></param>
		/// <param name="expr"></param>
		/// <returns></returns>
		protected virtual PgCopyWithQuote CreateCopyWithQuote(Token tkQuote, Token tkAs, SqlExpr expr) 
			=> new PgCopyWithQuote(ToAtom(tkQuote, PgKeyword.Quote),ToAtom(tkAs, Keyword.Aas), expr);
		/// <summary>
		/// Factory method of production CreateCopyFromProgramProduction to generate:
		/// $ASTNode CreateCopyFromProgramProduction <- tkProgram:Token expr:SqlExpr;
		/// </summary>
		/// <param name="tkProgram"></param>
		/// <param name="expr"></param>
		/// <returns></returns>
		protected virtual PgCopyFromProgram CreateCopyFromProgram(Token tkProgram, SqlExpr expr) 
			=> new PgCopyFromProgram(ToAtom(tkProgram, PgKeyword.Program), expr);
		/// <summary>
		/// Factory method of production CreateCopyFromStdinProduction to generate:
		/// $ASTNode CreateCopyFromStdinProduction <- tkStdin:Token;
		/// </summary>
		/// <param name="tkStdin"></param>
		/// <returns></returns>
		protected virtual PgCopyFromStdin CreateCopyFromStdin(Token tkStdin) 
			=> new PgCopyFromStdin(ToAtom(tkStdin, PgKeyword.Stdin));
		/// <summary>
		/// Factory method of production CreateCopyFromStdoutProduction to generate:
		/// $ASTNode CreateCopyFromStdoutProduction <- tkStdout:Token;
		/// </summary>
		/// <param name="tkStdout"></param>
		/// <returns></returns>
		protected virtual PgCopyFromStdout CreateCopyFromStdout(Token tkStdout) 
			=> new PgCopyFromStdout(ToAtom(tkStdout, PgKeyword.Stdout));
		#endregion
		
		#region LockTable
		/// <summary>
		/// Factory method of production CreateLockTableProduction to generate:
		/// $ASTNode CreateLockTableProduction <- tkLock:Token tkTable:Token? tkOnly:Token? seqName:Sequence(SqlName, COMMA) lockMode:PgLockMode? tkNoWait:Token?;
		/// </summary>
		/// <param name="tkLock"></param>
		/// <param name="tkTable"></param>
		/// <param name="tkOnly"></param>
		/// <param name="seqName"></param>
		/// <param name="lockMode"></param>
		/// <param name="tkNoWait"></param>
		/// <returns></returns>
		protected virtual PgLockTable CreateLockTable(Token tkLock, Token tkTable, Token tkOnly, Sequence<SqlName, SqlComma> seqName, PgLockMode lockMode, Token tkNoWait)
		{
			// LOCK is required, while TABLE, ONLY and NOWAIT are optional tokens in the
			// production. The name sequence and the lock mode are already nodes, so they are
			// passed through unchanged. Only the four keyword tokens are wrapped as atoms.
			var p0 = ToAtom(tkLock, PgKeyword.Lock);
			var p1 = ToAtom(tkTable, Keyword.Table);
			var p2 = ToAtom(tkOnly, Keyword.Only);
			var p5 = ToAtom(tkNoWait, PgKeyword.Nowait);
			// The argument order matches the source order: LOCK, TABLE, ONLY, names, mode, NOWAIT.
			// The PgLockTable constructor depends on this positional order.
			return new PgLockTable(p0, p1, p2, seqName, lockMode, p5);
		}
		/// <summary>
		/// Factory method of production CreateLockModeProduction to generate:
		/// $ASTNode CreateLockModeProduction <- tkIn:Token modeOptions:PgLockOptions tkMode:Token;
		/// </summary>
		/// <param name="tkIn"></param>
		/// <param name="modeOptions"></param>
		/// <param name="tkMode"></param>
		/// <returns></returns>
		protected virtual PgLockMode CreateLockMode(Token tkIn, IPgLockOptions modeOptions, Token tkMode) 
			=> new PgLockMode(ToAtom(tkIn, Keyword.In), modeOptions, ToAtom(tkMode, PgKeyword.Mode));
		/// <summary>
		/// Lock-mode factories wrap each keyword token with its expected keyword id, in source
		/// order. SHARE, EXCLUSIVE, LOCK, MODE and NOWAIT use the dialect PgKeyword set. ACCESS,
		/// ROW, UPDATE, TABLE, ONLY and IN use the ANSI Keyword set, so swapping the enum for one
		/// token would change the atom's identity.
		/// </summary>
		protected virtual PgShare GenerateShareMode(Token tkShare) 
			=> new PgShare(ToAtom(tkShare, PgKeyword.Share));
		/// <summary>
		/// ACCESS EXCLUSIVE: the tokens are given as ACCESS then EXCLUSIVE, matching the
		/// constructor's parameter order.
		/// </summary>
		protected virtual PgAccessExclusive GenerateAccessExclusiveMode(Token tkAccess, Token tkExclusive) 
			=> new PgAccessExclusive(ToAtom(tkAccess, Keyword.Access), ToAtom(tkExclusive, PgKeyword.Exclusive));
		protected virtual PgAccessShare CreateAccessShare(Token tkAccess, Token tkShare) 
			=> new PgAccessShare(ToAtom(tkAccess, Keyword.Access), ToAtom(tkShare, PgKeyword.Share));
		protected virtual PgExclusive GenerateExclusiveMode(Token tkExclusive) 
			=> new PgExclusive(ToAtom(tkExclusive, PgKeyword.Exclusive));
		/// <summary>
		/// ROW EXCLUSIVE and ROW SHARE both start with the ANSI ROW keyword; only the second token
		/// tells the two modes apart.
		/// </summary>
		protected virtual PgRowExclusive GenerateRowExclusive(Token tkRow, Token tkExclusive) 
			=> new PgRowExclusive(ToAtom(tkRow, Keyword.Row), ToAtom(tkExclusive, PgKeyword.Exclusive));
		protected virtual PgRowShare GenerateRowShare(Token tkRow, Token tkShare) 
			=> new PgRowShare(ToAtom(tkRow, Keyword.Row), ToAtom(tkShare, PgKeyword.Share));
		/// <summary>
		/// SHARE ROW EXCLUSIVE and SHARE UPDATE EXCLUSIVE both take three tokens and differ only in
		/// the middle keyword, ROW or UPDATE.
		/// </summary>
		protected virtual PgShareRowExclusive GenerateShareRowExclusive(Token tkShare, Token tkRow, Token tkExclusive) 
			=> new PgShareRowExclusive(ToAtom(tkShare, PgKeyword.Share), ToAtom(tkRow, Keyword.Row), ToAtom(tkExclusive, PgKeyword.Exclusive));
		protected virtual PgShareUpdateExclusive GenerateShareUpdateExclusive(Token tkShare, Token tkUpdate, Token tkExclusive) 
			=> new PgShareUpdateExclusive(ToAtom(tkShare, PgKeyword.Share), ToAtom(tkUpdate, Keyword.Update), ToAtom(tkExclusive, PgKeyword.Exclusive));
		#endregion

		#region TrySequenceGeneratorOption
		/// <summary>
		/// Each TryRecover override pairs one recovery set above with the factory of the node it
		/// stands in for. Swapping a set changes where parsing resumes after that option fails,
		/// without changing the node type produced.
		/// </summary>
		protected override SqlSequenceGeneratorDataTypeOption TryRecoveryAs(in Fragment<Token> s)
			=> TryRecover(in s, PgCreateSequenceAsRecovery, SqlSequenceGeneratorDataTypeOption.Factory);
		protected override SqlCache TryRecoverCache(in Fragment<Token> s)
			=> TryRecover(in s, PgCreateSequenceCacheRecovery, SqlCache.Factory);
		protected override SqlSequenceGeneratorIncrementByOption TryRecoverIncrementBy(in Fragment<Token> s) 
			=> TryRecover(in s, PgCreateSequenceIncrementRecovery, SqlSequenceGeneratorIncrementByOption.Factory);
		protected override SqlMinValueSequence TryRecoverMinValue(in Fragment<Token> s) 
			=> TryRecover(in s, PgCreateSequenceMinValueRecovery, SqlMinValueSequence.Factory);
		protected override SqlMaxValueSequence TryRecoverMaxValue(in Fragment<Token> s) 
			=> TryRecover(in s, PgCreateSequenceMaxValueRecovery, SqlMaxValueSequence.Factory);
		protected override SqlSequenceGeneratorStartWithOption TryRecoverStart(in Fragment<Token> s) 
			=> TryRecover(in s, PgCreateSequenceStartRecovery, SqlSequenceGeneratorStartWithOption.Factory);
		/// <summary>
		/// This method is virtual, not an override, because OWNED BY has only this dialect-specific
		/// node, PgOwnedByName. Callers must reach it through this class rather than through the
		/// base parser's recovery hooks.
		/// </summary>
		protected virtual PgOwnedByName TryRecoverOwnedBy(in Fragment<Token> s) 
			=> TryRecover(in s, PgCreateSequenceOwnedByRecovery, PgOwnedByName.Factory);
		/// <summary>
		/// Recovery after a failed NO option produces a SqlCycle node. This is the node that must
		/// be checked when a NO MINVALUE or NO MAXVALUE is broken.
		/// </summary>
		protected override SqlCycle TryRecoverNo(in Fragment<Token> s) 
			=> TryRecover(in s, PgCreateSequenceNoRecovery, SqlCycle.Factory);
		#endregion
		
		#region CreateDatabase
		/// <summary>
		/// Builds CREATE DATABASE. The IF NOT EXISTS slot is always left empty, because no token
		/// for it is passed in. The options are converted to a sequence in the order they were
		/// parsed.
		/// </summary>
		protected virtual PgCreateDatabase CreateCreateDatabase(Token create, Token databaseToken, SqlName name, Token withToken, IList<ISqlDdlOption> options)
		{
			var pCreate = ToAtom(create, Keyword.Create);
			var pDbase = ToAtom(databaseToken, Keyword.Database);
			// Always Option.Empty; this factory never records an IF NOT EXISTS clause.
			var pWhen = Option<SqlIfNotExists>.Empty;
			var pWith = ToAtom(withToken, Keyword.With);
			return new PgCreateDatabase(pCreate, pDbase, pWhen, name, pWith, options.ToSeq());
		}

		/// <summary>
		/// The equals sign in ENCODING = value is optional. When it is absent, null is passed to
		/// the node directly instead of calling ToAtom on a null token.
		/// </summary>
		protected virtual PgEncodingAttribute CreateDatabaseEncodingOption(Token encodeToken, Token equal, SqlLiteral literal) 
			=> new(ToAtom(encodeToken, PgKeyword.Encoding), equal is not null ? ToAtom(equal, Operator.Equal) : null, literal);
		#endregion
	}
}
