/*
 * Builds immutable syntax-tree nodes for a script language through one shared factory object. Each
 * public method fills in what the caller left out: null sequences become empty ones, optional
 * nodes go through Option.New, nested parts are built through Instance, and keyword tokens are
 * created with the caller's comments. It then calls an internal Create method that only runs the
 * node constructor. Leaf tokens (keywords, punctuators, identifiers, text and enum kinds) are
 * built directly, with metadata from Emit.CreateEmitMetadata for OrasLanguageServices.Instance.
 * Three boolean fields, read when a bool? argument is null, decide whether an optional keyword or
 * punctuator token is emitted.
 */
namespace Miberia.Ora.Script.Ast
{
	using Zenletia.Common.AST;
	using System.Diagnostics.CodeAnalysis;
	using Ansi = Miberia.AnsiSql.AST;
	using SnowFlake.Common.Script.Ast;

	public partial class OrasEmit: Zenletia.Common.AST.Emit
	{
		/// <summary>
		/// The single shared factory. Methods below call Instance rather than this to build
		/// defaulted children and keyword tokens, so every defaulted part comes from this one
		/// object.
		/// </summary>
		public static readonly OrasEmit Instance = new();

		/// <summary>
		/// Read by AssignmentStatement when its assign argument is null. It is initialised to
		/// false, so leaving out the argument omits the assignment punctuator.
		/// </summary>
		bool assignmentStatementAssignDefaultValue = default;
		/// <summary>
		/// Fallback for PackageBodyOption when body is null. It starts at false, so the Body
		/// keyword is left out unless the caller asks for it.
		/// </summary>
		bool packageBodyOptionBodyDefaultValue = default;
		/// <summary>
		/// Fallback for TypeBodyOption when body is null. It starts at false, exactly like the
		/// package field above.
		/// </summary>
		bool typeBodyOptionBodyDefaultValue = default;

		/// <summary>
		/// Private, so code outside the class reaches the factory only through Instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private OrasEmit()
		{
		}

		/// <summary>
		/// Wraps an Ansi declaration item that already includes its semicolon into a script-level
		/// statement node. No defaults apply and no keyword is created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasDeclarationItemStat DeclarationItemStat(Ansi::SqlDeclarationItemWithSemiColon itemDeclaration)
			=> CreateDeclarationItemStat(itemDeclaration);

		/// <summary>
		/// The public methods resolve defaults and build keyword tokens first, then call an
		/// internal Create method like this one. The Create method only runs the constructor with
		/// fully resolved arguments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasDeclarationItemStat CreateDeclarationItemStat(Ansi::SqlDeclarationItemWithSemiColon itemDeclaration)
			=> new(itemDeclaration);

		/// <summary>
		/// When wrappedBody is null, a body is built through WrappedBody(): a Wrapped keyword with
		/// default comments and no wrapped lines. The element therefore always has a body.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasCreateWrappedElement CreateWrappedElement(Ora.Sql.Ast.OraCreateWrappedElement declaration, OrasWrappedBody? wrappedBody = default)
			=> CreateCreateWrappedElement(declaration, wrappedBody ?? Instance.WrappedBody());

		/// <summary>
		/// Expects a non-null body, which the public method above always supplies.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasCreateWrappedElement CreateCreateWrappedElement(Ora.Sql.Ast.OraCreateWrappedElement declaration, OrasWrappedBody wrappedBody)
			=> new(declaration, wrappedBody);

		/// <summary>
		/// An empty statement is nothing but its termination token. No keyword is added.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasEmptyStat EmptyStat(OrasStatementTermination termination)
			=> CreateEmptyStat(termination);

		[ExcludeFromCodeCoverage]
		internal OrasEmptyStat CreateEmptyStat(OrasStatementTermination termination)
			=> new(termination);

		/// <summary>
		/// The termination is optional. The possibly-null argument goes to Option.New, so the
		/// constructor always receives an Option instead of a nullable reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasStatWithTermination StatWithTermination(IScriptTopLevelElement stat
			, OrasStatementTermination? statTermination = default)
			=> CreateStatWithTermination(stat, Option.New(statTermination));

