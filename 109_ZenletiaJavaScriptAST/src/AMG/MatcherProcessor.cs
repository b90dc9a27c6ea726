/*
 * Turns JavaScript syntax-tree nodes into matcher objects. Each Prepare...Matcher method takes a
 * node typed as the general ICompound and casts it to one concrete node type. It then prepares a
 * child matcher for each field of that node and passes the children, in field order, to the
 * matching Factory.Create...Matcher call. Required subtrees go through PrepareTypeMatcher, atom
 * values through PrepareAtomValueMatcher, lists through PrepareCompoundSequenceTypeMatcher,
 * optional fields through PrepareOptionTypeMatcher and two-way alternatives through
 * PrepareChoiceTypeMatcher, with every child call in a method receiving the same ctxt. Callers
 * must route a node to the method for its own type, because a node of another type throws
 * InvalidCastException at the cast.
 */
namespace Zenletia.JavaScript.AST.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    /// <summary>
    /// Builds a matcher for a JSNotExactEql node from matchers for its two operands; being virtual,
    /// it lets a subclass change how this one node kind is prepared without touching the others.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNotExactEqlMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The cast goes through object so it compiles whatever the static relation between
        // ICompound and JSNotExactEql. At run time a node of any other type throws
        // InvalidCastException, and a null node fails with NullReferenceException no later than
        // the Left access.
        JSNotExactEql casted = (JSNotExactEql)(object)xP;
        // C# evaluates arguments left to right, so the Left matcher is prepared before the Right
        // one, both with the same ctxt; swapping the two arguments would hand the factory the
        // operands in each other's slots.
        return Factory.CreateJSNotExactEqlMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Handles JSExactEql and differs from the method above only in the cast type and the factory
    /// method, which must stay paired or the cast rejects the nodes routed here.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExactEqlMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSExactEql casted = (JSExactEql)(object)xP;
        return Factory.CreateJSExactEqlMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Every binary node method from here through PrepareMultMatcher, plus JSCommaExpr, JSOr,
    /// JSAnd, the three bit operators, JSIn and JSInstanceOf, repeats this Left/Right shape; only
    /// the cast type and the factory method change, so a new binary node kind needs both set
    /// together.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNotEqlMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSNotEql casted = (JSNotEql)(object)xP;
        return Factory.CreateJSNotEqlMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Handles JSEql with the shared binary shape, threading ctxt unchanged into both operand
    /// calls.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEqlMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSEql casted = (JSEql)(object)xP;
        return Factory.CreateJSEqlMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Handles JSLtEq; the factory receives exactly two matchers, the first always built from Left.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLtEqMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSLtEq casted = (JSLtEq)(object)xP;
        return Factory.CreateJSLtEqMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLtMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSLt casted = (JSLt)(object)xP;
        return Factory.CreateJSLtMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGtEqMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSGtEq casted = (JSGtEq)(object)xP;
        return Factory.CreateJSGtEqMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGtMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSGt casted = (JSGt)(object)xP;
        return Factory.CreateJSGtMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Handles JSUnsignedRightShift, which has its own node type and factory method, so it is not
    /// folded into the JSRightShift path below.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUnsignedRightShiftMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSUnsignedRightShift casted = (JSUnsignedRightShift)(object)xP;
        return Factory.CreateJSUnsignedRightShiftMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRightShiftMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSRightShift casted = (JSRightShift)(object)xP;
        return Factory.CreateJSRightShiftMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLeftShiftMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSLeftShift casted = (JSLeftShift)(object)xP;
        return Factory.CreateJSLeftShiftMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Handles JSMinus; as for every binary node, the factory takes the Left matcher first and the
    /// Right matcher second.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMinusMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSMinus casted = (JSMinus)(object)xP;
        return Factory.CreateJSMinusMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePlusMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSPlus casted = (JSPlus)(object)xP;
        return Factory.CreateJSPlusMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareModMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSMod casted = (JSMod)(object)xP;
        return Factory.CreateJSModMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDivMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSDiv casted = (JSDiv)(object)xP;
        return Factory.CreateJSDivMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMultMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSMult casted = (JSMult)(object)xP;
        return Factory.CreateJSMultMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// JSCommaExpr is stored as a single Left/Right pair, so its matcher is built exactly like an
    /// arithmetic node's.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCommaExprMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSCommaExpr casted = (JSCommaExpr)(object)xP;
        return Factory.CreateJSCommaExprMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Handles JSAssign, the one Left/Right node here with a third field: Operator is prepared as
    /// an atom value, not as a subtree.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAssignMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSAssign casted = (JSAssign)(object)xP;
        // Left-to-right argument evaluation prepares Left, then Operator, then Right, matching the
        // factory's three parameters in the same order.
        return Factory.CreateJSAssignMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareAtomValueMatcher(casted.Operator, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Handles JSArrowFunction, which combines three kinds of child: an optional atom, a required
    /// subtree and a two-way choice.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareArrowFunctionMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSArrowFunction casted = (JSArrowFunction)(object)xP;
        // When Async has no value, null goes in as the inner matcher with flag false, the flag
        // used for atom-valued options. For Body, Kind equal to 1 prepares Value1 and any other
        // Kind prepares Value2; for example, Kind 2 gives PrepareChoiceTypeMatcher(2, matcher of
        // Value2). The conditional operator evaluates only one branch, so only the selected
        // alternative is prepared.
        return Factory.CreateJSArrowFunctionMatcher(PrepareOptionTypeMatcher(false, (casted.Async.HasValue) ? PrepareAtomValueMatcher(casted.Async.Value, ctxt) : null), PrepareTypeMatcher(casted.Arguments, ctxt), PrepareChoiceTypeMatcher((int)casted.Body.Kind, (casted.Body.Kind == 1 ? PrepareTypeMatcher(casted.Body.Value1, ctxt) : PrepareTypeMatcher(casted.Body.Value2, ctxt))));
    }
    /// <summary>
    /// Handles JSArrayLiteral; the whole Exprs collection goes to the sequence helper, so the
    /// factory gets one matcher for the list rather than one per element.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareArrayLiteralMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSArrayLiteral casted = (JSArrayLiteral)(object)xP;
        return Factory.CreateJSArrayLiteralMatcher(PrepareCompoundSequenceTypeMatcher(casted.Exprs, ctxt));
    }
    /// <summary>
    /// Handles JSArgList the same way through its Arguments field, whereas JSCall below prepares
    /// its own Arguments field with PrepareTypeMatcher instead of the sequence helper.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareArgListMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSArgList casted = (JSArgList)(object)xP;
        return Factory.CreateJSArgListMatcher(PrepareCompoundSequenceTypeMatcher(casted.Arguments, ctxt));
    }
    /// <summary>
    /// JSOr and the JSAnd method below use the plain binary shape; nothing short-circuits here, and
    /// both operands are always prepared.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOrMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSOr casted = (JSOr)(object)xP;
        return Factory.CreateJSOrMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAndMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSAnd casted = (JSAnd)(object)xP;
        return Factory.CreateJSAndMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// The three bit operator methods differ from each other only in node type and factory method.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBitXorMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSBitXor casted = (JSBitXor)(object)xP;
        return Factory.CreateJSBitXorMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBitAndMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSBitAnd casted = (JSBitAnd)(object)xP;
        return Factory.CreateJSBitAndMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBitOrMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSBitOr casted = (JSBitOr)(object)xP;
        return Factory.CreateJSBitOrMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Handles JSIn, preparing Left and Right like any other binary operands.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSIn casted = (JSIn)(object)xP;
        return Factory.CreateJSInMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInstanceOfMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSInstanceOf casted = (JSInstanceOf)(object)xP;
        return Factory.CreateJSInstanceOfMatcher(PrepareTypeMatcher(casted.Left, ctxt),PrepareTypeMatcher(casted.Right, ctxt));
    }
    /// <summary>
    /// Handles JSBlock; Stats is passed whole to the sequence helper, so the factory receives the
    /// block's statement list as a single matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBlockMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSBlock casted = (JSBlock)(object)xP;
        return Factory.CreateJSBlockMatcher(PrepareCompoundSequenceTypeMatcher(casted.Stats, ctxt));
    }
    /// <summary>
    /// Handles JSBreak, whose two fields are both optional atom values, so each is wrapped by
    /// PrepareOptionTypeMatcher with flag false and a null inner matcher when absent.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBreakMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSBreak casted = (JSBreak)(object)xP;
        // Label is prepared before Semicolon because arguments are evaluated left to right; for a
        // node with neither field set, both option calls receive null.
        return Factory.CreateJSBreakMatcher(PrepareOptionTypeMatcher(false, (casted.Label.HasValue) ? PrepareAtomValueMatcher(casted.Label.Value, ctxt) : null), PrepareOptionTypeMatcher(false, (casted.Semicolon.HasValue) ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null));
    }
    /// <summary>
    /// Handles JSCall, where Method and Arguments are both required subtrees, prepared in that
    /// order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCallMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSCall casted = (JSCall)(object)xP;
        return Factory.CreateJSCallMatcher(PrepareTypeMatcher(casted.Method, ctxt),PrepareTypeMatcher(casted.Arguments, ctxt));
    }
    /// <summary>
    /// Handles JSClass, whose Name is a required atom value while Extends is an optional subtree.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareClassMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSClass casted = (JSClass)(object)xP;
        // The flag passed to PrepareOptionTypeMatcher is true exactly where the inner matcher
        // comes from PrepareTypeMatcher (Extends) and false where it comes from
        // PrepareAtomValueMatcher (Semicolon); keep that pairing when adding an optional field.
        return Factory.CreateJSClassMatcher(PrepareAtomValueMatcher(casted.Name, ctxt),PrepareOptionTypeMatcher(true, (casted.Extends.HasValue) ? PrepareTypeMatcher(casted.Extends.Value, ctxt) : null),PrepareTypeMatcher(casted.Body, ctxt),PrepareOptionTypeMatcher(false, (casted.Semicolon.HasValue) ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null));
    }
    /// <summary>
    /// Handles JSClassBody by handing its Members collection to the sequence helper as one matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareClassBodyMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSClassBody casted = (JSClassBody)(object)xP;
        return Factory.CreateJSClassBodyMatcher(PrepareCompoundSequenceTypeMatcher(casted.Members, ctxt));
    }
    /// <summary>
    /// Handles JSClassExpr, which unlike JSClass has an optional Name and no Semicolon field.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareClassExprMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSClassExpr casted = (JSClassExpr)(object)xP;
        // An absent Name gives null with flag false, an absent Extends gives null with flag true,
        // and Body is always prepared.
        return Factory.CreateJSClassExprMatcher(PrepareOptionTypeMatcher(false, (casted.Name.HasValue) ? PrepareAtomValueMatcher(casted.Name.Value, ctxt) : null), PrepareOptionTypeMatcher(true, (casted.Extends.HasValue) ? PrepareTypeMatcher(casted.Extends.Value, ctxt) : null), PrepareTypeMatcher(casted.Body, ctxt));
    }
    /// <summary>
    /// Handles JSClassGetterOrSetter: an optional Static atom, a Property choice, then an optional
    /// Semicolon.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareClassGetterOrSetterMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSClassGetterOrSetter casted = (JSClassGetterOrSetter)(object)xP;
        // Property follows the same choice rule as the arrow-function body: Kind 1 selects Value1,
        // every other Kind selects Value2, and the Kind itself is passed as an int alongside the
        // chosen matcher.
        return Factory.CreateJSClassGetterOrSetterMatcher(PrepareOptionTypeMatcher(false, (casted.Static.HasValue) ? PrepareAtomValueMatcher(casted.Static.Value, ctxt) : null),PrepareChoiceTypeMatcher((int)casted.Property.Kind, (casted.Property.Kind == 1 ? PrepareTypeMatcher(casted.Property.Value1, ctxt) : PrepareTypeMatcher(casted.Property.Value2, ctxt))),PrepareOptionTypeMatcher(false, (casted.Semicolon.HasValue) ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null));
    }
    /// <summary>
    /// Handles JSCond, a three-subtree node where Condition, Then and Else are all required and
    /// prepared in that order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCondMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSCond casted = (JSCond)(object)xP;
        return Factory.CreateJSCondMatcher(PrepareTypeMatcher(casted.Condition, ctxt),PrepareTypeMatcher(casted.Then, ctxt),PrepareTypeMatcher(casted.Else, ctxt));
    }
    /// <summary>
    /// Handles JSContinue with the same two optional atoms as JSBreak, Label and Semicolon, in the
    /// same order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareContinueMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSContinue casted = (JSContinue)(object)xP;
        return Factory.CreateJSContinueMatcher(PrepareOptionTypeMatcher(false, (casted.Label.HasValue) ? PrepareAtomValueMatcher(casted.Label.Value, ctxt) : null), PrepareOptionTypeMatcher(false, (casted.Semicolon.HasValue) ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null));
    }
    /// <summary>
    /// Handles JSDebuggerStat, whose only field is the optional Semicolon atom.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDebuggerStatMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSDebuggerStat casted = (JSDebuggerStat)(object)xP;
        return Factory.CreateJSDebuggerStatMatcher(PrepareOptionTypeMatcher(false, (casted.Semicolon.HasValue) ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null));
    }
    /// <summary>
    /// Handles JSDeleteExpr; its single Expr subtree yields the only matcher passed to the factory.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDeleteExprMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSDeleteExpr casted = (JSDeleteExpr)(object)xP;
        return Factory.CreateJSDeleteExprMatcher(PrepareTypeMatcher(casted.Expr, ctxt));
    }
    /// <summary>
    /// Handles JSDo, preparing Body before Expr to follow the factory's parameter order, then the
    /// optional Semicolon.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDoMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSDo casted = (JSDo)(object)xP;
        return Factory.CreateJSDoMatcher(PrepareTypeMatcher(casted.Body, ctxt),PrepareTypeMatcher(casted.Expr, ctxt),PrepareOptionTypeMatcher(false, (casted.Semicolon.HasValue) ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null));
    }
    /// <summary>
    /// Handles JSEmptyStat, which has no fields, so the factory is called with no arguments.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEmptyStatMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The cast still rejects a node of another type with InvalidCastException before the
        // factory runs.
        JSEmptyStat casted = (JSEmptyStat)(object)xP;
        return Factory.CreateJSEmptyStatMatcher();
    }
    /// <summary>
    /// Handles JSExprElementAccess, where OwnerExpr and IndexExpr are both subtrees, unlike
    /// JSExprMemberAccess below whose Member is an atom value.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprElementAccessMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSExprElementAccess casted = (JSExprElementAccess)(object)xP;
        return Factory.CreateJSExprElementAccessMatcher(PrepareTypeMatcher(casted.OwnerExpr, ctxt),PrepareTypeMatcher(casted.IndexExpr, ctxt));
    }
    /// <summary>
    /// Handles JSExpressionStat, with a required Expr and an optional Semicolon carrying flag
    /// false.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExpressionStatMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSExpressionStat casted = (JSExpressionStat)(object)xP;
        return Factory.CreateJSExpressionStatMatcher(PrepareTypeMatcher(casted.Expr, ctxt),PrepareOptionTypeMatcher(false, (casted.Semicolon.HasValue) ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null));
    }
    /// <summary>
    /// Member goes through PrepareAtomValueMatcher, so it is matched as an atom value rather than
    /// as a subtree like OwnerExpr.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprMemberAccessMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSExprMemberAccess casted = (JSExprMemberAccess)(object)xP;
        return Factory.CreateJSExprMemberAccessMatcher(PrepareTypeMatcher(casted.OwnerExpr, ctxt),PrepareAtomValueMatcher(casted.Member, ctxt));
    }
    /// <summary>
    /// Handles JSExtends, a wrapper around one required Parent subtree.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExtendsMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSExtends casted = (JSExtends)(object)xP;
        return Factory.CreateJSExtendsMatcher(PrepareTypeMatcher(casted.Parent, ctxt));
    }
    /// <summary>
    /// Handles JSField, the four-field member node mixing optional atoms, a required atom and an
    /// optional subtree.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFieldMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSField casted = (JSField)(object)xP;
        // Static, Name, Init and Semicolon are prepared in that order; only Init, a subtree, gets
        // flag true, and every absent optional yields a null inner matcher.
        return Factory.CreateJSFieldMatcher(PrepareOptionTypeMatcher(false, (casted.Static.HasValue) ? PrepareAtomValueMatcher(casted.Static.Value, ctxt) : null),PrepareAtomValueMatcher(casted.Name, ctxt),PrepareOptionTypeMatcher(true, (casted.Init.HasValue) ? PrepareTypeMatcher(casted.Init.Value, ctxt) : null),PrepareOptionTypeMatcher(false, (casted.Semicolon.HasValue) ? PrepareAtomValueMatcher(casted.Semicolon.Value, ctxt) : null));
    }
    /// <summary>
    /// Handles JSFor, whose three header parts are all optional and whose Body is required.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSFor casted = (JSFor)(object)xP;
        // Init, Condition and Increment each carry flag true, so a node with all three absent
        // makes three PrepareOptionTypeMatcher(true, null) calls before the required Body is
        // prepared.
        return Factory.CreateJSForMatcher(PrepareOptionTypeMatcher(true, (casted.Init.HasValue) ? PrepareTypeMatcher(casted.Init.Value, ctxt) : null),PrepareOptionTypeMatcher(true, (casted.Condition.HasValue) ? PrepareTypeMatcher(casted.Condition.Value, ctxt) : null),PrepareOptionTypeMatcher(true, (casted.Increment.HasValue) ? PrepareTypeMatcher(casted.Increment.Value, ctxt) : null),PrepareTypeMatcher(casted.Body, ctxt));
    }
    /// <summary>
    /// Handles JSForIn, whose loop target is a general IterationExpr subtree; JSForVarIn below adds
    /// an atom VarDeclarationKeyword and names its target IterationVar.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForInMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSForIn casted = (JSForIn)(object)xP;
        return Factory.CreateJSForInMatcher(PrepareTypeMatcher(casted.IterationExpr, ctxt),PrepareTypeMatcher(casted.CollectionExpr, ctxt),PrepareTypeMatcher(casted.Body, ctxt));
    }
    /// <summary>
    /// VarDeclarationKeyword is prepared first as an atom value, then IterationVar, CollectionExpr
    /// and Body as subtrees, so this factory takes four matchers against JSForIn's three.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForVarInMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSForVarIn casted = (JSForVarIn)(object)xP;
        return Factory.CreateJSForVarInMatcher(PrepareAtomValueMatcher(casted.VarDeclarationKeyword, ctxt),PrepareTypeMatcher(casted.IterationVar, ctxt),PrepareTypeMatcher(casted.CollectionExpr, ctxt),PrepareTypeMatcher(casted.Body, ctxt));
    }
    /// <summary>
    /// Handles JSForOf with the same three-subtree layout as JSForIn, paired with its own node type
    /// and factory method.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForOfMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSForOf casted = (JSForOf)(object)xP;
        return Factory.CreateJSForOfMatcher(PrepareTypeMatcher(casted.IterationExpr, ctxt),PrepareTypeMatcher(casted.CollectionExpr, ctxt),PrepareTypeMatcher(casted.Body, ctxt));
    }
    /// <summary>
    /// Handles JSForVarOf, mirroring JSForVarIn: the keyword atom first, then the three subtrees in
    /// field order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForVarOfMatcher(
global::Zenletia.Common.AST.ICompound xP,
global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        JSForVarOf casted = (JSForVarOf)(object)xP;
        return Factory.CreateJSForVarOfMatcher(PrepareAtomValueMatcher(casted.VarDeclarationKeyword, ctxt),PrepareTypeMatcher(casted.IterationVar, ctxt),PrepareTypeMatcher(casted.CollectionExpr, ctxt),PrepareTypeMatcher(casted.Body, ctxt));
    }

}
