namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    

    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        
      /// <summary>
      /// Implements CaseClauseMatcher to compare against another CaseClause
      /// </summary>
      public virtual IMatcher PrepareCaseClauseMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclCaseClause>();
          // Guard and Block are optional: when absent, null is passed to PrepareOptionTypeMatcher
          // rather than skipping the argument, so the factory always receives three matchers in
          // the same positional order as the node's children.
          return Factory.CreateSclCaseClauseMatcher(
                  PrepareTypeMatcher(subject.Pattern, ctxt),
                  PrepareOptionTypeMatcher(true, subject.Guard.HasValue ? PrepareTypeMatcher(subject.Guard.Value, ctxt): null),
                  PrepareOptionTypeMatcher(true, subject.Block.HasValue ? PrepareTypeMatcher(subject.Block.Value, ctxt): null)
          );
      }
      /// <summary>
      /// Implements CaseClausesMatcher to compare against another CaseClauses
      /// </summary>
      public virtual IMatcher PrepareCaseClausesMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclCaseClauses>();
          return Factory.CreateSclCaseClausesMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.CaseClauses, ctxt)
          );
      }
      /// <summary>
      /// Implements EnumeratorsMatcher to compare against another Enumerators
      /// </summary>
      public virtual IMatcher PrepareEnumeratorsMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclEnumerators>();
          return Factory.CreateSclEnumeratorsMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.Generators, ctxt)
          );
      }
      /// <summary>
      /// Implements ExprsMatcher to compare against another Exprs
      /// </summary>
      public virtual IMatcher PrepareExprsMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclExprs>();
          return Factory.CreateSclExprsMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.Exprs, ctxt)
          );
      }
      /// <summary>
      /// Implements GeneratorMatcher to compare against another Generator
      /// </summary>
      public virtual IMatcher PrepareGeneratorMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclGenerator>();
          return Factory.CreateSclGeneratorMatcher(
                  PrepareTypeMatcher(subject.Pattern1, ctxt),
                  PrepareTypeMatcher(subject.Expr, ctxt),
                  PrepareCompoundSequenceTypeMatcher(subject.GeneratorClause, ctxt)
          );
      }
      /// <summary>
      /// Implements GuardMatcher to compare against another Guard
      /// </summary>
      public virtual IMatcher PrepareGuardMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclGuard>();
          return Factory.CreateSclGuardMatcher(
                  PrepareTypeMatcher(subject.PostfixExpr, ctxt)
          );
      }
      /// <summary>
      /// Implements PostfixExprMatcher to compare against another PostfixExpr
      /// </summary>
      public virtual IMatcher PreparePostfixExprMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclPostfixExpr>();
          // The Id is an atom, so it is wrapped with the flag false; compound optional children
          // such as Guard and Block are wrapped with true. Keep the flag matched to how the inner
          // matcher was built, since the flag is the only signal the option wrapper gets about its
          // content.
          return Factory.CreateSclPostfixExprMatcher(
                  PrepareTypeMatcher(subject.InfixExpr, ctxt),
                  PrepareOptionTypeMatcher(false, subject.Id.HasValue ? PrepareAtomValueMatcher(subject.Id.Value, ctxt): null)
          );
      }
      /// <summary>
      /// Implements SimpleExprDotMatcher to compare against another SimpleExprDot
      /// </summary>
      public virtual IMatcher PrepareSimpleExprDotMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSimpleExprDot>();
          return Factory.CreateSclSimpleExprDotMatcher(
                  PrepareTypeMatcher(subject.Expr, ctxt)
          );
      }
      /// <summary>
      /// Implements CallFunctionExprMatcher to compare against another CallFunctionExpr
      /// </summary>
      public virtual IMatcher PrepareCallFunctionExprMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclCallFunctionExpr>();
          return Factory.CreateSclCallFunctionExprMatcher(
                  PrepareTypeMatcher(subject.CallFunction, ctxt),
                  PrepareCompoundSequenceTypeMatcher(subject.TailExpr, ctxt)
          );
      }
      /// <summary>
      /// Implements SimpleExprMatcher to compare against another SimpleExpr
      /// </summary>
      public virtual IMatcher PrepareSimpleExprMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSimpleExpr>();
          return Factory.CreateSclSimpleExprMatcher(
                  PrepareTypeMatcher(subject.SingleExpr, ctxt),
                  PrepareCompoundSequenceTypeMatcher(subject.TailExpr, ctxt)
          );
      }
      /// <summary>
      /// Implements SingleExprBlockExprMatcher to compare against another SingleExprBlockExpr
      /// </summary>
      public virtual IMatcher PrepareSingleExprBlockExprMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleExprBlockExpr>();
          return Factory.CreateSclSingleExprBlockExprMatcher(
                  PrepareTypeMatcher(subject.BlockExpr, ctxt)
          );
      }
      /// <summary>
      /// Implements SingleExprBraceExprLambdaMatcher to compare against another SingleExprBraceExprLambda
      /// </summary>
      public virtual IMatcher PrepareSingleExprBraceExprLambdaMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleExprBraceExprLambda>();
          return Factory.CreateSclSingleExprBraceExprLambdaMatcher(
                  PrepareTypeMatcher(subject.ExprLambda, ctxt)
          );
      }
      /// <summary>
      /// Implements SingleExprLiteralMatcher to compare against another SingleExprLiteral
      /// </summary>
      public virtual IMatcher PrepareSingleExprLiteralMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleExprLiteral>();
          // A literal's Value is an atom, so it is compared as a value rather than recursed into.
          return Factory.CreateSclSingleExprLiteralMatcher(
                  PrepareAtomValueMatcher(subject.Value, ctxt)
          );
      }
      /// <summary>
      /// Implements SingleExprParExprsMatcher to compare against another SingleExprParExprs
      /// </summary>
      public virtual IMatcher PrepareSingleExprParExprsMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleExprParExprs>();
          // Exprs may be absent; a null inner matcher is passed with flag true because the child,
          // when present, is a compound node.
          return Factory.CreateSclSingleExprParExprsMatcher(
                  PrepareOptionTypeMatcher(true, subject.Exprs.HasValue ? PrepareTypeMatcher(subject.Exprs.Value, ctxt): null)
          );
      }
      /// <summary>
      /// Implements SingleExprPathMatcher to compare against another SingleExprPath
      /// </summary>
      public virtual IMatcher PrepareSingleExprPathMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleExprPath>();
          return Factory.CreateSclSingleExprPathMatcher(
                  PrepareTypeMatcher(subject.Path, ctxt)
          );
      }
      /// <summary>
      /// Implements SingleExprUnderscoreMatcher to compare against another SingleExprUnderscore
      /// </summary>
      public virtual IMatcher PrepareSingleExprUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleExprUnderscore>();
          // The cast result is not used; the call still fails if xP is not an
          // SclSingleExprUnderscore, so the node kind is checked before a child-less matcher is
          // built.
          return Factory.CreateSclSingleExprUnderscoreMatcher();
      }
      /// <summary>
      /// Implements SingleSqlExprMatcher to compare against another SingleSqlExpr
      /// </summary>
      public virtual IMatcher PrepareSingleSqlExprMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleSqlExpr>();
          // SqlUnit is handled as an atom value, not as a subtree.
          return Factory.CreateSclSingleSqlExprMatcher(
                  PrepareAtomValueMatcher(subject.SqlUnit, ctxt)
          );
      }
      /// <summary>
      /// Implements SingleExprNewMatcher to compare against another SingleExprNew
      /// </summary>
      public virtual IMatcher PrepareSingleExprNewMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleExprNew>();
          // Same as the underscore case: the cast checks the node kind, and the matcher takes no
          // children.
          return Factory.CreateSclSingleExprNewMatcher();
      }
      /// <summary>
      /// Implements SingleExprNewClassTemplateMatcher to compare against another SingleExprNewClassTemplate
      /// </summary>
      public virtual IMatcher PrepareSingleExprNewClassTemplateMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleExprNewClassTemplate>();
          return Factory.CreateSclSingleExprNewClassTemplateMatcher(
                  PrepareTypeMatcher(subject.ClassTemplate, ctxt)
          );
      }
      /// <summary>
      /// Implements SingleExprNewTemplateBodyMatcher to compare against another SingleExprNewTemplateBody
      /// </summary>
      public virtual IMatcher PrepareSingleExprNewTemplateBodyMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclSingleExprNewTemplateBody>();
          return Factory.CreateSclSingleExprNewTemplateBodyMatcher(
                  PrepareTypeMatcher(subject.TemplateBody, ctxt)
          );
      }
      /// <summary>
      /// Implements TailCallFunctionMatcher to compare against another TailCallFunction
      /// </summary>
      public virtual IMatcher PrepareTailCallFunctionMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclTailCallFunction>();
          // Five matchers in node order: optional atom Dot (flag false), the NewLines atom
          // sequence, Id as a compound child, optional compound TypeArgs (flag true), and the
          // Arguments compound sequence. Reordering these would pair each matcher with the wrong
          // child.
          return Factory.CreateSclTailCallFunctionMatcher(
                  PrepareOptionTypeMatcher(false, subject.Dot.HasValue ? PrepareAtomValueMatcher(subject.Dot.Value, ctxt): null),
                  PrepareAtomSequenceTypeMatcher(subject.NewLines, ctxt),
                  PrepareTypeMatcher(subject.Id, ctxt),
                  PrepareOptionTypeMatcher(true, subject.TypeArgs.HasValue ? PrepareTypeMatcher(subject.TypeArgs.Value, ctxt): null),
                  PrepareCompoundSequenceTypeMatcher(subject.Arguments, ctxt)
          );
      }
      /// <summary>
      /// Implements TailExprArgumentExprsMatcher to compare against another TailExprArgumentExprs
      /// </summary>
      public virtual IMatcher PrepareTailExprArgumentExprsMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclTailExprArgumentExprs>();
          return Factory.CreateSclTailExprArgumentExprsMatcher(
                  PrepareTypeMatcher(subject.Arguments, ctxt)
          );
      }
      /// <summary>
      /// Implements TailExprDotIdMatcher to compare against another TailExprDotId
      /// </summary>
      public virtual IMatcher PrepareTailExprDotIdMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclTailExprDotId>();
          return Factory.CreateSclTailExprDotIdMatcher(
                  PrepareAtomSequenceTypeMatcher(subject.NewLine, ctxt),
                  PrepareAtomValueMatcher(subject.Id, ctxt)
          );
      }
      /// <summary>
      /// Implements TailExprTypeArgsMatcher to compare against another TailExprTypeArgs
      /// </summary>
      public virtual IMatcher PrepareTailExprTypeArgsMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclTailExprTypeArgs>();
          return Factory.CreateSclTailExprTypeArgsMatcher(
                  PrepareTypeMatcher(subject.TypeArgs, ctxt)
          );
      }
      /// <summary>
      /// Implements TailExprUnderscoreMatcher to compare against another TailExprUnderscore
      /// </summary>
      public virtual IMatcher PrepareTailExprUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclTailExprUnderscore>();
          // The cast only checks the node kind; this node kind contributes no children to match.
          return Factory.CreateSclTailExprUnderscoreMatcher();
      }
      /// <summary>
      /// Implements InterpolatedBlockMatcher to compare against another InterpolatedBlock
      /// </summary>
      public virtual IMatcher PrepareInterpolatedBlockMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclInterpolatedBlock>();
          return Factory.CreateSclInterpolatedBlockMatcher(
                  PrepareTypeMatcher(subject.Block, ctxt)
          );
      }
      /// <summary>
      /// Implements InterpolatedIdMatcher to compare against another InterpolatedId
      /// </summary>
      public virtual IMatcher PrepareInterpolatedIdMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclInterpolatedId>();
          return Factory.CreateSclInterpolatedIdMatcher(
                  PrepareAtomValueMatcher(subject.IPStringText, ctxt),
                  PrepareAtomValueMatcher(subject.Id, ctxt)
          );
      }
      /// <summary>
      /// Implements InterpolatedStringMatcher to compare against another InterpolatedString
      /// </summary>
      public virtual IMatcher PrepareInterpolatedStringMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclInterpolatedString>();
          return Factory.CreateSclInterpolatedStringMatcher(
                  PrepareAtomValueMatcher(subject.LiteralValue, ctxt)
          );
      }
      /// <summary>
      /// Implements InterpolationMatcher to compare against another Interpolation
      /// </summary>
      public virtual IMatcher PrepareInterpolationMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclInterpolation>();
          return Factory.CreateSclInterpolationMatcher(
                  PrepareAtomValueMatcher(subject.IPString, ctxt),
                  PrepareCompoundSequenceTypeMatcher(subject.InterpolationItems, ctxt)
          );
      }
      /// <summary>
      /// Implements Path1IdMatcher to compare against another Path1Id
      /// </summary>
      public virtual IMatcher PreparePath1IdMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclPath1Id>();
          return Factory.CreateSclPath1IdMatcher(
                  PrepareAtomValueMatcher(subject.Id, ctxt)
          );
      }
      /// <summary>
      /// Implements Path1SuperIdMatcher to compare against another Path1SuperId
      /// </summary>
      public virtual IMatcher PreparePath1SuperIdMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclPath1SuperId>();
          return Factory.CreateSclPath1SuperIdMatcher(
                  PrepareOptionTypeMatcher(true, subject.ClassQualifier.HasValue ? PrepareTypeMatcher(subject.ClassQualifier.Value, ctxt): null),
                  PrepareAtomValueMatcher(subject.Id, ctxt)
          );
      }
      /// <summary>
      /// Implements Path1ThisMatcher to compare against another Path1This
      /// </summary>
      public virtual IMatcher PreparePath1ThisMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclPath1This>();
          // The cast only checks the node kind; the resulting matcher has no child matchers.
          return Factory.CreateSclPath1ThisMatcher();
      }
      /// <summary>
      /// Implements PathMatcher to compare against another Path
      /// </summary>
      public virtual IMatcher PreparePathMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclPath>();
          return Factory.CreateSclPathMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.Paths, ctxt)
          );
      }
      /// <summary>
      /// Implements ClassQualifierMatcher to compare against another ClassQualifier
      /// </summary>
      public virtual IMatcher PrepareClassQualifierMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclClassQualifier>();
          return Factory.CreateSclClassQualifierMatcher(
                  PrepareAtomValueMatcher(subject.Id, ctxt)
          );
      }
      /// <summary>
      /// Implements IdsMatcher to compare against another Ids
      /// </summary>
      public virtual IMatcher PrepareIdsMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclIds>();
          // Ids is handled by PrepareSequenceTypeMatcher, not the compound or atom sequence
          // variants used elsewhere, so the element kind differs from other list children here.
          return Factory.CreateSclIdsMatcher(
                  PrepareSequenceTypeMatcher(subject.Ids, ctxt)
          );
      }
      /// <summary>
      /// Implements QualIdMatcher to compare against another QualId
      /// </summary>
      public virtual IMatcher PrepareQualIdMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclQualId>();
          // Uses the same plain sequence preparation as PrepareIdsMatcher for its Ids list.
          return Factory.CreateSclQualIdMatcher(
                  PrepareSequenceTypeMatcher(subject.Ids, ctxt)
          );
      }
      /// <summary>
      /// Implements StableIdMatcher to compare against another StableId
      /// </summary>
      public virtual IMatcher PrepareStableIdMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclStableId>();
          return Factory.CreateSclStableIdMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.Paths, ctxt)
          );
      }
      /// <summary>
      /// Implements ClassParamMatcher to compare against another ClassParam
      /// </summary>
      public virtual IMatcher PrepareClassParamMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclClassParam>();
          // Six matchers in the node's child order. ValOrVar is an optional atom and uses flag
          // false; AssignExpr is an optional compound and uses flag true. Annotation and Modifier
          // are compound sequences, so an empty list still yields a sequence matcher rather than
          // null.
          return Factory.CreateSclClassParamMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.Annotation, ctxt),
                  PrepareCompoundSequenceTypeMatcher(subject.Modifier, ctxt),
                  PrepareOptionTypeMatcher(false, subject.ValOrVar.HasValue ? PrepareAtomValueMatcher(subject.ValOrVar.Value, ctxt): null),
                  PrepareAtomValueMatcher(subject.Id, ctxt),
                  PrepareTypeMatcher(subject.ParamType, ctxt),
                  PrepareOptionTypeMatcher(true, subject.AssignExpr.HasValue ? PrepareTypeMatcher(subject.AssignExpr.Value, ctxt): null)
          );
      }
      /// <summary>
      /// Implements ClassParamClauseMatcher to compare against another ClassParamClause
      /// </summary>
      public virtual IMatcher PrepareClassParamClauseMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclClassParamClause>();
          return Factory.CreateSclClassParamClauseMatcher(
                  PrepareOptionTypeMatcher(true, subject.ClassParams.HasValue ? PrepareTypeMatcher(subject.ClassParams.Value, ctxt): null)
          );
      }
      /// <summary>
      /// Implements ClassParamClausesMatcher to compare against another ClassParamClauses
      /// </summary>
      public virtual IMatcher PrepareClassParamClausesMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclClassParamClauses>();
          return Factory.CreateSclClassParamClausesMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.ClassParamClause, ctxt),
                  PrepareOptionTypeMatcher(true, subject.ImplicitClassParams.HasValue ? PrepareTypeMatcher(subject.ImplicitClassParams.Value, ctxt): null)
          );
      }
      /// <summary>
      /// Implements ClassParamsMatcher to compare against another ClassParams
      /// </summary>
      public virtual IMatcher PrepareClassParamsMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclClassParams>();
          // NewLine is an optional atom, hence flag false, while ClassParamSeq is matched as a
          // compound sequence.
          return Factory.CreateSclClassParamsMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.ClassParamSeq, ctxt),
                  PrepareOptionTypeMatcher(false, subject.NewLine.HasValue ? PrepareAtomValueMatcher(subject.NewLine.Value, ctxt): null)
          );
      }
      /// <summary>
      /// Implements ImplicitClassParamsMatcher to compare against another ImplicitClassParams
      /// </summary>
      public virtual IMatcher PrepareImplicitClassParamsMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclImplicitClassParams>();
          return Factory.CreateSclImplicitClassParamsMatcher(
                  PrepareTypeMatcher(subject.ClassParams, ctxt)
          );
      }
      /// <summary>
      /// Implements CompoundTypeAnnotTypeMatcher to compare against another CompoundTypeAnnotType
      /// </summary>
      public virtual IMatcher PrepareCompoundTypeAnnotTypeMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclCompoundTypeAnnotType>();
          return Factory.CreateSclCompoundTypeAnnotTypeMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.AnnotTypes, ctxt),
                  PrepareOptionTypeMatcher(true, subject.Refinement.HasValue ? PrepareTypeMatcher(subject.Refinement.Value, ctxt): null)
          );
      }
      /// <summary>
      /// Implements CompoundTypeRefinementMatcher to compare against another CompoundTypeRefinement
      /// </summary>
      public virtual IMatcher PrepareCompoundTypeRefinementMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclCompoundTypeRefinement>();
          return Factory.CreateSclCompoundTypeRefinementMatcher(
                  PrepareTypeMatcher(subject.Refinement, ctxt)
          );
      }
      /// <summary>
      /// Implements ExistentialDclTypeMatcher to compare against another ExistentialDclType
      /// </summary>
      public virtual IMatcher PrepareExistentialDclTypeMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclExistentialDclType>();
          return Factory.CreateSclExistentialDclTypeMatcher(
                  PrepareTypeMatcher(subject.TypeDcl, ctxt)
          );
      }
      /// <summary>
      /// Implements ExistentialDclValMatcher to compare against another ExistentialDclVal
      /// </summary>
      public virtual IMatcher PrepareExistentialDclValMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclExistentialDclVal>();
          return Factory.CreateSclExistentialDclValMatcher(
                  PrepareTypeMatcher(subject.ValDcl, ctxt)
          );
      }
      /// <summary>
      /// Implements FunctionArgTypesInfixTypeMatcher to compare against another FunctionArgTypesInfixType
      /// </summary>
      public virtual IMatcher PrepareFunctionArgTypesInfixTypeMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclFunctionArgTypesInfixType>();
          return Factory.CreateSclFunctionArgTypesInfixTypeMatcher(
                  PrepareTypeMatcher(subject.InfixType, ctxt)
          );
      }
      /// <summary>
      /// Implements FunctionArgTypesParamTypesMatcher to compare against another FunctionArgTypesParamTypes
      /// </summary>
      public virtual IMatcher PrepareFunctionArgTypesParamTypesMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclFunctionArgTypesParamTypes>();
          return Factory.CreateSclFunctionArgTypesParamTypesMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.ParamTypes, ctxt)
          );
      }
      /// <summary>
      /// Implements RefineStatDclMatcher to compare against another RefineStatDcl
      /// </summary>
      public virtual IMatcher PrepareRefineStatDclMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclRefineStatDcl>();
          return Factory.CreateSclRefineStatDclMatcher(
                  PrepareTypeMatcher(subject.Dcl, ctxt)
          );
      }
      /// <summary>
      /// Implements RefineStatTypeMatcher to compare against another RefineStatType
      /// </summary>
      public virtual IMatcher PrepareRefineStatTypeMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclRefineStatType>();
          return Factory.CreateSclRefineStatTypeMatcher(
                  PrepareTypeMatcher(subject.TypeDef, ctxt)
          );
      }
      /// <summary>
      /// Implements AnnotTypeMatcher to compare against another AnnotType
      /// </summary>
      public virtual IMatcher PrepareAnnotTypeMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclAnnotType>();
          return Factory.CreateSclAnnotTypeMatcher(
                  PrepareTypeMatcher(subject.SympleType, ctxt),
                  PrepareCompoundSequenceTypeMatcher(subject.Annotation, ctxt)
          );
      }
      /// <summary>
      /// Implements ColonTypeMatcher to compare against another ColonType
      /// </summary>
      public virtual IMatcher PrepareColonTypeMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclColonType>();
          return Factory.CreateSclColonTypeMatcher(
                  PrepareTypeMatcher(subject.Type, ctxt)
          );
      }
      /// <summary>
      /// Implements ExistentialClauseMatcher to compare against another ExistentialClause
      /// </summary>
      public virtual IMatcher PrepareExistentialClauseMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclExistentialClause>();
          return Factory.CreateSclExistentialClauseMatcher(
                  PrepareCompoundSequenceTypeMatcher(subject.ExistentialDcl, ctxt)
          );
      }
      /// <summary>
      /// Implements IdCompoundTypeMatcher to compare against another IdCompoundType
      /// </summary>
      public virtual IMatcher PrepareIdCompoundTypeMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclIdCompoundType>();
          return Factory.CreateSclIdCompoundTypeMatcher(
                  PrepareAtomValueMatcher(subject.Id, ctxt),
                  PrepareTypeMatcher(subject.CompoundType, ctxt)
          );
      }
      /// <summary>
      /// Implements InfixTypeMatcher to compare against another InfixType
      /// </summary>
      public virtual IMatcher PrepareInfixTypeMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclInfixType>();
          return Factory.CreateSclInfixTypeMatcher(
                  PrepareTypeMatcher(subject.CompoundType, ctxt),
                  PrepareCompoundSequenceTypeMatcher(subject.IdCompoundType, ctxt)
          );
      }
      /// <summary>
      /// Implements LowerTypeMatcher to compare against another LowerType
      /// </summary>
      public virtual IMatcher PrepareLowerTypeMatcher(ICompound xP, IPrepareContext ctxt)
      {
          var subject = xP.As<SclLowerType>();
          return Factory.CreateSclLowerTypeMatcher(
                  PrepareTypeMatcher(subject.Type, ctxt)
          );
      }
    }
}
