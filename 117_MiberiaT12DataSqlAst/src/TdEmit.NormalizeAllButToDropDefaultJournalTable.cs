/*
 * Builds syntax-tree nodes for dialect-specific SQL clauses: NORMALIZE options, ON EMPTY and ON
 * OVERLAPS/MEETS phrases, table and database options such as checksum, block compression and data
 * block size, journal-table clauses, DEFAULT MAP and EXTERNAL SECURITY. Each public method creates
 * every fixed token itself, keywords and operators from SqlEmit.Instance for shared ANSI words and
 * from TdEmit.Instance for dialect-only words, and hands them to a matching internal Create
 * method. Each Create method shown only passes its arguments to the node constructor in the same
 * order. Optional child nodes become Option values, and missing lists fall back to empty ones,
 * before the Create call. The same Comments value is given to every token a method builds.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Option = Zenletia.Common.AST.Option;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public partial class TdEmit : global::Zenletia.Common.AST.Emit
{
/// <summary>
/// Builds ALL and BUT, taking ALL from the ANSI keyword set and BUT from the dialect set. A null
/// normalizeList is replaced with the result of SqlEmit.Instance.ArgumentList() called with no
/// arguments, so the node never receives a null list. The caller's comments go on both keywords.
/// </summary>
[ExcludeFromCodeCoverage]
public global::Miberia.T12Data.Sql.Ast.TdNormalizeAllBut NormalizeAllBut(global::Miberia.AnsiSql.AST.SqlArgumentList normalizeList = null, global::Zenletia.Common.AST.Comments comments = default) => CreateNormalizeAllBut(all : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.All, comments : comments), but : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind : global::Miberia.T12Data.Sql.Ast.Keyword.But, comments : comments), normalizeList : normalizeList ?? global::Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList());
        
/// <summary>
/// Only the public NormalizeAllBut and any code with internal access reach this point, after the
/// keywords are already built. No check is made here, so a caller that passes null gets a node with
/// a null child.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdNormalizeAllBut CreateNormalizeAllBut(
			SqlKeyword all, 
			TdKeyword but, 
			SqlArgumentList normalizeList)
		{
			// Named arguments tie each token to its constructor slot, so reordering these lines
			// changes nothing. Renaming a constructor parameter breaks this call.
			return new TdNormalizeAllBut(
			all : all, 
			but : but, 
			normalizeList : normalizeList);
		}
		/// <summary>
		/// Builds NORMALIZE and ON from the ANSI set. The two optional parts are wrapped with
		/// Option.New, because the node stores them as Option rather than as nullable references.
		/// normalizeColumn is required and is passed through without a check. The arguments follow
		/// clause order: NORMALIZE, the optional ALL BUT part, ON, the column, then the optional
		/// overlaps part.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdNormalizeOption NormalizeOption(global::Miberia.AnsiSql.AST.SqlName normalizeColumn, global::Miberia.T12Data.Sql.Ast.TdNormalizeAllBut allBut = null, global::Miberia.T12Data.Sql.Ast.TdOnOverlapsValues onOverlaps = null, global::Zenletia.Common.AST.Comments comments = default) => CreateNormalizeOption(normalize : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Normalize, comments : comments), allBut : Option.New<global::Miberia.T12Data.Sql.Ast.TdNormalizeAllBut>(allBut), on : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.On, comments : comments), normalizeColumn : normalizeColumn, onOverlaps : Option.New<global::Miberia.T12Data.Sql.Ast.TdOnOverlapsValues>(onOverlaps));
        
/// <summary>
/// Option&lt;TdNormalizeAllBut&gt; and Option&lt;TdOnOverlapsValues&gt; arrive already wrapped.
/// This method never sees the raw nullable values.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdNormalizeOption CreateNormalizeOption(
			SqlKeyword normalize, 
			Option<TdNormalizeAllBut> allBut, 
			SqlKeyword on, 
			SqlName normalizeColumn, 
			Option<TdOnOverlapsValues> onOverlaps)
		{
			return new TdNormalizeOption(
			normalize : normalize, 
			allBut : allBut, 
			on : on, 
			normalizeColumn : normalizeColumn, 
			onOverlaps : onOverlaps);
		}
		/// <summary>
		/// A shorter form of NormalizeOption that keeps only NORMALIZE and the optional overlaps
		/// part. It has no column and no ALL BUT list, so it fits where NORMALIZE acts as a set
		/// quantifier rather than as a full option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdNormalizeSetQuantifier NormalizeSetQuantifier(global::Miberia.T12Data.Sql.Ast.TdOnOverlapsValues onOverlaps = null, global::Zenletia.Common.AST.Comments comments = default) => CreateNormalizeSetQuantifier(normalize : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Normalize, comments : comments), onOverlaps : Option.New<global::Miberia.T12Data.Sql.Ast.TdOnOverlapsValues>(onOverlaps));
        
[ExcludeFromCodeCoverage]
internal TdNormalizeSetQuantifier CreateNormalizeSetQuantifier(
			SqlKeyword normalize, 
			Option<TdOnOverlapsValues> onOverlaps)
		{
			return new TdNormalizeSetQuantifier(
			normalize : normalize, 
			onOverlaps : onOverlaps);
		}
		/// <summary>
		/// Builds NOT from the ANSI keyword set and NAMED from the dialect set. Both receive the
		/// same comments, and the method takes no other input.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdNotNamed NotNamed(global::Zenletia.Common.AST.Comments comments = default) => CreateNotNamed(not : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Not, comments : comments), named : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind : global::Miberia.T12Data.Sql.Ast.Keyword.Named, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdNotNamed CreateNotNamed(
			SqlKeyword not, 
			TdKeyword named)
		{
			// The node holds the two keywords in source order, NOT then NAMED.
			return new TdNotNamed(
			not : not, 
			named : named);
		}
		/// <summary>
		/// Wraps a single ANSI NULL keyword in a dialect node. OnEmpty takes a
		/// TdNullOrEmptyKeyword, and this node or the EMPTY node below may serve as that value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdNullKeyword NullKeyword(global::Zenletia.Common.AST.Comments comments = default) => CreateNullKeyword(@null : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Null, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdNullKeyword CreateNullKeyword(
			SqlKeyword @null)
		{
			// @null is the escaped C# identifier for the parameter named null.
			return new TdNullKeyword(
			@null : @null);
		}
		/// <summary>
		/// EMPTY exists only in the dialect keyword set, so it comes from TdEmit.Instance, unlike
		/// NULL above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdEmptyKeyword EmptyKeyword(global::Zenletia.Common.AST.Comments comments = default) => CreateEmptyKeyword(empty : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.Empty, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdEmptyKeyword CreateEmptyKeyword(
			TdKeyword empty)
		{
			return new TdEmptyKeyword(
			empty : empty);
		}
		/// <summary>
		/// The keyword argument is the choice built by NullKeyword or EmptyKeyword, and it comes
		/// first in the node. ON and EMPTY are built here and follow it. For example, passing
		/// EmptyKeyword() gives the token order EMPTY ON EMPTY, with the caller's comments on ON
		/// and on the trailing EMPTY only.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdOnEmpty OnEmpty(global::Miberia.T12Data.Sql.Ast.TdNullOrEmptyKeyword keyword, global::Zenletia.Common.AST.Comments comments = default) => CreateOnEmpty(keyword : keyword, on : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.On, comments : comments), empty : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind : global::Miberia.T12Data.Sql.Ast.Keyword.Empty, comments : comments));
        
/// <summary>
/// The caller supplies the already built value keyword. Only ON and EMPTY come from the public
/// wrapper.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdOnEmpty CreateOnEmpty(
			TdNullOrEmptyKeyword keyword, 
			SqlKeyword on, 
			TdKeyword empty)
		{
			return new TdOnEmpty(
			keyword : keyword, 
			on : on, 
			empty : empty);
		}
		/// <summary>
		/// Builds ON and pairs it with a caller-supplied expression. The expression is passed
		/// through unchanged and without a null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdOnExpression OnExpression(global::Miberia.AnsiSql.AST.SqlExpr expression, global::Zenletia.Common.AST.Comments comments = default) => CreateOnExpression(on : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.On, comments : comments), expression : expression);
        
[ExcludeFromCodeCoverage]
internal TdOnExpression CreateOnExpression(
			SqlKeyword on, 
			SqlExpr expression)
		{
			return new TdOnExpression(
			on : on, 
			expression : expression);
		}
		/// <summary>
		/// Both ON and OVERLAPS are ANSI keywords. Compare the two methods below, which add MEETS.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdOnOverlaps OnOverlaps(global::Zenletia.Common.AST.Comments comments = default) => CreateOnOverlaps(on : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.On, comments : comments), overlaps : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Overlaps, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdOnOverlaps CreateOnOverlaps(
			SqlKeyword on, 
			SqlKeyword overlaps)
		{
			return new TdOnOverlaps(
			on : on, 
			overlaps : overlaps);
		}
		/// <summary>
		/// MEETS is built as a dialect operator through TdEmit.Instance.Operator, not as a keyword,
		/// while ON, OR and OVERLAPS are ANSI keywords. The argument order ON, MEETS, OR, OVERLAPS
		/// is the order the node holds. It is the only thing that separates this node from
		/// OnOverlapsOrMeets.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdOnMeetsOrOverlaps OnMeetsOrOverlaps(global::Zenletia.Common.AST.Comments comments = default) => CreateOnMeetsOrOverlaps(on : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.On, comments : comments), meets : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Operator(kind : global::Miberia.T12Data.Sql.Ast.Operator.Meets, comments : comments), or : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Or, comments : comments), overlaps : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Overlaps, comments : comments));
        
/// <summary>
/// meets has type TdOperator, not TdKeyword. A caller with internal access that passes a keyword
/// here will not compile.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdOnMeetsOrOverlaps CreateOnMeetsOrOverlaps(
			SqlKeyword on, 
			TdOperator meets, 
			SqlKeyword or, 
			SqlKeyword overlaps)
		{
			return new TdOnMeetsOrOverlaps(
			on : on, 
			meets : meets, 
			or : or, 
			overlaps : overlaps);
		}
		/// <summary>
		/// The same four tokens as OnMeetsOrOverlaps, ordered ON, OVERLAPS, OR, MEETS. It builds a
		/// separate node type, so code that reads these trees can tell the two spellings apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdOnOverlapsOrMeets OnOverlapsOrMeets(global::Zenletia.Common.AST.Comments comments = default) => CreateOnOverlapsOrMeets(on : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.On, comments : comments), overlaps : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Overlaps, comments : comments), or : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Or, comments : comments), meets : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Operator(kind : global::Miberia.T12Data.Sql.Ast.Operator.Meets, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdOnOverlapsOrMeets CreateOnOverlapsOrMeets(
			SqlKeyword on, 
			SqlKeyword overlaps, 
			SqlKeyword or, 
			TdOperator meets)
		{
			return new TdOnOverlapsOrMeets(
			on : on, 
			overlaps : overlaps, 
			or : or, 
			meets : meets);
		}
		/// <summary>
		/// A null options sequence becomes Sequence&lt;TdOption, SqlComma&gt;.Empty, so the node
		/// always holds a sequence object. One comma punctuator is built even when the sequence is
		/// empty. It is passed separately from the commas inside the sequence, whose separator type
		/// is SqlComma.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdOptions Options(Sequence<global::Miberia.T12Data.Sql.Ast.TdOption, global::Miberia.AnsiSql.AST.SqlComma> options = null, Comments comments = default) => CreateOptions(comma : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(kind : global::Miberia.AnsiSql.AST.Punctuator.Comma, comments : comments), options : (options == null ? Sequence<global::Miberia.T12Data.Sql.Ast.TdOption, global::Miberia.AnsiSql.AST.SqlComma>.Empty : options));
        
/// <summary>
/// comma is typed as the general SqlPunctuator, while the sequence separators use SqlComma.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdOptions CreateOptions(
			SqlPunctuator comma, 
			Sequence<TdOption, SqlComma> options)
		{
			return new TdOptions(
			comma : comma, 
			options : options);
		}
		/// <summary>
		/// Builds the ACCOUNT keyword from the dialect set and an ANSI Equal operator, in the order
		/// ACCOUNT, equal sign, account name. accountName is a general SqlExpr, so it can be any
		/// expression node and not only a name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdAccount Account(global::Miberia.AnsiSql.AST.SqlExpr accountName, global::Zenletia.Common.AST.Comments comments = default) => CreateAccount(account : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.Account, comments : comments), equal : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(kind : global::Miberia.AnsiSql.AST.Operator.Equal, comments : comments), accountName : accountName);
        
[ExcludeFromCodeCoverage]
internal TdAccount CreateAccount(
			TdKeyword account, 
			SqlOperator equal, 
			SqlExpr accountName)
		{
			return new TdAccount(
			account : account, 
			equal : equal, 
			accountName : accountName);
		}
		/// <summary>
		/// The optional afterJournalKeyword is wrapped and placed first, before AFTER and JOURNAL.
		/// AFTER comes from the ANSI keyword set and JOURNAL from the dialect set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdAfterJournal AfterJournal(global::Miberia.T12Data.Sql.Ast.TdAfterJournalValues afterJournalKeyword = null, global::Zenletia.Common.AST.Comments comments = default) => CreateAfterJournal(afterJournalKeyword : Option.New<global::Miberia.T12Data.Sql.Ast.TdAfterJournalValues>(afterJournalKeyword), after : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.After, comments : comments), journal : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind : global::Miberia.T12Data.Sql.Ast.Keyword.Journal, comments : comments));
        
/// <summary>
/// The optional part is the first constructor argument, ahead of the two fixed keywords. This
/// matches its position before AFTER JOURNAL.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdAfterJournal CreateAfterJournal(
			Option<TdAfterJournalValues> afterJournalKeyword, 
			SqlKeyword after, 
			TdKeyword journal)
		{
			return new TdAfterJournal(
			afterJournalKeyword : afterJournalKeyword, 
			after : after, 
			journal : journal);
		}
		/// <summary>
		/// Uses the ANSI Assign operator, not Equal as ACCOUNT does. The three block compression
		/// methods all follow the pattern keyword, assign, value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdBlockCompressionAlgorithmOption BlockCompressionAlgorithmOption(global::Miberia.AnsiSql.AST.SqlExpr expression, global::Zenletia.Common.AST.Comments comments = default) => CreateBlockCompressionAlgorithmOption(blockCompressionAlgorithm : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.BlockCompressionAlgorithm, comments : comments), assign : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(kind : global::Miberia.AnsiSql.AST.Operator.Assign, comments : comments), expression : expression);
        
[ExcludeFromCodeCoverage]
internal TdBlockCompressionAlgorithmOption CreateBlockCompressionAlgorithmOption(
			TdKeyword blockCompressionAlgorithm, 
			SqlOperator assign, 
			SqlExpr expression)
		{
			return new TdBlockCompressionAlgorithmOption(
			blockCompressionAlgorithm : blockCompressionAlgorithm, 
			assign : assign, 
			expression : expression);
		}
		/// <summary>
		/// The same shape as BlockCompressionAlgorithmOption: a dialect keyword, the Assign
		/// operator, then a free SqlExpr for the level value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdBlockCompressionLevelOption BlockCompressionLevelOption(global::Miberia.AnsiSql.AST.SqlExpr expression, global::Zenletia.Common.AST.Comments comments = default) => CreateBlockCompressionLevelOption(blockCompressionLevel : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.BlockCompressionLevel, comments : comments), assign : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(kind : global::Miberia.AnsiSql.AST.Operator.Assign, comments : comments), expression : expression);
        
[ExcludeFromCodeCoverage]
internal TdBlockCompressionLevelOption CreateBlockCompressionLevelOption(
			TdKeyword blockCompressionLevel, 
			SqlOperator assign, 
			SqlExpr expression)
		{
			return new TdBlockCompressionLevelOption(
			blockCompressionLevel : blockCompressionLevel, 
			assign : assign, 
			expression : expression);
		}
		/// <summary>
		/// Unlike the two methods above, the value here is a typed TdBlockCompressionValueKeyword
		/// rather than a free expression. Only a value node of that type fits this option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdBlockCompressionOption BlockCompressionOption(global::Miberia.T12Data.Sql.Ast.TdBlockCompressionValueKeyword blockCompressionOption, global::Zenletia.Common.AST.Comments comments = default) => CreateBlockCompressionOption(blockCompression : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.BlockCompression, comments : comments), assign : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(kind : global::Miberia.AnsiSql.AST.Operator.Assign, comments : comments), blockCompressionOption : blockCompressionOption);
        
[ExcludeFromCodeCoverage]
internal TdBlockCompressionOption CreateBlockCompressionOption(
			TdKeyword blockCompression, 
			SqlOperator assign, 
			TdBlockCompressionValueKeyword blockCompressionOption)
		{
			return new TdBlockCompressionOption(
			blockCompression : blockCompression, 
			assign : assign, 
			blockCompressionOption : blockCompressionOption);
		}
		/// <summary>
		/// The five Checksum...IntegrityCheckingOption methods each wrap a single ANSI keyword: ON,
		/// OFF, DEFAULT, NONE or ALL. ChecksumOption then places the chosen one after CHECKSUM and
		/// the Assign operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdChecksumOnIntegrityCheckingOption ChecksumOnIntegrityCheckingOption(global::Zenletia.Common.AST.Comments comments = default) => CreateChecksumOnIntegrityCheckingOption(on : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.On, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdChecksumOnIntegrityCheckingOption CreateChecksumOnIntegrityCheckingOption(
			SqlKeyword on)
		{
			// The node holds only the value keyword. The CHECKSUM keyword and the operator belong
			// to the enclosing TdChecksumOption.
			return new TdChecksumOnIntegrityCheckingOption(
			on : on);
		}
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdChecksumOffIntegrityCheckingOption ChecksumOffIntegrityCheckingOption(global::Zenletia.Common.AST.Comments comments = default) => CreateChecksumOffIntegrityCheckingOption(off : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Off, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdChecksumOffIntegrityCheckingOption CreateChecksumOffIntegrityCheckingOption(
			SqlKeyword off)
		{
			return new TdChecksumOffIntegrityCheckingOption(
			off : off);
		}
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdChecksumDefaultIntegrityCheckingOption ChecksumDefaultIntegrityCheckingOption(global::Zenletia.Common.AST.Comments comments = default) => CreateChecksumDefaultIntegrityCheckingOption(@default : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Default, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdChecksumDefaultIntegrityCheckingOption CreateChecksumDefaultIntegrityCheckingOption(
			SqlKeyword @default)
		{
			return new TdChecksumDefaultIntegrityCheckingOption(
			@default : @default);
		}
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdChecksumNoneIntegrityCheckingOption ChecksumNoneIntegrityCheckingOption(global::Zenletia.Common.AST.Comments comments = default) => CreateChecksumNoneIntegrityCheckingOption(none : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.None, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdChecksumNoneIntegrityCheckingOption CreateChecksumNoneIntegrityCheckingOption(
			SqlKeyword none)
		{
			return new TdChecksumNoneIntegrityCheckingOption(
			none : none);
		}
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdChecksumAllIntegrityCheckingOption ChecksumAllIntegrityCheckingOption(global::Zenletia.Common.AST.Comments comments = default) => CreateChecksumAllIntegrityCheckingOption(all : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.All, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdChecksumAllIntegrityCheckingOption CreateChecksumAllIntegrityCheckingOption(
			SqlKeyword all)
		{
			return new TdChecksumAllIntegrityCheckingOption(
			all : all);
		}
		/// <summary>
		/// integrityChecking is expected to be one of the nodes built by the five methods above.
		/// For example, ChecksumOption(ChecksumNoneIntegrityCheckingOption()) yields CHECKSUM,
		/// Assign, NONE.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdChecksumOption ChecksumOption(global::Miberia.T12Data.Sql.Ast.TdChecksumIntegrityCheckingOption integrityChecking, global::Zenletia.Common.AST.Comments comments = default) => CreateChecksumOption(checksum : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.Checksum, comments : comments), assign : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(kind : global::Miberia.AnsiSql.AST.Operator.Assign, comments : comments), integrityChecking : integrityChecking);
        
[ExcludeFromCodeCoverage]
internal TdChecksumOption CreateChecksumOption(
			TdKeyword checksum, 
			SqlOperator assign, 
			TdChecksumIntegrityCheckingOption integrityChecking)
		{
			return new TdChecksumOption(
			checksum : checksum, 
			assign : assign, 
			integrityChecking : integrityChecking);
		}
		/// <summary>
		/// Pairs the ANSI TEMPORARY keyword with a required storage option supplied by the caller.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDatabaseTemporary DatabaseTemporary(global::Miberia.T12Data.Sql.Ast.TdStorageOption storageOption, global::Zenletia.Common.AST.Comments comments = default) => CreateDatabaseTemporary(temporary : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Temporary, comments : comments), storageOption : storageOption);
        
[ExcludeFromCodeCoverage]
internal TdDatabaseTemporary CreateDatabaseTemporary(
			SqlKeyword temporary, 
			TdStorageOption storageOption)
		{
			return new TdDatabaseTemporary(
			temporary : temporary, 
			storageOption : storageOption);
		}
		/// <summary>
		/// The three size-unit nodes each wrap one dialect keyword: BYTES, KBYTES or KILOBYTES.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDataBlockSizeBytes DataBlockSizeBytes(global::Zenletia.Common.AST.Comments comments = default) => CreateDataBlockSizeBytes(bytes : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.Bytes, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdDataBlockSizeBytes CreateDataBlockSizeBytes(
			TdKeyword bytes)
		{
			// The constructor parameter is named keyword, not bytes, so the Create parameter name
			// and the node's parameter name differ. The same holds for the two unit nodes below.
			return new TdDataBlockSizeBytes(
			keyword : bytes);
		}
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDataBlockSizeKBytes DataBlockSizeKBytes(global::Zenletia.Common.AST.Comments comments = default) => CreateDataBlockSizeKBytes(kBytes : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.KBytes, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdDataBlockSizeKBytes CreateDataBlockSizeKBytes(
			TdKeyword kBytes)
		{
			return new TdDataBlockSizeKBytes(
			keyword : kBytes);
		}
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDataBlockSizeKilobytes DataBlockSizeKilobytes(global::Zenletia.Common.AST.Comments comments = default) => CreateDataBlockSizeKilobytes(kilobytes : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.Kilobytes, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdDataBlockSizeKilobytes CreateDataBlockSizeKilobytes(
			TdKeyword kilobytes)
		{
			return new TdDataBlockSizeKilobytes(
			keyword : kilobytes);
		}
		/// <summary>
		/// MAXIMUM and MINIMUM come from the dialect keyword set, while DEFAULT in
		/// DataBlockSizeLimitDefault comes from the ANSI set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDataBlockSizeLimitMaximum DataBlockSizeLimitMaximum(global::Zenletia.Common.AST.Comments comments = default) => CreateDataBlockSizeLimitMaximum(maximum : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.Maximum, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdDataBlockSizeLimitMaximum CreateDataBlockSizeLimitMaximum(
			TdKeyword maximum)
		{
			return new TdDataBlockSizeLimitMaximum(
			maximum : maximum);
		}
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDataBlockSizeLimitMinimum DataBlockSizeLimitMinimum(global::Zenletia.Common.AST.Comments comments = default) => CreateDataBlockSizeLimitMinimum(minimum : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind: global::Miberia.T12Data.Sql.Ast.Keyword.Minimum, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdDataBlockSizeLimitMinimum CreateDataBlockSizeLimitMinimum(
			TdKeyword minimum)
		{
			return new TdDataBlockSizeLimitMinimum(
			minimum : minimum);
		}
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDataBlockSizeLimitDefault DataBlockSizeLimitDefault(global::Zenletia.Common.AST.Comments comments = default) => CreateDataBlockSizeLimitDefault(@default : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Default, comments : comments));
        
[ExcludeFromCodeCoverage]
internal TdDataBlockSizeLimitDefault CreateDataBlockSizeLimitDefault(
			SqlKeyword @default)
		{
			// This constructor's parameter is spelled Default with a capital D. The lowercase
			// @default here is only the local parameter.
			return new TdDataBlockSizeLimitDefault(
			Default : @default);
		}
		/// <summary>
		/// Builds DEFAULT, JOURNAL, TABLE and an ANSI Equal operator in front of a required name.
		/// JOURNAL is the only dialect keyword of the four. DropDefaultJournalTable below builds
		/// the same tokens preceded by DROP.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDefaultJournalTable DefaultJournalTable(global::Miberia.AnsiSql.AST.SqlName name, global::Zenletia.Common.AST.Comments comments = default) => CreateDefaultJournalTable(@default : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Default, comments : comments), journal : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind : global::Miberia.T12Data.Sql.Ast.Keyword.Journal, comments : comments), table : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Table, comments : comments), equal : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(kind : global::Miberia.AnsiSql.AST.Operator.Equal, comments : comments), name : name);
        
[ExcludeFromCodeCoverage]
internal TdDefaultJournalTable CreateDefaultJournalTable(
			SqlKeyword @default, 
			TdKeyword journal, 
			SqlKeyword table, 
			SqlOperator equal, 
			SqlName name)
		{
			// The constructor parameters here are capitalized, unlike the lowercase ones in
			// TdDropDefaultJournalTable. Keep the two spellings apart when editing either call.
			return new TdDefaultJournalTable(
			Default : @default, 
			Journal : journal, 
			Table : table, 
			Equal : equal, 
			Name : name);
		}
		/// <summary>
		/// The mapped value is typed SqlExpr rather than SqlName. The optional override-on-error
		/// part is wrapped with Option.New and comes last, after DEFAULT, MAP, the equal sign and
		/// the name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDefaultMap DefaultMap(global::Miberia.AnsiSql.AST.SqlExpr name, global::Miberia.T12Data.Sql.Ast.TdOverrideOnError overrideOnError = null, global::Zenletia.Common.AST.Comments comments = default) => CreateDefaultMap(@default : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Default, comments : comments), map : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Map, comments : comments), equal : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(kind : global::Miberia.AnsiSql.AST.Operator.Equal, comments : comments), name : name, overrideOnError : Option.New<global::Miberia.T12Data.Sql.Ast.TdOverrideOnError>(overrideOnError));
        
/// <summary>
/// overrideOnError arrives as an Option. Every other child is a required token or expression.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdDefaultMap CreateDefaultMap(
			SqlKeyword @default, 
			SqlKeyword map, 
			SqlOperator equal, 
			SqlExpr name, 
			Option<TdOverrideOnError> overrideOnError)
		{
			return new TdDefaultMap(
			@default : @default, 
			map : map, 
			equal : equal, 
			name : name, 
			overrideOnError : overrideOnError);
		}
		/// <summary>
		/// The same tokens as DefaultJournalTable with a leading ANSI DROP keyword, giving six
		/// constructor arguments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdDropDefaultJournalTable DropDefaultJournalTable(global::Miberia.AnsiSql.AST.SqlName name, global::Zenletia.Common.AST.Comments comments = default) => CreateDropDefaultJournalTable(drop : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.Drop, comments : comments), @default : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Default, comments : comments), journal : global::Miberia.T12Data.Sql.Ast.TdEmit.Instance.Keyword(kind : global::Miberia.T12Data.Sql.Ast.Keyword.Journal, comments : comments), table : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Table, comments : comments), equal : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(kind : global::Miberia.AnsiSql.AST.Operator.Equal, comments : comments), name : name);
        
[ExcludeFromCodeCoverage]
internal TdDropDefaultJournalTable CreateDropDefaultJournalTable(
			SqlKeyword drop, 
			SqlKeyword @default, 
			TdKeyword journal, 
			SqlKeyword table, 
			SqlOperator equal, 
			SqlName name)
		{
			// These arguments use lowercase names. The matching DefaultJournalTable constructor
			// uses capitalized names.
			return new TdDropDefaultJournalTable(
			drop : drop, 
			@default : @default, 
			journal : journal, 
			table : table, 
			equal : equal, 
			name : name);
		}
		/// <summary>
		/// trusted is a nullable bool. When it is null, the externalSecurityTrustedDefaultValue
		/// field decides. A true result wraps a freshly built TRUSTED keyword with Option.New, and
		/// a false result passes Option&lt;SqlKeyword&gt;.Empty, so TRUSTED appears only when
		/// requested. For example, trusted: true yields EXTERNAL SECURITY TRUSTED, while trusted:
		/// false omits TRUSTED whatever the field holds. privilege is optional and wrapped, and
		/// name is required.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public global::Miberia.T12Data.Sql.Ast.TdExternalSecurity ExternalSecurity(global::Miberia.AnsiSql.AST.SqlName name, global::Miberia.AnsiSql.AST.SqlSecurityPrivilege privilege = null, Boolean? trusted = default, global::Zenletia.Common.AST.Comments comments = default) => CreateExternalSecurity(external : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind: global::Miberia.AnsiSql.AST.Keyword.External, comments : comments), security : global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Security, comments : comments), privilege : Option.New<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege>(privilege), trusted : (trusted ?? externalSecurityTrustedDefaultValue) ? Option.New(global::Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(kind : global::Miberia.AnsiSql.AST.Keyword.Trusted, comments : comments)) : global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Empty, name : name);
}
