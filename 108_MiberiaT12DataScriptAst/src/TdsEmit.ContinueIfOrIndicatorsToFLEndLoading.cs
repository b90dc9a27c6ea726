/*
 * Builds syntax-tree nodes for a data-loading and export script language. Each public factory
 * takes plain values such as enums, flags and child nodes. It turns fixed keywords, operators and
 * punctuators into tokens through Instance, giving every token it makes the same comments object.
 * It then passes the finished parts, in source order, to an internal Create method whose only job
 * is to call the node constructor. Optional inputs become Option or Sequence values before the
 * hand-off, so the Create methods and constructors always receive fully shaped arguments.
 */
using System.CodeDom.Compiler;

namespace Miberia.T12Data.Script.Ast
{
	public partial class TdsEmit : Zenletia.Common.AST.Emit
	{
		/// <summary>
		/// Takes an already-built choice between a keyword and a continue-if node and wraps it
		/// unchanged, so the caller decides which alternative is present.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsContinueIfOrIndicators CreateContinueIfOrIndicators(Zenletia.Common.AST.Choice<TdsKeyword,TdsContinueIf> continueOrIndicators)
		{
			return new TdsContinueIfOrIndicators(continueOrIndicators);
		}

		/// <summary>
		/// The DUPLICATE keyword token receives the comments; the optional insert/update keyword
		/// node is passed through Option.New as given, including the default when the caller omits
		/// it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsDmlDuplicate DmlDuplicate(TdsInsertUpdateKeyword insertUpdate = default(TdsInsertUpdateKeyword), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateDmlDuplicate(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Duplicate, comments), Zenletia.Common.AST.Option.New<TdsInsertUpdateKeyword>(insertUpdate));
		}

		/// <summary>
		/// Only constructs the node from parts that are already tokens, so callers inside the
		/// assembly can supply tokens built another way, for example with their own comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsDmlDuplicate CreateDmlDuplicate(TdsKeyword duplicate, Zenletia.Common.AST.Option<TdsInsertUpdateKeyword> insertUpdate)
		{
			return new TdsDmlDuplicate(duplicate, insertUpdate);
		}

