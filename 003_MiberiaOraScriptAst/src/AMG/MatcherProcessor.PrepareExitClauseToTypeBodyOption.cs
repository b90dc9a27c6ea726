/*
 * Turns script syntax tree nodes into matcher objects, one virtual method per node kind. Each
 * method casts the generic compound to its concrete node type, builds matchers for that node's
 * children through the shared Prepare helpers, and passes them to the Factory's create method for
 * that node. Optional children go through PrepareOptionTypeMatcher, two-way alternatives through
 * PrepareChoiceTypeMatcher, and lists through the sequence helpers. The same prepare context is
 * passed unchanged into every child call, and C# evaluates arguments left to right, so children
 * are prepared in the order they are written.
 */
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;


namespace Miberia.Ora.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The cast throws InvalidCastException if the node is not an exit clause, so callers must
        /// route nodes here by kind. ExitQuit is always prepared. Each optional part is prepared
        /// only when present, otherwise null reaches PrepareOptionTypeMatcher. Throughout this file
        /// the flag is true where the inner matcher comes from PrepareTypeMatcher and false where
        /// it comes from PrepareAtomValueMatcher.
        /// </summary>
        public virtual IMatcher PrepareExitClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasExitClause)xP;
            return this.Factory.CreateOrasExitClauseMatcher(this.PrepareAtomValueMatcher(o.ExitQuit, ctxt), this.PrepareOptionTypeMatcher(true, o.ExitArgument.HasValue ? this.PrepareTypeMatcher(o.ExitArgument.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, o.CommitOrRollback.HasValue ? this.PrepareAtomValueMatcher(o.CommitOrRollback.Value, ctxt) : null));
        }

        /// <summary>
        /// Only the branch picked by Kind is prepared. Kind 1 uses Value1 as an atom, and any other
        /// Kind, not just 2, falls to Value2 as a type node. The raw Kind is also passed as an int,
        /// so for Kind 2 the choice matcher receives 2 together with the matcher built from Value2.
        /// </summary>
        public virtual IMatcher PrepareExitClauseArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasExitClauseArgument)xP;
            return this.Factory.CreateOrasExitClauseArgumentMatcher(this.PrepareChoiceTypeMatcher((int)o.ArgumentOption.Kind, o.ArgumentOption.Kind == 1 ? this.PrepareAtomValueMatcher(o.ArgumentOption.Value1, ctxt) : this.PrepareTypeMatcher(o.ArgumentOption.Value2, ctxt)));
        }

        public virtual IMatcher PrepareFormatClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasFormatClause)xP;
            return this.Factory.CreateOrasFormatClauseMatcher(this.PrepareTypeMatcher(o.Text, ctxt));
        }

        /// <summary>
        /// The host's whole Arguments list goes through PrepareSequenceTypeMatcher, which yields
        /// one matcher for the list and not one per element.
        /// </summary>
        public virtual IMatcher PrepareHostMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasHost)xP;
            return this.Factory.CreateOrasHostMatcher(this.PrepareSequenceTypeMatcher(o.Arguments, ctxt));
        }

        public virtual IMatcher PrepareLikeClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasLikeClause)xP;
            return this.Factory.CreateOrasLikeClauseMatcher(this.PrepareTypeMatcher(o.Text, ctxt));
        }

        /// <summary>
        /// Only the Name atom is prepared, so the literal matcher is built from that single value.
        /// </summary>
        public virtual IMatcher PrepareLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasLiteralExpr)xP;
            return this.Factory.CreateOrasLiteralExprMatcher(this.PrepareAtomValueMatcher(o.Name, ctxt));
        }

        public virtual IMatcher PrepareOnOffClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasOnOffClause)xP;
            return this.Factory.CreateOrasOnOffClauseMatcher(this.PrepareAtomValueMatcher(o.OnOff, ctxt));
        }

        /// <summary>
        /// Three children are prepared in this order: the PrintSpec atom, the optional Precision
        /// (null when absent), and the Text list through the compound-sequence helper.
        /// </summary>
        public virtual IMatcher PreparePrintSpecFormatOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasPrintSpecFormatOption)xP;
            return this.Factory.CreateOrasPrintSpecFormatOptionMatcher(this.PrepareAtomValueMatcher(o.PrintSpec, ctxt), this.PrepareOptionTypeMatcher(true, o.Precision.HasValue ? this.PrepareTypeMatcher(o.Precision.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(o.Text, ctxt));
        }

        public virtual IMatcher PreparePromptMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasPrompt)xP;
            return this.Factory.CreateOrasPromptMatcher(this.PrepareAtomValueMatcher(o.Arguments, ctxt));
        }

        public virtual IMatcher PrepareRemarkMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasRemark)xP;
            return this.Factory.CreateOrasRemarkMatcher(this.PrepareSequenceTypeMatcher(o.Arguments, ctxt));
        }

        /// <summary>
        /// Variables goes through PrepareCompoundSequenceTypeMatcher rather than
        /// PrepareSequenceTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareSetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasSet)xP;
            return this.Factory.CreateOrasSetMatcher(this.PrepareCompoundSequenceTypeMatcher(o.Variables, ctxt));
        }

        /// <summary>
        /// VariableName is required and prepared as a type node. VariableValue is optional and,
        /// when present, prepared as an atom.
        /// </summary>
        public virtual IMatcher PrepareSetArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasSetArgument)xP;
            return this.Factory.CreateOrasSetArgumentMatcher(this.PrepareTypeMatcher(o.VariableName, ctxt), this.PrepareOptionTypeMatcher(false, o.VariableValue.HasValue ? this.PrepareAtomValueMatcher(o.VariableValue.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareShowMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasShow)xP;
            return this.Factory.CreateOrasShowMatcher(this.PrepareCompoundSequenceTypeMatcher(o.Options, ctxt));
        }

        /// <summary>
        /// Both children are optional and checked on their own, so any of the four present/absent
        /// combinations works. When neither is present, the factory receives two option matchers
        /// built from null.
        /// </summary>
        public virtual IMatcher PrepareSpoolMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasSpool)xP;
            return this.Factory.CreateOrasSpoolMatcher(this.PrepareOptionTypeMatcher(true, o.FileName.HasValue ? this.PrepareTypeMatcher(o.FileName.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, o.SpoolOption.HasValue ? this.PrepareAtomValueMatcher(o.SpoolOption.Value, ctxt) : null));
        }

        /// <summary>
        /// Both branches of the Start choice are prepared as atoms; Kind only decides whether
        /// Value1 or Value2 is read. Arguments is then prepared as a sequence.
        /// </summary>
        public virtual IMatcher PrepareStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasStart)xP;
            return this.Factory.CreateOrasStartMatcher(this.PrepareChoiceTypeMatcher((int)o.Start.Kind, o.Start.Kind == 1 ? this.PrepareAtomValueMatcher(o.Start.Value1, ctxt) : this.PrepareAtomValueMatcher(o.Start.Value2, ctxt)), this.PrepareSequenceTypeMatcher(o.Arguments, ctxt));
        }

        public virtual IMatcher PrepareTitleOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasTitleOption)xP;
            // Both branches are prepared with PrepareTypeMatcher, so Kind affects which value is
            // read and the index passed, not the helper used.
            return this.Factory.CreateOrasTitleOptionMatcher(this.PrepareChoiceTypeMatcher((int)o.ArgumentOption.Kind, o.ArgumentOption.Kind == 1 ? this.PrepareTypeMatcher(o.ArgumentOption.Value1, ctxt) : this.PrepareTypeMatcher(o.ArgumentOption.Value2, ctxt)));
        }

        public virtual IMatcher PrepareWheneverErrorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasWheneverError)xP;
            // ErrorKind is prepared before the choice. Kind 1 picks Value1, and any other Kind
            // picks Value2.
            return this.Factory.CreateOrasWheneverErrorMatcher(this.PrepareAtomValueMatcher(o.ErrorKind, ctxt), this.PrepareChoiceTypeMatcher((int)o.WheneverErrorOption.Kind, o.WheneverErrorOption.Kind == 1 ? this.PrepareTypeMatcher(o.WheneverErrorOption.Value1, ctxt) : this.PrepareTypeMatcher(o.WheneverErrorOption.Value2, ctxt)));
        }

        public virtual IMatcher PrepareAnalyticViewOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast still checks the node type even though the factory call takes no children.
            var o = (OrasAnalyticViewOption)xP;
            return this.Factory.CreateOrasAnalyticViewOptionMatcher();
        }

        public virtual IMatcher PrepareAttributeDimensionOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasAttributeDimensionOption)xP;
            return this.Factory.CreateOrasAttributeDimensionOptionMatcher();
        }

        public virtual IMatcher PrepareJavaClassOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasJavaClassOption)xP;
            return this.Factory.CreateOrasJavaClassOptionMatcher();
        }

        public virtual IMatcher PreparePackageBodyOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasPackageBodyOption)xP;
            // Body is optional and prepared as an atom when present.
            return this.Factory.CreateOrasPackageBodyOptionMatcher(this.PrepareOptionTypeMatcher(false, o.Body.HasValue ? this.PrepareAtomValueMatcher(o.Body.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareShowErrorOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasShowErrorOption)xP;
            // Both optional parts use the true flag because each is prepared with
            // PrepareTypeMatcher. They are checked on their own, so ArgumentName can be present
            // without ErrorArgument.
            return this.Factory.CreateOrasShowErrorOptionMatcher(this.PrepareOptionTypeMatcher(true, o.ErrorArgument.HasValue ? this.PrepareTypeMatcher(o.ErrorArgument.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, o.ArgumentName.HasValue ? this.PrepareTypeMatcher(o.ArgumentName.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareShowParameterOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasShowParameterOption)xP;
            // ParameterKind is required; ParameterName is optional and becomes null when absent.
            return this.Factory.CreateOrasShowParameterOptionMatcher(this.PrepareAtomValueMatcher(o.ParameterKind, ctxt), this.PrepareOptionTypeMatcher(true, o.ParameterName.HasValue ? this.PrepareTypeMatcher(o.ParameterName.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareShowRecyclebinOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasShowRecyclebinOption)xP;
            return this.Factory.CreateOrasShowRecyclebinOptionMatcher(this.PrepareOptionTypeMatcher(true, o.OriginalName.HasValue ? this.PrepareTypeMatcher(o.OriginalName.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareShowSingleOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasShowSingleOption)xP;
            // Kind 1 gives an atom matcher from Value1, and any other Kind gives a type matcher
            // from Value2.
            return this.Factory.CreateOrasShowSingleOptionMatcher(this.PrepareChoiceTypeMatcher((int)o.ShowOption.Kind, o.ShowOption.Kind == 1 ? this.PrepareAtomValueMatcher(o.ShowOption.Value1, ctxt) : this.PrepareTypeMatcher(o.ShowOption.Value2, ctxt)));
        }

        public virtual IMatcher PrepareSingleNameErrorArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasSingleNameErrorArgument)xP;
            return this.Factory.CreateOrasSingleNameErrorArgumentMatcher(this.PrepareAtomValueMatcher(o.Object, ctxt));
        }

        public virtual IMatcher PrepareTypeBodyOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (OrasTypeBodyOption)xP;
            // Body is optional and prepared as an atom when present.
            return this.Factory.CreateOrasTypeBodyOptionMatcher(this.PrepareOptionTypeMatcher(false, o.Body.HasValue ? this.PrepareAtomValueMatcher(o.Body.Value, ctxt) : null));
        }
    }
}
