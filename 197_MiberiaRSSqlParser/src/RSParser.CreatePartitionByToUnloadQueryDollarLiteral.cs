/*
 * Factory methods that turn scanned tokens and already-built child nodes into Redshift-dialect AST
 * nodes. Each token becomes an atom through ToAtom, tagged with the keyword, punctuator or literal
 * kind it has to stand for. Token lists that come with their separating commas are joined by
 * ToCommaSeq, and plain option lists are turned into sequences with ToSeq. Tokens whose spelling
 * must come from a closed set are resolved to an enum through mapper.GetKeyword, and their atom
 * metadata is built from the same token. A few methods hand off to the Pg base factory or merge
 * several tokens into one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.KeywordMapping;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using PgKeyword = Miberia.Pg.Sql.Ast.Keyword;
using RSKeyword = Miberia.RS.Sql.Ast.Keyword;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser : PgParser
{
	/// <summary>
	/// this partial contains overridden functionality for factory methods
	/// </summary>

	protected virtual RSPartitionBy CreatePartitionBy(Token partition, Token by,
		Token lpar, IList<ISqlPartitionByElement> elements, IList<Token> commas, Token rpar, Token include) {
                // The element list and its comma tokens are paired by ToCommaSeq. The trailing
                // include token is tagged with the Pg Including keyword, not with a
                // Redshift-specific one.
                return 
                new RSPartitionBy(ToAtom(partition, Keyword.Partition),
                    ToAtom(by, Keyword.By),
                    ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                    ToCommaSeq(elements, commas),
                    ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
                    ToAtom(include, PgKeyword.Including)
                );
	}

	/// <summary>
	/// The query between the parentheses and the target path arrive as literal nodes, so the query
	/// text is kept as it is and not parsed into a select tree. Only the option list is converted
	/// here, with ToSeq.
	/// </summary>
	protected virtual RSUnload CreateUnload(Token unload, Token lpar, SqlLiteral selectLiteral, Token rpar, Token to,
		SqlLiteral objPath, RSIamRoleClause role, IList<IRSUnloadOption> options) {
		return new RSUnload(
			ToAtom(unload, RSKeyword.Unload),
			ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
			selectLiteral,
			ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar),
			ToAtom(to, Keyword.To),
			objPath,
			role,
			options.ToSeq());
	}

	protected virtual RSUnloadFormat CreateUnloadFormat(Token format, Token aas, RSDataFileTypeFormat typeFormat)
	{
		return new RSUnloadFormat(ToAtom(format, Keyword.Format), ToAtom(aas, Keyword.Aas), typeFormat);
	}

	protected virtual RSUnloadOptionAsLiteralValue CreateUnloadOptionAsLiteralValue(RSUnloadOptionKeyword keyword,
		Token aas, SqlLiteral literal, RSDataUnitKeyword unitKeyword)
	{
		return new RSUnloadOptionAsLiteralValue(keyword, ToAtom(aas, Keyword.Aas), literal, unitKeyword);
	}

	/// <summary>
	/// The node keeps the raw spelling in keyword.val next to the enum value found by the mapper.
	/// The local metadata exists only as the out target of CreateAtomMetadata, whose ref result
	/// goes straight to the constructor.
	/// </summary>
	protected virtual RSUnloadOptionKeyword CreateUnloadOptionKeyword(Token keyword)
	{
		AtomMetadata metadata;

		return new RSUnloadOptionKeyword(
			keyword.val,
			mapper.GetKeyword<RSUnloadOptionKeywords>(keyword, nameof(RSUnloadOptionKeywords)),
			ref CreateAtomMetadata(keyword, out metadata));
	}

	protected virtual RSUnloadOptionWithKeyword CreateUnloadOptionWithKeyword(RSUnloadOptionKeyword keyword)
	{
		return new RSUnloadOptionWithKeyword(keyword);
	}
	
	protected virtual RSConjunctionType CreateConjunctionType(Token conjunction, Token type,
		SqlAndOrKeyword keyword) {
		return new RSConjunctionType(ToAtom(conjunction, RSKeyword.Conjunction), ToAtom(type, Keyword.Type),
			keyword);
		
	}

	protected virtual RSAlterMaskingForDatashares CreateAlterMaskingForDatashares(Token masking,
		SqlOnOffKeyword onOffKeyword, RSForDataShares forDataShares) {
		return new RSAlterMaskingForDatashares(ToAtom(masking, RSKeyword.Masking), onOffKeyword, forDataShares);
		
	}

	private RSMergeRemoveDuplicates CreateRemoveDuplicates(Token remove, Token duplicates) {
		return new RSMergeRemoveDuplicates(ToAtom(remove, RSKeyword.Remove), ToAtom(duplicates, RSKeyword.Duplicates));
	}

	/// <summary>
	/// Only when the dialect-specific all-or-predicate token was parsed is a Redshift analyze node
	/// built, and that node also carries the COLUMNS atom. Otherwise the base Pg factory builds the
	/// statement from the first three arguments, and the columns token is not passed on. The Pg
	/// return type lets both branches share one signature.
	/// </summary>
	private PgAnalyzeStatement CreateAnalyzeStatement(Token tkAnalyze, IList<IPgAnalyzeOption> options,
		IList<IPgAnalyzeTableColumn> tableColumns, Token allOrPredicate, Token columns)
	{
		if (allOrPredicate != null) {
			return new RSAnalyzeStatement(
				ToAnalyzeOrAnalyse(tkAnalyze),
				options.ToSeq(),
				tableColumns.ToSeq(),
				this.ToAllOrPredicate(allOrPredicate),
				ToAtom(columns, Keyword.Columns)
			);
		} else {
			return base.CreateAnalyzeStatement(tkAnalyze, options, tableColumns);
		}
	}

	/// <summary>
	/// Returning null for a missing token lets optional grammar slots pass their token in
	/// unchecked. The mapping then follows the same raw-spelling-plus-enum pattern as
	/// CreateUnloadOptionKeyword.
	/// </summary>
	private RSAllOrPredicateKeyword ToAllOrPredicate(Token allOrPredicate)
	{
		if (allOrPredicate is null)
		{
			return null;
		}

		var typeName = nameof(RSAllOrPredicateKeywords);
		AtomMetadata md;

		return new RSAllOrPredicateKeyword(allOrPredicate.val, mapper.GetKeyword<RSAllOrPredicateKeywords>(allOrPredicate, typeName),
			ref CreateAtomMetadata(allOrPredicate, out md));
	}

	private RSContinueExitHandlerKeyword ToContinueExitHandlerKeyword(Token continueOrExit)
	{
		if (continueOrExit is null)
		{
			return null;
		}

		var typeName = nameof(RSContinueExitHandlerKeywords);
		AtomMetadata md;

		return new RSContinueExitHandlerKeyword(continueOrExit.val,
			mapper.GetKeyword<RSContinueExitHandlerKeywords>(continueOrExit, typeName),
			ref CreateAtomMetadata(continueOrExit, out md));
	}

	/// <summary>
	/// The process id and the message are both wrapped by CreateLiteral, not as keyword atoms.
	/// </summary>
	protected virtual RSCancelCommand CreateCancelCommand(Token tkCancel, Token procId, Token message)
	{
		return new RSCancelCommand(
			ToAtom(tkCancel, RSKeyword.Cancel),
			CreateLiteral(procId),
			CreateLiteral(message));
	}

	protected virtual RSContinueOrExitHandler CreateContinueOrExitHandler(Token continueOrExit)
	{
		return new RSContinueOrExitHandler(ToContinueHandler(continueOrExit));
	}

	/// <summary>
	/// The KEEP and SET argument lists each get their own comma list, so the two sequences stay
	/// independent inside one parenthesised call.
	/// </summary>
	protected virtual RSObjectTransformFunction CreateObjectTransformFunction(Token functioname, Token lpar,
		SqlExpr input, Token keep, IList<SqlExpr> KeepArguments, IList<Token> keepCommas,
		Token set, IList<SqlExpr> SetArguments, IList<Token> setCommas, Token rpar)
	{
		return new RSObjectTransformFunction(
			ToAtom(functioname, RSKeyword.ObjectTransform),
			ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
			input,
			ToAtom(keep, Keyword.Keep),
			ToCommaSeq(KeepArguments, keepCommas),
			ToAtom(set, Keyword.Set),
			ToCommaSeq(SetArguments, setCommas),
			ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar)
		);
	}
	/// <summary>
	/// The dollar-quoted query token becomes a literal atom of kind NlString.
	/// </summary>
	protected virtual SqlLiteral CreateUnloadQueryDollarLiteral(Token value) {
		return ToAtom(value, Miberia.AnsiSql.AST.LiteralKind.NlString);
	}

	/// <summary>
	/// Scanner.Combine merges two adjacent tokens into one, and the result takes the kind of the
	/// first token.
	/// </summary>
	protected virtual Token CombineProcedureNameToken(Token first,
		Token second)
	{
		return Zenletia.Common.Tools.Parser.Scanner.Combine(first, second, first.kind);
	}


	/// <summary>
	/// The merge happens in two steps: first with the hyphen, then that result with last, each time
	/// keeping first.kind. So a name, a hyphen and a second name come out as one token of the first
	/// name's kind.
	/// </summary>
	protected virtual Token CombineProcedureNameToken(Token first, Token hyphen, Token last)
	{
		return Zenletia.Common.Tools.Parser.Scanner.Combine(Zenletia.Common.Tools.Parser.Scanner.Combine(first, hyphen, first.kind), last, first.kind);
	}
}
