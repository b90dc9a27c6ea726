/*
 * Converts parsed script nodes into matcher trees. Each Prepare...Matcher method casts the
 * incoming ICompound to one concrete node type, builds a child matcher for each field in
 * declaration order, and passes them to the matching Factory.Create... call. Plain atoms go
 * through PrepareAtomValueMatcher, nested nodes through PrepareTypeMatcher, and sequences through
 * PrepareSequenceTypeMatcher. Optional fields are wrapped by PrepareOptionTypeMatcher, which gets
 * null as the inner matcher when the field is absent. Two-way alternatives go through
 * PrepareChoiceTypeMatcher together with their Kind tag. No field is written here, and since every
 * method is virtual, a subclass can override the handling of a single node type.
 */
namespace Miberia.T12Data.Script.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.T12Data.Script.Ast;


public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	/// <summary>
	/// Builds the matcher for a TdsHang node from its two optional atoms, Point then N. The cast
	/// throws InvalidCastException if xP is any other node type, so the caller must already have
	/// picked this method by node type.
	/// </summary>
	public virtual IMatcher PrepareHangMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsHang)xP;
		// Arguments reach the factory in the node's field order, so reordering them binds child
		// matchers to the wrong slots. An absent Point or N still yields an option matcher,
		// wrapping null, so the factory always receives exactly two arguments.
		return Factory.CreateTdsHangMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.N.HasValue ? PrepareAtomValueMatcher(tdsIn.N.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// Heading combines all three field shapes: optional atoms, a required atom and an optional
	/// nested node.
	/// </summary>
	public virtual IMatcher PrepareHeadingMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsHeading)xP;
		// The flag passed to PrepareOptionTypeMatcher is false for the atom-valued Point and Set
		// and true for Argument, whose inner matcher comes from PrepareTypeMatcher. The same
		// false-for-atom, true-for-node pairing holds in every method here. HeadingOrHead is
		// required, so it gets no option wrapper.
		return Factory.CreateTdsHeadingMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareAtomValueMatcher(tdsIn.HeadingOrHead, ctxt) //Atom
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.Argument.HasValue ? PrepareTypeMatcher(tdsIn.Argument.Value, ctxt) : null) // Option<IdentifierOrString>
);
	}

	/// <summary>
	/// Help has only an optional Point, so its matcher gets a single child.
	/// </summary>
	public virtual IMatcher PrepareHelpMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsHelp)xP;
		return Factory.CreateTdsHelpMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// If has an optional Point followed by two required nested nodes.
	/// </summary>
	public virtual IMatcher PrepareIfMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsIf)xP;
		// Conditions and Instruction recurse through PrepareTypeMatcher, so both subtrees are
		// fully built before this factory call runs. Recursion depth therefore follows the nesting
		// depth of the script.
		return Factory.CreateTdsIfMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
		 , PrepareTypeMatcher(tdsIn.Conditions, ctxt) //ConditionalExpression
		 , PrepareTypeMatcher(tdsIn.Instruction, ctxt) //Instruction
);
	}

	/// <summary>
	/// ImportData has two optional directives followed by a required file description.
	/// </summary>
	public virtual IMatcher PrepareImportDataMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsImportData)xP;
		// DeferCols and DeferLimit are tested separately with HasValue, so any combination may be
		// present. For example, with only DeferLimit set the factory gets Point's option, a
		// null-wrapped option, the limit option and the File matcher.
		return Factory.CreateTdsImportDataMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.DeferCols.HasValue ? PrepareTypeMatcher(tdsIn.DeferCols.Value, ctxt) : null) // Option<ColumnsDirective>
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.DeferLimit.HasValue ? PrepareTypeMatcher(tdsIn.DeferLimit.Value, ctxt) : null) // Option<BatchesDirective>
		 , PrepareTypeMatcher(tdsIn.File, ctxt) //FileDescription
);
	}

	/// <summary>
	/// ImportFile carries only the optional Point and the required File.
	/// </summary>
	public virtual IMatcher PrepareImportFileMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsImportFile)xP;
		// File is required and is matched directly through PrepareTypeMatcher.
		return Factory.CreateTdsImportFileMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
		 , PrepareTypeMatcher(tdsIn.File, ctxt) //FileDescription
);
	}

	/// <summary>
	/// ImportIndicData follows the ImportData shape with an extra optional TotCols between
	/// DeferCols and DeferLimit.
	/// </summary>
	public virtual IMatcher PrepareImportIndicDataMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsImportIndicData)xP;
		// The factory receives five arguments in the order Point, DeferCols, TotCols, DeferLimit,
		// File. All three middle options use the nested-node flag true.
		return Factory.CreateTdsImportIndicDataMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.DeferCols.HasValue ? PrepareTypeMatcher(tdsIn.DeferCols.Value, ctxt) : null) // Option<ExplicitCols>
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.TotCols.HasValue ? PrepareTypeMatcher(tdsIn.TotCols.Value, ctxt) : null) // Option<TotalCols>
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.DeferLimit.HasValue ? PrepareTypeMatcher(tdsIn.DeferLimit.Value, ctxt) : null) // Option<BatchesDirective>
		 , PrepareTypeMatcher(tdsIn.File, ctxt) //FileDescription
);
	}

	/// <summary>
	/// ImportReport has the same two fields as ImportFile, but it goes to its own factory call, so
	/// the two node kinds produce distinct matchers.
	/// </summary>
	public virtual IMatcher PrepareImportReportMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsImportReport)xP;
		return Factory.CreateTdsImportReportMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
		 , PrepareTypeMatcher(tdsIn.File, ctxt) //FileDescription
);
	}

	/// <summary>
	/// ImportReset carries only the optional Point.
	/// </summary>
	public virtual IMatcher PrepareImportResetMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsImportReset)xP;
		return Factory.CreateTdsImportResetMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// In Vartext the required Separator atom sits second, between Point and the optional
	/// directives.
	/// </summary>
	public virtual IMatcher PrepareImportVartextMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsImportVartext)xP;
		// Separator is matched directly, while the column and batch directives are wrapped as
		// optional nested nodes.
		return Factory.CreateTdsImportVartextMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
		 , PrepareAtomValueMatcher(tdsIn.Separator, ctxt) //Atom
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.DeferCols.HasValue ? PrepareTypeMatcher(tdsIn.DeferCols.Value, ctxt) : null) // Option<ColumnsDirective>
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.DeferLimit.HasValue ? PrepareTypeMatcher(tdsIn.DeferLimit.Value, ctxt) : null) // Option<BatchesDirective>
		 , PrepareTypeMatcher(tdsIn.File, ctxt) //FileDescription
);
	}

	/// <summary>
	/// IndicatorMode has three optional atoms: Point, Set and OnOrOff. IndicData, LargeDataMode and
	/// LogonPrompt share this exact shape.
	/// </summary>
	public virtual IMatcher PrepareIndicatorModeMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsIndicatorMode)xP;
		// Each of the three atoms is tested with HasValue on its own, so a node with only OnOrOff
		// present gives two null-wrapped options followed by one filled option.
		return Factory.CreateTdsIndicatorModeMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.OnOrOff.HasValue ? PrepareAtomValueMatcher(tdsIn.OnOrOff.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// IndicData has the same Point, Set, OnOrOff layout as IndicatorMode but goes to its own
	/// factory call.
	/// </summary>
	public virtual IMatcher PrepareIndicDataMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsIndicData)xP;
		return Factory.CreateTdsIndicDataMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.OnOrOff.HasValue ? PrepareAtomValueMatcher(tdsIn.OnOrOff.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// KeywordOrNumber holds one two-way alternative and nothing else.
	/// </summary>
	public virtual IMatcher PrepareKeywordOrNumberMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsKeywordOrNumber)xP;
		// The Kind tag is passed as an int alongside the matcher of the chosen branch. Only Kind 1
		// selects Value1, and any other value, such as 2, selects Value2. Both branches are atoms
		// here.
		return Factory.CreateTdsKeywordOrNumberMatcher(
		   PrepareChoiceTypeMatcher((int)tdsIn.KeywordOrLiteral.Kind,
			  tdsIn.KeywordOrLiteral.Kind == 1
			   ? PrepareAtomValueMatcher(tdsIn.KeywordOrLiteral.Value1, ctxt) //Atom
			   : PrepareAtomValueMatcher(tdsIn.KeywordOrLiteral.Value2, ctxt) //Atom
))
;
	}

	/// <summary>
	/// KeywordWithNumericValue has one required atom, so there is no option or choice wrapping.
	/// </summary>
	public virtual IMatcher PrepareKeywordWithNumericValueMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsKeywordWithNumericValue)xP;
		return Factory.CreateTdsKeywordWithNumericValueMatcher(
		   PrepareAtomValueMatcher(tdsIn.Integer, ctxt) //Atom
);
	}

	/// <summary>
	/// Label has an optional Point and an optional LabelName, each wrapped with the atom flag
	/// false.
	/// </summary>
	public virtual IMatcher PrepareLabelMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsLabel)xP;
		return Factory.CreateTdsLabelMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.LabelName.HasValue ? PrepareAtomValueMatcher(tdsIn.LabelName.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// LargeDataMode follows the Point, Set, OnOrOff pattern of IndicatorMode.
	/// </summary>
	public virtual IMatcher PrepareLargeDataModeMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsLargeDataMode)xP;
		return Factory.CreateTdsLargeDataModeMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.OnOrOff.HasValue ? PrepareAtomValueMatcher(tdsIn.OnOrOff.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// Limit has no Point field. It starts with a required Equals atom, then a required MaxLimit
	/// expression and an optional nested MaxLimitOpc.
	/// </summary>
	public virtual IMatcher PrepareLimitMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsLimit)xP;
		// MaxLimit is matched unconditionally, while MaxLimitOpc goes through the option wrapper
		// with the node flag true.
		return Factory.CreateTdsLimitMatcher(
		   PrepareAtomValueMatcher(tdsIn.Equals, ctxt) //Atom
		 , PrepareTypeMatcher(tdsIn.MaxLimit, ctxt) //Expression
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.MaxLimitOpc.HasValue ? PrepareTypeMatcher(tdsIn.MaxLimitOpc.Value, ctxt) : null) // Option<RowsControlRequestIndFile>
);
	}

	/// <summary>
	/// LiteralPunctuatorSequence wraps a single sequence field.
	/// </summary>
	public virtual IMatcher PrepareLiteralPunctuatorSequenceMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsLiteralPunctuatorSequence)xP;
		// The whole sequence goes to PrepareSequenceTypeMatcher in one call, with no per-element
		// loop and no option wrapper. The call is made even when the sequence holds no elements.
		return Factory.CreateTdsLiteralPunctuatorSequenceMatcher(
		   PrepareSequenceTypeMatcher(tdsIn.LiteralPunctuator, ctxt) //Seq<LiteralPunctuator>
)
;
	}

	/// <summary>
	/// Logdata carries only the optional Point.
	/// </summary>
	public virtual IMatcher PrepareLogdataMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsLogdata)xP;
		return Factory.CreateTdsLogdataMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// Logmech carries only the optional Point, like Logdata and LogOff.
	/// </summary>
	public virtual IMatcher PrepareLogmechMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsLogmech)xP;
		return Factory.CreateTdsLogmechMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// LogOff carries only the optional Point.
	/// </summary>
	public virtual IMatcher PrepareLogOffMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsLogOff)xP;
		return Factory.CreateTdsLogOffMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// LogonPrompt follows the Point, Set, OnOrOff pattern.
	/// </summary>
	public virtual IMatcher PrepareLogonPromptMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsLogonPrompt)xP;
		return Factory.CreateTdsLogonPromptMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.OnOrOff.HasValue ? PrepareAtomValueMatcher(tdsIn.OnOrOff.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// MaxError has the optional Point and Set, then an optional atom field named Value.
	/// </summary>
	public virtual IMatcher PrepareMaxErrorMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsMaxError)xP;
		// In tdsIn.Value.Value, the first Value is the node's field and the second is the payload
		// of its option. The payload is read only after HasValue is true.
		return Factory.CreateTdsMaxErrorMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Value.HasValue ? PrepareAtomValueMatcher(tdsIn.Value.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// MaxReqTimeParameter starts with the required atom T, followed by an optional nested
	/// RCParameter. That node type has its own method, PrepareRCParameterMatcher, later in this
	/// file.
	/// </summary>
	public virtual IMatcher PrepareMaxReqTimeParameterMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsMaxReqTimeParameter)xP;
		return Factory.CreateTdsMaxReqTimeParameterMatcher(
		   PrepareAtomValueMatcher(tdsIn.T, ctxt) //Atom
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.RCParameter.HasValue ? PrepareTypeMatcher(tdsIn.RCParameter.Value, ctxt) : null) // Option<RCParameter>
);
	}

	/// <summary>
	/// MessageOut mixes an optional Point and BOM with a required Equals atom and a required File.
	/// </summary>
	public virtual IMatcher PrepareMessageOutMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsMessageOut)xP;
		// Only Point and BOM are tested with HasValue. Equals and File are always matched, so the
		// node must carry both.
		return Factory.CreateTdsMessageOutMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.BOM.HasValue ? PrepareAtomValueMatcher(tdsIn.BOM.Value, ctxt) : null) // Option<Atom>,
		 , PrepareAtomValueMatcher(tdsIn.Equals, ctxt) //Atom
		 , PrepareTypeMatcher(tdsIn.File, ctxt) //FileDescription
);
	}

	/// <summary>
	/// Notify has three optional atoms and one optional nested parameter, giving four factory
	/// arguments.
	/// </summary>
	public virtual IMatcher PrepareNotifyMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsNotify)xP;
		// NotifySecondParameter is the only argument built through PrepareTypeMatcher, so it alone
		// gets the flag true.
		return Factory.CreateTdsNotifyMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.NotifyFirstParameter.HasValue ? PrepareAtomValueMatcher(tdsIn.NotifyFirstParameter.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.NotifySecondParameter.HasValue ? PrepareTypeMatcher(tdsIn.NotifySecondParameter.Value, ctxt) : null) // Option<NotifySecondParameter>
);
	}

	/// <summary>
	/// NotifyParameter has no Point field, only a single optional atom.
	/// </summary>
	public virtual IMatcher PrepareNotifyParameterMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsNotifyParameter)xP;
		return Factory.CreateTdsNotifyParameterMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.LiteralParameter.HasValue ? PrepareAtomValueMatcher(tdsIn.LiteralParameter.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// Null has four optional atoms: Point, Set, As and Argument.
	/// </summary>
	public virtual IMatcher PrepareNullMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsNull)xP;
		// Unlike Heading, the Argument field here is an atom, so its option uses the flag false.
		return Factory.CreateTdsNullMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.As.HasValue ? PrepareAtomValueMatcher(tdsIn.As.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Argument.HasValue ? PrepareAtomValueMatcher(tdsIn.Argument.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// Omit adds an optional nested Parameters node after the Point, Set, OnOrOff trio.
	/// </summary>
	public virtual IMatcher PrepareOmitMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsOmit)xP;
		return Factory.CreateTdsOmitMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.OnOrOff.HasValue ? PrepareAtomValueMatcher(tdsIn.OnOrOff.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.Parameters.HasValue ? PrepareTypeMatcher(tdsIn.Parameters.Value, ctxt) : null) // Option<OmitParameters>
);
	}

	/// <summary>
	/// OmitParameters is a choice between an atom and a nested expression node.
	/// </summary>
	public virtual IMatcher PrepareOmitParametersMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsOmitParameters)xP;
		// Kind 1 gives an atom matcher and any other Kind gives a PrepareTypeMatcher result. For
		// example, Kind 2 passes 2 as the tag together with the matcher for Value2.
		return Factory.CreateTdsOmitParametersMatcher(
		   PrepareChoiceTypeMatcher((int)tdsIn.Parameters.Kind,
			  tdsIn.Parameters.Kind == 1
			   ? PrepareAtomValueMatcher(tdsIn.Parameters.Value1, ctxt) //Atom
			   : PrepareTypeMatcher(tdsIn.Parameters.Value2, ctxt) //ExpressionOrQualifiedStar
))
;
	}

	/// <summary>
	/// OnParameters chooses between two nested nodes, Value1 and Value2.
	/// </summary>
	public virtual IMatcher PrepareOnParametersMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsOnParameters)xP;
		// Both branches recurse through PrepareTypeMatcher, so only the tag shows which
		// alternative was taken. Kind 1 maps to Value1 and everything else maps to Value2.
		return Factory.CreateTdsOnParametersMatcher(
		   PrepareChoiceTypeMatcher((int)tdsIn.Parameters.Kind,
			  tdsIn.Parameters.Kind == 1
			   ? PrepareTypeMatcher(tdsIn.Parameters.Value1, ctxt) //OnError
			   : PrepareTypeMatcher(tdsIn.Parameters.Value2, ctxt) //OnErrorSkip
))
;
	}

	/// <summary>
	/// Os carries only the optional Point.
	/// </summary>
	public virtual IMatcher PrepareOsMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsOs)xP;
		return Factory.CreateTdsOsMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// Pack has three optional atoms followed by an optional nested buffer-length configuration.
	/// </summary>
	public virtual IMatcher PreparePackMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsPack)xP;
		// PackFactor is wrapped as an atom option with the flag false, and ReqBufLenConfiguration
		// as a node option with the flag true.
		return Factory.CreateTdsPackMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.PackFactor.HasValue ? PrepareAtomValueMatcher(tdsIn.PackFactor.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.ReqBufLenConfiguration.HasValue ? PrepareTypeMatcher(tdsIn.ReqBufLenConfiguration.Value, ctxt) : null) // Option<RequestBufferLenConfiguration>
);
	}

	/// <summary>
	/// PageBreak mirrors Omit: the Point, Set, OnOrOff trio plus an optional nested Parameters
	/// node.
	/// </summary>
	public virtual IMatcher PreparePageBreakMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsPageBreak)xP;
		return Factory.CreateTdsPageBreakMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.OnOrOff.HasValue ? PrepareAtomValueMatcher(tdsIn.OnOrOff.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(true,
			  tdsIn.Parameters.HasValue ? PrepareTypeMatcher(tdsIn.Parameters.Value, ctxt) : null) // Option<PageBreakParameters>
);
	}

	/// <summary>
	/// PageBreakParameters has the same atom-or-expression choice shape as OmitParameters.
	/// </summary>
	public virtual IMatcher PreparePageBreakParametersMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsPageBreakParameters)xP;
		// When Kind is 1, the atom Value1 is matched. Any other Kind leads to PrepareTypeMatcher
		// on Value2.
		return Factory.CreateTdsPageBreakParametersMatcher(
		   PrepareChoiceTypeMatcher((int)tdsIn.Parameters.Kind,
			  tdsIn.Parameters.Kind == 1
			   ? PrepareAtomValueMatcher(tdsIn.Parameters.Value1, ctxt) //Atom
			   : PrepareTypeMatcher(tdsIn.Parameters.Value2, ctxt) //ExpressionOrQualifiedStar
))
;
	}

	/// <summary>
	/// PageLength follows the MaxError layout: Point, Set, then an optional atom field named Value.
	/// </summary>
	public virtual IMatcher PreparePageLengthMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsPageLength)xP;
		return Factory.CreateTdsPageLengthMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Value.HasValue ? PrepareAtomValueMatcher(tdsIn.Value.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// Quiet extends the Point, Set, OnOrOff trio with a fourth optional atom, All.
	/// </summary>
	public virtual IMatcher PrepareQuietMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsQuiet)xP;
		// All four children are atom options, each tested independently. An all-absent node still
		// yields four null-wrapped option matchers.
		return Factory.CreateTdsQuietMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.OnOrOff.HasValue ? PrepareAtomValueMatcher(tdsIn.OnOrOff.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.All.HasValue ? PrepareAtomValueMatcher(tdsIn.All.Value, ctxt) : null) // Option<Atom>
);
	}

	/// <summary>
	/// RCParameter chooses between an atom and a nested node.
	/// </summary>
	public virtual IMatcher PrepareRCParameterMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsRCParameter)xP;
		// Kind 1 selects the atom Value1, and any other Kind selects Value2 through
		// PrepareTypeMatcher. The int tag travels alongside the matcher.
		return Factory.CreateTdsRCParameterMatcher(
		   PrepareChoiceTypeMatcher((int)tdsIn.Parameters.Kind,
			  tdsIn.Parameters.Kind == 1
			   ? PrepareAtomValueMatcher(tdsIn.Parameters.Value1, ctxt) //Atom
			   : PrepareTypeMatcher(tdsIn.Parameters.Value2, ctxt) //ExpressionOrSelectQueryExpr
))
;
	}

	/// <summary>
	/// RecordLength has four optional atoms: Point, Set, EqualsSign and Defaults.
	/// </summary>
	public virtual IMatcher PrepareRecordLengthMatcher(ICompound xP, IPrepareContext ctxt)
	{ var tdsIn = (TdsRecordLength)xP;
		// Each of the four options is built independently, so any subset may be present. Absent
		// ones become null-wrapped options in their fixed positions.
		return Factory.CreateTdsRecordLengthMatcher(
		   PrepareOptionTypeMatcher(false,
			  tdsIn.Point.HasValue ? PrepareAtomValueMatcher(tdsIn.Point.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Set.HasValue ? PrepareAtomValueMatcher(tdsIn.Set.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.EqualsSign.HasValue ? PrepareAtomValueMatcher(tdsIn.EqualsSign.Value, ctxt) : null) // Option<Atom>,
		 , PrepareOptionTypeMatcher(false,
			  tdsIn.Defaults.HasValue ? PrepareAtomValueMatcher(tdsIn.Defaults.Value, ctxt) : null) // Option<Atom>
);
	}
}
