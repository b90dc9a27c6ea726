/*
 * Turns a pattern tree of Python syntax nodes into a tree of matchers, with one method per node
 * kind. Each method casts the incoming compound to its concrete node type and prepares a matcher
 * for every child in a fixed order. It then passes those child matchers to the corresponding
 * Factory method. Child nodes go through PrepareTypeMatcher, single tokens through
 * PrepareAtomValueMatcher, lists through the sequence helpers, and optional fields through
 * PrepareOptionTypeMatcher, which receives null when the field is absent. The same context object
 * is passed unchanged into every nested call, so a whole subtree is prepared against one context,
 * and the recursion goes as deep as the pattern does.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;

namespace Snowflake.SnowConvert.Python.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Builds five child matchers in this order: left operand, optional first BackSlash, operator
    /// token, optional second BackSlash, right operand. The factory takes them by position, so
    /// reordering these arguments would pair a matcher with the wrong slot.
    /// </summary>
    public virtual IMatcher PrepareBinaryExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The explicit cast fails for a node that is not a PyBinaryExpr, so this method must only
        // be reached for that node kind.
        var xPKind = (PyBinaryExpr)xP;
        // For an optional token the flag given to PrepareOptionTypeMatcher is false, and when
        // HasValue is false null is passed instead of a matcher. For example, an expression
        // without a first BackSlash yields PrepareOptionTypeMatcher(false, null) in the second
        // slot.
        return Factory.CreatePyBinaryExprMatcher(PrepareTypeMatcher(xPKind.LeftExpr, ctxt), PrepareOptionTypeMatcher(false, xPKind.BackSlash1.HasValue ? PrepareAtomValueMatcher(xPKind.BackSlash1.Value, ctxt) : null), PrepareAtomValueMatcher(xPKind.Operator, ctxt), PrepareOptionTypeMatcher(false, xPKind.BackSlash2.HasValue ? PrepareAtomValueMatcher(xPKind.BackSlash2.Value, ctxt) : null), PrepareTypeMatcher(xPKind.RightExpr, ctxt));
    }

    public virtual IMatcher PrepareEmbededExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyEmbededExpr)xP;
        // Only the Comp child is prepared, so the resulting matcher has exactly one child matcher.
        return Factory.CreatePyEmbededExprMatcher(PrepareTypeMatcher(xPKind.Comp, ctxt));
    }
    public virtual IMatcher PrepareExprsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyExprs)xP;
        // Exprs is handed whole to the compound sequence helper, so the elements are prepared
        // there rather than one by one here. An empty list goes through the same call.
        return Factory.CreatePyExprsMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(xPKind.Exprs, ctxt));
    }
    public virtual IMatcher PrepareFExprIfMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyFExprIf)xP;
        // Here the optional child is a node rather than a token, so the flag is true. Throughout
        // this file the flag is true exactly when the wrapped matcher comes from
        // PrepareTypeMatcher and false when it comes from PrepareAtomValueMatcher.
        return Factory.CreatePyFExprIfMatcher(PrepareTypeMatcher(xPKind.FExpr, ctxt), PrepareOptionTypeMatcher(true, xPKind.IfFExprElse.HasValue ? PrepareTypeMatcher(xPKind.IfFExprElse.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareIfFExprElseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyIfFExprElse)xP;
        // Both children are required nodes, FExpr first and Expr second, and are passed in that
        // order.
        return Factory.CreatePyIfFExprElseMatcher(PrepareTypeMatcher(xPKind.FExpr, ctxt), PrepareTypeMatcher(xPKind.Expr, ctxt));
    }
    public virtual IMatcher PrepareStarBitwiseOrMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyStarBitwiseOr)xP;
        return Factory.CreatePyStarBitwiseOrMatcher(PrepareTypeMatcher(xPKind.FExpr, ctxt));
    }
    public virtual IMatcher PrepareTypeHintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyTypeHint)xP;
        return Factory.CreatePyTypeHintMatcher(PrepareTypeMatcher(xPKind.Expr, ctxt));
    }
    public virtual IMatcher PrepareUnaryExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyUnaryExpr)xP;
        // Same layout as the binary case without a left operand: two optional BackSlash tokens
        // surround the operator token, followed by the single operand Expr.
        return Factory.CreatePyUnaryExprMatcher(PrepareOptionTypeMatcher(false, xPKind.BackSlash1.HasValue ? PrepareAtomValueMatcher(xPKind.BackSlash1.Value, ctxt) : null), PrepareAtomValueMatcher(xPKind.Operator, ctxt), PrepareOptionTypeMatcher(false, xPKind.BackSlash2.HasValue ? PrepareAtomValueMatcher(xPKind.BackSlash2.Value, ctxt) : null), PrepareTypeMatcher(xPKind.Expr, ctxt));
    }
    public virtual IMatcher PrepareUnsupportedExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyUnsupportedExpr)xP;
        // The cast still runs although no field of the node is read, so a node of another type is
        // rejected. The factory call takes no arguments, so this matcher carries no child
        // matchers.
        return Factory.CreatePyUnsupportedExprMatcher();
    }
    public virtual IMatcher PrepareStarExprExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyStarExprExpr)xP;
        return Factory.CreatePyStarExprExprMatcher(PrepareTypeMatcher(xPKind.Expr, ctxt));
    }
    public virtual IMatcher PrepareStarExprStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyStarExprStar)xP;
        // PyStarExprStar and PyStarNameExprStar prepare their StarBitwiseOr child the same way;
        // only the factory method, and so the kind of matcher produced, differs.
        return Factory.CreatePyStarExprStarMatcher(PrepareTypeMatcher(xPKind.StarBitwiseOr, ctxt));
    }
    public virtual IMatcher PrepareStarNamedExprsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyStarNamedExprs)xP;
        // The list of StarNamedExpr elements comes first, then the optional Comma and the optional
        // BackSlash. Both are flagged false because they are atom tokens.
        return Factory.CreatePyStarNamedExprsMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(xPKind.StarNamedExpr, ctxt), PrepareOptionTypeMatcher(false, xPKind.Comma.HasValue ? PrepareAtomValueMatcher(xPKind.Comma.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPKind.BackSlash.HasValue ? PrepareAtomValueMatcher(xPKind.BackSlash.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareStarNameExprNamedMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyStarNameExprNamed)xP;
        return Factory.CreatePyStarNameExprNamedMatcher(PrepareTypeMatcher(xPKind.NamedExpr, ctxt));
    }
    public virtual IMatcher PrepareStarNameExprStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyStarNameExprStar)xP;
        return Factory.CreatePyStarNameExprStarMatcher(PrepareTypeMatcher(xPKind.StarBitwiseOr, ctxt));
    }
    public virtual IMatcher PrepareYieldExprFromMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyYieldExprFrom)xP;
        return Factory.CreatePyYieldExprFromMatcher(PrepareTypeMatcher(xPKind.Expr, ctxt));
    }
    public virtual IMatcher PrepareYieldExprStarMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyYieldExprStar)xP;
        // When StarExprs is absent the option matcher is built from null, so a yield with operands
        // and one without produce different option contents.
        return Factory.CreatePyYieldExprStarMatcher(PrepareOptionTypeMatcher(true, xPKind.StarExprs.HasValue ? PrepareTypeMatcher(xPKind.StarExprs.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareDictCompMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyDictComp)xP;
        // Dict, list and set comprehensions share the shape of a head child followed by
        // ForIfClauses. Only the head differs: Kvpair here, NamedExpr in the list and set cases.
        return Factory.CreatePyDictCompMatcher(PrepareTypeMatcher(xPKind.Kvpair, ctxt), PrepareTypeMatcher(xPKind.ForIfClauses, ctxt));
    }
    public virtual IMatcher PrepareListCompMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyListComp)xP;
        return Factory.CreatePyListCompMatcher(PrepareTypeMatcher(xPKind.NamedExpr, ctxt), PrepareTypeMatcher(xPKind.ForIfClauses, ctxt));
    }
    public virtual IMatcher PrepareSetCompMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PySetComp)xP;
        return Factory.CreatePySetCompMatcher(PrepareTypeMatcher(xPKind.NamedExpr, ctxt), PrepareTypeMatcher(xPKind.ForIfClauses, ctxt));
    }
    public virtual IMatcher PrepareListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyList)xP;
        // Unlike PrepareSetMatcher, which always prepares its StarNamedExprs, a list treats them
        // as optional. A list without elements therefore produces an option matcher wrapping null.
        return Factory.CreatePyListMatcher(PrepareOptionTypeMatcher(true, xPKind.StarNamedExprs.HasValue ? PrepareTypeMatcher(xPKind.StarNamedExprs.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareLiteralSqlMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyLiteralSql)xP;
        // SqlUnit is a token, so it is prepared as an atom value.
        return Factory.CreatePyLiteralSqlMatcher(PrepareAtomValueMatcher(xPKind.SqlUnit, ctxt));
    }
    public virtual IMatcher PrepareLitStringLiteralMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyLitStringLiteral)xP;
        return Factory.CreatePyLitStringLiteralMatcher(PrepareAtomValueMatcher(xPKind.String, ctxt));
    }
    public virtual IMatcher PrepareLitStringOptBackSlashMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyLitStringOptBackSlash)xP;
        // An optional BackSlash token precedes the required LitString node.
        return Factory.CreatePyLitStringOptBackSlashMatcher(PrepareOptionTypeMatcher(false, xPKind.BackSlash.HasValue ? PrepareAtomValueMatcher(xPKind.BackSlash.Value, ctxt) : null), PrepareTypeMatcher(xPKind.LitString, ctxt));
    }
    public virtual IMatcher PrepareSetMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PySet)xP;
        // StarNamedExprs is read directly here with no HasValue check, so this node kind always
        // has that child prepared.
        return Factory.CreatePySetMatcher(PrepareTypeMatcher(xPKind.StarNamedExprs, ctxt));
    }
    public virtual IMatcher PrepareTupleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyTuple)xP;
        // TupleExprSeq is optional, so a tuple without it yields PrepareOptionTypeMatcher(true,
        // null).
        return Factory.CreatePyTupleMatcher(PrepareOptionTypeMatcher(true, xPKind.TupleExprSeq.HasValue ? PrepareTypeMatcher(xPKind.TupleExprSeq.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareTupleExprSeqMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyTupleExprSeq)xP;
        // One required first StarNamedExpr is followed by an optional StarNamedExprs for the
        // remaining elements.
        return Factory.CreatePyTupleExprSeqMatcher(PrepareTypeMatcher(xPKind.StarNamedExpr, ctxt), PrepareOptionTypeMatcher(true, xPKind.StarNamedExprs.HasValue ? PrepareTypeMatcher(xPKind.StarNamedExprs.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareMaybePatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyMaybePattern)xP;
        // MaybePattern and MaybeSPattern each wrap one child, Pattern and StarPattern
        // respectively.
        return Factory.CreatePyMaybePatternMatcher(PrepareTypeMatcher(xPKind.Pattern, ctxt));
    }
    public virtual IMatcher PrepareMaybeSPatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyMaybeSPattern)xP;
        return Factory.CreatePyMaybeSPatternMatcher(PrepareTypeMatcher(xPKind.StarPattern, ctxt));
    }
    public virtual IMatcher PrepareAsPatternCaptureTargetMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyAsPatternCaptureTarget)xP;
        return Factory.CreatePyAsPatternCaptureTargetMatcher(PrepareTypeMatcher(xPKind.CapturePattern, ctxt));
    }
    public virtual IMatcher PrepareAttrMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyAttr)xP;
        // Names goes through PrepareSequenceTypeMatcher<IAst> instead of
        // PrepareCompoundSequenceTypeMatcher<ICompound>. This is the only place in this class that
        // uses the non-compound sequence helper.
        return Factory.CreatePyAttrMatcher(PrepareSequenceTypeMatcher<IAst>(xPKind.Names, ctxt));
    }
    public virtual IMatcher PrepareCapturePatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyCapturePattern)xP;
        // The captured Name is a token, so it is prepared as an atom value rather than as a node.
        return Factory.CreatePyCapturePatternMatcher(PrepareAtomValueMatcher(xPKind.Name, ctxt));
    }

    public virtual IMatcher PrepareCaseBlockMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyCaseBlock)xP;
        // Patterns and Block are required, while Guard is optional and flagged true. A case
        // without a guard passes an option built from null into the middle slot.
        return Factory.CreatePyCaseBlockMatcher(PrepareTypeMatcher(xPKind.Patterns, ctxt), PrepareOptionTypeMatcher(true, xPKind.Guard.HasValue ? PrepareTypeMatcher(xPKind.Guard.Value, ctxt) : null), PrepareTypeMatcher(xPKind.Block, ctxt));
    }
    public virtual IMatcher PrepareClassPatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyClassPattern)xP;
        // Five slots in this order: Attr, optional positional patterns, optional Comma, optional
        // keyword patterns, optional Comma2. Both comma slots are atom options flagged false, and
        // both pattern groups are node options flagged true. For example, with no positional
        // patterns the second slot is PrepareOptionTypeMatcher(true, null) while the others are
        // unaffected.
        return Factory.CreatePyClassPatternMatcher(PrepareTypeMatcher(xPKind.Attr, ctxt), PrepareOptionTypeMatcher(true, xPKind.PositionalPatterns.HasValue ? PrepareTypeMatcher(xPKind.PositionalPatterns.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPKind.Comma.HasValue ? PrepareAtomValueMatcher(xPKind.Comma.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPKind.KeywordPatterns.HasValue ? PrepareTypeMatcher(xPKind.KeywordPatterns.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPKind.Comma2.HasValue ? PrepareAtomValueMatcher(xPKind.Comma2.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareCPLiteralPatternOrStrMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyCPLiteralPatternOrStr)xP;
        return Factory.CreatePyCPLiteralPatternOrStrMatcher(PrepareTypeMatcher(xPKind.LiteralPatternOrStr, ctxt));
    }

    public virtual IMatcher PrepareCPUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyCPUnderscore)xP;
        // As in the unsupported-expression case, nothing is read from the cast node and the
        // factory is called without child matchers.
        return Factory.CreatePyCPUnderscoreMatcher();
    }

    public virtual IMatcher PrepareDoubleStarPatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyDoubleStarPattern)xP;
        return Factory.CreatePyDoubleStarPatternMatcher(PrepareTypeMatcher(xPKind.Pattern, ctxt));
    }

    public virtual IMatcher PrepareGroupPatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyGroupPattern)xP;
        return Factory.CreatePyGroupPatternMatcher(PrepareTypeMatcher(xPKind.Pattern, ctxt));
    }
    public virtual IMatcher PrepareGuardMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyGuard)xP;
        return Factory.CreatePyGuardMatcher(PrepareTypeMatcher(xPKind.NamedExpr, ctxt));
    }
    public virtual IMatcher PrepareItemsPatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyItemsPattern)xP;
        // All KeyValuePatterns are prepared as one compound sequence.
        return Factory.CreatePyItemsPatternMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(xPKind.KeyValuePatterns, ctxt));
    }
    public virtual IMatcher PrepareKeyAttrPatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyKeyAttrPattern)xP;
        return Factory.CreatePyKeyAttrPatternMatcher(PrepareTypeMatcher(xPKind.Attr, ctxt));
    }
    public virtual IMatcher PrepareKeyValuePatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyKeyValuePattern)xP;
        return Factory.CreatePyKeyValuePatternMatcher(PrepareTypeMatcher(xPKind.KeyPattern, ctxt), PrepareTypeMatcher(xPKind.Pattern, ctxt));
    }
    public virtual IMatcher PrepareKeywordPatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyKeywordPattern)xP;
        // Name is prepared as an atom value and Pattern as a node, in that order.
        return Factory.CreatePyKeywordPatternMatcher(PrepareAtomValueMatcher(xPKind.Name, ctxt), PrepareTypeMatcher(xPKind.Pattern, ctxt));
    }
    public virtual IMatcher PrepareKeywordPatternsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyKeywordPatterns)xP;
        // The first Pattern is prepared on its own, and the remaining CommaKeywordPatterns as one
        // compound sequence, so the head and the tail of the keyword list get separate matchers.
        return Factory.CreatePyKeywordPatternsMatcher(PrepareTypeMatcher(xPKind.Pattern, ctxt), PrepareCompoundSequenceTypeMatcher<ICompound>(xPKind.CommaKeywordPatterns, ctxt));
    }
    public virtual IMatcher PrepareKPLiteralPatternOrStrMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyKPLiteralPatternOrStr)xP;
        // This prepares the same child as PrepareCPLiteralPatternOrStrMatcher but through a
        // different factory method, so the two node kinds yield distinct matchers.
        return Factory.CreatePyKPLiteralPatternOrStrMatcher(PrepareTypeMatcher(xPKind.LiteralPatternOrStr, ctxt));
    }
    public virtual IMatcher PrepareLiteralPatternOrStrMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyLiteralPatternOrStr)xP;
        // The kind is converted to int and passed as the choice index together with a matcher for
        // the selected alternative. Value1 is prepared as an atom, while every other kind falls to
        // the Value2 branch and is prepared as a node. For example, a literal whose Kind is Value1
        // yields PrepareChoiceTypeMatcher((int)ChoiceKind.Value1, atom matcher for Value1).
        return Factory.CreatePyLiteralPatternOrStrMatcher(PrepareChoiceTypeMatcher((int)xPKind.Literal.Kind, xPKind.Literal.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher(xPKind.Literal.Value1, ctxt) : PrepareTypeMatcher(xPKind.Literal.Value2, ctxt)));
    }
    public virtual IMatcher PrepareMappingPatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyMappingPattern)xP;
        // Four optional slots and none required, in this order: items pattern, Comma, double-star
        // pattern, Comma2. A mapping pattern with every field absent yields four option matchers,
        // each built from null.
        return Factory.CreatePyMappingPatternMatcher(PrepareOptionTypeMatcher(true, xPKind.ItemsPattern.HasValue ? PrepareTypeMatcher(xPKind.ItemsPattern.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPKind.Comma.HasValue ? PrepareAtomValueMatcher(xPKind.Comma.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xPKind.DoubleStarPattern.HasValue ? PrepareTypeMatcher(xPKind.DoubleStarPattern.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPKind.Comma2.HasValue ? PrepareAtomValueMatcher(xPKind.Comma2.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareMatchMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyMatch)xP;
        // SubjectExpr is prepared first, then all CaseBlocks as one compound sequence.
        return Factory.CreatePyMatchMatcher(PrepareTypeMatcher(xPKind.SubjectExpr, ctxt), PrepareCompoundSequenceTypeMatcher<ICompound>(xPKind.CaseBlocks, ctxt));
    }
    public virtual IMatcher PrepareMaybeSequencePatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyMaybeSequencePattern)xP;
        // The sequence of MaybeStarPattern items is followed by an optional trailing Comma token
        // flagged false.
        return Factory.CreatePyMaybeSequencePatternMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(xPKind.MaybeStarPatternSequence, ctxt), PrepareOptionTypeMatcher(false, xPKind.Comma.HasValue ? PrepareAtomValueMatcher(xPKind.Comma.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareOpenSequencePatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyOpenSequencePattern)xP;
        // A required first MaybeStarPattern is followed by an optional MaybeSequencePattern
        // holding the rest.
        return Factory.CreatePyOpenSequencePatternMatcher(PrepareTypeMatcher(xPKind.MaybeStarPattern, ctxt), PrepareOptionTypeMatcher(true, xPKind.MaybeSequencePattern.HasValue ? PrepareTypeMatcher(xPKind.MaybeSequencePattern.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareOrPatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyOrPattern)xP;
        // All alternatives in ClosedPatterns are prepared together as one compound sequence.
        return Factory.CreatePyOrPatternMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(xPKind.ClosedPatterns, ctxt));
    }
    public virtual IMatcher PreparePatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyPattern)xP;
        // OrPattern is required and AsPatternCaptureTarget is optional; without an as-target the
        // second slot wraps null.
        return Factory.CreatePyPatternMatcher(PrepareTypeMatcher(xPKind.OrPattern, ctxt), PrepareOptionTypeMatcher(true, xPKind.AsPatternCaptureTarget.HasValue ? PrepareTypeMatcher(xPKind.AsPatternCaptureTarget.Value, ctxt) : null));
    }
    public virtual IMatcher PreparePositionalPatternsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyPositionalPatterns)xP;
        return Factory.CreatePyPositionalPatternsMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(xPKind.Patterns, ctxt));
    }
    public virtual IMatcher PrepareSubjectStarNamedExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PySubjectStarNamedExpr)xP;
        // Same shape as PrepareTupleExprSeqMatcher: one required StarNamedExpr, then optional
        // StarNamedExprs flagged true.
        return Factory.CreatePySubjectStarNamedExprMatcher(PrepareTypeMatcher(xPKind.StarNamedExpr, ctxt), PrepareOptionTypeMatcher(true, xPKind.StarNamedExprs.HasValue ? PrepareTypeMatcher(xPKind.StarNamedExprs.Value, ctxt) : null));
    }
    public virtual IMatcher PrepareValuePatternMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPKind = (PyValuePattern)xP;
        // Only Attr is prepared. The same child also appears in PrepareClassPatternMatcher and
        // PrepareKeyAttrPatternMatcher.
        return Factory.CreatePyValuePatternMatcher(PrepareTypeMatcher(xPKind.Attr, ctxt));
    }
}
