/*
 * Turns parser tokens and already-built subnodes into AST nodes for script commands such as
 * DEFINE, COLUMN, SET, SHOW, ACCEPT, ATTRIBUTE, BREAK, CLEAR, HOST, REMARK and SPOOL. Fixed
 * keyword tokens become atoms through ToAtom, which is given a known Keyword or Punctuator
 * constant. Tokens that carry one of several enumerated words are resolved through
 * mapper.GetKeyword, with atom metadata from CreateAtomMetadata. Option lists become node
 * sequences through ToSeq or Sequence.Create. Every method is protected virtual, so a derived
 * parser can replace how any single node is built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Script.Parser.KeywordMapping;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Ora.Script.Parser
{
	public partial class ScriptParser : BaseParser<OrasSource>, IScriptParser
	{
		/// <summary>
		/// The assign token is always recorded as Punctuator.Assign whatever its text. The argument
		/// list becomes a sequence in the order the parser collected it.
		/// </summary>
		protected virtual OrasAssignmentStatement CreateAssignmentStatement(OrasLiteralExpr assigmentTarget, Token assignToken, IList<OrasLiteralExpr> arguments)
		{
			return new OrasAssignmentStatement(assigmentTarget, ToAtom(assignToken, Punctuator.Assign), Sequence.Create(arguments));
		}

		/// <summary>
		/// Expects an assignment already built by CreateAssignmentStatement and only prefixes it
		/// with the DEFINE keyword atom.
		/// </summary>
		protected virtual IOrasScriptTopLevelCommand CreateDefine(Token defineTk, OrasAssignmentStatement assigment)
		{
			return new OrasDefine(ToAtom(defineTk, Keyword.Define), assigment);
		}

		protected virtual OrasAliasClause CreateAliasClause(Token aliasTk, OrasLiteralExpr text)
		{
			return new OrasAliasClause(ToAtom(aliasTk, Keyword.Alias), text);
		}

		/// <summary>
		/// The same alias clause can be wrapped as a column option here or as an attribute option
		/// in CreateAttributeAliasOption. The caller picks the wrapper for the command being
		/// parsed.
		/// </summary>
		protected virtual OrasColumnAliasOption CreateColumnAliasOption(OrasAliasClause aliasClause)
		{
			return new OrasColumnAliasOption(aliasClause);
		}

		protected virtual OrasClearClause CreateClearClause(Token clearTk)
		{
			return new OrasClearClause(ToAtom(clearTk, Keyword.Clear));
		}

		protected virtual OrasColumnClearOption CreateColumnClearOption(OrasClearClause clearClause)
		{
			return new OrasColumnClearOption(clearClause);
		}

		/// <summary>
		/// The result is typed as the base OrasColumnOption so it can go straight into the option
		/// list that CreateColumn takes. The heading, justify, fold, new-line, value and null
		/// builders below do the same.
		/// </summary>
		protected virtual OrasColumnOption CreateEntmap(Token entmapTk, OrasOnOffKeyword onoff)
		{
			return new OrasEntmapClause(ToAtom(entmapTk, Keyword.Entmap), onoff);
		}

		protected virtual OrasColumnOption CreateFoldAfter(Token foldAfterTk)
		{
			return new OrasFoldAfterClause(ToAtom(foldAfterTk, Keyword.Fold_After));
		}

		protected virtual OrasColumnOption CreateFoldBefore(Token foldBeforeTk)
		{
			return new OrasFoldBeforeClause(ToAtom(foldBeforeTk, Keyword.Fold_Before));
		}

		protected virtual OrasColumnFormatOption CreateColumnFormatOption(OrasFormatClause formatClause)
		{
			return new OrasColumnFormatOption(formatClause);
		}

		protected virtual OrasColumnOption CreateHeading(Token headingTk, OrasLiteralExpr text)
		{
			return new OrasHeadingClause(ToAtom(headingTk, Keyword.Heading), text);
		}

		protected virtual IOrasScriptTopLevelCommand CreateHost(Token hostTk, IList<Token> arguments)
		{
			// Each raw token becomes a text argument, keeping its position. An empty token list
			// gives an empty argument list.
			List<OrasTextArgument> arguments2 = arguments.Select((Token x) => ToTextArgument(x)).ToList();
			return new OrasHost(ToAtom(hostTk, Keyword.Host), Sequence.Create(arguments2));
		}

		protected virtual OrasColumnOption CreateJustify(Token justifyTk, OrasPositionKeyword position)
		{
			return new OrasJustifyClause(ToAtom(justifyTk, Keyword.Justify), position);
		}

		protected virtual OrasLikeClause CreateLikeClause(Token likeTk, OrasLiteralExpr text)
		{
			return new OrasLikeClause(ToAtom(likeTk, Keyword.Like), text);
		}

		protected virtual OrasColumnLikeOption CreateColumnLikeOption(OrasLikeClause likeClause)
		{
			return new OrasColumnLikeOption(likeClause);
		}

		protected virtual OrasColumnOption CreateNewLine(Token nLineTk)
		{
			return new OrasNewLineClause(ToAtom(nLineTk, Keyword.NewLine));
		}

		protected virtual OrasColumnOption CreateNewValue(Token newVTk, OrasLiteralExpr variable)
		{
			return new OrasNewValueClause(ToAtom(newVTk, Keyword.New_Value), variable);
		}

		protected virtual OrasColumnOption CreateNull(Token nullTk, OrasLiteralExpr text)
		{
			return new OrasNullClause(ToAtom(nullTk, Keyword.Null), text);
		}

		protected virtual OrasColumnOption CreateOldValue(Token oldVTk, OrasLiteralExpr variable)
		{
			return new OrasOldValueClause(ToAtom(oldVTk, Keyword.Old_Value), variable);
		}

		/// <summary>
		/// Only wraps the keyword built by CreateOnOffKeyword. Column and attribute commands then
		/// wrap this clause again in their own option types.
		/// </summary>
		protected virtual OrasOnOffClause CreateOnOffClause(Token tk)
		{
			return new OrasOnOffClause(CreateOnOffKeyword(tk));
		}

		protected virtual OrasColumnOnOffOption CreateColumnOnOffOption(OrasOnOffClause onOffClause)
		{
			return new OrasColumnOnOffOption(onOffClause);
		}

		/// <summary>
		/// A null token returns null so an optional grammar slot can pass straight through.
		/// Otherwise the token text, the keyword found by the mapper and the token's metadata are
		/// combined. The other enum-keyword builders in this file repeat this pattern.
		/// </summary>
		protected virtual OrasPrintOptionClause CreatePrintNoPrint(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			// The mapper gets the enum's simple type name, here "PrintEnum", along with the type
			// argument.
			string enumType = typeof(PrintEnum).Name;
			// Starts as an empty buffer. CreateAtomMetadata fills it from the token and its ref
			// result is passed into the keyword constructor.
			AtomMetadata metadata = default(AtomMetadata);
			return new OrasPrintOptionClause(new OrasPrintKeyword(tk.val, mapper.GetKeyword<PrintEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false)));
		}

		/// <summary>
		/// Same null-passing, mapper-based pattern as CreatePrintNoPrint, but for
		/// WrappedTruncatedEnum, with the keyword wrapped in a clause node.
		/// </summary>
		protected virtual OrasWrappedTruncatedClause CreateWrappedTruncated(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			string enumType = typeof(WrappedTruncatedEnum).Name;
			AtomMetadata metadata = default(AtomMetadata);
			return new OrasWrappedTruncatedClause(new OrasWrappedTruncatedKeyword(tk.val, mapper.GetKeyword<WrappedTruncatedEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false)));
		}

		/// <summary>
		/// Returns the keyword node itself, not a wrapping clause, because CreateClear takes a list
		/// of these directly.
		/// </summary>
		protected virtual OrasClearOption CreateClearOption(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			string enumType = typeof(ClearOptionEnum).Name;
			AtomMetadata metadata = default(AtomMetadata);
			return new OrasClearOption(tk.val, mapper.GetKeyword<ClearOptionEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false));
		}

		/// <summary>
		/// Options keep the order in which the parser added them to the list.
		/// </summary>
		protected virtual IOrasScriptTopLevelCommand CreateClear(Token clearTk, IList<OrasClearOption> options)
		{
			return new OrasClear(ToAtom(clearTk, Keyword.Clear), options.ToSeq());
		}

		protected virtual IOrasScriptTopLevelCommand CreateColumn(Token columnTk, OrasLiteralExpr columnNm, IList<OrasColumnOption> options)
		{
			return new OrasColumn(ToAtom(columnTk, Keyword.Column), columnNm, options.ToSeq());
		}

		protected virtual IOrasScriptTopLevelCommand CreateRemark(Token remarkTk, IList<Token> arguments)
		{
			// Builds the same per-token text arguments as CreateHost, but under the REMARK
			// keyword.
			List<OrasTextArgument> arguments2 = arguments.Select((Token x) => ToTextArgument(x)).ToList();
			return new OrasRemark(ToAtom(remarkTk, Keyword.Remark), Sequence.Create(arguments2));
		}

		protected virtual IOrasScriptTopLevelCommand CreateSet(Token setTk, IList<OrasSetArgument> variables)
		{
			return new OrasSet(ToAtom(setTk, Keyword.Set), variables.ToSeq());
		}

		/// <summary>
		/// Pairs a variable name with its value token, turned into a text argument. CreateSet
		/// gathers these pairs in order.
		/// </summary>
		protected virtual OrasSetArgument CreateSetCompound(OrasLiteralExpr variabelName, Token variableValue)
		{
			return new OrasSetArgument(variabelName, ToTextArgument(variableValue));
		}

		/// <summary>
		/// Resolves the spool kind word through SpoolKindEnum. A missing word gives null, which
		/// CreateSpool accepts.
		/// </summary>
		protected virtual OrasSpoolKeyword CreateSpoolKeyword(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			string enumType = typeof(SpoolKindEnum).Name;
			AtomMetadata metadata = default(AtomMetadata);
			return new OrasSpoolKeyword(tk.val, mapper.GetKeyword<SpoolKindEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false));
		}

		protected virtual IOrasScriptTopLevelCommand CreateSpool(Token spoolTk, OrasLiteralExpr fileName, OrasSpoolKeyword spoolOption)
		{
			// Both the file name and the spool option may be null. Either one is passed to the
			// node unchanged.
			return new OrasSpool(ToAtom(spoolTk, Keyword.Spool), (fileName != null) ? fileName : null, (spoolOption != null) ? spoolOption : null);
		}

		protected virtual IOrasScriptTopLevelCommand CreateShow(Token showToken, IList<OrasShowOption> options)
		{
			return new OrasShow(ToAtom(showToken, Keyword.Show), options.ToSeq());
		}

		/// <summary>
		/// This overload is for a keyword-style option and resolves it through
		/// CreateShowOptionKeyword. The overload below is for a literal.
		/// </summary>
		protected virtual OrasShowOption CreateSingleShowOption(Token optionKeyword)
		{
			return new OrasShowSingleOption(CreateShowOptionKeyword(optionKeyword));
		}

		protected virtual OrasShowOption CreateSingleShowOption(OrasLiteralExpr literal)
		{
			return new OrasShowSingleOption(literal);
		}

		/// <summary>
		/// The argument and the object name are both optional and may be null. Only the ERRORS
		/// token is required.
		/// </summary>
		protected virtual OrasShowErrorOption CreateShowErrorOption(Token errorsToken, OrasShowErrorOptionArgument argument, OrasLiteralExpr objectName)
		{
			return new OrasShowErrorOption(ToAtom(errorsToken, Keyword.Errors), (argument != null) ? argument : null, (objectName != null) ? objectName : null);
		}

		protected virtual OrasErrorObject CreateErrorObject(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			string enumType = typeof(ErrorObjectEnum).Name;
			AtomMetadata metadata = default(AtomMetadata);
			// The object word is resolved through ErrorObjectEnum. A null token gives null, which
			// CreateShowSingleOption then wraps.
			return new OrasErrorObject(tk.val, mapper.GetKeyword<ErrorObjectEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false));
		}

		protected virtual OrasShowOptionKeyword CreateShowOptionKeyword(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			string enumType = typeof(ShowOptionKeywordEnum).Name;
			AtomMetadata metadata = default(AtomMetadata);
			return new OrasShowOptionKeyword(tk.val, mapper.GetKeyword<ShowOptionKeywordEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false));
		}

		/// <summary>
		/// Despite its name, this builds an error-option argument for SHOW ERRORS from a single
		/// object word. With a null token it wraps a null error object.
		/// </summary>
		protected virtual OrasShowErrorOptionArgument CreateShowSingleOption(Token objectToken)
		{
			return new OrasSingleNameErrorArgument(CreateErrorObject(objectToken));
		}

		/// <summary>
		/// A two-word object kind. Each token is fixed to its own keyword, so the parser must pass
		/// them in ANALYTIC then VIEW order. The attribute-dimension, package-body, type-body and
		/// Java-class builders work the same way.
		/// </summary>
		protected virtual OrasShowErrorOptionArgument CreateAnalyticView(Token analyticToken, Token viewToken)
		{
			return new OrasAnalyticViewOption(ToAtom(analyticToken, Keyword.Analytic), ToAtom(viewToken, Keyword.View));
		}

		protected virtual OrasShowErrorOptionArgument CreateAttributeDimension(Token attribuiteToken, Token dimensionToken)
		{
			return new OrasAttributeDimensionOption(ToAtom(attribuiteToken, Keyword.Attribute), ToAtom(dimensionToken, Keyword.Dimension));
		}

		protected virtual OrasPackageBodyOption CreatePackageBody(Token packageToken, Token bodyToken)
		{
			return new OrasPackageBodyOption(ToAtom(packageToken, Keyword.Package), ToAtom(bodyToken, Keyword.Body));
		}

		protected virtual OrasTypeBodyOption CreateTypeBody(Token typeToken, Token bodyToken)
		{
			return new OrasTypeBodyOption(ToAtom(typeToken, Keyword.Type), ToAtom(bodyToken, Keyword.Body));
		}

		protected virtual OrasJavaClassOption CreateJavaClass(Token javaToken, Token classToken)
		{
			return new OrasJavaClassOption(ToAtom(javaToken, Keyword.Java), ToAtom(classToken, Keyword.Class));
		}

		protected virtual OrasParameterKind CreateParameterKind(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			string enumType = typeof(ParameterKindEnum).Name;
			AtomMetadata metadata = default(AtomMetadata);
			return new OrasParameterKind(tk.val, mapper.GetKeyword<ParameterKindEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false));
		}

		protected virtual OrasShowParameterOption CreateShowParameterOption(Token parameterToken, OrasLiteralExpr parameterName)
		{
			// The parameter token goes through CreateParameterKind, so a null token gives a null
			// kind. The name is optional.
			return new OrasShowParameterOption(CreateParameterKind(parameterToken), (parameterName != null) ? parameterName : null);
		}

		protected virtual OrasShowRecyclebinOption CreateShowRecyclebinOption(Token recyclebinToken, OrasLiteralExpr literal)
		{
			// The literal after RECYCLEBIN is optional and may be null.
			return new OrasShowRecyclebinOption(ToAtom(recyclebinToken, Keyword.Recyclebin), (literal != null) ? literal : null);
		}

		protected virtual OrasDataTypeOption CreateAcceptDataTypeOption(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			string enumType = typeof(AcceptDataTypeOptionEnum).Name;
			AtomMetadata metadata = default(AtomMetadata);
			// Null gives null as in the other enum builders. A found keyword is wrapped twice:
			// once as an ACCEPT data-type keyword and once as the option node.
			return new OrasDataTypeOption(new OrasAcceptDataTypeOption(tk.val, mapper.GetKeyword<AcceptDataTypeOptionEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false)));
		}

		protected virtual OrasAcceptFormatOption CreateAcceptFormatOption(OrasFormatClause formatClause)
		{
			return new OrasAcceptFormatOption(formatClause);
		}

		protected virtual OrasAcceptOption CreateDefault(Token defaultTk, OrasLiteralExpr text)
		{
			return new OrasDefaultClause(ToAtom(defaultTk, Keyword.Default), text);
		}

		protected virtual OrasPromptOption CreatePromptOption(OrasAcceptPromptClause promptClause, Token noprTk)
		{
			// The node holds exactly one branch. If a NOPROMPT token is present, the node gets
			// that keyword atom and promptClause is ignored; otherwise it gets the prompt clause.
			// For example, "ACCEPT x NOPROMPT" takes the keyword branch. The cast gives both
			// ternary arms the Choice type.
			return new OrasPromptOption((noprTk != null) ? ToAtom(noprTk, Keyword.Noprompt) : ((Choice<OrasAcceptPromptClause, OrasKeyword>)promptClause));
		}

		protected virtual OrasAcceptPromptClause CreatePromptClause(Token promptTk, OrasLiteralExpr expr)
		{
			// Used for the PROMPT text of ACCEPT, before CreatePromptOption picks between it and
			// NOPROMPT.
			return new OrasAcceptPromptClause(ToAtom(promptTk, Keyword.Prompt), expr);
		}

		protected virtual OrasAcceptOption CreateHideOption(Token hideTk)
		{
			return new OrasHideClause(ToAtom(hideTk, Keyword.Hide));
		}

		protected virtual IOrasScriptTopLevelCommand CreateAccept(Token acceptTk, OrasLiteralExpr variableName, IList<OrasAcceptOption> options)
		{
			// The variable name and the ordered option list come from the builders above: default,
			// prompt, hide, format and data type.
			return new OrasAccept(ToAtom(acceptTk, Keyword.Accept), variableName, options.ToSeq());
		}

		protected virtual OrasAttributeAliasOption CreateAttributeAliasOption(OrasAliasClause aliasClause)
		{
			return new OrasAttributeAliasOption(aliasClause);
		}

		protected virtual OrasAttributeClearOption CreateAttributeClearOption(OrasClearClause clearClause)
		{
			return new OrasAttributeClearOption(clearClause);
		}

		protected virtual OrasAttributeFormatOption CreateAttributeFormatOption(OrasFormatClause formatClause)
		{
			return new OrasAttributeFormatOption(formatClause);
		}

		protected virtual OrasAttributeLikeOption CreateAttributeLikeOption(OrasLikeClause likeClause)
		{
			return new OrasAttributeLikeOption(likeClause);
		}

		protected virtual OrasAttributeOnOffOption CreateAttributeOnOffOption(OrasOnOffClause onOffClause)
		{
			return new OrasAttributeOnOffOption(onOffClause);
		}

		protected virtual IOrasScriptTopLevelCommand CreateAttribute(Token attributeTk, OrasLiteralExpr attributeName, IList<OrasAttributeOption> options)
		{
			// Takes attribute options built by the CreateAttribute*Option wrappers, kept in parser
			// order.
			return new OrasAttribute(ToAtom(attributeTk, Keyword.Attribute), attributeName, options.ToSeq());
		}

		protected virtual OrasPrintSpecKeyword CreatePrintSpecKeyword(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			string enumType = typeof(PrintSpecEnum).Name;
			AtomMetadata metadata = default(AtomMetadata);
			// Resolves a print-spec word through PrintSpecEnum, with the same null handling and
			// metadata steps as CreatePrintNoPrint.
			return new OrasPrintSpecKeyword(tk.val, mapper.GetKeyword<PrintSpecEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false));
		}

		protected virtual OrasBreakKeyword CreateBreakKeyword(Token tk)
		{
			if (tk == null)
			{
				return null;
			}
			string enumType = typeof(BreakActionEnum).Name;
			AtomMetadata metadata = default(AtomMetadata);
			// Resolves a break action word through BreakActionEnum. A null token gives null.
			return new OrasBreakKeyword(tk.val, mapper.GetKeyword<BreakActionEnum>(tk, enumType), ref base.CreateAtomMetadata(tk, ref metadata, false));
		}

		protected virtual IOrasScriptTopLevelCommand CreateBreak(Token breakToken, IList<OrasBreakAction> actions)
		{
			// The actions keep their source order in the sequence.
			return new OrasBreak(ToAtom(breakToken, Keyword.Break), actions.ToSeq());
		}
	}
}
