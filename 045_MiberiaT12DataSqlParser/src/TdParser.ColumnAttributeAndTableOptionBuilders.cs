/*
 * Builds the syntax-tree nodes for column compression, column attributes, default options and
 * CREATE TABLE options inside the parser. Each method receives the tokens and subnodes the grammar
 * matched and wraps every token with ToAtom, paired with an ANSI keyword, a TdKeywords keyword or
 * the Equal operator. Optional parts arrive as null and are turned into empty Option values, or a
 * Choice between two alternatives is picked. Some builders feed others: journal modifier nodes
 * from CreateJournalNo, CreateJournalDual and CreateJournalLocal go into the journal options, and
 * the integrity-checking variants go into CreateChecksumIntegrityChecking.
 */
using System.Collections.Generic;

using Zenletia.Parsers.Coco;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using TdKeywords = Miberia.T12Data.Sql.Ast.Keyword;


namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser: SqlParser
	{

		#region Method Creators
		// Method Creators
		private TdCompressColumnConstraint CreateCompressColumnConstraint(SqlConstraintNameDefinition constraintNameDefinition, Token compressPhrase, TdCompressBody compressBody)
		{
			// The COMPRESS token and its body are first folded into a single phrase by
			// CreateCompressPhrase, so the constraint holds only the optional name and that
			// phrase.
			return new TdCompressColumnConstraint(constraintNameDefinition, CreateCompressPhrase(compressPhrase, compressBody));
		}
		private TdCompressUsing CreateCompressUsing(Token cmprs, Token usng, SqlName name)
		{
			return new TdCompressUsing(ToAtom(cmprs, TdKeywords.Compress), ToAtom(usng, Keyword.Using), name);
		}
		private TdDecompressUsing CreateDecompressUsing(Token cmprs, Token usng, SqlName name)
		{
			return new TdDecompressUsing(ToAtom(cmprs, TdKeywords.Decompress), ToAtom(usng, Keyword.Using), name);
		}
		/// <summary>
		/// Compress-first form: the COMPRESS USING clause leads and the DECOMPRESS USING clause is
		/// passed after it, so the tree keeps the order the clauses were written in.
		/// </summary>
		private TdCompressUsingColumnConstraint CreateCompressUsingColumnConstraint(SqlConstraintNameDefinition constraintNameDefinition, TdCompressUsing compressUsing, TdDecompressUsing decompressUsing)
		{
			return new TdCompressUsingColumnConstraint(constraintNameDefinition, compressUsing, decompressUsing);
		}
		/// <summary>
		/// Mirror of the compress-first form: here the DECOMPRESS USING clause leads and the
		/// COMPRESS USING clause follows, again keeping source order.
		/// </summary>
		private TdDecompressUsingColumnConstraint CreateDecompressUsingColumnConstraint(SqlConstraintNameDefinition constraintNameDefinition, TdDecompressUsing decompressUsing, TdCompressUsing compressUsing)
		{
			return new TdDecompressUsingColumnConstraint(constraintNameDefinition, decompressUsing, compressUsing);
		}
		/// <summary>
		/// The single constant takes priority when present; otherwise the sequence is returned as
		/// is. If both arguments are null, the result is null.
		/// </summary>
		private TdCompressBody CreateCompressBody(TdCompressConstant constant, TdCompressConstantSequence cseq)
		{
			if (constant == null)
			{
				return cseq;
			}
			return constant;
		}
		private TdBatchReferencesSpecification CreateBatchReferencesSpecification(Token rf, Token wth, Token no, Token chk, Token opt, SqlReferencedTableAndColumns rtac)
		{
			// The node is always built with an empty column-definition option sequence, since this
			// builder receives no options.
			return new TdBatchReferencesSpecification(ToAtom(rf, Keyword.References), ToAtom(wth, Keyword.With), ToAtom(no, Keyword.No), ToAtom(chk, Keyword.Check), ToAtom(opt, Keyword.Option_), rtac, Sequence<ISqlColumnDefinitionOption>.Empty);
		}
		private TdBetweenColumnConstraint CreateBetweenColumnConstraint(SqlConstraintNameDefinition constraintNameDefinition, Token not, Token between, SqlExpr expr1, Token and, SqlExpr expr2)
		{
			// The optional NOT token goes through CreateNotKeyword rather than ToAtom directly, so
			// a missing NOT is handled there.
			return new TdBetweenColumnConstraint(constraintNameDefinition, CreateNotKeyword(not), ToAtom(between, Keyword.Between), expr1, ToAtom(and, Keyword.And), expr2);
		}
		private TdDefaultOptionDate CreateDefaultOptionDate(Token dt, SqlDateLiteral dl)
		{
			// A non-null DATE token wins and becomes a keyword atom; only when it is null is the
			// date literal used. The cast gives both branches of the conditional the same Choice
			// type.
			return new TdDefaultOptionDate(dt != null ? ToAtom(dt, Keyword.Date) : (Choice<SqlKeyword, SqlDateLiteral>)dl);
		}
		private TdDefaultOptionTime CreateDefaultOptionTime(SqlTimeLiteral tl, Token tkt)
		{
			// The priority is reversed from the date case: a non-null time literal wins, and the
			// TIME keyword token is used only when no literal was parsed.
			return new TdDefaultOptionTime(tl != null ? (Choice<SqlTimeLiteral, SqlKeyword>)tl : ToAtom(tkt, Keyword.Time));
		}
		private TdDefaultOptionSession CreateDefaultOptionSession(Token ss)
		{
			return new TdDefaultOptionSession(ToAtom(ss, Keyword.Session));
		}
		private TdDefaultOptionDatabase CreateDefaultOptionDatabase(Token db)
		{
			return new TdDefaultOptionDatabase(ToAtom(db, Keyword.Database));
		}
		private TdDataTypeAttribute CreateNamedAttribute(Token nd, SqlName nm)
		{
			return new TdNamedAttribute(ToAtom(nd, TdKeywords.Named), nm);
		}
		private TdDataTypeAttribute CreateAutoColumnAttribute(Token au, Token co)
		{
			return new TdAutoColumnAttribute(ToAtom(au, TdKeywords.Auto), ToAtom(co, Keyword.Column));
		}
		private TdDataTypeAttribute CreateNoCompressAttribute(Token no, Token co)
		{
			return new TdNoCompressAttribute(ToAtom(no, Keyword.No), ToAtom(co, TdKeywords.Compress));
		}
		private TdConstraintAttribute CreateConstraintAttribute(IList<SqlName> idents, IList<Token> commas, Token cs)
		{
			// ToCommaSeq pairs the constraint names with the comma tokens that separated them, so
			// the separators are kept in the tree.
			return new TdConstraintAttribute(ToCommaSeq(idents, commas), ToAtom(cs, Keyword.Constraint));
		}
		private TdTitleDataTypeAttribute CreateTitleDataTypeAttribute(Token title, SqlLiteralExpr str)
		{
			return new TdTitleDataTypeAttribute(ToAtom(title, TdKeywords.Title), str);
		}
		private TdDefaultClauseAttribute CreateDefaultClauseAttribute(SqlDefaultClause defaultClause)
		{
			return new TdDefaultClauseAttribute(defaultClause);
		}
		private TdWithDefaultAttribute CreateWithDefaultClauseAttribute(Token withTk, Token defaultTk)
		{
			return new TdWithDefaultAttribute(ToAtom(withTk, Keyword.With), ToAtom(defaultTk, Keyword.Default));
		}
		private TdDefaultOptionPeriod CreateDefaultOptionPeriod(SqlExpr periodExpr)
		{
			return new TdDefaultOptionPeriod(periodExpr);
		}
		private TdFormatDataTypeAttribute CreateFormatDataTypeAttribute(Token frmt, Token str)
		{
			// The same string token is passed both as the token and, through ToLiteral, as the
			// literal value it carries, so the atom has the parsed value as well as the source
			// token.
			return new TdFormatDataTypeAttribute(ToAtom(frmt, Keyword.Format), 
			                                     ToAtom(str, ToLiteral(str)));
		}
		private TdCharacterSetDataTypeAttribute CreateCharacterSetDataTypeAttribute(TdAbstractCharacterDataType phrase)
		{
			return new TdCharacterSetDataTypeAttribute(phrase);
		}
		private TdAbstractCharacterDataType CreateCharacterSetPhrase(Token chr, Token st, TdServerCharacterSet scs)
		{
			// The token kind chooses the node type: CHARACTER and CHARACTERS each get their own
			// node, and any other kind falls through to the CHAR SET node.
			if (chr.kind == Tokens._CHARACTER) return new TdCharacterSetPhrase(ToAtom(chr, Keyword.Character), ToAtom(st, Keyword.Set), scs);
			if (chr.kind == Tokens._CHARACTERS_) return new TdCharactersSetPhrase(ToAtom(chr, Keyword.Characters), ToAtom(st, Keyword.Set), scs);
			return new TdCharSetPhrase(ToAtom(chr, Keyword.Char), ToAtom(st, Keyword.Set), scs);
		}
		private TdServerCharacterSet CreateServerCharacterSet(Token scs)
		{
			// The character set token is first mapped by CreateTdServerCharacterSet and then
			// wrapped in the node.
			return new TdServerCharacterSet(CreateTdServerCharacterSet(scs));
		}
		private TdMapColocation CreateMapColocation(Token colocate, Token usingToken, Token equal, SqlName name)
		{
			// The fully qualified names refer to the same ANSI Keyword and Operator types used
			// through the alias elsewhere.
			return new TdMapColocation(ToAtom(colocate, TdKeywords.Colocate), ToAtom(usingToken, global::Miberia.AnsiSql.AST.Keyword.Using), ToAtom(equal, global::Miberia.AnsiSql.AST.Operator.Equal), name);
		}
		private TdMapOption CreateMapOption(Token map, Token equal, SqlName name, TdMapColocation mapColocation)
		{
			return new TdMapOption(ToAtom(map, global::Miberia.AnsiSql.AST.Keyword.Map), ToAtom(equal, global::Miberia.AnsiSql.AST.Operator.Equal), name, mapColocation);
		}
		private TdFallbackOption CreateFallbackOption(Token no, Token fb, Token pt)
		{
			// The FALLBACK token is required, while NO and PROTECTION start empty and are filled
			// only when matched. For NO FALLBACK, notKeyword is set and protect stays empty.
			Option<TdKeyword> protect = Option.Empty;
			Option<SqlKeyword> notKeyword = Option.Empty;

			if (no != null) notKeyword = ToAtom(no, Keyword.No);
			if (pt != null) protect = ToAtom(pt, TdKeywords.Protection);
			
			return new TdFallbackOption(notKeyword, ToAtom(fb, TdKeywords.Fallback), protect);
		}
		private TdBlockCompressionOption CreateBlockCompressionOption(Token blockCompression, Token equal, Token option)
		{
			// The value token is mapped to its keyword by CreateTdBlockCompressionValueKeyword
			// instead of a fixed keyword, since several values can follow the equals sign.
			return new TdBlockCompressionOption(ToAtom(blockCompression, TdKeywords.BlockCompression), ToAtom(equal, global::Miberia.AnsiSql.AST.Operator.Equal), CreateTdBlockCompressionValueKeyword(option));
		}

		/// <summary>
		/// Declared protected virtual, unlike the private builders here, so a derived parser can
		/// override it.
		/// </summary>
		protected virtual ISqlCreateTableStart CreateForeignTableStart(Token create, Token multiset, Token foreign, Token table)
		{
			return new TdCreateForeignTableStart(ToAtom(create, Keyword.Create), ToAtom(multiset, Keyword.Multiset), ToAtom(foreign, Keyword.Foreign), ToAtom(table, Keyword.Table));
		}
		private TdBlockCompressionAlgorithmOption CreateBlockCompressionAlgorithm(Token algo, Token eq, SqlExpr expr)
		{
			return new TdBlockCompressionAlgorithmOption(ToAtom(algo, TdKeywords.BlockCompressionAlgorithm), ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Equal), expr);
		}
		private TdBlockCompressionLevelOption CreateBlockCompressionLevel(Token level, Token eq, SqlExpr expr)
		{
			return new TdBlockCompressionLevelOption(ToAtom(level, TdKeywords.BlockCompressionLevel), ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Equal), expr);
		}
		private TdTableJournalTableOption CreateJournalTable(Token with, Token journal, Token table, Token eq, SqlName name)
		{
			return new TdTableJournalTableOption(ToAtom(with, global::Miberia.AnsiSql.AST.Keyword.With), ToAtom(journal, TdKeywords.Journal), ToAtom(table, global::Miberia.AnsiSql.AST.Keyword.Table), ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Equal), name);
		}
		private TdTableOption TableJournalOption(TdTableJournalModifierOption tableJournalModifierOption, Token before, Token journal)
		{
			// The modifier is a node already built by CreateJournalNo, CreateJournalDual or
			// CreateJournalLocal.
			return new TdTableJournalOption(tableJournalModifierOption, ToAtom(before, Keyword.Before), ToAtom(journal, TdKeywords.Journal));
		}
		private TdTableJournalModifierOption CreateJournalNo(Token tk)
		{
			return new TdTableJournalNoModifierOption(ToAtom(tk, Keyword.No));
		}
		private TdTableJournalModifierOption CreateJournalDual(Token tk)
		{
			return new TdTableJournalDualModifierOption(ToAtom(tk, TdKeywords.Dual));
		}
		private TdTableOption TableAfterJournalOption(TdTableJournalModifierOption ndl, Token af, Token jn)
		{
			// A null modifier becomes an empty Option, so a bare AFTER JOURNAL with no NO, DUAL or
			// LOCAL modifier still builds.
			Option<TdTableJournalModifierOption> journalModifier = Option.Empty;
			if (ndl != null)
			{
				journalModifier = ndl;
			}
			return new TdTableAfterJournalOption(journalModifier, ToAtom(af, Keyword.After), ToAtom(jn, TdKeywords.Journal));
		}
		private TdTableQueueOption CreateTableQueueOption(Token q)
		{
			return new TdTableQueueOption(ToAtom(q, Keyword.Queue));
		}
		/// <summary>
		/// The NOT token defaults to null so callers for a plain LOCAL can omit it; passing it
		/// yields NOT LOCAL.
		/// </summary>
		private TdTableJournalModifierOption CreateJournalLocal(Token lc, Token nt = null)
		{
			Option<SqlKeyword> notKeyword = Option.Empty;
			if (nt != null) notKeyword = ToAtom(nt, Keyword.Not);
			return new TdTableJournalLocalOrNotLocalModifierOption(notKeyword, ToAtom(lc, Keyword.Local));
		}
		private TdChecksumOption CreateChecksumIntegrityChecking(Token chk, Token eq, TdChecksumIntegrityCheckingOption ic)
		{
			// The integrity-checking value comes from one of the CreateChechsumIntegrityChecking
			// variants below, each of which wraps its single token with its own keyword.
			return new TdChecksumOption(ToAtom(chk, TdKeywords.Checksum), ToAtom(eq, global::Miberia.AnsiSql.AST.Operator.Equal), ic);
		}
		private TdChecksumIntegrityCheckingOption CreateChechsumIntegrityCheckingOn(Token tk)
		{
			return new TdChecksumOnIntegrityCheckingOption(ToAtom(tk, Keyword.On));
		}
		private TdChecksumIntegrityCheckingOption CreateChechsumIntegrityCheckingOff(Token tk)
		{
			return new TdChecksumOffIntegrityCheckingOption(ToAtom(tk, Keyword.Off));
		}
		private TdChecksumIntegrityCheckingOption CreateChechsumIntegrityCheckingDefault(Token tk)
		{
			return new TdChecksumDefaultIntegrityCheckingOption(ToAtom(tk, Keyword.Default));
		}
		private TdChecksumIntegrityCheckingOption CreateChechsumIntegrityCheckingNone(Token tk)
		{
			return new TdChecksumNoneIntegrityCheckingOption(ToAtom(tk, Keyword.None));
		}
		private TdChecksumIntegrityCheckingOption CreateChechsumIntegrityCheckingAll(Token tk)
		{
			return new TdChecksumAllIntegrityCheckingOption(ToAtom(tk, Keyword.All));
		}
		private TdTableOption CreateLogOption(Token NO, Token LOG)
		{
			Option<SqlKeyword> notKeyword = Option.Empty;
			// With a NO token the node stands for NO LOG; without it notKeyword stays empty and
			// the node stands for LOG.
			if (NO != null) notKeyword = ToAtom(NO, Keyword.No);
			return new TdTableLogOption(notKeyword, ToAtom(LOG, Keyword.Log));
		}
		#endregion
	}
}
