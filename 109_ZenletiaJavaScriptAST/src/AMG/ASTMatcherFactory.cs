/*
 * Builds matcher objects for JavaScript syntax nodes, one factory method per node kind, each
 * forwarding its arguments in the same order to a constructor nested in MatcherProcessor and
 * returning the new instance as an IMatcher. The class holds no fields, so calls share no state,
 * need no set order, and each call makes a fresh object. Every method is virtual, so a derived
 * factory can swap in a different matcher for any single node kind while keeping the rest. Callers
 * build a tree of matchers bottom-up, passing the child matchers for each node property into the
 * method for the parent kind.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.JavaScript.AST.AMG;

namespace Zenletia.JavaScript.AST.AMG
{
    /// <summary>
    /// The attribute keeps the whole class, and so every method below, out of code coverage
    /// measurements; it has no effect on runtime behaviour.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {
        /// <summary>
        /// Each property matcher is passed straight to the constructor with no null or type check
        /// here, so any validation rests with the MatcherProcessor type. The argument list property
        /// takes an ISeqMatcher over JSExpr because that property holds a sequence of expressions
        /// rather than one child.
        /// </summary>
        public virtual IMatcher CreateJSArgListMatcher(ISeqMatcher<JSExpr> ArgumentsPropMatcher)
        {            
            return new MatcherProcessor.JSArgListMatcher(ArgumentsPropMatcher);
        }
        /// <summary>
        /// Same shape as the argument list method: one sequence matcher over JSExpr, forwarded
        /// unchanged.
        /// </summary>
        public virtual IMatcher CreateJSArrayLiteralMatcher(ISeqMatcher<JSExpr> ExprsPropMatcher)
        {            
            return new MatcherProcessor.JSArrayLiteralMatcher(ExprsPropMatcher);
        }
        /// <summary>
        /// The parameter types are fixed per property: the async flag needs an OptionMatcher and
        /// the body needs a ChoiceMatcher, so a plain IMatcher built for either of those slots will
        /// not compile here. The arguments matcher stays a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateJSArrowFunctionMatcher(OptionMatcher AsyncPropMatcher, IMatcher ArgumentsPropMatcher, ChoiceMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSArrowFunctionMatcher(AsyncPropMatcher, ArgumentsPropMatcher, BodyPropMatcher);
        }
        /// <summary>
        /// Takes three matchers, one for the operator between left and right; they reach the
        /// constructor in the same left, operator, right order, so reordering the arguments hands
        /// each matcher to a different slot.
        /// </summary>
        public virtual IMatcher CreateJSAssignMatcher(IMatcher LeftPropMatcher, IMatcher OperatorPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSAssignMatcher(LeftPropMatcher, OperatorPropMatcher, RightPropMatcher);
        }
        /// <summary>
        /// The binary-node methods from here on share one signature of a left and a right matcher,
        /// passed positionally; swapping the two arguments gives the constructor the left matcher
        /// in its right slot.
        /// </summary>
        public virtual IMatcher CreateJSCommaExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSCommaExprMatcher(LeftPropMatcher, RightPropMatcher);
        }
        /// <summary>
        /// Like the comma method, this only picks which MatcherProcessor type receives the left and
        /// right matchers; overriding it in a subclass changes just this node kind.
        /// </summary>
        public virtual IMatcher CreateJSMultMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSMultMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSDivMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSDivMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSModMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSModMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSPlusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSPlusMatcher(LeftPropMatcher, RightPropMatcher);
        }
        /// <summary>
        /// Each binary method creates a distinct MatcherProcessor type even though the parameters
        /// match, so two of these matchers with equal child matchers are still objects of different
        /// types.
        /// </summary>
        public virtual IMatcher CreateJSMinusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSMinusMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSLeftShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSLeftShiftMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSRightShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSRightShiftMatcher(LeftPropMatcher, RightPropMatcher);
        }
        /// <summary>
        /// Follows the shared left/right pattern; only the constructed type differs from the two
        /// shift methods above.
        /// </summary>
        public virtual IMatcher CreateJSUnsignedRightShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSUnsignedRightShiftMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSGtMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSGtMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSGtEqMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSGtEqMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSLtMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSLtMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSLtEqMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSLtEqMatcher(LeftPropMatcher, RightPropMatcher);
        }
        /// <summary>
        /// Both the Eql and ExactEql families, including their Not forms, are separate methods with
        /// separate target types, so overriding one does not affect the other three.
        /// </summary>
        public virtual IMatcher CreateJSEqlMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSEqlMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSNotEqlMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSNotEqlMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSExactEqlMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSExactEqlMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSNotExactEqlMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSNotExactEqlMatcher(LeftPropMatcher, RightPropMatcher);
        }
        /// <summary>
        /// Same left/right forwarding as the rest of the binary family.
        /// </summary>
        public virtual IMatcher CreateJSInstanceOfMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSInstanceOfMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSInMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSInMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSBitOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSBitOrMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSBitAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSBitAndMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSBitXorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSBitXorMatcher(LeftPropMatcher, RightPropMatcher);
        }
        /// <summary>
        /// The last two binary methods keep the same left-then-right order as every method above
        /// them.
        /// </summary>
        public virtual IMatcher CreateJSAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSAndMatcher(LeftPropMatcher, RightPropMatcher);
        }
        public virtual IMatcher CreateJSOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {            
            return new MatcherProcessor.JSOrMatcher(LeftPropMatcher, RightPropMatcher);
        }
        /// <summary>
        /// The statements property is a sequence, so it takes an ISeqMatcher over JSStat; the
        /// switch section method further down uses the same element type for its statements.
        /// </summary>
        public virtual IMatcher CreateJSBlockMatcher(ISeqMatcher<JSStat> StatsPropMatcher)
        {            
            return new MatcherProcessor.JSBlockMatcher(StatsPropMatcher);
        }
        /// <summary>
        /// Both properties take OptionMatcher, so a caller must wrap even the label matcher in one;
        /// the continue method below has the identical signature.
        /// </summary>
        public virtual IMatcher CreateJSBreakMatcher(OptionMatcher LabelPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSBreakMatcher(LabelPropMatcher, SemicolonPropMatcher);
        }
        /// <summary>
        /// The callee matcher comes first and the arguments matcher second, matching the
        /// constructor's parameter order.
        /// </summary>
        public virtual IMatcher CreateJSCallMatcher(IMatcher MethodPropMatcher, IMatcher ArgumentsPropMatcher)
        {            
            return new MatcherProcessor.JSCallMatcher(MethodPropMatcher, ArgumentsPropMatcher);
        }
        /// <summary>
        /// Mixes plain and optional slots: name and body are plain IMatcher, while extends and
        /// semicolon require OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateJSClassMatcher(IMatcher NamePropMatcher, OptionMatcher ExtendsPropMatcher, IMatcher BodyPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSClassMatcher(NamePropMatcher, ExtendsPropMatcher, BodyPropMatcher, SemicolonPropMatcher);
        }
        /// <summary>
        /// The members property is a sequence over JSClassMember, so a class body is matched
        /// through one sequence matcher.
        /// </summary>
        public virtual IMatcher CreateJSClassBodyMatcher(ISeqMatcher<JSClassMember> MembersPropMatcher)
        {            
            return new MatcherProcessor.JSClassBodyMatcher(MembersPropMatcher);
        }
        /// <summary>
        /// Unlike the class declaration method, the name here is an OptionMatcher and there is no
        /// semicolon slot; body stays a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateJSClassExprMatcher(OptionMatcher NamePropMatcher, OptionMatcher ExtendsPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSClassExprMatcher(NamePropMatcher, ExtendsPropMatcher, BodyPropMatcher);
        }
        /// <summary>
        /// The property slot requires a ChoiceMatcher, the same type used for the arrow function
        /// body, while static and semicolon take OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateJSClassGetterOrSetterMatcher(OptionMatcher StaticPropMatcher, ChoiceMatcher PropertyPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSClassGetterOrSetterMatcher(StaticPropMatcher, PropertyPropMatcher, SemicolonPropMatcher);
        }
        /// <summary>
        /// All three slots are plain IMatcher, including the else branch, in contrast with the if
        /// method further down where else is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateJSCondMatcher(IMatcher ConditionPropMatcher, IMatcher ThenPropMatcher, IMatcher ElsePropMatcher)
        {            
            return new MatcherProcessor.JSCondMatcher(ConditionPropMatcher, ThenPropMatcher, ElsePropMatcher);
        }
        public virtual IMatcher CreateJSContinueMatcher(OptionMatcher LabelPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSContinueMatcher(LabelPropMatcher, SemicolonPropMatcher);
        }
        /// <summary>
        /// A single OptionMatcher is the only input; the constructed matcher receives nothing else.
        /// </summary>
        public virtual IMatcher CreateJSDebuggerStatMatcher(OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSDebuggerStatMatcher(SemicolonPropMatcher);
        }
        public virtual IMatcher CreateJSDeleteExprMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSDeleteExprMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// The body matcher comes before the expression matcher, so the order differs from the
        /// while method near the end, which takes the expression first.
        /// </summary>
        public virtual IMatcher CreateJSDoMatcher(IMatcher BodyPropMatcher, IMatcher ExprPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSDoMatcher(BodyPropMatcher, ExprPropMatcher, SemicolonPropMatcher);
        }
        /// <summary>
        /// Takes no arguments and returns a new instance on every call; the same holds for the
        /// super, default case and this methods below.
        /// </summary>
        public virtual IMatcher CreateJSEmptyStatMatcher()
        {            
            return new MatcherProcessor.JSEmptyStatMatcher();
        }
        /// <summary>
        /// The owner matcher comes first and the index matcher second; the member-access method
        /// below uses the same owner-first order.
        /// </summary>
        public virtual IMatcher CreateJSExprElementAccessMatcher(IMatcher OwnerExprPropMatcher, IMatcher IndexExprPropMatcher)
        {            
            return new MatcherProcessor.JSExprElementAccessMatcher(OwnerExprPropMatcher, IndexExprPropMatcher);
        }
        public virtual IMatcher CreateJSExpressionStatMatcher(IMatcher ExprPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSExpressionStatMatcher(ExprPropMatcher, SemicolonPropMatcher);
        }
        public virtual IMatcher CreateJSExprMemberAccessMatcher(IMatcher OwnerExprPropMatcher, IMatcher MemberPropMatcher)
        {            
            return new MatcherProcessor.JSExprMemberAccessMatcher(OwnerExprPropMatcher, MemberPropMatcher);
        }
        public virtual IMatcher CreateJSExtendsMatcher(IMatcher ParentPropMatcher)
        {            
            return new MatcherProcessor.JSExtendsMatcher(ParentPropMatcher);
        }
        /// <summary>
        /// Four slots, three of them OptionMatcher; only the name is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateJSFieldMatcher(OptionMatcher StaticPropMatcher, IMatcher NamePropMatcher, OptionMatcher InitPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSFieldMatcher(StaticPropMatcher, NamePropMatcher, InitPropMatcher, SemicolonPropMatcher);
        }
        /// <summary>
        /// Every header slot is an OptionMatcher, and only the body is plain, so a caller supplies
        /// option wrappers for all three header parts.
        /// </summary>
        public virtual IMatcher CreateJSForMatcher(OptionMatcher InitPropMatcher, OptionMatcher ConditionPropMatcher, OptionMatcher IncrementPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSForMatcher(InitPropMatcher, ConditionPropMatcher, IncrementPropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreateJSForInMatcher(IMatcher IterationExprPropMatcher, IMatcher CollectionExprPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSForInMatcher(IterationExprPropMatcher, CollectionExprPropMatcher, BodyPropMatcher);
        }
        /// <summary>
        /// The keyword matcher leads, then the iteration variable, collection and body; the
        /// for-var-of method below has the identical parameter list.
        /// </summary>
        public virtual IMatcher CreateJSForVarInMatcher(IMatcher VarDeclarationKeywordPropMatcher, IMatcher IterationVarPropMatcher, IMatcher CollectionExprPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSForVarInMatcher(VarDeclarationKeywordPropMatcher, IterationVarPropMatcher, CollectionExprPropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreateJSForOfMatcher(IMatcher IterationExprPropMatcher, IMatcher CollectionExprPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSForOfMatcher(IterationExprPropMatcher, CollectionExprPropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreateJSForVarOfMatcher(IMatcher VarDeclarationKeywordPropMatcher, IMatcher IterationVarPropMatcher, IMatcher CollectionExprPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSForVarOfMatcher(VarDeclarationKeywordPropMatcher, IterationVarPropMatcher, CollectionExprPropMatcher, BodyPropMatcher);
        }
        /// <summary>
        /// Takes five matchers, with the declarators as an ISeqMatcher over JSVarDecl, the same
        /// element type the var statement method uses for its declarators.
        /// </summary>
        public virtual IMatcher CreateJSForVarMatcher(IMatcher VarDeclarationKeywordPropMatcher, ISeqMatcher<JSVarDecl> InitDeclaratorsPropMatcher, OptionMatcher ConditionPropMatcher, OptionMatcher IncrementPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSForVarMatcher(VarDeclarationKeywordPropMatcher, InitDeclaratorsPropMatcher, ConditionPropMatcher, IncrementPropMatcher, BodyPropMatcher);
        }
        /// <summary>
        /// The asterisk slot is an OptionMatcher while the name is a plain IMatcher; the function
        /// expression method below differs only in taking the name as an OptionMatcher too.
        /// </summary>
        public virtual IMatcher CreateJSFunctionMatcher(OptionMatcher AsteriskPropMatcher, IMatcher NamePropMatcher, IMatcher ParamsPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSFunctionMatcher(AsteriskPropMatcher, NamePropMatcher, ParamsPropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreateJSFunctionExprMatcher(OptionMatcher AsteriskPropMatcher, OptionMatcher NamePropMatcher, IMatcher ParamsPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSFunctionExprMatcher(AsteriskPropMatcher, NamePropMatcher, ParamsPropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreateJSGetterPropertyAssignmentMatcher(IMatcher PropertyNamePropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSGetterPropertyAssignmentMatcher(PropertyNamePropMatcher, BodyPropMatcher);
        }
        /// <summary>
        /// Else here is an OptionMatcher and is forwarded as that type, while condition and then
        /// stay plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateJSIfMatcher(IMatcher ConditionPropMatcher, IMatcher ThenPropMatcher, OptionMatcher ElsePropMatcher)
        {            
            return new MatcherProcessor.JSIfMatcher(ConditionPropMatcher, ThenPropMatcher, ElsePropMatcher);
        }
        public virtual IMatcher CreateJSElseMatcher(IMatcher StatPropMatcher)
        {            
            return new MatcherProcessor.JSElseMatcher(StatPropMatcher);
        }
        public virtual IMatcher CreateJSLabeledStatMatcher(IMatcher LabelPropMatcher, IMatcher StatPropMatcher)
        {            
            return new MatcherProcessor.JSLabeledStatMatcher(LabelPropMatcher, StatPropMatcher);
        }
        /// <summary>
        /// Takes six matchers, more than any other method here, forwarded in the order static,
        /// async, name, params, body, semicolon; static, async and semicolon must be OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateJSMethodMatcher(OptionMatcher StaticPropMatcher, OptionMatcher AsyncPropMatcher, IMatcher NamePropMatcher, IMatcher ParamsPropMatcher, IMatcher BodyPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSMethodMatcher(StaticPropMatcher, AsyncPropMatcher, NamePropMatcher, ParamsPropMatcher, BodyPropMatcher, SemicolonPropMatcher);
        }
        public virtual IMatcher CreateJSNameValuePropertyAssignmentMatcher(IMatcher PropertyNamePropMatcher, IMatcher ValuePropMatcher)
        {            
            return new MatcherProcessor.JSNameValuePropertyAssignmentMatcher(PropertyNamePropMatcher, ValuePropMatcher);
        }
        public virtual IMatcher CreateJSNestedMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSNestedMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// The args slot is an OptionMatcher, so the constructor receives an option wrapper rather
        /// than a sequence matcher.
        /// </summary>
        public virtual IMatcher CreateJSNewObjectMatcher(IMatcher NewExpressionPropMatcher, OptionMatcher ArgsPropMatcher)
        {            
            return new MatcherProcessor.JSNewObjectMatcher(NewExpressionPropMatcher, ArgsPropMatcher);
        }
        /// <summary>
        /// Properties form a sequence over JSPropertyAssignment; the name-value, getter and setter
        /// methods in this class each build a matcher for one entry of that kind.
        /// </summary>
        public virtual IMatcher CreateJSObjectLiteralMatcher(ISeqMatcher<JSPropertyAssignment> PropertiesPropMatcher)
        {            
            return new MatcherProcessor.JSObjectLiteralMatcher(PropertiesPropMatcher);
        }
        public virtual IMatcher CreateJSParamMatcher(IMatcher NamePropMatcher)
        {            
            return new MatcherProcessor.JSParamMatcher(NamePropMatcher);
        }
        /// <summary>
        /// The parameter sequence is typed over IJSParameter, an interface, unlike the concrete
        /// JSExpr and JSStat element types used by other sequence methods.
        /// </summary>
        public virtual IMatcher CreateJSParamListMatcher(ISeqMatcher<IJSParameter> ParamsPropMatcher)
        {            
            return new MatcherProcessor.JSParamListMatcher(ParamsPropMatcher);
        }
        /// <summary>
        /// The elements sequence is typed over IJSProgramElement; this matcher takes only that one
        /// sequence.
        /// </summary>
        public virtual IMatcher CreateJSProgramMatcher(ISeqMatcher<IJSProgramElement> ElementsPropMatcher)
        {            
            return new MatcherProcessor.JSProgramMatcher(ElementsPropMatcher);
        }
        /// <summary>
        /// Both slots are OptionMatcher, so the returned value and the semicolon are each passed in
        /// as option wrappers.
        /// </summary>
        public virtual IMatcher CreateJSReturnMatcher(OptionMatcher ExprPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSReturnMatcher(ExprPropMatcher, SemicolonPropMatcher);
        }
        /// <summary>
        /// Three plain matchers in the order name, param, body; the getter method takes the same
        /// slots without the param.
        /// </summary>
        public virtual IMatcher CreateJSSetterPropertyAssignmentMatcher(IMatcher PropertyNamePropMatcher, IMatcher ParamPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSSetterPropertyAssignmentMatcher(PropertyNamePropMatcher, ParamPropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreateJSSimpleLiteralExprMatcher(IMatcher LiteralPropMatcher)
        {            
            return new MatcherProcessor.JSSimpleLiteralExprMatcher(LiteralPropMatcher);
        }
        public virtual IMatcher CreateJSSingleAccessMatcher(IMatcher NamePropMatcher)
        {            
            return new MatcherProcessor.JSSingleAccessMatcher(NamePropMatcher);
        }
        public virtual IMatcher CreateJSSuperMatcher()
        {            
            return new MatcherProcessor.JSSuperMatcher();
        }
        /// <summary>
        /// The discriminant is a plain IMatcher and the sections are an ISeqMatcher over
        /// JSSwitchSection; the section matcher below in turn takes two sequences.
        /// </summary>
        public virtual IMatcher CreateJSSwitchMatcher(IMatcher ExprPropMatcher, ISeqMatcher<JSSwitchSection> SectionsPropMatcher)
        {            
            return new MatcherProcessor.JSSwitchMatcher(ExprPropMatcher, SectionsPropMatcher);
        }
        /// <summary>
        /// Two separate sequence matchers, labels over JSSwitchLabel and statements over JSStat,
        /// both passed through unchanged.
        /// </summary>
        public virtual IMatcher CreateJSSwitchSectionMatcher(ISeqMatcher<JSSwitchLabel> LabelsPropMatcher, ISeqMatcher<JSStat> StatsPropMatcher)
        {            
            return new MatcherProcessor.JSSwitchSectionMatcher(LabelsPropMatcher, StatsPropMatcher);
        }
        public virtual IMatcher CreateJSCaseMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSCaseMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreateJSDefaultCaseMatcher()
        {            
            return new MatcherProcessor.JSDefaultCaseMatcher();
        }
        /// <summary>
        /// The content sequence is typed over JSInterpolatedContent; the text and expression
        /// methods below each take one plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateJSTemplateLiteralMatcher(ISeqMatcher<JSInterpolatedContent> ContentPropMatcher)
        {            
            return new MatcherProcessor.JSTemplateLiteralMatcher(ContentPropMatcher);
        }
        public virtual IMatcher CreateJSInterpolatedTextMatcher(IMatcher TextPropMatcher)
        {            
            return new MatcherProcessor.JSInterpolatedTextMatcher(TextPropMatcher);
        }
        public virtual IMatcher CreateJSInterpolatedExpressionMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSInterpolatedExpressionMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreateJSThisMatcher()
        {            
            return new MatcherProcessor.JSThisMatcher();
        }
        public virtual IMatcher CreateJSThrowMatcher(IMatcher ExprPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSThrowMatcher(ExprPropMatcher, SemicolonPropMatcher);
        }
        /// <summary>
        /// Body is required as a plain IMatcher, while catch and finally are both OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateJSTryMatcher(IMatcher BodyPropMatcher, OptionMatcher CatchPropMatcher, OptionMatcher FinallyPropMatcher)
        {            
            return new MatcherProcessor.JSTryMatcher(BodyPropMatcher, CatchPropMatcher, FinallyPropMatcher);
        }
        /// <summary>
        /// The identifier matcher comes before the body matcher in the constructor call.
        /// </summary>
        public virtual IMatcher CreateJSCatchMatcher(IMatcher IdentPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSCatchMatcher(IdentPropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreateJSFinallyMatcher(IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSFinallyMatcher(BodyPropMatcher);
        }
        public virtual IMatcher CreateJSTypeOfMatcher(IMatcher ExpressionPropMatcher)
        {            
            return new MatcherProcessor.JSTypeOfMatcher(ExpressionPropMatcher);
        }
        /// <summary>
        /// The unary methods from here through spread each take one expression matcher and differ
        /// only in the MatcherProcessor type they construct.
        /// </summary>
        public virtual IMatcher CreateJSIncMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSIncMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreateJSDecMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSDecMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// Pre and post forms are separate methods with separate target types, so overriding the
        /// post-increment method leaves the pre-increment one untouched.
        /// </summary>
        public virtual IMatcher CreateJSPreDecMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSPreDecMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreateJSPreIncMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSPreIncMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreateJSNegateMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSNegateMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreateJSPositiveMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSPositiveMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreateJSNotMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSNotMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreateJSBitNotMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSBitNotMatcher(ExprPropMatcher);
        }
        public virtual IMatcher CreateJSSpreadMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSSpreadMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// The init slot is an OptionMatcher; the var init method below builds a matcher from one
        /// plain expression matcher.
        /// </summary>
        public virtual IMatcher CreateJSVarDeclaratorMatcher(IMatcher NamePropMatcher, OptionMatcher InitPropMatcher)
        {            
            return new MatcherProcessor.JSVarDeclaratorMatcher(NamePropMatcher, InitPropMatcher);
        }
        public virtual IMatcher CreateJSVarInitMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSVarInitMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// The keyword matcher comes first, then the declarators as an ISeqMatcher over JSVarDecl,
        /// then an OptionMatcher for the semicolon.
        /// </summary>
        public virtual IMatcher CreateJSVarStatMatcher(IMatcher VarDeclarationKeywordPropMatcher, ISeqMatcher<JSVarDecl> DeclaratorsPropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSVarStatMatcher(VarDeclarationKeywordPropMatcher, DeclaratorsPropMatcher, SemicolonPropMatcher);
        }
        public virtual IMatcher CreateJSVoidExprMatcher(IMatcher ExprPropMatcher)
        {            
            return new MatcherProcessor.JSVoidExprMatcher(ExprPropMatcher);
        }
        /// <summary>
        /// The expression matcher precedes the body matcher, the same order the with method below
        /// uses.
        /// </summary>
        public virtual IMatcher CreateJSWhileMatcher(IMatcher ExprPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSWhileMatcher(ExprPropMatcher, BodyPropMatcher);
        }
        public virtual IMatcher CreateJSWithMatcher(IMatcher ExprPropMatcher, IMatcher BodyPropMatcher)
        {            
            return new MatcherProcessor.JSWithMatcher(ExprPropMatcher, BodyPropMatcher);
        }
        /// <summary>
        /// The yield value is a plain IMatcher and the semicolon an OptionMatcher, following the
        /// semicolon convention used by the other statement methods.
        /// </summary>
        public virtual IMatcher CreateJSYieldStatMatcher(IMatcher YieldValuePropMatcher, OptionMatcher SemicolonPropMatcher)
        {            
            return new MatcherProcessor.JSYieldStatMatcher(YieldValuePropMatcher, SemicolonPropMatcher);
        }
    }
}
