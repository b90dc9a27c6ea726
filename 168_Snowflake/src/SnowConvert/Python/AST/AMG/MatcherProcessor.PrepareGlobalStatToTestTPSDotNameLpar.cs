/*
 * Turns Python statement and trailer syntax nodes into matcher objects for pattern matching. Each
 * method takes a node as ICompound and casts it to its concrete Py type. It builds a child matcher
 * for every field through the shared Prepare helpers and passes them to the matching Factory
 * create method, so the matcher tree mirrors the node tree. Optional fields become option matchers
 * that get null when the field has no value, and list fields become sequence matchers. Every
 * method is virtual, so a subclass can change how one node kind is prepared while the rest of the
 * recursion stays the same.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG;
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public virtual IMatcher PrepareGlobalStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException if a node of another kind reaches this method, and
        // the same holds for every method below.
        var xPTyped = ( PyGlobalStat ) xP;
        // The names go through the compound sequence helper, so each element gets its matcher
        // through the compound path rather than the atom path.
        return Factory.CreatePyGlobalStatMatcher(
            PrepareCompoundSequenceTypeMatcher(xPTyped.GlobalStatNames, ctxt)
        );
    }

    public virtual IMatcher PrepareGlobalStatNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyGlobalStatName ) xP;
        // The children are passed by position: optional leading backslash, name atom, optional
        // trailing backslash. Swapping BackSlash1 and BackSlash2 would put each matcher in the
        // other slot. The first argument of PrepareOptionTypeMatcher is false here because both
        // optional parts are atoms built by PrepareAtomValueMatcher, while methods that wrap an
        // optional compound child pass true.
        return Factory.CreatePyGlobalStatNameMatcher(
            PrepareOptionTypeMatcher(
                false,
                xPTyped.BackSlash1.HasValue ? PrepareAtomValueMatcher((Atom) xPTyped.BackSlash1.Value, ctxt) : null
            ),
            PrepareAtomValueMatcher((Atom) xPTyped.Name, ctxt),
            PrepareOptionTypeMatcher(
                false,
                xPTyped.BackSlash2.HasValue ? PrepareAtomValueMatcher((Atom) xPTyped.BackSlash2.Value, ctxt) : null
            )
        );
    }

    public virtual IMatcher PrepareMigrationNoteMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyMigrationNote ) xP;
        // A migration note matcher takes no children, so the cast only checks the node kind; the
        // pass and unsupported statement methods below work the same way.
        return Factory.CreatePyMigrationNoteMatcher();
    }

    public virtual IMatcher PrepareNonLocalStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyNonLocalStat ) xP;
        // The names use PrepareSequenceTypeMatcher, not the compound or atom sequence helpers used
        // elsewhere in this file.
        return Factory.CreatePyNonLocalStatMatcher(
            PrepareSequenceTypeMatcher(xPTyped.Names, ctxt)
        );
    }

    public virtual IMatcher PreparePassMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyPass ) xP;
        return Factory.CreatePyPassMatcher();
    }

    public virtual IMatcher PrepareReturnMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyReturn ) xP;
        // For a bare return, StarExprs has no value and null goes to the option helper; otherwise
        // the value is cast to ICompound and prepared recursively.
        return Factory.CreatePyReturnMatcher(
            PrepareOptionTypeMatcher(
                true,
                xPTyped.StarExprs.HasValue ? PrepareTypeMatcher((ICompound) xPTyped.StarExprs.Value, ctxt) : null
            )
        );
    }

    public virtual IMatcher PrepareSimpleStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PySimpleStat ) xP;
        // The small statements become one compound sequence matcher and the semicolon an atom
        // option. For example, a statement with no trailing semicolon has SemiColon without a
        // value, so null is passed as the option's child.
        return Factory.CreatePySimpleStatMatcher(
            PrepareCompoundSequenceTypeMatcher(xPTyped.SmallStats, ctxt),
            PrepareOptionTypeMatcher(false,
                xPTyped.SemiColon.HasValue ? PrepareAtomValueMatcher((Atom) xPTyped.SemiColon.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareStarExprsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyStarExprs ) xP;
        // This follows the same layout as the simple statement: a compound sequence for the
        // expressions, then an atom option for the trailing comma.
        return Factory.CreatePyStarExprsMatcher(
            PrepareCompoundSequenceTypeMatcher(xPTyped.StarExprs, ctxt),
            PrepareOptionTypeMatcher(
                false,
                xPTyped.Comma.HasValue ? PrepareAtomValueMatcher((Atom) xPTyped.Comma.Value, ctxt) : null
            )
        );
    }

    public virtual IMatcher PrepareUnsupportedStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyUnsupportedStat ) xP;
        return Factory.CreatePyUnsupportedStatMatcher();
    }

    public virtual IMatcher PrepareYieldStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyYieldStat ) xP;
        // Unlike the optional fields above, YieldExpr goes straight to PrepareTypeMatcher with no
        // option wrapper.
        return Factory.CreatePyYieldStatMatcher(
            PrepareTypeMatcher(xPTyped.YieldExpr, ctxt)
        );
    }

    public virtual IMatcher PrepareFromExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyFromExpr ) xP;
        return Factory.CreatePyFromExprMatcher(
            PrepareTypeMatcher(xPTyped.Expr, ctxt)
        );
    }

    public virtual IMatcher PrepareRaiseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyRaise ) xP;
        // A raise with no expression still gets an option matcher, built from null.
        return Factory.CreatePyRaiseMatcher(
            PrepareOptionTypeMatcher(
                true,
                xPTyped.Expr.HasValue ? PrepareTypeMatcher((ICompound) xPTyped.Expr.Value, ctxt) : null
            )
        );
    }

    public virtual IMatcher PrepareRaiseExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyRaiseExpr ) xP;
        // The raised expression is passed directly, while FromExpr is wrapped in an option matcher
        // with the compound flag set to true.
        return Factory.CreatePyRaiseExprMatcher(
            PrepareTypeMatcher(xPTyped.Expr, ctxt),
            PrepareOptionTypeMatcher(
                true,
                xPTyped.FromExpr.HasValue ? PrepareTypeMatcher((ICompound) xPTyped.FromExpr.Value, ctxt) : null
            )
        );
    }

    public virtual IMatcher PrepareFuncCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyFuncCall ) xP;
        // The four children follow the factory's parameter order: name atom, optional backslash
        // atom, optional argument compound, then the trailing backslashes as one atom sequence
        // matcher.
        return Factory.CreatePyFuncCallMatcher(
            PrepareAtomValueMatcher((Atom) xPTyped.Name, ctxt),
            PrepareOptionTypeMatcher(
                false,
                xPTyped.BackSlash.HasValue ? PrepareAtomValueMatcher((Atom) xPTyped.BackSlash.Value, ctxt) : null
            ),
            PrepareOptionTypeMatcher(
                true,
                xPTyped.Arguments.HasValue ? PrepareTypeMatcher((ICompound) xPTyped.Arguments.Value, ctxt) : null
            ),
            PrepareAtomSequenceTypeMatcher(xPTyped.BackSlashes, ctxt)
        );
    }

    public virtual IMatcher PrepareTailArgumentsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTailArguments ) xP;

        // Here the arguments come before the backslash, the reverse of the function call layout.
        // The argument order must therefore follow this factory's parameters, not those of
        // PrepareFuncCallMatcher.
        return Factory.CreatePyTailArgumentsMatcher(
            PrepareOptionTypeMatcher(
                true,
                xPTyped.Arguments.HasValue ? PrepareTypeMatcher((ICompound) xPTyped.Arguments.Value, ctxt) : null),
            PrepareOptionTypeMatcher(
                false,
                xPTyped.BackSlash.HasValue ? PrepareAtomValueMatcher((Atom) xPTyped.BackSlash.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareTailBSlicesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTailBSlices ) xP;

        // BracedSlices is cast to ICompound before it is prepared, as are the single required
        // children in the methods that follow.
        return Factory.CreatePyTailBSlicesMatcher(
            PrepareTypeMatcher((ICompound) xPTyped.BracedSlices, ctxt)
        );
    }

    public virtual IMatcher PrepareTailDotNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTailDotName ) xP;

        // The optional backslash atom comes first, then the required dotted name compound.
        return Factory.CreatePyTailDotNameMatcher(
            PrepareOptionTypeMatcher(
                false,
                xPTyped.BackSlash.HasValue ? PrepareAtomValueMatcher((Atom) xPTyped.BackSlash.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound) xPTyped.DotName, ctxt)
        );
    }

    public virtual IMatcher PrepareTailFuncCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTailFuncCall ) xP;
        // The two optional backslash atoms come before the required function call, in that fixed
        // order.
        return Factory.CreatePyTailFuncCallMatcher(
            PrepareOptionTypeMatcher(
                false,
                xPTyped.BackSlash1.HasValue ? PrepareAtomValueMatcher((Atom) xPTyped.BackSlash1.Value, ctxt) : null),
            PrepareOptionTypeMatcher(
                false,
                xPTyped.BackSlash2.HasValue ? PrepareAtomValueMatcher((Atom) xPTyped.BackSlash2.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound) xPTyped.FuncCall, ctxt)
        );
    }

    public virtual IMatcher PrepareTailGenExpMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTailGenExp ) xP;
        return Factory.CreatePyTailGenExpMatcher(
            PrepareTypeMatcher((ICompound) xPTyped.GenExp, ctxt)
        );
    }

    public virtual IMatcher PrepareTestArgumentsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTestArguments ) xP;
        // This and the remaining methods each wrap one required child, cast to ICompound and
        // prepared with PrepareTypeMatcher; only the node type and the factory method differ.
        return Factory.CreatePyTestArgumentsMatcher(
            PrepareTypeMatcher((ICompound) xPTyped.Arguments, ctxt)
        );
    }

    public virtual IMatcher PrepareTestDelStatNewLineMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTestDelStatNewLine ) xP;
        // The newline and semicolon variants both prepare DelStat the same way and differ only in
        // node type and factory method.
        return Factory.CreatePyTestDelStatNewLineMatcher(
            PrepareTypeMatcher((ICompound) xPTyped.DelStat, ctxt)
        );
    }

    public virtual IMatcher PrepareTestDelStatSemiColonMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTestDelStatSemiColon ) xP;
        return Factory.CreatePyTestDelStatSemiColonMatcher(
            PrepareTypeMatcher((ICompound) xPTyped.DelStat, ctxt)
        );
    }

    public virtual IMatcher PrepareTestTPrimaryDotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTestTPrimaryDot ) xP;
        return Factory.CreatePyTestTPrimaryDotMatcher(
            PrepareTypeMatcher((ICompound) xPTyped.TPrimary, ctxt)
        );
    }

    public virtual IMatcher PrepareTestTPrimaryDotNameCommaMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTestTPrimaryDotNameComma ) xP;
        // The child is the whole TPrimaryDotName node, prepared recursively, not a separate dot or
        // name atom.
        return Factory.CreatePyTestTPrimaryDotNameCommaMatcher(
            PrepareTypeMatcher((ICompound) xPTyped.TPrimaryDotName, ctxt)
        );
    }

    public virtual IMatcher PrepareTestTPrimarySuffixDotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTestTPrimarySuffixDot ) xP;
        return Factory.CreatePyTestTPrimarySuffixDotMatcher(
            PrepareTypeMatcher((ICompound) xPTyped.TPrimarySuffix, ctxt)
        );
    }

    public virtual IMatcher PrepareTestTPSDotNameLparMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPTyped = ( PyTestTPSDotNameLpar ) xP;
        // TPSDotName is prepared as one compound, so any inner parts it holds are matched through
        // its own prepare method.
        return Factory.CreatePyTestTPSDotNameLparMatcher(
            PrepareTypeMatcher((ICompound) xPTyped.TPSDotName, ctxt)
        );
    }
}