		/// <summary>
		/// Every keyword token here is created with the same comments object. The mandatory
		/// leading/trailing and nulls/blanks enums always become tokens. The optional parts are
		/// added only when asked for, as the next line shows.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFieldDrop FieldDrop(LeadingOrTrailingKeyword leadingOrTrailing, NullsOrBlanksKeyword nullsOrBlanks, bool? @and = default(bool?), LeadingOrTrailingKeyword? leadingOrTrailingOptional = default(LeadingOrTrailingKeyword?), NullsOrBlanksKeyword? nullsOrBlanksOptional = default(NullsOrBlanksKeyword?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			// When and is null the choice falls back to fieldDropAndDefaultValue; when it resolves
			// to true an AND keyword is wrapped in an Option, otherwise Option.Empty is used. For
			// example FieldDrop(x, y, leadingOrTrailingOptional: null) yields Empty for the second
			// leading/trailing slot, while supplying a value yields a wrapped token for it.
			return CreateFieldDrop(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Drop, comments), Instance.LeadingOrTrailingKeyword(leadingOrTrailing, comments), Instance.NullsOrBlanksKeyword(nullsOrBlanks, comments), ((@and??fieldDropAndDefaultValue) ? (Zenletia.Common.AST.Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.And, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty), (leadingOrTrailingOptional.HasValue ? (Zenletia.Common.AST.Option<TdsLeadingOrTrailingKeyword>)Instance.LeadingOrTrailingKeyword(leadingOrTrailingOptional.Value, comments) : Zenletia.Common.AST.Option<TdsLeadingOrTrailingKeyword>.Empty), (nullsOrBlanksOptional.HasValue ? (Zenletia.Common.AST.Option<TdsNullsOrBlanksKeyword>)Instance.NullsOrBlanksKeyword(nullsOrBlanksOptional.Value, comments) : Zenletia.Common.AST.Option<TdsNullsOrBlanksKeyword>.Empty));
		}

		/// <summary>
		/// The argument order matches the order of the parts in the node: DROP, the first keyword
		/// pair, optional AND, then the optional second pair.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFieldDrop CreateFieldDrop(TdsKeyword drop, TdsLeadingOrTrailingKeyword leadingOrTrailing, TdsNullsOrBlanksKeyword nullsOrBlanks, Zenletia.Common.AST.Option<TdsKeyword> and, Zenletia.Common.AST.Option<TdsLeadingOrTrailingKeyword> leadingOrTrailingOptional, Zenletia.Common.AST.Option<TdsNullsOrBlanksKeyword> nullsOrBlanksOptional)
		{
			return new TdsFieldDrop(drop, leadingOrTrailing, nullsOrBlanks, and, leadingOrTrailingOptional, nullsOrBlanksOptional);
		}

		/// <summary>
		/// The node holds only a pipe punctuator token, which carries the caller's comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsUsingPipeParameter UsingPipeParameter(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateUsingPipeParameter(Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Pipe, comments));
		}

		/// <summary>
		/// Passes the punctuator token straight to the constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsUsingPipeParameter CreateUsingPipeParameter(TdsPunctuator pipe)
		{
			return new TdsUsingPipeParameter(pipe);
		}

		/// <summary>
		/// The status-code factories that follow all share one shape: a single keyword token built
		/// with the given comments and wrapped in its own node type. Only the keyword value and the
		/// node type differ.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsActivityCountStatusCode ActivityCountStatusCode(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateActivityCountStatusCode(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ActivityCount, comments));
		}

		/// <summary>
		/// Constructs the node from the ACTIVITYCOUNT token made by the public factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsActivityCountStatusCode CreateActivityCountStatusCode(TdsKeyword activityCount)
		{
			return new TdsActivityCountStatusCode(activityCount);
		}

		/// <summary>
		/// Builds the node around the ERRORCODE keyword token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsErrorCodeStatusCode ErrorCodeStatusCode(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateErrorCodeStatusCode(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorCode, comments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsErrorCodeStatusCode CreateErrorCodeStatusCode(TdsKeyword errorCode)
		{
			return new TdsErrorCodeStatusCode(errorCode);
		}

		/// <summary>
		/// Builds the node around the ERRORLEVEL keyword token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsErrorLevelStatusCode ErrorLevelStatusCode(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateErrorLevelStatusCode(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorLevel, comments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsErrorLevelStatusCode CreateErrorLevelStatusCode(TdsKeyword errorLevel)
		{
			return new TdsErrorLevelStatusCode(errorLevel);
		}

		/// <summary>
		/// Builds the node around the keyword token for the system return code.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsSystemReturnStatusCode SystemReturnStatusCode(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateSystemReturnStatusCode(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.SystemReturnCode, comments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsSystemReturnStatusCode CreateSystemReturnStatusCode(TdsKeyword systemReturnCode)
		{
			return new TdsSystemReturnStatusCode(systemReturnCode);
		}

		/// <summary>
		/// Builds the node around the WARNINGCODE keyword token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsWarningStatusCode WarningStatusCode(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateWarningStatusCode(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.WarningCode, comments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsWarningStatusCode CreateWarningStatusCode(TdsKeyword warningCode)
		{
			return new TdsWarningStatusCode(warningCode);
		}

		/// <summary>
		/// Both operands are existing expression nodes and are not changed; only the operator enum
		/// becomes a token, and the comments go on that token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsBinaryOperation BinaryOperation(TdsExpr left, Operator @operator, TdsExpr right, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateBinaryOperation(left, Instance.Operator(@operator, comments), right);
		}

		/// <summary>
		/// The node keeps left, operator and right in this order, which is the order they appear in
		/// the source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsBinaryOperation CreateBinaryOperation(TdsExpr left, TdsOperator @operator, TdsExpr right)
		{
			return new TdsBinaryOperation(left, @operator, right);
		}

		/// <summary>
		/// A null values sequence, which is also the default, is replaced with Sequence.Empty, so
		/// an empty "( )" list still gets its parentheses. For example, ExpressionValues() produces
		/// Lpar, an empty sequence and Rpar, with the comments given to both parentheses.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsExpressionValues ExpressionValues(Zenletia.Common.AST.Sequence<TdsExpr,TdsComma> values = default(Zenletia.Common.AST.Sequence<TdsExpr,TdsComma>), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateExpressionValues(Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), ((values == null)?Zenletia.Common.AST.Sequence<TdsExpr,TdsComma>.Empty:values), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsExpressionValues CreateExpressionValues(TdsPunctuator lpar, Zenletia.Common.AST.Sequence<TdsExpr,TdsComma> values, TdsPunctuator rpar)
		{
			return new TdsExpressionValues(lpar, values, rpar);
		}

		/// <summary>
		/// No token is created here because the literal is already a node, so this factory takes no
		/// comments argument.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsLiteralExpr LiteralExpr(TdsLiteral literal)
		{
			return CreateLiteralExpr(literal);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsLiteralExpr CreateLiteralExpr(TdsLiteral literal)
		{
			return new TdsLiteralExpr(literal);
		}

		/// <summary>
		/// A null parts sequence becomes Sequence.Empty. The node can then hold a bare left
		/// expression with zero operator/operand pairs after it, so nothing downstream needs a null
		/// check.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsLogicalOperation LogicalOperation(TdsExpr left, Zenletia.Common.AST.Sequence<TdsLogicalOperationPart> logicalOperationParts = default(Zenletia.Common.AST.Sequence<TdsLogicalOperationPart>))
		{
			return CreateLogicalOperation(left, ((logicalOperationParts == null)?Zenletia.Common.AST.Sequence<TdsLogicalOperationPart>.Empty:logicalOperationParts));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsLogicalOperation CreateLogicalOperation(TdsExpr left, Zenletia.Common.AST.Sequence<TdsLogicalOperationPart> logicalOperationParts)
		{
			return new TdsLogicalOperation(left, logicalOperationParts);
		}

		/// <summary>
		/// Each part pairs one operator token with the expression to its right; a chain such as a
		/// AND b OR c is a left expression followed by two of these parts.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsLogicalOperationPart LogicalOperationPart(Operator logicalOperator, TdsExpr right, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateLogicalOperationPart(Instance.Operator(logicalOperator, comments), right);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsLogicalOperationPart CreateLogicalOperationPart(TdsOperator logicalOperator, TdsExpr right)
		{
			return new TdsLogicalOperationPart(logicalOperator, right);
		}

		/// <summary>
		/// The optional leading operator comes first in the node, before the opening parenthesis.
		/// When notOperator has no value, Option.Empty is used, and only the two parenthesis tokens
		/// carry the comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsParentizedOperation ParentizedOperation(TdsExpr expression, Operator? notOperator = default(Operator?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateParentizedOperation((notOperator.HasValue ? (Zenletia.Common.AST.Option<TdsOperator>)Instance.Operator(notOperator.Value, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), expression, Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
		}

		/// <summary>
		/// Argument order is operator, Lpar, expression, Rpar, matching how the construct reads in
		/// source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsParentizedOperation CreateParentizedOperation(Zenletia.Common.AST.Option<TdsOperator> notOperator, TdsPunctuator lpar, TdsExpr expression, TdsPunctuator rpar)
		{
			return new TdsParentizedOperation(notOperator, lpar, expression, rpar);
		}

		/// <summary>
		/// Wraps an identifier node directly; no tokens or comments are involved.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsSingleAccess SingleAccess(TdsIdent name)
		{
			return CreateSingleAccess(name);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsSingleAccess CreateSingleAccess(TdsIdent name)
		{
			return new TdsSingleAccess(name);
		}

		/// <summary>
		/// The FORMAT keyword and the enum of format values each become tokens that share the
		/// comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFEExportFormatOption FEExportFormatOption(FormatValuesKeywords valueKeywords, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFEExportFormatOption(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Format, comments), Instance.FormatValuesKeywords(valueKeywords, comments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFEExportFormatOption CreateFEExportFormatOption(TdsKeyword format, TdsFormatValuesKeywords valueKeywords)
		{
			return new TdsFEExportFormatOption(format, valueKeywords);
		}

		/// <summary>
		/// Takes no variable input: the node always holds the MODE keyword followed by the RECORD
		/// keyword.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFEExportModeOption FEExportModeOption(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFEExportModeOption(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Mode, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Record, comments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFEExportModeOption CreateFEExportModeOption(TdsKeyword mode, TdsKeyword record)
		{
			return new TdsFEExportModeOption(mode, record);
		}

		/// <summary>
		/// Each argument has its own fallback. A null point flag uses
		/// fEExportOutfilePointDefaultValue to decide whether a Point operator token is included. A
		/// null fileId is replaced with Instance.Path(null). A null options sequence becomes
		/// Sequence.Empty.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFEExportOutfile FEExportOutfile(bool? point = default(bool?), TdsPath fileId = default(TdsPath), Zenletia.Common.AST.Sequence<TdsFEExportOption> options = default(Zenletia.Common.AST.Sequence<TdsFEExportOption>), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			// EXPORT and OUTFILE are always present and follow the optional Point operator. For
			// example, FEExportOutfile(point: true) produces Point, EXPORT, OUTFILE, the fallback
			// path and an empty options list.
			return CreateFEExportOutfile(((point??fEExportOutfilePointDefaultValue) ? (Zenletia.Common.AST.Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Export, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Outfile, comments), (fileId??Instance.Path(null)), ((options == null)?Zenletia.Common.AST.Sequence<TdsFEExportOption>.Empty:options));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFEExportOutfile CreateFEExportOutfile(Zenletia.Common.AST.Option<TdsOperator> point, TdsKeyword export, TdsKeyword outfile, TdsPath fileId, Zenletia.Common.AST.Sequence<TdsFEExportOption> options)
		{
			return new TdsFEExportOutfile(point, export, outfile, fileId, options);
		}

		/// <summary>
		/// DISPLAY and ERRORS are always emitted. The optional file-name literal goes through
		/// Option.New whether or not the caller supplied it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLDisplayErrorsSetRecordOption FLDisplayErrorsSetRecordOption(TdsLiteralExpr efilename = default(TdsLiteralExpr), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLDisplayErrorsSetRecordOption(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Display, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Errors, comments), Zenletia.Common.AST.Option.New<TdsLiteralExpr>(efilename));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLDisplayErrorsSetRecordOption CreateFLDisplayErrorsSetRecordOption(TdsKeyword display, TdsKeyword errors, Zenletia.Common.AST.Option<TdsLiteralExpr> efilename)
		{
			return new TdsFLDisplayErrorsSetRecordOption(display, errors, efilename);
		}

		/// <summary>
		/// Single-keyword node built from NOSTOP with the caller's comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLNoStopSetRecordOption FLNoStopSetRecordOption(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLNoStopSetRecordOption(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Nostop, comments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLNoStopSetRecordOption CreateFLNoStopSetRecordOption(TdsKeyword nostop)
		{
			return new TdsFLNoStopSetRecordOption(nostop);
		}

		/// <summary>
		/// A null no flag falls back to fLQuoteSetRecordOptionNoDefaultValue to decide whether a NO
		/// keyword token is included. The keyword and literal arguments are wrapped with Option.New
		/// as passed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLQuoteSetRecordOption FLQuoteSetRecordOption(bool? no = default(bool?), TdsFLQuoteSetRecordKeyword keyword = default(TdsFLQuoteSetRecordKeyword), TdsLiteralExpr literal = default(TdsLiteralExpr), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLQuoteSetRecordOption(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Trim, comments), ((no??fLQuoteSetRecordOptionNoDefaultValue) ? (Zenletia.Common.AST.Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.No, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty), Zenletia.Common.AST.Option.New<TdsFLQuoteSetRecordKeyword>(keyword), Zenletia.Common.AST.Option.New<TdsLiteralExpr>(literal));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLQuoteSetRecordOption CreateFLQuoteSetRecordOption(TdsKeyword trim, Zenletia.Common.AST.Option<TdsKeyword> no, Zenletia.Common.AST.Option<TdsFLQuoteSetRecordKeyword> keyword, Zenletia.Common.AST.Option<TdsLiteralExpr> literal)
		{
			return new TdsFLQuoteSetRecordOption(trim, no, keyword, literal);
		}

		/// <summary>
		/// SET and RECORD are always the first two tokens. The required keyword node comes next,
		/// and the three optional nodes follow in parameter order, each wrapped with Option.New.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLSetRecord FLSetRecord(TdsFLSetRecordKeyword keyword, TdsFLDelimiterOrLiteral delimiterOrL = default(TdsFLDelimiterOrLiteral), TdsLiteralExpr corL = default(TdsLiteralExpr), TdsFLSetRecordOption setRecordOption = default(TdsFLSetRecordOption), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLSetRecord(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Record, comments), keyword, Zenletia.Common.AST.Option.New<TdsFLDelimiterOrLiteral>(delimiterOrL), Zenletia.Common.AST.Option.New<TdsLiteralExpr>(corL), Zenletia.Common.AST.Option.New<TdsFLSetRecordOption>(setRecordOption));
		}

		/// <summary>
		/// Parts are stored in the same order as the public factory assembles them, so the node
		/// mirrors source order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLSetRecord CreateFLSetRecord(TdsKeyword set, TdsKeyword record, TdsFLSetRecordKeyword keyword, Zenletia.Common.AST.Option<TdsFLDelimiterOrLiteral> delimiterOrL, Zenletia.Common.AST.Option<TdsLiteralExpr> corL, Zenletia.Common.AST.Option<TdsFLSetRecordOption> setRecordOption)
		{
			return new TdsFLSetRecord(set, record, keyword, delimiterOrL, corL, setRecordOption);
		}

		/// <summary>
		/// Same shape as the quote option: the leading keyword token is always present, and the
		/// null none flag falls back to fLTrimSetRecordOptionNoneDefaultValue to decide whether
		/// NONE is added. The keyword and p literal are wrapped with Option.New.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLTrimSetRecordOption FLTrimSetRecordOption(bool? none = default(bool?), TdsFLTrimSetRecordKeyword keyword = default(TdsFLTrimSetRecordKeyword), TdsLiteralExpr p = default(TdsLiteralExpr), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLTrimSetRecordOption(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Trim, comments), ((none??fLTrimSetRecordOptionNoneDefaultValue) ? (Zenletia.Common.AST.Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.None, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty), Zenletia.Common.AST.Option.New<TdsFLTrimSetRecordKeyword>(keyword), Zenletia.Common.AST.Option.New<TdsLiteralExpr>(p));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLTrimSetRecordOption CreateFLTrimSetRecordOption(TdsKeyword trim, Zenletia.Common.AST.Option<TdsKeyword> none, Zenletia.Common.AST.Option<TdsFLTrimSetRecordKeyword> keyword, Zenletia.Common.AST.Option<TdsLiteralExpr> p)
		{
			return new TdsFLTrimSetRecordOption(trim, none, keyword, p);
		}

		/// <summary>
		/// The account id is placed after a comma built through Instance.Punctuator. That call
		/// gives a TdsPunctuator, unlike the TdsComma from Instance.Comma that other nodes here
		/// use, which is why CreateAcctid takes a punctuator.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsAcctid Acctid(TdsLiteralExpr acctId, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateAcctid(Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Comma, comments), acctId);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsAcctid CreateAcctid(TdsPunctuator comma, TdsLiteralExpr acctId)
		{
			return new TdsAcctid(comma, acctId);
		}

		/// <summary>
		/// The AXSMOD keyword precedes the required name; the optional init-string literal is
		/// wrapped with Option.New.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLAxsmod FLAxsmod(TdsIdent name, TdsLiteralExpr initString = default(TdsLiteralExpr), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLAxsmod(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Axsmod, comments), name, Zenletia.Common.AST.Option.New<TdsLiteralExpr>(initString));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLAxsmod CreateFLAxsmod(TdsKeyword axsmod, TdsIdent name, Zenletia.Common.AST.Option<TdsLiteralExpr> initString)
		{
			return new TdsFLAxsmod(axsmod, name, initString);
		}

		/// <summary>
		/// The three table names are required and go in as given. Tokens are arranged as BEGIN
		/// LOADING table ERRORFILES first-error-table comma second-error-table. The optional tail
		/// is NODROP, controlled by noDrop or, when that is null, by
		/// fLBeginLoadingNoDropDefaultValue, then the checkpoint-or-indicators node and the
		/// encryption node, both wrapped with Option.New.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLBeginLoading FLBeginLoading(TdsTableName tableName, TdsTableName errorTableName01, TdsTableName errorTableName02, bool? noDrop = default(bool?), TdsFLCheckPointOrIndicators checkPointOrIndicadors = default(TdsFLCheckPointOrIndicators), TdsFLDataEncryption dataEncryption = default(TdsFLDataEncryption), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLBeginLoading(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Begin, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Loading, comments), tableName, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorFiles, comments), errorTableName01, Instance.Comma(comments), errorTableName02, ((noDrop??fLBeginLoadingNoDropDefaultValue) ? (Zenletia.Common.AST.Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NoDrop, comments) : Zenletia.Common.AST.Option<TdsKeyword>.Empty), Zenletia.Common.AST.Option.New<TdsFLCheckPointOrIndicators>(checkPointOrIndicadors), Zenletia.Common.AST.Option.New<TdsFLDataEncryption>(dataEncryption));
		}

		/// <summary>
		/// Ten parts are stored in source order. The comma between the two error tables is a
		/// TdsComma, not a generic punctuator.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLBeginLoading CreateFLBeginLoading(TdsKeyword begin, TdsKeyword loading, TdsTableName tableName, TdsKeyword errorFiles, TdsTableName errorTableName01, TdsComma comma, TdsTableName errorTableName02, Zenletia.Common.AST.Option<TdsKeyword> noDrop, Zenletia.Common.AST.Option<TdsFLCheckPointOrIndicators> checkPointOrIndicadors, Zenletia.Common.AST.Option<TdsFLDataEncryption> dataEncryption)
		{
			return new TdsFLBeginLoading(begin, loading, tableName, errorFiles, errorTableName01, comma, errorTableName02, noDrop, checkPointOrIndicadors, dataEncryption);
		}

		/// <summary>
		/// The CHECKPOINT keyword is followed by an integer literal node supplied by the caller; no
		/// check here confirms that the literal is an integer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLCheckPoint FLCheckPoint(TdsLiteralExpr integer, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLCheckPoint(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Checkpoint, comments), integer);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLCheckPoint CreateFLCheckPoint(TdsKeyword checkpoint, TdsLiteralExpr integer)
		{
			return new TdsFLCheckPoint(checkpoint, integer);
		}

		/// <summary>
		/// Wraps a choice that is either a checkpoint node or a bare keyword node; the choice is
		/// built by the caller and passed through as is.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLCheckPointOrIndicators FLCheckPointOrIndicators(Zenletia.Common.AST.Choice<TdsFLCheckPoint,TdsKeyword> checkpointOrIndicators)
		{
			return CreateFLCheckPointOrIndicators(checkpointOrIndicators);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLCheckPointOrIndicators CreateFLCheckPointOrIndicators(Zenletia.Common.AST.Choice<TdsFLCheckPoint,TdsKeyword> checkpointOrIndicators)
		{
			return new TdsFLCheckPointOrIndicators(checkpointOrIndicators);
		}

		/// <summary>
		/// Single-keyword node built from CLEAR with the caller's comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLClear FLClear(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLClear(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Clear, comments));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLClear CreateFLClear(TdsKeyword clear)
		{
			return new TdsFLClear(clear);
		}

		/// <summary>
		/// The required value comes first in the parameters but last in the node. The comma and
		/// NULLIF tokens always lead. The Equals operator token goes between them and the value
		/// only when equals, or fLCommaNullIfEqualsDefaultValue if equals is null, is true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLCommaNullIf FLCommaNullIf(TdsIdent value, bool? equals = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLCommaNullIf(Instance.Comma(comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NullIf, comments), ((equals??fLCommaNullIfEqualsDefaultValue) ? (Zenletia.Common.AST.Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Equals, comments) : Zenletia.Common.AST.Option<TdsOperator>.Empty), value);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLCommaNullIf CreateFLCommaNullIf(TdsComma comma, TdsKeyword nullIf, Zenletia.Common.AST.Option<TdsOperator> equals, TdsIdent value)
		{
			return new TdsFLCommaNullIf(comma, nullIf, equals, value);
		}

		/// <summary>
		/// Wraps an existing shared encryption node so it can be used where a loading-specific
		/// encryption node is expected; no tokens are created.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLDataEncryption FLDataEncryption(TdsCommonDataEncryption dataEncryption)
		{
			return CreateFLDataEncryption(dataEncryption);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLDataEncryption CreateFLDataEncryption(TdsCommonDataEncryption dataEncryption)
		{
			return new TdsFLDataEncryption(dataEncryption);
		}

		/// <summary>
		/// The DATEFORM keyword token is paired with a date-form keyword node the caller already
		/// built, so only the first token gets the comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLDateForm FLDateForm(TdsFLDateFormKeyword integerDateOrAnsidate, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLDateForm(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.DateForm, comments), integerDateOrAnsidate);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLDateForm CreateFLDateForm(TdsKeyword dateForm, TdsFLDateFormKeyword integerDateOrAnsidate)
		{
			return new TdsFLDateForm(dateForm, integerDateOrAnsidate);
		}

		/// <summary>
		/// No tokens are created, so there is no comments argument. The defining keyword node is
		/// required, and the field-name sequence and assignment are each wrapped with Option.New as
		/// passed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLDefineStatement FLDefineStatement(TdsFLDefineKeyword defineKeyword, TdsFLFieldNameSequence fieldNameSequence = default(TdsFLFieldNameSequence), TdsFLDefineAssign defineAssign = default(TdsFLDefineAssign))
		{
			return CreateFLDefineStatement(defineKeyword, Zenletia.Common.AST.Option.New<TdsFLFieldNameSequence>(fieldNameSequence), Zenletia.Common.AST.Option.New<TdsFLDefineAssign>(defineAssign));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLDefineStatement CreateFLDefineStatement(TdsFLDefineKeyword defineKeyword, Zenletia.Common.AST.Option<TdsFLFieldNameSequence> fieldNameSequence, Zenletia.Common.AST.Option<TdsFLDefineAssign> defineAssign)
		{
			return new TdsFLDefineStatement(defineKeyword, fieldNameSequence, defineAssign);
		}

		/// <summary>
		/// Wraps a prebuilt choice between a keyword and a literal expression without inspecting
		/// it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLDelimiterOrLiteral FLDelimiterOrLiteral(Zenletia.Common.AST.Choice<TdsKeyword,TdsLiteralExpr> delimiterOrL)
		{
			return CreateFLDelimiterOrLiteral(delimiterOrL);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLDelimiterOrLiteral CreateFLDelimiterOrLiteral(Zenletia.Common.AST.Choice<TdsKeyword,TdsLiteralExpr> delimiterOrL)
		{
			return new TdsFLDelimiterOrLiteral(delimiterOrL);
		}

		/// <summary>
		/// Builds the closing counterpart of FLBeginLoading: an END keyword token followed by
		/// LOADING, both sharing the comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLEndLoading FLEndLoading(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
		{
			return CreateFLEndLoading(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.End_, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Loading, comments));
		}

		/// <summary>
		/// Stores the two keyword tokens in source order, END first and then LOADING.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLEndLoading CreateFLEndLoading(TdsKeyword end_, TdsKeyword loading)
		{
			return new TdsFLEndLoading(end_, loading);
		}
	}
}
