/*
 * Builds syntax-tree nodes for script statements from compact arguments, as part of the TdsEmit
 * emitter that extends Emit. Each public builder resolves every nullable bool flag against an
 * instance default field. It turns each enabled flag into a keyword or operator token made through
 * Instance and tagged with the caller's comments, always creates the statement's required
 * keywords, and hands the results to an internal Create method. Each Create method only forwards
 * its arguments, in the same positional order, to the node's constructor, so the public layer
 * holds all defaulting and token creation.
 */
namespace Miberia.T12Data.Script.Ast;

using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

public partial class TdsEmit : Emit
{
	/// <summary>
	/// Builds a report-align node. Each flag left null takes its matching reportAlign…DefaultValue
	/// field, so with all three defaults false, ReportAlign() creates only the ReportAlign keyword
	/// token, while ReportAlign(point: true) also fills the first slot with a Point operator.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsReportAlign ReportAlign(
		bool? point = null, 
		bool? set = null, 
		bool? reportAlignParameter = null, 
		Comments comments = null)
	{
		// Arguments are evaluated left to right, so Instance is asked for tokens in slot order.
		// The ReportAlign keyword is created unconditionally, and every token made in this call
		// receives the same comments value.
		return this.CreateReportAlign(
			(point != null ? point.Value : this.reportAlignPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.reportAlignSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.ReportAlign, comments),
			(reportAlignParameter != null ? reportAlignParameter.Value : this.reportAlignReportAlignParameterDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.ReportAlignParameter, comments) : Option<TdsKeyword>.Empty
		);
	}

	/// <summary>
	/// Raw construction path that takes already-built tokens and applies no defaults, so callers
	/// inside the assembly must pass Option.Empty themselves for absent parts.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsReportAlign CreateReportAlign(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword reportAlign, 
		Option<TdsKeyword> reportAlignParameter)
	{
		return new TdsReportAlign(
			point,
			set,
			reportAlign,
			reportAlignParameter
		);
	}
	
	/// <summary>
	/// Same flag-to-token scheme as ReportAlign, with OnOrOff as the trailing optional keyword. For
	/// example, RetCancel(set: true, onOrOff: false) gives Set, RetCancel and an empty last slot
	/// whatever those two default fields hold, while point still falls back to
	/// retCancelPointDefaultValue.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsRetCancel RetCancel(
		bool? point = null, 
		bool? set = null, 
		bool? onOrOff = null, 
		Comments comments = null)
	{
		return this.CreateRetCancel(
			(point != null ? point.Value : this.retCancelPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.retCancelSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.RetCancel, comments),
			(onOrOff != null ? onOrOff.Value : this.retCancelOnOrOffDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty
		);
	}

	/// <summary>
	/// set and onOrOff share the type Option&lt;TdsKeyword&gt;, so swapping them would still
	/// compile; only their position keeps each token in its own constructor slot.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsRetCancel CreateRetCancel(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword retCancel, 
		Option<TdsKeyword> onOrOff)
	{
		return new TdsRetCancel(
			point,
			set,
			retCancel,
			onOrOff
		);
	}
	
	/// <summary>
	/// retLimitParameterN1 has no default, so it comes first and must be given positionally before
	/// any named flags. Only point and set are resolved against default fields, and the second
	/// parameter node is optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsRetLimit RetLimit(
		Choice<TdsAtom, TdsLiteral> retLimitParameterN1, 
		bool? point = null, 
		bool? set = null, 
		TdsRetLimitParameter retLimitParameterN2 = null, 
		Comments comments = null)
	{
		// The second parameter node is not checked here; it goes straight to Option.New, so how a
		// null argument is stored is decided there.
		return this.CreateRetLimit(
			(point != null ? point.Value : this.retLimitPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.retLimitSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.RetLimit, comments),
			retLimitParameterN1,
			Option.New<TdsRetLimitParameter>(retLimitParameterN2)
		);
	}

	/// <summary>
	/// The required Choice sits between the RetLimit keyword and the optional second parameter,
	/// matching the constructor's order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsRetLimit CreateRetLimit(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword retLimit, 
		Choice<TdsAtom, TdsLiteral> retLimitParameterN1, 
		Option<TdsRetLimitParameter> retLimitParameterN2)
	{
		return new TdsRetLimit(
			point,
			set,
			retLimit,
			retLimitParameterN1,
			retLimitParameterN2
		);
	}
	
	/// <summary>
	/// Wraps a single operator-or-literal choice for use as RetLimit's optional second argument. It
	/// takes no comments and no flags, so no tokens are created on this path.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsRetLimitParameter RetLimitParameter(
		Choice<TdsOperator, TdsLiteral> n2)
	{
		return this.CreateRetLimitParameter(n2);
	}

	[ExcludeFromCodeCoverage]
	internal TdsRetLimitParameter CreateRetLimitParameter(
		Choice<TdsOperator, TdsLiteral> n2)
	{
		return new TdsRetLimitParameter(
			n2
		);
	}
	
	/// <summary>
	/// Identical in shape to RetCancel apart from the Retry keyword and its own three default
	/// fields, so a change to one builder's defaults does not affect the other.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsRetry Retry(
		bool? point = null, 
		bool? set = null, 
		bool? onOrOff = null, 
		Comments comments = null)
	{
		return this.CreateRetry(
			(point != null ? point.Value : this.retryPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.retrySetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Retry, comments),
			(onOrOff != null ? onOrOff.Value : this.retryOnOrOffDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty
		);
	}

	[ExcludeFromCodeCoverage]
	internal TdsRetry CreateRetry(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword retry, 
		Option<TdsKeyword> onOrOff)
	{
		return new TdsRetry(
			point,
			set,
			retry,
			onOrOff
		);
	}
	
	/// <summary>
	/// The title literal is required and passed through unwrapped, so unlike the optional literals
	/// in Separator or Sessions, this slot is not an Option. It follows the optional point and set
	/// tokens and the RTitle keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsRTitle RTitle(
		TdsLiteral rTitleParameters, 
		bool? point = null, 
		bool? set = null, 
		Comments comments = null)
	{
		return this.CreateRTitle(
			(point != null ? point.Value : this.rTitlePointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.rTitleSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.RTitle, comments),
			rTitleParameters
		);
	}

	/// <summary>
	/// Four slots are forwarded unchanged; rTitleParameters is the only slot without an Option
	/// wrapper.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsRTitle CreateRTitle(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword rTitle, 
		TdsLiteral rTitleParameters)
	{
		return new TdsRTitle(
			point,
			set,
			rTitle,
			rTitleParameters
		);
	}
	
	/// <summary>
	/// Run has no Set slot. The Run keyword follows point, then come an optional RunCommand
	/// keyword, an optional Equals operator, and optional path and skip nodes. For example,
	/// Run(runCommand: true, equals: true, filename: p) fills every slot but point unless
	/// runPointDefaultValue is true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsRun Run(
		bool? point = null, 
		bool? runCommand = null, 
		bool? equals = null, 
		TdsPath filename = null, 
		TdsSkip skip = null, 
		Comments comments = null)
	{
		// The flag-controlled tokens are created only when their resolved flag is true; filename
		// and skip are wrapped without inspection.
		return this.CreateRun(
			(point != null ? point.Value : this.runPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Run, comments),
			(runCommand != null ? runCommand.Value : this.runRunCommandDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.RunCommand, comments) : Option<TdsKeyword>.Empty,
			(equals != null ? equals.Value : this.runEqualsDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Equals, comments) : Option<TdsOperator>.Empty,
			Option.New<TdsPath>(filename),
			Option.New<TdsSkip>(skip)
		);
	}

	/// <summary>
	/// point and equals are both Option&lt;TdsOperator&gt;, so swapping them in a call would still
	/// compile; position alone keeps Point first and Equals fourth.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsRun CreateRun(
		Option<TdsOperator> point, 
		TdsKeyword run, 
		Option<TdsKeyword> runCommand, 
		Option<TdsOperator> equals, 
		Option<TdsPath> filename, 
		Option<TdsSkip> skip)
	{
		return new TdsRun(
			point,
			run,
			runCommand,
			equals,
			filename,
			skip
		);
	}
	
	/// <summary>
	/// The column-separator literal is the only non-flag input and sits between the Separator
	/// keyword and the optional All keyword. With every default false and no literal, the Separator
	/// keyword is the only token created here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSeparator Separator(
		bool? point = null, 
		bool? set = null, 
		TdsLiteral columSeparator = null, 
		bool? all = null, 
		Comments comments = null)
	{
		return this.CreateSeparator(
			(point != null ? point.Value : this.separatorPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.separatorSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Separator, comments),
			Option.New<TdsLiteral>(columSeparator),
			(all != null ? all.Value : this.separatorAllDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.All, comments) : Option<TdsKeyword>.Empty
		);
	}

	/// <summary>
	/// Forwards five slots; point, set and all are flag results, and columSeparator is the caller's
	/// literal.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsSeparator CreateSeparator(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword separator, 
		Option<TdsLiteral> columSeparator, 
		Option<TdsKeyword> all)
	{
		return new TdsSeparator(
			point,
			set,
			separator,
			columSeparator,
			all
		);
	}
	
	/// <summary>
	/// Two required keywords, Session then Charset, are created on every call, followed by the
	/// optional charset value literal.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSessionCharset SessionCharset(
		bool? point = null, 
		bool? set = null, 
		TdsLiteral value = null, 
		Comments comments = null)
	{
		return this.CreateSessionCharset(
			(point != null ? point.Value : this.sessionCharsetPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.sessionCharsetSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Session, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Charset, comments),
			Option.New<TdsLiteral>(value)
		);
	}

	[ExcludeFromCodeCoverage]
	internal TdsSessionCharset CreateSessionCharset(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword session, 
		TdsKeyword charset, 
		Option<TdsLiteral> value)
	{
		return new TdsSessionCharset(
			point,
			set,
			session,
			charset,
			value
		);
	}
	
	/// <summary>
	/// bufferLength is a required keyword-or-literal choice that is placed last in the node, yet it
	/// is declared first so that the optional flags can follow it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSessionRespbuflen SessionRespbuflen(
		Choice<TdsKeyword, TdsLiteral> bufferLength, 
		bool? point = null, 
		bool? set = null, 
		Comments comments = null)
	{
		return this.CreateSessionRespbuflen(
			(point != null ? point.Value : this.sessionRespbuflenPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.sessionRespbuflenSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Session, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.RespBufLen, comments),
			bufferLength
		);
	}

	/// <summary>
	/// The Session and RespBufLen keywords arrive as separate required slots ahead of the
	/// buffer-length choice.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsSessionRespbuflen CreateSessionRespbuflen(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword session, 
		TdsKeyword respBufLen, 
		Choice<TdsKeyword, TdsLiteral> bufferLength)
	{
		return new TdsSessionRespbuflen(
			point,
			set,
			session,
			respBufLen,
			bufferLength
		);
	}
	
	/// <summary>
	/// Uses the single Sessions keyword rather than the Session pair used by the session-prefixed
	/// builders, followed by an optional value literal.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSessions Sessions(
		bool? point = null, 
		bool? set = null, 
		TdsLiteral value = null, 
		Comments comments = null)
	{
		return this.CreateSessions(
			(point != null ? point.Value : this.sessionsPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.sessionsSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Sessions, comments),
			Option.New<TdsLiteral>(value)
		);
	}

	/// <summary>
	/// Forwards four slots; value stays an Option because the caller may omit it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsSessions CreateSessions(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword sessions, 
		Option<TdsLiteral> value)
	{
		return new TdsSessions(
			point,
			set,
			sessions,
			value
		);
	}
	
	/// <summary>
	/// Takes no value from the caller. The Session, SqlFlag and Value keywords are always created,
	/// so nodes from this builder differ only in the point and set slots.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSessionSqlflag SessionSqlflag(
		bool? point = null, 
		bool? set = null, 
		Comments comments = null)
	{
		return this.CreateSessionSqlflag(
			(point != null ? point.Value : this.sessionSqlflagPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.sessionSqlflagSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Session, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.SqlFlag, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Value, comments)
		);
	}

	/// <summary>
	/// All three keyword slots are required, which is why only point and set are Options.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsSessionSqlflag CreateSessionSqlflag(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword session, 
		TdsKeyword sqlFlag, 
		TdsKeyword value)
	{
		return new TdsSessionSqlflag(
			point,
			set,
			session,
			sqlFlag,
			value
		);
	}
	
	/// <summary>
	/// Same shape as SessionSqlflag, with Transaction in place of SqlFlag and again a fixed
	/// trailing Value keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSessionTransaction SessionTransaction(
		bool? point = null, 
		bool? set = null, 
		Comments comments = null)
	{
		return this.CreateSessionTransaction(
			(point != null ? point.Value : this.sessionTransactionPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.sessionTransactionSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Session, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Transaction, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Value, comments)
		);
	}

	/// <summary>
	/// Forwards the two flag slots and three required keywords in constructor order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsSessionTransaction CreateSessionTransaction(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword session, 
		TdsKeyword transaction, 
		TdsKeyword value)
	{
		return new TdsSessionTransaction(
			point,
			set,
			session,
			transaction,
			value
		);
	}
	
	/// <summary>
	/// Pairs the Session and Tworespbufs keywords with a flag-controlled OnOrOff keyword, unlike
	/// SessionSqlflag, whose trailing keyword is unconditional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSessionTworespbufs SessionTworespbufs(
		bool? point = null, 
		bool? set = null, 
		bool? onOrOff = null, 
		Comments comments = null)
	{
		return this.CreateSessionTworespbufs(
			(point != null ? point.Value : this.sessionTworespbufsPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.sessionTworespbufsSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Session, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Tworespbufs, comments),
			(onOrOff != null ? onOrOff.Value : this.sessionTworespbufsOnOrOffDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty
		);
	}

	/// <summary>
	/// onOrOff is the only optional slot after the required keywords; its presence comes entirely
	/// from the resolved flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsSessionTworespbufs CreateSessionTworespbufs(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsKeyword session, 
		TdsKeyword tworespbufs, 
		Option<TdsKeyword> onOrOff)
	{
		return new TdsSessionTworespbufs(
			point,
			set,
			session,
			tworespbufs,
			onOrOff
		);
	}
	
	/// <summary>
	/// name and value are required nodes, and the flag-controlled To keyword sits between them.
	/// Apart from the optional Set keyword, no statement keyword is created. SetVariable(n, v, to:
	/// true) yields n, To, v, with the point and set slots decided by the default fields.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSetVariable SetVariable(
		TdsIdent name, 
		TdsExpr value, 
		bool? point = null, 
		bool? set = null, 
		bool? to = null, 
		Comments comments = null)
	{
		return this.CreateSetVariable(
			(point != null ? point.Value : this.setVariablePointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			(set != null ? set.Value : this.setVariableSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty,
			name,
			(to != null ? to.Value : this.setVariableToDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.To, comments) : Option<TdsKeyword>.Empty,
			value
		);
	}

	/// <summary>
	/// The identifier and expression are passed through as given; only point, set and to are
	/// Options.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsSetVariable CreateSetVariable(
		Option<TdsOperator> point, 
		Option<TdsKeyword> set, 
		TdsIdent name, 
		Option<TdsKeyword> to, 
		TdsExpr value)
	{
		return new TdsSetVariable(
			point,
			set,
			name,
			to,
			value
		);
	}
	
	/// <summary>
	/// Consults no default fields and has no point or set flags. The Severity keyword is always
	/// created and sits between an optional leading parameter node and an optional literal.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSeverity Severity(
		TdsSeverityParameter severityParameter = null, 
		TdsLiteral n = null, 
		Comments comments = null)
	{
		// Both optional inputs go to Option.New without checks; only the keyword depends on
		// comments.
		return this.CreateSeverity(
			Option.New<TdsSeverityParameter>(severityParameter),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Severity, comments),
			Option.New<TdsLiteral>(n)
		);
	}

	[ExcludeFromCodeCoverage]
	internal TdsSeverity CreateSeverity(
		Option<TdsSeverityParameter> severityParameter, 
		TdsKeyword severity, 
		Option<TdsLiteral> n)
	{
		return new TdsSeverity(
			severityParameter,
			severity,
			n
		);
	}
	
	/// <summary>
	/// The error code may be a literal, an error-number parameter node or a keyword. The choice is
	/// stored as given, without comments or extra tokens.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSeverityParameter SeverityParameter(
		Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode)
	{
		return this.CreateSeverityParameter(errorCode);
	}

	[ExcludeFromCodeCoverage]
	internal TdsSeverityParameter CreateSeverityParameter(
		Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode)
	{
		return new TdsSeverityParameter(
			errorCode
		);
	}
	
	/// <summary>
	/// A null sequence is replaced by Sequence.Empty before forwarding, so the Create step can read
	/// IsEmpty without a null check. SeveritySequence() with no argument therefore takes the empty
	/// branch below.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsSeveritySequence SeveritySequence(
		Sequence<TdsSeverity, TdsComma> severityPunctuator = null)
	{
		return this.CreateSeveritySequence(
			severityPunctuator is null ? Sequence<TdsSeverity, TdsComma>.Empty : severityPunctuator
		);
	}

	/// <summary>
	/// Chooses between two constructor overloads depending on whether the sequence has any
	/// elements.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsSeveritySequence CreateSeveritySequence(
		Sequence<TdsSeverity, TdsComma> severityPunctuator)
	{
		// Both operands test the same property, so the branch is taken exactly when the sequence
		// is empty.
		if ((severityPunctuator.IsEmpty && (severityPunctuator.IsEmpty)))
		{
			// For an empty sequence, a default-constructed LocationInfo is created and passed by
			// reference to a separate constructor overload.
			LocationInfo __snippetEntryInfo = new LocationInfo();
			return new TdsSeveritySequence(
				severityPunctuator, ref __snippetEntryInfo
			);
		}
		
		// A non-empty sequence uses the plain overload with no LocationInfo argument.
		return new TdsSeveritySequence(
			severityPunctuator
		);
	}
	
	/// <summary>
	/// Smallest builder here: only the point flag and the always-present Show keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsShow Show(
		bool? point = null, 
		Comments comments = null)
	{
		return this.CreateShow(
			(point != null ? point.Value : this.showPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Show, comments)
		);
	}

	[ExcludeFromCodeCoverage]
	internal TdsShow CreateShow(
		Option<TdsOperator> point, 
		TdsKeyword show)
	{
		return new TdsShow(
			point,
			show
		);
	}
	
	/// <summary>
	/// Show and Controls are both required keywords. OptionalCMD and CMD are independent flags with
	/// their own default fields, so both, either or neither may be present.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsShowControls ShowControls(
		bool? point = null, 
		bool? optionalCMD = null, 
		bool? cMD = null, 
		Comments comments = null)
	{
		return this.CreateShowControls(
			(point != null ? point.Value : this.showControlsPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Show, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Controls, comments),
			(optionalCMD != null ? optionalCMD.Value : this.showControlsOptionalCMDDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.OptionalCMD, comments) : Option<TdsKeyword>.Empty,
			(cMD != null ? cMD.Value : this.showControlsCMDDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.CMD, comments) : Option<TdsKeyword>.Empty
		);
	}

	/// <summary>
	/// optionalCMD and cMD share a type, so their order in this call is what keeps each token in
	/// its slot.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsShowControls CreateShowControls(
		Option<TdsOperator> point, 
		TdsKeyword show, 
		TdsKeyword controls, 
		Option<TdsKeyword> optionalCMD, 
		Option<TdsKeyword> cMD)
	{
		return new TdsShowControls(
			point,
			show,
			controls,
			optionalCMD,
			cMD
		);
	}
	
	/// <summary>
	/// Like ShowControls, with ErrorMap as the second required keyword and no trailing flags, so
	/// only point can vary.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsShowErrorMap ShowErrorMap(
		bool? point = null, 
		Comments comments = null)
	{
		return this.CreateShowErrorMap(
			(point != null ? point.Value : this.showErrorMapPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Show, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.ErrorMap, comments)
		);
	}

	/// <summary>
	/// Forwards three slots; point is the only Option.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsShowErrorMap CreateShowErrorMap(
		Option<TdsOperator> point, 
		TdsKeyword show, 
		TdsKeyword errorMap)
	{
		return new TdsShowErrorMap(
			point,
			show,
			errorMap
		);
	}
	
}
