/*
 * Builds matcher objects that mirror the shape of T12Data SQL syntax nodes, with one method per
 * node kind. Each method casts the incoming compound to its concrete node class, turns each child
 * field into a nested matcher through shared helpers, and passes them in a fixed order to the
 * matching Factory create call. Compound children go through PrepareTypeMatcher, atom values
 * through PrepareAtomValueMatcher, and sequences through PrepareCompoundSequenceTypeMatcher.
 * Optional fields go through PrepareOptionTypeMatcher, which receives null when the field has no
 * value. Each method passes ctxt unchanged to every nested call, and all methods are virtual so a
 * derived processor can replace the matcher for a single node kind.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor: Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    #region Generated Generic
    #endregion
    #region Generated Methods
	

    /// <summary>
    /// Prepares a matcher for a TdHelpView node, whose single Name child becomes the only nested
    /// matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareHelpViewMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // An explicit cast throws InvalidCastException when xP is a different node type, so the
        // caller must already have chosen this method by node kind; the same holds for every cast
        // in this class.
        var node = (TdHelpView)xP;
        return Factory.CreateTdHelpViewMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// DoubleDot is optional and holds an atom value. When it has a value, its matcher comes from
    /// PrepareAtomValueMatcher and is wrapped by PrepareOptionTypeMatcher with false; when it has
    /// none, null is wrapped instead. Throughout this class the flag is false with atom-value inner
    /// matchers and true with PrepareTypeMatcher ones, so keep that pairing when adding a field.
    /// The mandatory Array child follows as the second argument.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonArrayAccessMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonArrayAccess)xP;
        return Factory.CreateTdJsonArrayAccessMatcher(
            PrepareOptionTypeMatcher(false, node.DoubleDot.HasValue? PrepareAtomValueMatcher(node.DoubleDot.Value, ctxt) : null),
            PrepareTypeMatcher(node.Array, ctxt)
        );
    }
	

    /// <summary>
    /// Wraps one mandatory StepElement child, so the step matcher delegates all structure below it
    /// to the nested matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonArrayStepMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonArrayStep)xP;
        return Factory.CreateTdJsonArrayStepMatcher(
            PrepareTypeMatcher(node.StepElement, ctxt)
        );
    }
	

    /// <summary>
    /// IndexList is a sequence, so PrepareCompoundSequenceTypeMatcher turns the whole list into one
    /// matcher argument rather than one argument per index.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonArrayStepIndexListMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonArrayStepIndexList)xP;
        return Factory.CreateTdJsonArrayStepIndexListMatcher(
            PrepareCompoundSequenceTypeMatcher(node.IndexList, ctxt)
        );
    }
	

    /// <summary>
    /// The Integer child is treated as a compound and goes through PrepareTypeMatcher, not
    /// PrepareAtomValueMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonArrayStepIntegerMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonArrayStepInteger)xP;
        return Factory.CreateTdJsonArrayStepIntegerMatcher(
            PrepareTypeMatcher(node.Integer, ctxt)
        );
    }
	

    /// <summary>
    /// Reads no fields, and the factory call takes no arguments, so the matcher depends only on the
    /// node kind; the cast still rejects a node of another type.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonArrayStepPointerMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonArrayStepPointer)xP;
        return Factory.CreateTdJsonArrayStepPointerMatcher();
    }
	

    /// <summary>
    /// Factory arguments are positional: IntegerStart, then StopPart, then the optional StepPart.
    /// For example, a slice with no StepPart yields (matcher of IntegerStart, matcher of StopPart,
    /// PrepareOptionTypeMatcher(true, null)); with a StepPart, the third argument wraps
    /// PrepareTypeMatcher of StepPart.Value instead.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonArrayStepSliceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonArrayStepSlice)xP;
        return Factory.CreateTdJsonArrayStepSliceMatcher(
            PrepareTypeMatcher(node.IntegerStart, ctxt),
            PrepareTypeMatcher(node.StopPart, ctxt),
            PrepareOptionTypeMatcher(true, node.StepPart.HasValue? PrepareTypeMatcher(node.StepPart.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// A slice part carries one Integer child, prepared as a compound through PrepareTypeMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonArrayStepSlicePartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonArrayStepSlicePart)xP;
        return Factory.CreateTdJsonArrayStepSlicePartMatcher(
            PrepareTypeMatcher(node.Integer, ctxt)
        );
    }
	

    /// <summary>
    /// JsonExpr is prepared first and the JsonAccessSequence second. Swapping them would hand the
    /// factory the sequence matcher where it expects the expression matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonEntityReferenceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonEntityReference)xP;
        return Factory.CreateTdJsonEntityReferenceMatcher(
            PrepareTypeMatcher(node.JsonExpr, ctxt),
            PrepareCompoundSequenceTypeMatcher(node.JsonAccessSequence, ctxt)
        );
    }
	

    /// <summary>
    /// Passes three matchers: the optional Dot, the optional DoubleDot, then the mandatory Name
    /// atom. For example, a node with Dot set and DoubleDot absent gives (option(false, atom of
    /// Dot), option(false, null), atom of Name). Each optional is checked on its own, so any mix of
    /// present and absent markers is passed through as it is.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonObjectMemberAccessMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonObjectMemberAccess)xP;
        return Factory.CreateTdJsonObjectMemberAccessMatcher(
            PrepareOptionTypeMatcher(false, node.Dot.HasValue? PrepareAtomValueMatcher(node.Dot.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, node.DoubleDot.HasValue? PrepareAtomValueMatcher(node.DoubleDot.Value, ctxt) : null),
            PrepareAtomValueMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// Same two optional markers as the member access, but with no name after them, so the factory
    /// receives only the two option matchers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareJsonWildcardAccessMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdJsonWildcardAccess)xP;
        return Factory.CreateTdJsonWildcardAccessMatcher(
            PrepareOptionTypeMatcher(false, node.Dot.HasValue? PrepareAtomValueMatcher(node.Dot.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, node.DoubleDot.HasValue? PrepareAtomValueMatcher(node.DoubleDot.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// Sign is optional and compound, so its wrapper uses true. Literal is an atom value and
    /// Exponent is a mandatory compound, in that positional order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareApproximateNumericLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdApproximateNumericLiteral)xP;
        return Factory.CreateTdApproximateNumericLiteralMatcher(
            PrepareOptionTypeMatcher(true, node.Sign.HasValue? PrepareTypeMatcher(node.Sign.Value, ctxt) : null),
            PrepareAtomValueMatcher(node.Literal, ctxt),
            PrepareTypeMatcher(node.Exponent, ctxt)
        );
    }
	

    /// <summary>
    /// The optional CharacterSet atom comes before the mandatory Literal atom. An absent character
    /// set still produces an option matcher, built over null, so the factory always gets two
    /// arguments.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCharsetSuffixedCharacterLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdCharsetSuffixedCharacterLiteral)xP;
        return Factory.CreateTdCharsetSuffixedCharacterLiteralMatcher(
            PrepareOptionTypeMatcher(false, node.CharacterSet.HasValue? PrepareAtomValueMatcher(node.CharacterSet.Value, ctxt) : null),
            PrepareAtomValueMatcher(node.Literal, ctxt)
        );
    }
	

    /// <summary>
    /// The literal's text is its only child and is matched as an atom value.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCurrentTimestampLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdCurrentTimestampLiteral)xP;
        return Factory.CreateTdCurrentTimestampLiteralMatcher(
            PrepareAtomValueMatcher(node.Literal, ctxt)
        );
    }
	

    /// <summary>
    /// Both Literal and LiteralType are atom values and are passed in that order. The same pair is
    /// used by the character and integer hexadecimal variants below.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareHexadecimalByteLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdHexadecimalByteLiteral)xP;
        return Factory.CreateTdHexadecimalByteLiteralMatcher(
            PrepareAtomValueMatcher(node.Literal, ctxt),
            PrepareAtomValueMatcher(node.LiteralType, ctxt)
        );
    }
	

    /// <summary>
    /// Extends the byte literal layout with a leading optional CharacterSet atom, giving three
    /// factory arguments.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareHexadecimalCharacterLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdHexadecimalCharacterLiteral)xP;
        return Factory.CreateTdHexadecimalCharacterLiteralMatcher(
            PrepareOptionTypeMatcher(false, node.CharacterSet.HasValue? PrepareAtomValueMatcher(node.CharacterSet.Value, ctxt) : null),
            PrepareAtomValueMatcher(node.Literal, ctxt),
            PrepareAtomValueMatcher(node.LiteralType, ctxt)
        );
    }
	

    /// <summary>
    /// Identical in shape to the byte literal, a Literal atom then a LiteralType atom, but built by
    /// a distinct factory method, so the two literal kinds produce separate matcher types.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareHexadecimalIntegerLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdHexadecimalIntegerLiteral)xP;
        return Factory.CreateTdHexadecimalIntegerLiteralMatcher(
            PrepareAtomValueMatcher(node.Literal, ctxt),
            PrepareAtomValueMatcher(node.LiteralType, ctxt)
        );
    }
	

    /// <summary>
    /// Four positional arguments: the optional Concurrent atom, the Tables sequence as one matcher,
    /// the mandatory QueryBandValue compound, and the optional InSession compound. Tables uses the
    /// sequence helper because it holds several table nodes.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBeginIsolatedLoadingMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdBeginIsolatedLoading)xP;
        return Factory.CreateTdBeginIsolatedLoadingMatcher(
            PrepareOptionTypeMatcher(false, node.Concurrent.HasValue? PrepareAtomValueMatcher(node.Concurrent.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(node.Tables, ctxt),
            PrepareTypeMatcher(node.QueryBandValue, ctxt),
            PrepareOptionTypeMatcher(true, node.InSession.HasValue? PrepareTypeMatcher(node.InSession.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// Carries only the optional Concurrent marker and the QueryBandValue, with no table list or
    /// session part.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCheckpointIsolatedLoadingMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdCheckpointIsolatedLoading)xP;
        return Factory.CreateTdCheckpointIsolatedLoadingMatcher(
            PrepareOptionTypeMatcher(false, node.Concurrent.HasValue? PrepareAtomValueMatcher(node.Concurrent.Value, ctxt) : null),
            PrepareTypeMatcher(node.QueryBandValue, ctxt)
        );
    }
	

    /// <summary>
    /// Mirrors the begin statement's Concurrent and QueryBandValue prefix, but its trailing
    /// optional compound is OverrideSession rather than InSession.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEndIsolatedLoadingMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdEndIsolatedLoading)xP;
        return Factory.CreateTdEndIsolatedLoadingMatcher(
            PrepareOptionTypeMatcher(false, node.Concurrent.HasValue? PrepareAtomValueMatcher(node.Concurrent.Value, ctxt) : null),
            PrepareTypeMatcher(node.QueryBandValue, ctxt),
            PrepareOptionTypeMatcher(true, node.OverrideSession.HasValue? PrepareTypeMatcher(node.OverrideSession.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// The optional In atom comes first, then the mandatory SingleOrMultiple atom.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIsolatedLoadingInSessionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdIsolatedLoadingInSession)xP;
        return Factory.CreateTdIsolatedLoadingInSessionMatcher(
            PrepareOptionTypeMatcher(false, node.In.HasValue? PrepareAtomValueMatcher(node.In.Value, ctxt) : null),
            PrepareAtomValueMatcher(node.SingleOrMultiple, ctxt)
        );
    }
	

    /// <summary>
    /// Reads no fields, so every node of this kind yields an equivalent child-free matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOverrideSessionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdOverrideSession)xP;
        return Factory.CreateTdOverrideSessionMatcher();
    }
	

    /// <summary>
    /// Wraps the single Body compound, so matching of the declared content is left entirely to the
    /// nested matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDeclareStamentBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdDeclareStamentBody)xP;
        return Factory.CreateTdDeclareStamentBodyMatcher(
            PrepareTypeMatcher(node.Body, ctxt)
        );
    }
	

    /// <summary>
    /// ConditionName is mandatory. For and ForValue are checked separately, so a node holding
    /// ForValue without the For atom is still passed to the factory as it stands.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLocalConditionDeclarationMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLocalConditionDeclaration)xP;
        return Factory.CreateTdLocalConditionDeclarationMatcher(
            PrepareTypeMatcher(node.ConditionName, ctxt),
            PrepareOptionTypeMatcher(false, node.For.HasValue? PrepareAtomValueMatcher(node.For.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, node.ForValue.HasValue? PrepareTypeMatcher(node.ForValue.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// Builds five arguments. VariablesNames is mandatory, and DataType, CharacterSetAttribute,
    /// CaseAttribute and AssignExpression are each an optional compound wrapped with true. For
    /// example, a declaration with only a data type gives (names, option(true, type), option(true,
    /// null), option(true, null), option(true, null)).
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLocalVariableDeclareMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLocalVariableDeclare)xP;
        return Factory.CreateTdLocalVariableDeclareMatcher(
            PrepareTypeMatcher(node.VariablesNames, ctxt),
            PrepareOptionTypeMatcher(true, node.DataType.HasValue? PrepareTypeMatcher(node.DataType.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, node.CharacterSetAttribute.HasValue? PrepareTypeMatcher(node.CharacterSetAttribute.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, node.CaseAttribute.HasValue? PrepareTypeMatcher(node.CaseAttribute.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, node.AssignExpression.HasValue? PrepareTypeMatcher(node.AssignExpression.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// The optional And atom is followed by the optional AssignNumber compound; either may be
    /// absent independently.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingLimitSqlTextMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingLimitSqlText)xP;
        return Factory.CreateTdLoggingLimitSqlTextMatcher(
            PrepareOptionTypeMatcher(false, node.And.HasValue? PrepareAtomValueMatcher(node.And.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, node.AssignNumber.HasValue? PrepareTypeMatcher(node.AssignNumber.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// Number1, Number2 and Number3 are mandatory atoms passed in that order between the optional
    /// And and Units atoms. Reordering them would make the matcher compare each number against the
    /// wrong position.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingLimitSummaryMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingLimitSummary)xP;
        return Factory.CreateTdLoggingLimitSummaryMatcher(
            PrepareOptionTypeMatcher(false, node.And.HasValue? PrepareAtomValueMatcher(node.And.Value, ctxt) : null),
            PrepareAtomValueMatcher(node.Number1, ctxt),
            PrepareAtomValueMatcher(node.Number2, ctxt),
            PrepareAtomValueMatcher(node.Number3, ctxt),
            PrepareOptionTypeMatcher(false, node.Units.HasValue? PrepareAtomValueMatcher(node.Units.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// Like the summary limit but with a single optional AssignNumber compound in place of the
    /// three fixed numbers, still framed by the optional And and Units atoms.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingLimitThresholdMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingLimitThreshold)xP;
        return Factory.CreateTdLoggingLimitThresholdMatcher(
            PrepareOptionTypeMatcher(false, node.And.HasValue? PrepareAtomValueMatcher(node.And.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, node.AssignNumber.HasValue? PrepareTypeMatcher(node.AssignNumber.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, node.Units.HasValue? PrepareAtomValueMatcher(node.Units.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// Each LogAccess variant from here through the view variant has the same layout, one Name
    /// compound, and differs only in the factory method, so each object kind gets its own matcher
    /// type.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessAuthorizationMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessAuthorization)xP;
        return Factory.CreateTdLogAccessAuthorizationMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// Database variant of the single-Name layout.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessDatabaseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessDatabase)xP;
        return Factory.CreateTdLogAccessDatabaseMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// Function variant of the single-Name layout.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessFunctionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessFunction)xP;
        return Factory.CreateTdLogAccessFunctionMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// Function-mapping variant of the single-Name layout.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessFunctionMappingMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessFunctionMapping)xP;
        return Factory.CreateTdLogAccessFunctionMappingMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// Macro variant of the single-Name layout.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessMacroMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessMacro)xP;
        return Factory.CreateTdLogAccessMacroMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// Procedure variant of the single-Name layout.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessProcedureMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessProcedure)xP;
        return Factory.CreateTdLogAccessProcedureMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// Table variant of the single-Name layout.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessTableMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessTable)xP;
        return Factory.CreateTdLogAccessTableMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// Type variant of the single-Name layout.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessTypeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessType)xP;
        return Factory.CreateTdLogAccessTypeMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// User variant of the single-Name layout.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessUserMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessUser)xP;
        return Factory.CreateTdLogAccessUserMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// View variant of the single-Name layout.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogAccessViewMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLogAccessView)xP;
        return Factory.CreateTdLogAccessViewMatcher(
            PrepareTypeMatcher(node.Name, ctxt)
        );
    }
	

    /// <summary>
    /// This and the next three frequency methods read no fields, so each node kind maps to a fixed
    /// child-free matcher distinguished only by which factory method builds it.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingFrecuencyEachMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingFrecuencyEach)xP;
        return Factory.CreateTdLoggingFrecuencyEachMatcher();
    }
	

    /// <summary>
    /// Child-free matcher for the First frequency node.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingFrecuencyFirstMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingFrecuencyFirst)xP;
        return Factory.CreateTdLoggingFrecuencyFirstMatcher();
    }
	

    /// <summary>
    /// Child-free matcher for the FirstAndLast frequency node.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingFrecuencyFirstAndLastMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingFrecuencyFirstAndLast)xP;
        return Factory.CreateTdLoggingFrecuencyFirstAndLastMatcher();
    }
	

    /// <summary>
    /// Child-free matcher for the Last frequency node.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingFrecuencyLastMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingFrecuencyLast)xP;
        return Factory.CreateTdLoggingFrecuencyLastMatcher();
    }
	

    /// <summary>
    /// The only child is the optional Detailed atom, so an absent value still yields an option
    /// matcher built over null.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingDetailedStatsUsageOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingDetailedStatsUsageOption)xP;
        return Factory.CreateTdLoggingDetailedStatsUsageOptionMatcher(
            PrepareOptionTypeMatcher(false, node.Detailed.HasValue? PrepareAtomValueMatcher(node.Detailed.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// The node's Value is an atom and becomes the sole nested matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingKeywordOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingKeywordOption)xP;
        return Factory.CreateTdLoggingKeywordOptionMatcher(
            PrepareAtomValueMatcher(node.Value, ctxt)
        );
    }
	

    /// <summary>
    /// Number is matched as an atom value, not as a compound.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingLockOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingLockOption)xP;
        return Factory.CreateTdLoggingLockOptionMatcher(
            PrepareAtomValueMatcher(node.Number, ctxt)
        );
    }
	

    /// <summary>
    /// NoColumns is an optional compound, so its wrapper uses true. When present it is itself
    /// prepared by PrepareTypeMatcher, which can reach the child-free no-columns matcher below.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingObjectsOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingObjectsOption)xP;
        return Factory.CreateTdLoggingObjectsOptionMatcher(
            PrepareOptionTypeMatcher(true, node.NoColumns.HasValue? PrepareTypeMatcher(node.NoColumns.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// The optional Verbose atom is the only child.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLoggingXmlPlanOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdLoggingXmlPlanOption)xP;
        return Factory.CreateTdLoggingXmlPlanOptionMatcher(
            PrepareOptionTypeMatcher(false, node.Verbose.HasValue? PrepareAtomValueMatcher(node.Verbose.Value, ctxt) : null)
        );
    }
	

    /// <summary>
    /// Child-free matcher; it is what an objects option's NoColumns child can resolve to.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNoColumnsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdNoColumns)xP;
        return Factory.CreateTdNoColumnsMatcher();
    }
	

    /// <summary>
    /// DetailedStatUsage is a mandatory compound and becomes the only nested matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareQueryCaptureDetailedStatUsageOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        var node = (TdQueryCaptureDetailedStatUsageOption)xP;
        return Factory.CreateTdQueryCaptureDetailedStatUsageOptionMatcher(
            PrepareTypeMatcher(node.DetailedStatUsage, ctxt)
        );
    }
	#endregion
}
}
