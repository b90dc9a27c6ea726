/*
 * Turns parsed SQL syntax nodes into matcher objects, one virtual method per node kind, each
 * returning the matcher that the shared Factory builds for that node. Each method takes a compound
 * node and a prepare context, casts the node to its concrete type, and recursively prepares a
 * matcher for each child through the base-class helpers, passing the same context down. Required
 * compound children go through PrepareTypeMatcher, atom children through PrepareAtomValueMatcher,
 * and child lists through PrepareCompoundSequenceTypeMatcher. Optional children are wrapped by
 * PrepareOptionTypeMatcher, which receives null when the child is absent. The child matchers are
 * then handed to the matching factory method in a fixed positional order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// All four children are optional, so each is wrapped by PrepareOptionTypeMatcher. The flag is
    /// true for compound children and false for the atom keyword. For a node where only IfNotExists
    /// is present, the first three wrapper calls receive null and only the fourth receives a
    /// prepared matcher.
    /// </summary>
    public virtual IMatcher PrepareCreateTableStartMatcher(ICompound xP, IPrepareContext ctxt) {
      // The cast through object asserts the node's concrete type; if xP is any other type, an
      // InvalidCastException is thrown before any child is prepared.
      var node = (VtCreateTableStart) (object) xP;
      return this.Factory.CreateVtCreateTableStartMatcher(this.PrepareOptionTypeMatcher(true, node.OrReplace.HasValue ? this.PrepareTypeMatcher((ICompound)node.OrReplace.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, node.TableScope.HasValue ? this.PrepareTypeMatcher((ICompound)node.TableScope.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, node.FlexibleKeyword.HasValue ? this.PrepareAtomValueMatcher((Atom)node.FlexibleKeyword.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, node.IfNotExists.HasValue ? this.PrepareTypeMatcher((ICompound)node.IfNotExists.Value, ctxt) : null));
    }

    /// <summary>
    /// Only CursorName is required. The other six children are optional, and the two keyword atoms
    /// (Declare, For) use flag false while the compound ones use true. Arguments are positional, so
    /// the factory receives them in the order Declare, name, properties, arguments, For,
    /// query-or-name, updatability.
    /// </summary>
    public virtual IMatcher PrepareCursorBoundDeclareMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtCursorBoundDeclare) (object) xP;
      return this.Factory.CreateVtCursorBoundDeclareMatcher(this.PrepareOptionTypeMatcher(false, node.Declare.HasValue ? this.PrepareAtomValueMatcher((Atom)node.Declare.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound) node.CursorName, ctxt), this.PrepareOptionTypeMatcher(true, node.CursorProperties.HasValue ? this.PrepareTypeMatcher((ICompound)node.CursorProperties.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, node.Arguments.HasValue ? this.PrepareTypeMatcher((ICompound)node.Arguments.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, node.For.HasValue ? this.PrepareAtomValueMatcher((Atom)node.For.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, node.SetQueryOrName.HasValue ? this.PrepareTypeMatcher((ICompound)node.SetQueryOrName.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, node.UpdatabilityClause.HasValue ? this.PrepareTypeMatcher((ICompound)node.UpdatabilityClause.Value, ctxt) : null));
    }

    /// <summary>
    /// CursorName and Arguments are required here and go straight to PrepareTypeMatcher; only Using
    /// is optional.
    /// </summary>
    public virtual IMatcher PrepareCursorBoundOpenStatementMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtCursorBoundOpenStatement) (object) xP;
      return this.Factory.CreateVtCursorBoundOpenStatementMatcher(this.PrepareTypeMatcher((ICompound) node.CursorName, ctxt), this.PrepareTypeMatcher((ICompound) node.Arguments, ctxt), this.PrepareOptionTypeMatcher(true, node.Using.HasValue ? this.PrepareTypeMatcher((ICompound)node.Using.Value, ctxt) : null));
    }

    /// <summary>
    /// Both children are required. The variables matcher is passed before the cursor-name matcher.
    /// Both are typed IMatcher, so swapping them would still compile but would mismatch the factory
    /// parameters.
    /// </summary>
    public virtual IMatcher PrepareCursorFetchStatementMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtCursorFetchStatement) (object) xP;
      return this.Factory.CreateVtCursorFetchStatementMatcher(this.PrepareTypeMatcher((ICompound) node.Variables, ctxt), this.PrepareTypeMatcher((ICompound) node.CursorName, ctxt));
    }

    /// <summary>
    /// Same child layout as the bound declaration, plus a required Type child after CursorName and
    /// no Arguments child.
    /// </summary>
    public virtual IMatcher PrepareCursorUnboundDeclareMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtCursorUnboundDeclare) (object) xP;
      // This factory method takes OptionMatcher parameters, so each optional wrapper result is
      // cast. That relies on PrepareOptionTypeMatcher returning an OptionMatcher instance,
      // including when it is given null.
      return this.Factory.CreateVtCursorUnboundDeclareMatcher((OptionMatcher) this.PrepareOptionTypeMatcher(false, node.Declare.HasValue ? this.PrepareAtomValueMatcher((Atom) node.Declare.Value, ctxt) : (IMatcher) null), this.PrepareTypeMatcher((ICompound) node.CursorName, ctxt), this.PrepareTypeMatcher((ICompound) node.Type, ctxt), (OptionMatcher) this.PrepareOptionTypeMatcher(true, node.CursorProperties.HasValue ? this.PrepareTypeMatcher((ICompound) node.CursorProperties.Value, ctxt) : (IMatcher) null), (OptionMatcher) this.PrepareOptionTypeMatcher(false, node.For.HasValue ? this.PrepareAtomValueMatcher((Atom) node.For.Value, ctxt) : (IMatcher) null), (OptionMatcher) this.PrepareOptionTypeMatcher(true, node.SetQueryOrName.HasValue ? this.PrepareTypeMatcher((ICompound) node.SetQueryOrName.Value, ctxt) : (IMatcher) null), (OptionMatcher) this.PrepareOptionTypeMatcher(true, node.UpdatabilityClause.HasValue ? this.PrepareTypeMatcher((ICompound) node.UpdatabilityClause.Value, ctxt) : (IMatcher) null));
    }

    /// <summary>
    /// The query is a required child here, unlike the bound form, which takes Arguments; Using is
    /// still optional.
    /// </summary>
    public virtual IMatcher PrepareCursorUnboundOpenStatementMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtCursorUnboundOpenStatement) (object) xP;
      return this.Factory.CreateVtCursorUnboundOpenStatementMatcher(this.PrepareTypeMatcher((ICompound) node.CursorName, ctxt), this.PrepareTypeMatcher((ICompound) node.Query, ctxt), (OptionMatcher) this.PrepareOptionTypeMatcher(true, node.Using.HasValue ? this.PrepareTypeMatcher((ICompound) node.Using.Value, ctxt) : (IMatcher) null));
    }

    /// <summary>
    /// ArrayDefinition is required and Size is optional, so an array type without a size still
    /// yields a matcher, with a null-backed option in the second slot.
    /// </summary>
    public virtual IMatcher PrepareArrayTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtArrayType) (object) xP;
      return this.Factory.CreateVtArrayTypeMatcher(this.PrepareTypeMatcher((ICompound) node.ArrayDefinition, ctxt), this.PrepareOptionTypeMatcher(true, node.Size.HasValue ? this.PrepareTypeMatcher((ICompound) node.Size.Value, ctxt) : (IMatcher) null));
    }

    public virtual IMatcher PrepareCanonicalFloatVarcharTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      // The node has no children to prepare, so the discarded cast serves only to reject a node of
      // the wrong type.
      _ = (VtCanonicalFloatVarcharType) (object) xP;
      return this.Factory.CreateVtCanonicalFloatVarcharTypeMatcher();
    }

    /// <summary>
    /// DataType is required. The Comma atom and the MaxElements compound are independent options,
    /// so either may be present without the other.
    /// </summary>
    public virtual IMatcher PrepareComplexTypeDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtComplexTypeDefinition) (object) xP;
      return this.Factory.CreateVtComplexTypeDefinitionMatcher(this.PrepareTypeMatcher((ICompound) node.DataType, ctxt), this.PrepareOptionTypeMatcher(false, node.Comma.HasValue ? this.PrepareAtomValueMatcher((Atom)node.Comma.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, node.MaxElements.HasValue ? this.PrepareTypeMatcher((ICompound)node.MaxElements.Value, ctxt) : null));
    }

    /// <summary>
    /// TimePrecision is required here and passed directly. This differs from
    /// PrepareSmallDateTimeMatcher, which wraps it as optional.
    /// </summary>
    public virtual IMatcher PrepareDateMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtDate) (object) xP;
      return this.Factory.CreateVtDateMatcher(this.PrepareTypeMatcher((ICompound) node.TimePrecision, ctxt));
    }

    /// <summary>
    /// The single Size child is optional, so a node without a size yields a factory call with one
    /// option slot built from null.
    /// </summary>
    public virtual IMatcher PrepareLongVarbinaryTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtLongVarbinaryType) (object) xP;
      return this.Factory.CreateVtLongVarbinaryTypeMatcher(this.PrepareOptionTypeMatcher(true, node.Size.HasValue ? this.PrepareTypeMatcher((ICompound) node.Size.Value, ctxt) : null));
    }

    /// <summary>
    /// Same shape as the varbinary method: one optional Size child wrapped as a compound option.
    /// </summary>
    public virtual IMatcher PrepareLongVarcharTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtLongVarcharType) (object) xP;
      return this.Factory.CreateVtLongVarcharTypeMatcher(this.PrepareOptionTypeMatcher(true, node.Size.HasValue ? this.PrepareTypeMatcher((ICompound) node.Size.Value, ctxt) : null));
    }

    /// <summary>
    /// KeyValue is cast to a sequence of compounds, so every element is prepared as a compound. A
    /// non-compound element type would fail at the cast.
    /// </summary>
    public virtual IMatcher PrepareMapTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtMapType) (object) xP;
      return this.Factory.CreateVtMapTypeMatcher(this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>) node.KeyValue, ctxt));
    }

    public virtual IMatcher PrepareRefCursorTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      // Type check only; the factory call takes no child matchers.
      _ = (VtRefCursorType) (object) xP;
      return this.Factory.CreateVtRefCursorTypeMatcher();
    }

    /// <summary>
    /// The column definitions form a sequence and are prepared together by
    /// PrepareCompoundSequenceTypeMatcher rather than one by one.
    /// </summary>
    public virtual IMatcher PrepareRowTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtRowType) (object) xP;
      return this.Factory.CreateVtRowTypeMatcher(this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>) node.ColumnDefinition, ctxt));
    }

    /// <summary>
    /// SetDefinition is required and Size is optional, mirroring the array type method.
    /// </summary>
    public virtual IMatcher PrepareSetTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtSetType) (object) xP;
      return this.Factory.CreateVtSetTypeMatcher(this.PrepareTypeMatcher((ICompound) node.SetDefinition, ctxt), this.PrepareOptionTypeMatcher(true, node.Size.HasValue ? this.PrepareTypeMatcher((ICompound) node.Size.Value, ctxt) : (IMatcher) null));
    }

    /// <summary>
    /// TimePrecision is optional for this node, so an absent precision reaches
    /// PrepareOptionTypeMatcher as null.
    /// </summary>
    public virtual IMatcher PrepareSmallDateTimeMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtSmallDateTime) (object) xP;
      return this.Factory.CreateVtSmallDateTimeMatcher(this.PrepareOptionTypeMatcher(true, node.TimePrecision.HasValue ? this.PrepareTypeMatcher((ICompound) node.TimePrecision.Value, ctxt) : (IMatcher) null));
    }

    public virtual IMatcher PrepareTimezoneMatcher(ICompound xP, IPrepareContext ctxt) {
      // Type check only; the timezone node contributes no children.
      _ = (VtTimezone) (object) xP;
      return this.Factory.CreateVtTimezoneMatcher();
    }

    /// <summary>
    /// The single IntegerValue child is required and is prepared as a compound.
    /// </summary>
    public virtual IMatcher PrepareActivePartitionCountExprMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtActivePartitionCountExpr) (object) xP;
      return this.Factory.CreateVtActivePartitionCountExprMatcher(this.PrepareTypeMatcher((ICompound) node.IntegerValue, ctxt));
    }

    /// <summary>
    /// The expression matcher comes first and the target data type second; both are required.
    /// </summary>
    public virtual IMatcher PrepareExplicitSafeCastMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtExplicitSafeCast) (object) xP;
      return this.Factory.CreateVtExplicitSafeCastMatcher(this.PrepareTypeMatcher((ICompound) node.Expr, ctxt), this.PrepareTypeMatcher((ICompound) node.DataType, ctxt));
    }

    /// <summary>
    /// One required expression child.
    /// </summary>
    public virtual IMatcher PrepareNullsEqualExprMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtNullsEqualExpr) (object) xP;
      return this.Factory.CreateVtNullsEqualExprMatcher(this.PrepareTypeMatcher((ICompound) node.Expr, ctxt));
    }

    /// <summary>
    /// The Regex child is a sequence prepared as a whole. The trailing Operator is an optional
    /// atom, so its wrapper uses flag false.
    /// </summary>
    public virtual IMatcher PrepareParenthesizedRegexMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtParenthesizedRegex) (object) xP;
      return this.Factory.CreateVtParenthesizedRegexMatcher(this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>) node.Regex, ctxt), this.PrepareOptionTypeMatcher(false, node.Operator.HasValue ? this.PrepareAtomValueMatcher((Atom)node.Operator.Value, ctxt) : null));
    }

    /// <summary>
    /// Event is a single required compound, unlike the parenthesized form, which takes a sequence.
    /// The operator atom is optional in both.
    /// </summary>
    public virtual IMatcher PrepareRegexMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtRegex) (object) xP;
      return this.Factory.CreateVtRegexMatcher(this.PrepareTypeMatcher((ICompound) node.Event, ctxt), this.PrepareOptionTypeMatcher(false, node.Operator.HasValue ? this.PrepareAtomValueMatcher((Atom)node.Operator.Value, ctxt) : null));
    }

    /// <summary>
    /// ParenthesizedExpr is required and CorrelationClause is an optional compound.
    /// </summary>
    public virtual IMatcher PrepareRowExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtRowExpression) (object) xP;
      return this.Factory.CreateVtRowExpressionMatcher(this.PrepareTypeMatcher((ICompound) node.ParenthesizedExpr, ctxt), this.PrepareOptionTypeMatcher(true, node.CorrelationClause.HasValue ? this.PrepareTypeMatcher((ICompound)node.CorrelationClause.Value, ctxt) : null));
    }

    /// <summary>
    /// The expression list is prepared as one compound sequence.
    /// </summary>
    public virtual IMatcher PrepareSetExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtSetExpression) (object) xP;
      return this.Factory.CreateVtSetExpressionMatcher(this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>) node.Expr, ctxt));
    }

    /// <summary>
    /// Only Value is required, so an argument can be matched with or without a leading name and
    /// assignment atom. Name and ColonAssign are wrapped independently.
    /// </summary>
    public virtual IMatcher PrepareCursorArgMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtCursorArg) (object) xP;
      return this.Factory.CreateVtCursorArgMatcher(this.PrepareOptionTypeMatcher(true, node.Name.HasValue ? this.PrepareTypeMatcher((ICompound) node.Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, node.ColonAssign.HasValue ? this.PrepareAtomValueMatcher((Atom) node.ColonAssign.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound) node.Value, ctxt));
    }

    /// <summary>
    /// ArgList is prepared as one compound sequence.
    /// </summary>
    public virtual IMatcher PrepareCursorArgListMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtCursorArgList) (object) xP;
      return this.Factory.CreateVtCursorArgListMatcher(this.PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>) node.ArgList, ctxt));
    }

    /// <summary>
    /// CursorName is required and Arguments is optional, so a loop over a cursor without arguments
    /// still matches.
    /// </summary>
    public virtual IMatcher PrepareForCursorBodyMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtForCursorBody) (object) xP;
      return this.Factory.CreateVtForCursorBodyMatcher(this.PrepareTypeMatcher((ICompound) node.CursorName, ctxt), this.PrepareOptionTypeMatcher(true, node.Arguments.HasValue ? this.PrepareTypeMatcher((ICompound)node.Arguments.Value, ctxt) : null));
    }

    /// <summary>
    /// LeftExpr and RightExpr are required. The Reverse keyword is an optional atom (flag false)
    /// and ByExpr an optional compound (flag true).
    /// </summary>
    public virtual IMatcher PrepareForRangeBodyMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtForRangeBody) (object) xP;
      return this.Factory.CreateVtForRangeBodyMatcher(this.PrepareOptionTypeMatcher(false, node.Reverse.HasValue ? this.PrepareAtomValueMatcher((Atom)node.Reverse.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound) node.LeftExpr, ctxt), this.PrepareTypeMatcher((ICompound) node.RightExpr, ctxt), this.PrepareOptionTypeMatcher(true, node.ByExpr.HasValue ? this.PrepareTypeMatcher((ICompound)node.ByExpr.Value, ctxt) : null));
    }

    /// <summary>
    /// The binary operator methods from here on share one shape: the left operand matcher is built
    /// and passed before the right, and both are required.
    /// </summary>
    public virtual IMatcher PrepareDivisionOperatorMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtDivisionOperator) (object) xP;
      return this.Factory.CreateVtDivisionOperatorMatcher(this.PrepareTypeMatcher((ICompound) node.Left, ctxt), this.PrepareTypeMatcher((ICompound) node.Right, ctxt));
    }

    /// <summary>
    /// Left before right; swapping the two arguments would still compile, since both are IMatcher.
    /// </summary>
    public virtual IMatcher PrepareEqualVariantOperatorMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtEqualVariantOperator) (object) xP;
      return this.Factory.CreateVtEqualVariantOperatorMatcher(this.PrepareTypeMatcher((ICompound) node.Left, ctxt), this.PrepareTypeMatcher((ICompound) node.Right, ctxt));
    }

    /// <summary>
    /// Both operands are required compounds, prepared in left-then-right order.
    /// </summary>
    public virtual IMatcher PrepareExclusiveOrOperatorMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtExclusiveOrOperator) (object) xP;
      return this.Factory.CreateVtExclusiveOrOperatorMatcher(this.PrepareTypeMatcher((ICompound) node.Left, ctxt), this.PrepareTypeMatcher((ICompound) node.Right, ctxt));
    }

    /// <summary>
    /// Left is prepared first and right second, matching the factory's parameter order.
    /// </summary>
    public virtual IMatcher PrepareExponentiationOperatorMatcher(ICompound xP, IPrepareContext ctxt) {
      var node = (VtExponentiationOperator) (object) xP;
      return this.Factory.CreateVtExponentiationOperatorMatcher(this.PrepareTypeMatcher((ICompound) node.Left, ctxt), this.PrepareTypeMatcher((ICompound) node.Right, ctxt));
    }
  }