		/// <summary>
		/// Takes the termination already wrapped, so the constructor handles the present and absent
		/// cases through one parameter type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasStatWithTermination CreateStatWithTermination(IScriptTopLevelElement stat
			, Option<OrasStatementTermination> statTermination)
			=> new(stat, statTermination);

		/// <summary>
		/// A null stats argument becomes Sequence&lt;IScriptStat&gt;.Empty, so Unit() with no
		/// argument yields a unit holding no statements.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasUnit Unit(Sequence<IScriptStat>? stats = default)
			=> CreateUnit(stats ?? Sequence<IScriptStat>.Empty);

		/// <summary>
		/// Picks one of two constructor overloads depending on whether the statement sequence has
		/// any entries.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasUnit CreateUnit(Sequence<IScriptStat> stats)
		{
			// Example: Unit() arrives here with the empty sequence and takes this branch; a
			// sequence of two statements skips it.
			if (stats.IsEmpty)
			{
				// A default-constructed LocationInfo is made as a local because that constructor
				// overload takes the location by ref.
				var location = new LocationInfo();
				return new(stats, ref location);
			}
			// Non-empty input uses the overload that receives no explicit location.
			return new(stats);
		}

		/// <summary>
		/// The Wrapped keyword is always created here and carries the caller's comments. A null
		/// wrappedLines becomes an empty sequence, so WrappedBody() yields the keyword alone.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasWrappedBody WrappedBody(Sequence<OrasWrappedLineCompound>? wrappedLines = default
			, Comments comments = default)
			=> CreateWrappedBody(Instance.Keyword(Ast.Keyword.Wrapped, comments)
				, wrappedLines ?? Sequence<OrasWrappedLineCompound>.Empty);

		/// <summary>
		/// Receives the keyword token already built, so its comments are fixed before the node is
		/// constructed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasWrappedBody CreateWrappedBody(OrasKeyword wrapped, Sequence<OrasWrappedLineCompound> wrappedLines)
			=> new(wrapped, wrappedLines);

		/// <summary>
		/// Wraps one wrapped-line token in the compound node type that a wrapped body holds in its
		/// sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasWrappedLineCompound WrappedLineCompound(OrasWrappedLine wrapped)
			=> CreateWrappedLineCompound(wrapped);

		[ExcludeFromCodeCoverage]
		internal OrasWrappedLineCompound CreateWrappedLineCompound(OrasWrappedLine wrapped)
			=> new(wrapped);
	}

	public partial class OrasEmit
	{
		/// <summary>
		/// Holds a format clause built by FormatClause; this wrapper adds no keyword of its own.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAcceptFormatOption AcceptFormatOption(OrasFormatClause format)
			=> CreateAcceptFormatOption(format);

		[ExcludeFromCodeCoverage]
		internal OrasAcceptFormatOption CreateAcceptFormatOption(OrasFormatClause format)
			=> new(format);

		/// <summary>
		/// Builds the Prompt keyword with the caller's comments and pairs it with the literal text.
		/// The comments attach to the keyword token, not to the text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAcceptPromptClause AcceptPromptClause(OrasLiteralExpr text, Comments comments = default)
			=> CreateAcceptPromptClause(Instance.Keyword(Ast.Keyword.Prompt, comments), text);

		[ExcludeFromCodeCoverage]
		internal OrasAcceptPromptClause CreateAcceptPromptClause(OrasKeyword prompt, OrasLiteralExpr text)
			=> new(prompt, text);

		/// <summary>
		/// Holds a data-type token produced by AcceptDataTypeOption further down.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasDataTypeOption DataTypeOption(OrasAcceptDataTypeOption dataType)
			=> CreateDataTypeOption(dataType);

		[ExcludeFromCodeCoverage]
		internal OrasDataTypeOption CreateDataTypeOption(OrasAcceptDataTypeOption dataType)
			=> new(dataType);

		[ExcludeFromCodeCoverage]
		public OrasDefaultClause DefaultClause(OrasLiteralExpr text, Comments comments = default)
			=> CreateDefaultClause(Instance.Keyword(Ast.Keyword.Default, comments), text);

		[ExcludeFromCodeCoverage]
		internal OrasDefaultClause CreateDefaultClause(OrasKeyword @default, OrasLiteralExpr text)
			=> new(@default, text);

		/// <summary>
		/// Takes nothing but comments, because the node consists of the Hide keyword alone.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasHideClause HideClause(Comments comments = default)
			=> CreateHideClause(Instance.Keyword(Ast.Keyword.Hide, comments));

		[ExcludeFromCodeCoverage]
		internal OrasHideClause CreateHideClause(OrasKeyword hide)
			=> new(hide);

		/// <summary>
		/// The choice holds either a complete prompt clause or a bare keyword token. Nothing is
		/// created here, so the caller builds whichever alternative applies.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasPromptOption PromptOption(Choice<OrasAcceptPromptClause, OrasKeyword> noprompt)
			=> CreatePromptOption(noprompt);

		[ExcludeFromCodeCoverage]
		internal OrasPromptOption CreatePromptOption(Choice<OrasAcceptPromptClause, OrasKeyword> noprompt)
			=> new(noprompt);

		/// <summary>
		/// Holds an alias clause built by AliasClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAttributeAliasOption AttributeAliasOption(OrasAliasClause alias)
			=> CreateAttributeAliasOption(alias);

		[ExcludeFromCodeCoverage]
		internal OrasAttributeAliasOption CreateAttributeAliasOption(OrasAliasClause alias)
			=> new(alias);

		/// <summary>
		/// Omitting clear builds a fresh ClearClause through Instance. AttributeClearOption()
		/// therefore still contains a Clear keyword token with default comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAttributeClearOption AttributeClearOption(OrasClearClause? clear = null)
			=> CreateAttributeClearOption(clear ?? Instance.ClearClause());

		[ExcludeFromCodeCoverage]
		internal OrasAttributeClearOption CreateAttributeClearOption(OrasClearClause clear)
			=> new(clear);

		/// <summary>
		/// The format, like and on/off attribute options below are thin wrappers around clauses
		/// built elsewhere in this class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAttributeFormatOption AttributeFormatOption(OrasFormatClause format)
			=> CreateAttributeFormatOption(format);

		[ExcludeFromCodeCoverage]
		internal OrasAttributeFormatOption CreateAttributeFormatOption(OrasFormatClause format)
			=> new(format);

		[ExcludeFromCodeCoverage]
		public OrasAttributeLikeOption AttributeLikeOption(OrasLikeClause like)
			=> CreateAttributeLikeOption(like);

		[ExcludeFromCodeCoverage]
		internal OrasAttributeLikeOption CreateAttributeLikeOption(OrasLikeClause like)
			=> new(like);

		[ExcludeFromCodeCoverage]
		public OrasAttributeOnOffOption AttributeOnOffOption(OrasOnOffClause onOff)
			=> CreateAttributeOnOffOption(onOff);

		[ExcludeFromCodeCoverage]
		internal OrasAttributeOnOffOption CreateAttributeOnOffOption(OrasOnOffClause onOff)
			=> new(onOff);

		/// <summary>
		/// Wraps a break keyword token, built by BreakKeyword, as the duplicates action.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasDuplicatesAction DuplicatesAction(OrasBreakKeyword value)
			=> CreateDuplicatesAction(value);

		[ExcludeFromCodeCoverage]
		internal OrasDuplicatesAction CreateDuplicatesAction(OrasBreakKeyword value)
			=> new(value);

		/// <summary>
		/// Parameter order differs from the Create method. Here skipValue is required and comes
		/// first, and the optional skip keyword comes last so it can default. CreateSkipAction
		/// takes them in the reverse order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasSkipAction SkipAction(Choice<OrasLiteralExpr, OrasBreakKeyword> skipValue
			, OrasBreakKeyword? skip = default)
			=> CreateSkipAction(Option.New(skip), skipValue);

		[ExcludeFromCodeCoverage]
		internal OrasSkipAction CreateSkipAction(Option<OrasBreakKeyword> skip, Choice<OrasLiteralExpr, OrasBreakKeyword> skipValue)
			=> new(skip, skipValue);

		/// <summary>
		/// The column options mirror the attribute options above one for one, each holding the same
		/// kind of clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasColumnAliasOption ColumnAliasOption(OrasAliasClause alias)
			=> CreateColumnAliasOption(alias);

		[ExcludeFromCodeCoverage]
		internal OrasColumnAliasOption CreateColumnAliasOption(OrasAliasClause alias)
			=> new(alias);

		/// <summary>
		/// As with AttributeClearOption, a null clear is replaced by a new ClearClause whose
		/// keyword has default comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasColumnClearOption ColumnClearOption(OrasClearClause? clear = null)
			=> CreateColumnClearOption(clear ?? Instance.ClearClause());

		[ExcludeFromCodeCoverage]
		internal OrasColumnClearOption CreateColumnClearOption(OrasClearClause clear)
			=> new(clear);

		[ExcludeFromCodeCoverage]
		public OrasColumnFormatOption ColumnFormatOption(OrasFormatClause format)
			=> CreateColumnFormatOption(format);

		[ExcludeFromCodeCoverage]
		internal OrasColumnFormatOption CreateColumnFormatOption(OrasFormatClause format)
			=> new(format);

		[ExcludeFromCodeCoverage]
		public OrasColumnLikeOption ColumnLikeOption(OrasLikeClause like)
			=> CreateColumnLikeOption(like);

		[ExcludeFromCodeCoverage]
		internal OrasColumnLikeOption CreateColumnLikeOption(OrasLikeClause like)
			=> new(like);

		[ExcludeFromCodeCoverage]
		public OrasColumnOnOffOption ColumnOnOffOption(OrasOnOffClause onOff)
			=> CreateColumnOnOffOption(onOff);

		[ExcludeFromCodeCoverage]
		internal OrasColumnOnOffOption CreateColumnOnOffOption(OrasOnOffClause onOff)
			=> new(onOff);

		/// <summary>
		/// Entmap keyword with the caller's comments, followed by an on/off token that the caller
		/// builds with OnOffKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasEntmapClause EntmapClause(OrasOnOffKeyword onOff, Comments comments = default)
			=> CreateEntmapClause(Instance.Keyword(Ast.Keyword.Entmap, comments), onOff);

		[ExcludeFromCodeCoverage]
		internal OrasEntmapClause CreateEntmapClause(OrasKeyword entmap, OrasOnOffKeyword onOff)
			=> new(entmap, onOff);

		/// <summary>
		/// The node is the Fold_After keyword token alone; FoldBeforeClause below has the same
		/// shape with Fold_Before.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasFoldAfterClause FoldAfterClause(Comments comments = default)
			=> CreateFoldAfterClause(Instance.Keyword(Ast.Keyword.Fold_After, comments));

		[ExcludeFromCodeCoverage]
		internal OrasFoldAfterClause CreateFoldAfterClause(OrasKeyword fold_After)
			=> new(fold_After);

		[ExcludeFromCodeCoverage]
		public OrasFoldBeforeClause FoldBeforeClause(Comments comments = default)
			=> CreateFoldBeforeClause(Instance.Keyword(Ast.Keyword.Fold_Before, comments));

		[ExcludeFromCodeCoverage]
		internal OrasFoldBeforeClause CreateFoldBeforeClause(OrasKeyword fold_Before)
			=> new(fold_Before);

		/// <summary>
		/// Heading keyword plus the literal text, with comments attached to the keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasHeadingClause HeadingClause(OrasLiteralExpr text, Comments comments = default)
			=> CreateHeadingClause(Instance.Keyword(Ast.Keyword.Heading, comments), text);

		[ExcludeFromCodeCoverage]
		internal OrasHeadingClause CreateHeadingClause(OrasKeyword heading, OrasLiteralExpr text)
			=> new(heading, text);

		/// <summary>
		/// Justify keyword followed by a position token built by PositionKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasJustifyClause JustifyClause(OrasPositionKeyword position, Comments comments = default)
			=> CreateJustifyClause(Instance.Keyword(Ast.Keyword.Justify, comments), position);

		[ExcludeFromCodeCoverage]
		internal OrasJustifyClause CreateJustifyClause(OrasKeyword justify, OrasPositionKeyword position)
			=> new(justify, position);

		/// <summary>
		/// Only the NewLine keyword token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasNewLineClause NewLineClause(Comments comments = default)
			=> CreateNewLineClause(Instance.Keyword(Ast.Keyword.NewLine, comments));

		[ExcludeFromCodeCoverage]
		internal OrasNewLineClause CreateNewLineClause(OrasKeyword newLine)
			=> new(newLine);

		/// <summary>
		/// New_Value keyword with a variable literal. OldValueClause below has the same shape with
		/// Old_Value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasNewValueClause NewValueClause(OrasLiteralExpr variable, Comments comments = default)
			=> CreateNewValueClause(Instance.Keyword(Ast.Keyword.New_Value, comments), variable);

		[ExcludeFromCodeCoverage]
		internal OrasNewValueClause CreateNewValueClause(OrasKeyword new_Value, OrasLiteralExpr variable)
			=> new(new_Value, variable);

		[ExcludeFromCodeCoverage]
		public OrasNullClause NullClause(OrasLiteralExpr text, Comments comments = default)
			=> CreateNullClause(Instance.Keyword(Ast.Keyword.Null, comments), text);

		[ExcludeFromCodeCoverage]
		internal OrasNullClause CreateNullClause(OrasKeyword @null, OrasLiteralExpr text)
			=> new(@null, text);

		[ExcludeFromCodeCoverage]
		public OrasOldValueClause OldValueClause(OrasLiteralExpr variable, Comments comments = default)
			=> CreateOldValueClause(Instance.Keyword(Ast.Keyword.Old_Value, comments), variable);

		[ExcludeFromCodeCoverage]
		internal OrasOldValueClause CreateOldValueClause(OrasKeyword old_Value, OrasLiteralExpr variable)
			=> new(old_Value, variable);

		/// <summary>
		/// The print token already encodes which print choice applies, so no extra keyword is
		/// created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasPrintOptionClause PrintOptionClause(OrasPrintKeyword printOrNoPrint)
			=> CreatePrintOptionClause(printOrNoPrint);

		[ExcludeFromCodeCoverage]
		internal OrasPrintOptionClause CreatePrintOptionClause(OrasPrintKeyword printOrNoPrint)
			=> new(printOrNoPrint);

		/// <summary>
		/// Like the print option, this wraps one token that already carries the wrapped or
		/// truncated choice.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasWrappedTruncatedClause WrappedTruncatedClause(OrasWrappedTruncatedKeyword wrappedOrTruncated)
			=> CreateWrappedTruncatedClause(wrappedOrTruncated);

		[ExcludeFromCodeCoverage]
		internal OrasWrappedTruncatedClause CreateWrappedTruncatedClause(OrasWrappedTruncatedKeyword wrappedOrTruncated)
			=> new(wrappedOrTruncated);
	}

	public partial class OrasEmit
	{
		/// <summary>
		/// The function keyword is required. The label is optional and is wrapped with Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasComputeFunctionOption ComputeFunctionOption(OrasFunctionKeyword function, OrasComputeLabelClause? label = null)
			=> CreateComputeFunctionOption(function, Option.New(label));

		[ExcludeFromCodeCoverage]
		internal OrasComputeFunctionOption CreateComputeFunctionOption(OrasFunctionKeyword function, Option<OrasComputeLabelClause> label)
			=> new(function, label);

		/// <summary>
		/// Label keyword with the caller's comments, then the label text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasComputeLabelClause ComputeLabelClause(OrasLiteralExpr text, Comments comments = default)
			=> CreateComputeLabelClause(Instance.Keyword(Ast.Keyword.Label, comments), text);

		[ExcludeFromCodeCoverage]
		internal OrasComputeLabelClause CreateComputeLabelClause(OrasKeyword label, OrasLiteralExpr text)
			=> new(label, text);

		/// <summary>
		/// A null expr becomes an empty sequence, so ComputeOfOption() is the Of keyword alone.
		/// ComputeOption relies on this for its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasComputeOfOption ComputeOfOption(Sequence<OrasLiteralExpr>? expr = null, Comments comments = default)
			=> CreateComputeOfOption(Instance.Keyword(Ast.Keyword.Of, comments), expr ?? Sequence<OrasLiteralExpr>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasComputeOfOption CreateComputeOfOption(OrasKeyword of, Sequence<OrasLiteralExpr> expr)
			=> new(of, expr);

		/// <summary>
		/// Same shape as ComputeOfOption, but with the On keyword and a sequence of report clauses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasComputeOnOption ComputeOnOption(Sequence<OrasComputeReportClause>? report = null, Comments comments = default)
			=> CreateComputeOnOption(Instance.Keyword(Ast.Keyword.On, comments), report ?? Sequence<OrasComputeReportClause>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasComputeOnOption CreateComputeOnOption(OrasKeyword on, Sequence<OrasComputeReportClause> report)
			=> new(@on, report);

		/// <summary>
		/// All three parts default. Example: ComputeOption() yields an empty function sequence, an
		/// Of keyword with no expressions and an On keyword with no report clauses, and each
		/// keyword has default comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasComputeOption ComputeOption(Sequence<OrasComputeFunctionOption>? function = null
			, OrasComputeOfOption? of = null
			, OrasComputeOnOption? on = null)
			=> CreateComputeOption(function ?? Sequence<OrasComputeFunctionOption>.Empty
				, of ?? Instance.ComputeOfOption()
				, on ?? Instance.ComputeOnOption());

		[ExcludeFromCodeCoverage]
		internal OrasComputeOption CreateComputeOption(Sequence<OrasComputeFunctionOption> function
			, OrasComputeOfOption of
			, OrasComputeOnOption on)
			=> new(function, of, on);

		/// <summary>
		/// The report target is either a literal or a keyword token, chosen by the caller.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasComputeReportClause ComputeReportClause(Choice<OrasLiteralExpr, OrasKeyword> report)
			=> CreateComputeReportClause(report);

		[ExcludeFromCodeCoverage]
		internal OrasComputeReportClause CreateComputeReportClause(Choice<OrasLiteralExpr, OrasKeyword> report)
			=> new(report);
	}

	public partial class OrasEmit
	{
		/// <summary>
		/// Accept keyword first, then the target variable, then the options; null options become an
		/// empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAccept Accept(OrasLiteralExpr variable
			, Sequence<OrasAcceptOption>? options = null
			, Comments comments = default)
			=> CreateAccept(Instance.Keyword(Ast.Keyword.Accept, comments), variable, options ?? Sequence<OrasAcceptOption>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasAccept CreateAccept(OrasKeyword accept, OrasLiteralExpr variable, Sequence<OrasAcceptOption> options)
			=> new(accept, variable, options);

		/// <summary>
		/// Alias keyword plus text. Both the attribute and the column alias options use it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAliasClause AliasClause(OrasLiteralExpr text, Comments comments = default)
			=> CreateAliasClause(Instance.Keyword(Ast.Keyword.Alias, comments), text);

		[ExcludeFromCodeCoverage]
		internal OrasAliasClause CreateAliasClause(OrasKeyword alias, OrasLiteralExpr text)
			=> new(alias, text);

		/// <summary>
		/// Append keyword followed by exactly one text argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAppend Append(OrasTextArgument arguments, Comments comments = default)
			=> CreateAppend(Instance.Keyword(Ast.Keyword.Append, comments), arguments);

		[ExcludeFromCodeCoverage]
		internal OrasAppend CreateAppend(OrasKeyword append, OrasTextArgument arguments)
			=> new(append, arguments);

		/// <summary>
		/// Creates three keyword tokens, Archive, Log and List, and passes the same comments value
		/// to each. Any comments given therefore appear on all three tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasArchiveLog ArchiveLog(Comments comments = default)
			=> CreateArchiveLog(Instance.Keyword(Ast.Keyword.Archive, comments)
				, Instance.Keyword(Ast.Keyword.Log, comments)
				, Instance.Keyword(Ast.Keyword.List, comments));

		[ExcludeFromCodeCoverage]
		internal OrasArchiveLog CreateArchiveLog(OrasKeyword archive, OrasKeyword log, OrasKeyword list)
			=> new(archive, log, list);

		/// <summary>
		/// The Assign punctuator is included only if assign, or the default field when assign is
		/// null, is true. Example: AssignmentStatement(target) gives an empty option and the
		/// comments argument goes unused; AssignmentStatement(target, true) gives an Assign
		/// punctuator carrying the comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAssignmentStatement AssignmentStatement(OrasLiteralExpr assigmentTarget
			, bool? assign = default
			, Sequence<OrasLiteralExpr>? expression = null
			, Comments comments = default)
			=> CreateAssignmentStatement(assigmentTarget
				, (assign ?? assignmentStatementAssignDefaultValue) ? Option.New(Instance.Punctuator(Ast.Punctuator.Assign, comments)) : Option<OrasPunctuator>.Empty
				, expression ?? Sequence<OrasLiteralExpr>.Empty);

		/// <summary>
		/// Receives the punctuator already resolved to present or absent, plus the expression
		/// sequence, which may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasAssignmentStatement CreateAssignmentStatement(OrasLiteralExpr assigmentTarget
			, Option<OrasPunctuator> assign
			, Sequence<OrasLiteralExpr> expression)
			=> new(assigmentTarget, assign, expression);

		/// <summary>
		/// Both the name and the options are optional. The name goes through Option.New and null
		/// options become empty, so Attribute() is just the Attribute keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAttribute Attribute(OrasLiteralExpr? attributeName = null, Sequence<OrasAttributeOption>? options = null, Comments comments = default)
			=> CreateAttribute(Instance.Keyword(Ast.Keyword.Attribute, comments), Option.New(attributeName), options ?? Sequence<OrasAttributeOption>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasAttribute CreateAttribute(OrasKeyword attribute, Option<OrasLiteralExpr> attributeName, Sequence<OrasAttributeOption> options)
			=> new(attribute, attributeName, options);

		/// <summary>
		/// Break keyword followed by its actions, which are empty when null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasBreak Break(Sequence<OrasBreakAction>? actions = null, Comments comments = default)
			=> CreateBreak(Instance.Keyword(Ast.Keyword.Break, comments), actions ?? Sequence<OrasBreakAction>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasBreak CreateBreak(OrasKeyword @break, Sequence<OrasBreakAction> actions)
			=> new(@break, actions);

		/// <summary>
		/// No keyword is created here. The on token is a break keyword, and the report element is
		/// either an Ansi expression or another break keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasBreakAction BreakAction(OrasBreakKeyword on
			, Choice<Ansi::SqlExpr, OrasBreakKeyword> reportElement
			, Sequence<OrasBreakReportElementAction>? reportElementAction = null)
			=> CreateBreakAction(on, reportElement, reportElementAction ?? Sequence<OrasBreakReportElementAction>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasBreakAction CreateBreakAction(OrasBreakKeyword on
			, Choice<Ansi::SqlExpr, OrasBreakKeyword> reportElement
			, Sequence<OrasBreakReportElementAction> reportElementAction)
			=> new(on, reportElement, reportElementAction);

		/// <summary>
		/// Btitle keyword followed by two independently defaulted sequences: text literals and
		/// title options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasBtitle Btitle(Sequence<OrasLiteralExpr>? text = null
			, Sequence<OrasTitleOption>? btitleOption = null
			, Comments comments = default)
			=> CreateBtitle(Instance.Keyword(Ast.Keyword.Btitle, comments), text ?? Sequence<OrasLiteralExpr>.Empty, btitleOption ?? Sequence<OrasTitleOption>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasBtitle CreateBtitle(OrasKeyword btitle
			, Sequence<OrasLiteralExpr> text
			, Sequence<OrasTitleOption> btitleOption)
			=> new(btitle, text, btitleOption);

		/// <summary>
		/// Change keyword followed by one text argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasChange Change(OrasTextArgument expr, Comments comments = default)
			=> CreateChange(Instance.Keyword(Ast.Keyword.Change, comments), expr);

		[ExcludeFromCodeCoverage]
		internal OrasChange CreateChange(OrasKeyword change, OrasTextArgument expr)
			=> new(change, expr);

		/// <summary>
		/// Uses the same Clear keyword kind as ClearClause but builds a different node that also
		/// holds clear options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasClear Clear(Sequence<OrasClearOption>? options = null, Comments comments = default)
			=> CreateClear(Instance.Keyword(Ast.Keyword.Clear, comments), options ?? Sequence<OrasClearOption>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasClear CreateClear(OrasKeyword clear, Sequence<OrasClearOption> options)
			=> new(clear, options);

		/// <summary>
		/// Serves as the default for AttributeClearOption and ColumnClearOption when they receive
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasClearClause ClearClause(Comments comments = default)
			=> CreateClearClause(Instance.Keyword(Ast.Keyword.Clear, comments));

		[ExcludeFromCodeCoverage]
		internal OrasClearClause CreateClearClause(OrasKeyword clear)
			=> new(clear);

		/// <summary>
		/// Column keyword, a required column name, then options, which are empty when null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasColumn Column(OrasLiteralExpr columnName, Sequence<OrasColumnOption>? options = null, Comments comments = default)
			=> CreateColumn(Instance.Keyword(Ast.Keyword.Column, comments), columnName, options ?? Sequence<OrasColumnOption>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasColumn CreateColumn(OrasKeyword column, OrasLiteralExpr columnName, Sequence<OrasColumnOption> options)
			=> new(column, columnName, options);

		/// <summary>
		/// The compute option is optional and goes through Option.New. Compute() does not build a
		/// default ComputeOption.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasCompute Compute(OrasComputeOption? computeOption = null, Comments comments = default)
			=> CreateCompute(Instance.Keyword(Ast.Keyword.Compute, comments), Option.New(computeOption));

		[ExcludeFromCodeCoverage]
		internal OrasCompute CreateCompute(OrasKeyword compute, Option<OrasComputeOption> computeOption)
			=> new(compute, computeOption);

		[ExcludeFromCodeCoverage]
		public OrasContinueClause ContinueClause(OrasCommitRollbackNone? continueArgument = null, Comments comments = default)
			=> CreateContinueClause(Instance.Keyword(Ast.Keyword.Continue, comments), Option.New(continueArgument));

		[ExcludeFromCodeCoverage]
		internal OrasContinueClause CreateContinueClause(OrasKeyword @continue, Option<OrasCommitRollbackNone> continueArgument)
			=> new(@continue, continueArgument);

		/// <summary>
		/// Define wraps a complete assignment statement, which already carries its own optional
		/// punctuator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasDefine Define(OrasAssignmentStatement satement, Comments comments = default)
			=> CreateDefine(Instance.Keyword(Ast.Keyword.Define, comments), satement);

		[ExcludeFromCodeCoverage]
		internal OrasDefine CreateDefine(OrasKeyword define, OrasAssignmentStatement satement)
			=> new(define, satement);

		/// <summary>
		/// The exit or quit keyword is required and comes from the caller. The two trailing parts
		/// are optional and each is wrapped separately with Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasExitClause ExitClause(OrasExitQuitKeyword exitQuit
			, OrasExitClauseArgument? exitArgument = null
			, OrasCommitRollbackNone? commitOrRollback = null)
			=> CreateExitClause(exitQuit, Option.New(exitArgument), Option.New(commitOrRollback));

		[ExcludeFromCodeCoverage]
		internal OrasExitClause CreateExitClause(OrasExitQuitKeyword exitQuit
			, Option<OrasExitClauseArgument> exitArgument
			, Option<OrasCommitRollbackNone> commitOrRollback)
			=> new(exitQuit, exitArgument, commitOrRollback);

		/// <summary>
		/// The argument is either a success, failure or warning token, or an Ansi expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasExitClauseArgument ExitClauseArgument(Choice<OrasSuccessFailureWarning, Ansi::SqlExpr> argumentOption)
			=> CreateExitClauseArgument(argumentOption);

		[ExcludeFromCodeCoverage]
		internal OrasExitClauseArgument CreateExitClauseArgument(Choice<OrasSuccessFailureWarning, Ansi::SqlExpr> argumentOption)
			=> new(argumentOption);

		/// <summary>
		/// Format keyword plus text. The accept, attribute and column format options wrap the
		/// result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasFormatClause FormatClause(OrasLiteralExpr text, Comments comments = default)
			=> CreateFormatClause(Instance.Keyword(Ast.Keyword.Format, comments), text);

		[ExcludeFromCodeCoverage]
		internal OrasFormatClause CreateFormatClause(OrasKeyword format, OrasLiteralExpr text)
			=> new(format, text);

		/// <summary>
		/// Host keyword followed by text arguments, which are empty when null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasHost Host(Sequence<OrasTextArgument>? arguments = null, Comments comments = default)
			=> CreateHost(Instance.Keyword(Ast.Keyword.Host, comments), arguments ?? Sequence<OrasTextArgument>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasHost CreateHost(OrasKeyword host, Sequence<OrasTextArgument> arguments)
			=> new(host, arguments);

		/// <summary>
		/// Like keyword plus text, wrapped by the attribute and column like options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasLikeClause LikeClause(OrasLiteralExpr text, Comments comments = default)
			=> CreateLikeClause(Instance.Keyword(Ast.Keyword.Like, comments), text);

		[ExcludeFromCodeCoverage]
		internal OrasLikeClause CreateLikeClause(OrasKeyword like, OrasLiteralExpr text)
			=> new(like, text);

		/// <summary>
		/// Wraps an identifier token from Ident as a literal expression, the operand type most
		/// clauses here take.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasLiteralExpr LiteralExpr(OrasIdent name)
			=> CreateLiteralExpr(name);

		[ExcludeFromCodeCoverage]
		internal OrasLiteralExpr CreateLiteralExpr(OrasIdent name)
			=> new(name);

		/// <summary>
		/// Wraps an on/off token so it can serve as a title option or as an attribute or column
		/// option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasOnOffClause OnOffClause(OrasOnOffKeyword onOff)
			=> CreateOnOffClause(onOff);

		[ExcludeFromCodeCoverage]
		internal OrasOnOffClause CreateOnOffClause(OrasOnOffKeyword onOff)
			=> new(onOff);

		/// <summary>
		/// The print-spec keyword is required. Precision is optional and text defaults to an empty
		/// sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasPrintSpecFormatOption PrintSpecFormatOption(OrasPrintSpecKeyword printSpec
			, OrasLiteralExpr? precision = null
			, Sequence<OrasLiteralExpr>? text = null)
			=> CreatePrintSpecFormatOption(printSpec, Option.New(precision), text ?? Sequence<OrasLiteralExpr>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasPrintSpecFormatOption CreatePrintSpecFormatOption(OrasPrintSpecKeyword printSpec, Option<OrasLiteralExpr> precision, Sequence<OrasLiteralExpr> text)
			=> new(printSpec, precision, text);

		/// <summary>
		/// Uses the same Prompt keyword kind as AcceptPromptClause but takes a text argument
		/// instead of a literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasPrompt Prompt(OrasTextArgument arguments, Comments comments = default)
			=> CreatePrompt(Instance.Keyword(Ast.Keyword.Prompt, comments), arguments);

		[ExcludeFromCodeCoverage]
		internal OrasPrompt CreatePrompt(OrasKeyword prompt, OrasTextArgument arguments)
			=> new(prompt, arguments);

		/// <summary>
		/// Remark keyword followed by text arguments, which are empty when null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasRemark Remark(Sequence<OrasTextArgument>? arguments = null, Comments comments = default)
			=> CreateRemark(Instance.Keyword(Ast.Keyword.Remark, comments), arguments ?? Sequence<OrasTextArgument>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasRemark CreateRemark(OrasKeyword remark, Sequence<OrasTextArgument> arguments)
			=> new(remark, arguments);

		/// <summary>
		/// Set keyword followed by any number of set arguments, possibly none.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasSet Set(Sequence<OrasSetArgument>? variables = null, Comments comments = default)
			=> CreateSet(Instance.Keyword(Ast.Keyword.Set, comments), variables ?? Sequence<OrasSetArgument>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasSet CreateSet(OrasKeyword set, Sequence<OrasSetArgument> variables)
			=> new(set, variables);

		/// <summary>
		/// A variable name with an optional value. SetArgument(name) passes null through Option.New
		/// for the value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasSetArgument SetArgument(OrasLiteralExpr variableName, OrasTextArgument? variableValue = null)
			=> CreateSetArgument(variableName, Option.New(variableValue));

		[ExcludeFromCodeCoverage]
		internal OrasSetArgument CreateSetArgument(OrasLiteralExpr variableName, Option<OrasTextArgument> variableValue)
			=> new(variableName, variableValue);

		/// <summary>
		/// Show keyword followed by show options, which are empty when null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasShow Show(Sequence<OrasShowOption>? options = null, Comments comments = default)
			=> CreateShow(Instance.Keyword(Ast.Keyword.Show, comments), options ?? Sequence<OrasShowOption>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasShow CreateShow(OrasKeyword show, Sequence<OrasShowOption> options)
			=> new(show, options);

		/// <summary>
		/// File name and spool option are both optional, so Spool() emits only the Spool keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasSpool Spool(OrasLiteralExpr? fileName = null
			, OrasSpoolKeyword? spoolOption = null
			, Comments comments = default)
			=> CreateSpool(Instance.Keyword(Ast.Keyword.Spool, comments), Option.New(fileName), Option.New(spoolOption));

		[ExcludeFromCodeCoverage]
		internal OrasSpool CreateSpool(OrasKeyword spool, Option<OrasLiteralExpr> fileName, Option<OrasSpoolKeyword> spoolOption)
			=> new(spool, fileName, spoolOption);

		/// <summary>
		/// No keyword is created. The caller decides whether the start token is a keyword or a
		/// punctuator, and any comments must already be on that token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasStart Start(Choice<OrasKeyword, OrasPunctuator> start, Sequence<OrasTextArgument>? arguments = null)
			=> CreateStart(start, arguments ?? Sequence<OrasTextArgument>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasStart CreateStart(Choice<OrasKeyword, OrasPunctuator> start, Sequence<OrasTextArgument> arguments)
			=> new(start, arguments);

		/// <summary>
		/// Holds either a print-spec format option or an on/off clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasTitleOption TitleOption(Choice<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOption)
			=> CreateTitleOption(argumentOption);

		[ExcludeFromCodeCoverage]
		internal OrasTitleOption CreateTitleOption(Choice<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOption)
			=> new(argumentOption);

		/// <summary>
		/// Whenever keyword, then the error kind token, then either an exit clause or a continue
		/// clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasWheneverError WheneverError(OrasWheneverErrorKind errorKind
			, Choice<OrasExitClause, OrasContinueClause> wheneverErrorOption
			, Comments comments = default)
			=> CreateWheneverError(Instance.Keyword(Ast.Keyword.Whenever, comments), errorKind, wheneverErrorOption);

		[ExcludeFromCodeCoverage]
		internal OrasWheneverError CreateWheneverError(OrasKeyword whenever, OrasWheneverErrorKind errorKind, Choice<OrasExitClause, OrasContinueClause> wheneverErrorOption)
			=> new(whenever, errorKind, wheneverErrorOption);
	}

	public partial class OrasEmit
	{
		/// <summary>
		/// Two keyword tokens, Analytic then View, both given the same comments value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAnalyticViewOption AnalyticViewOption(Comments comments = default)
			=> CreateAnalyticViewOption(Instance.Keyword(Ast.Keyword.Analytic, comments), Instance.Keyword(Ast.Keyword.View, comments));

		[ExcludeFromCodeCoverage]
		internal OrasAnalyticViewOption CreateAnalyticViewOption(OrasKeyword analytic, OrasKeyword view)
			=> new(analytic, view);

		/// <summary>
		/// Attribute then Dimension keywords, sharing the caller's comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAttributeDimensionOption AttributeDimensionOption(Comments comments = default)
			=> CreateAttributeDimensionOption(Instance.Keyword(Ast.Keyword.Attribute, comments), Instance.Keyword(Ast.Keyword.Dimension, comments));

		[ExcludeFromCodeCoverage]
		internal OrasAttributeDimensionOption CreateAttributeDimensionOption(OrasKeyword attribute, OrasKeyword dimension)
			=> new(attribute, dimension);

		[ExcludeFromCodeCoverage]
		public OrasJavaClassOption JavaClassOption(Comments comments = default)
			=> CreateJavaClassOption(Instance.Keyword(Ast.Keyword.Java, comments), Instance.Keyword(Ast.Keyword.Class, comments));

		[ExcludeFromCodeCoverage]
		internal OrasJavaClassOption CreateJavaClassOption(OrasKeyword java, OrasKeyword @class)
			=> new(java, @class);
	}

	public partial class OrasEmit
	{
		/// <summary>
		/// The Package keyword is always emitted. Body is emitted only when body, or the field when
		/// body is null, is true. Example: PackageBodyOption() gives Package alone, and
		/// PackageBodyOption(true) gives Package and Body sharing the comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasPackageBodyOption PackageBodyOption(bool? body = default, Comments comments = default)
			=> CreatePackageBodyOption(Instance.Keyword(Ast.Keyword.Package, comments)
				, (body ?? packageBodyOptionBodyDefaultValue) ? Option.New(Instance.Keyword(Ast.Keyword.Body, comments)) : Option<OrasKeyword>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasPackageBodyOption CreatePackageBodyOption(OrasKeyword package, Option<OrasKeyword> body)
			=> new(package, body);

		/// <summary>
		/// Errors keyword plus two optional parts, each wrapped on its own with Option.New.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasShowErrorOption ShowErrorOption(OrasShowErrorOptionArgument? errorArgument = null, OrasLiteralExpr? argumentName = null, Comments comments = default)
			=> CreateShowErrorOption(Instance.Keyword(Ast.Keyword.Errors, comments), Option.New(errorArgument), Option.New(argumentName));

		[ExcludeFromCodeCoverage]
		internal OrasShowErrorOption CreateShowErrorOption(OrasKeyword errors, Option<OrasShowErrorOptionArgument> errorArgument, Option<OrasLiteralExpr> argumentName)
			=> new(errors, errorArgument, argumentName);

		/// <summary>
		/// No keyword is created. The parameter kind token comes from ParameterKind and the name is
		/// optional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasShowParameterOption ShowParameterOption(OrasParameterKind parameterKind, OrasLiteralExpr? parameterName = null)
			=> CreateShowParameterOption(parameterKind, Option.New(parameterName));

		[ExcludeFromCodeCoverage]
		internal OrasShowParameterOption CreateShowParameterOption(OrasParameterKind parameterKind, Option<OrasLiteralExpr> parameterName)
			=> new(parameterKind, parameterName);

		/// <summary>
		/// Recyclebin keyword plus an optional name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasShowRecyclebinOption ShowRecyclebinOption(OrasLiteralExpr? originalName = null, Comments comments = default)
			=> CreateShowRecyclebinOption(Instance.Keyword(Ast.Keyword.Recyclebin, comments), Option.New(originalName));

		[ExcludeFromCodeCoverage]
		internal OrasShowRecyclebinOption CreateShowRecyclebinOption(OrasKeyword recyclebin, Option<OrasLiteralExpr> originalName)
			=> new(recyclebin, originalName);

		/// <summary>
		/// The single show option is either a show-option keyword token or a literal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasShowSingleOption ShowSingleOption(Choice<OrasShowOptionKeyword, OrasLiteralExpr> showOption)
			=> CreateShowSingleOption(showOption);

		[ExcludeFromCodeCoverage]
		internal OrasShowSingleOption CreateShowSingleOption(Choice<OrasShowOptionKeyword, OrasLiteralExpr> showOption)
			=> new(showOption);

		[ExcludeFromCodeCoverage]
		public OrasSingleNameErrorArgument SingleNameErrorArgument(OrasErrorObject @object)
			=> CreateSingleNameErrorArgument(@object);

		[ExcludeFromCodeCoverage]
		internal OrasSingleNameErrorArgument CreateSingleNameErrorArgument(OrasErrorObject @object)
			=> new(@object);

		/// <summary>
		/// Mirrors PackageBodyOption, with the Type keyword and the type-body default field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasTypeBodyOption TypeBodyOption(bool? body = default, Comments comments = default)
			=> CreateTypeBodyOption(Instance.Keyword(Ast.Keyword.Type, comments)
				, (body ?? typeBodyOptionBodyDefaultValue) ? Option.New(Instance.Keyword(Ast.Keyword.Body, comments)) : Option<OrasKeyword>.Empty);

		[ExcludeFromCodeCoverage]
		internal OrasTypeBodyOption CreateTypeBodyOption(OrasKeyword type, Option<OrasKeyword> body)
			=> new(type, body);
	}

	public partial class OrasEmit
	{
		/// <summary>
		/// Builds a Comments value by calling Add on a new instance with the four sequences. Null
		/// arguments are passed to Add as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(Sequence<IComment>? above = null, Sequence<IComment>? left = null, Sequence<IComment>? right = null, Sequence<IComment>? below = null)
			=> new Comments().Add(above, left, right, below);

		/// <summary>
		/// Same as the overload above, but atomText is also passed to Add.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(string atomText, Sequence<IComment>? above = null, Sequence<IComment>? left = null, Sequence<IComment>? right = null, Sequence<IComment>? below = null)
			=> new Comments().Add(atomText, above, left, right, below);

		/// <summary>
		/// The token methods from here on share one shape. Emit.CreateEmitMetadata builds metadata
		/// for OrasLanguageServices.Instance and the comments into the out local md, and its ref
		/// result goes straight to the token constructor with the kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasAcceptDataTypeOption AcceptDataTypeOption(AcceptDataTypeOptionEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Produces the token used by break actions, by the duplicates and skip actions, and by
		/// BreakAction's report element.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasBreakKeyword BreakKeyword(BreakActionEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Produces the token held in the options sequence of the Clear command.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasClearOption ClearOption(ClearOptionEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Produces the optional token used by ContinueClause and ExitClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasCommitRollbackNone CommitRollbackNone(CommitRollbackNoneEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasErrorObject ErrorObject(ErrorObjectEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Produces the required first token of ExitClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasExitQuitKeyword ExitQuitKeyword(ExitQuitEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Produces the required token of ComputeFunctionOption.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasFunctionKeyword FunctionKeyword(FunctionEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Carries raw text instead of an enum kind. LiteralExpr wraps the result to form operands.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasIdent Ident(string text, Comments comments = default)
			=> new(text, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Nearly every node method above calls this to create its keyword tokens. Each call
		/// constructs a new token with its own metadata.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasKeyword Keyword(Keyword kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Used by EntmapClause and OnOffClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasOnOffKeyword OnOffKeyword(OnOffEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasParameterKind ParameterKind(ParameterKindEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasPositionKeyword PositionKeyword(Position kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasPrintKeyword PrintKeyword(PrintEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasPrintSpecKeyword PrintSpecKeyword(PrintSpecEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// AssignmentStatement uses this to create the Assign punctuator; StartStart can also take
		/// a punctuator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasPunctuator Punctuator(Punctuator kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasShowOptionKeyword ShowOptionKeyword(ShowOptionKeywordEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasSpoolKeyword SpoolKeyword(SpoolKindEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Produces the token that EmptyStat requires and that StatWithTermination takes
		/// optionally.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasStatementTermination StatementTermination(StatementTerminationEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasSuccessFailureWarning SuccessFailureWarning(SuccessFailureWarningEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Carries a raw string value; the Append, Change, Host, Prompt, Remark, Set and Start
		/// nodes take these as arguments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasTextArgument TextArgument(string value, Comments comments = default)
			=> new(value, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasWheneverErrorKind WheneverErrorKind(WheneverErrorKindEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		/// <summary>
		/// Holds the text of one wrapped line, which WrappedLineCompound then wraps.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OrasWrappedLine WrappedLine(string value, Comments comments = default)
			=> new(value, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));

		[ExcludeFromCodeCoverage]
		public OrasWrappedTruncatedKeyword WrappedTruncatedKeyword(WrappedTruncatedEnum kind, Comments comments = default)
			=> new(kind, ref Emit.CreateEmitMetadata(OrasLanguageServices.Instance, comments, out EmitMetadata md));
	}
}
