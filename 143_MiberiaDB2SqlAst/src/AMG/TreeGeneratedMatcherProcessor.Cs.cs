/*
 * Builds matchers for three DB2 syntax-tree node kinds, each method casting the given compound
 * node to its rule type and passing sub-matchers to Factory. Atom children become value matchers
 * and compound children become type matchers, both prepared with the same context. Optional
 * children go through PrepareOptionTypeMatcher, with true for compound and false for atom
 * children, and a null inner matcher when absent.
 */
#pragma warning disable
namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCursorValueConstructorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            // A node of any other type makes this cast throw InvalidCastException.
            var rule = (Db2CursorValueConstructor)xP;
            // Arguments follow the node's child order; ForValue is the only required child here,
            // so it gets no option wrapper. If Sensitivity is absent, the call made is
            // PrepareOptionTypeMatcher(true, null).
            return Factory.CreateDb2CursorValueConstructorMatcher(PrepareOptionTypeMatcher(false, rule.Lpar.HasValue ? (PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)rule.Lpar.Value), ctxt)) : null), PrepareOptionTypeMatcher(true, rule.Sensitivity.HasValue ? (PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)rule.Sensitivity.Value), ctxt)) : null), PrepareOptionTypeMatcher(true, rule.ParameterContainer.HasValue ? (PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)rule.ParameterContainer.Value), ctxt)) : null), PrepareOptionTypeMatcher(true, rule.Holdability.HasValue ? (PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)rule.Holdability.Value), ctxt)) : null), PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)rule.ForValue), ctxt), PrepareOptionTypeMatcher(false, rule.Rpar.HasValue ? (PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)rule.Rpar.Value), ctxt)) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReturnCodesDeclarationMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var rule = (Db2ReturnCodesDeclaration)xP;
            // Both keywords are required atoms, and Default is the only optional atom child.
            return Factory.CreateDb2ReturnCodesDeclarationMatcher(PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)rule.CodeKeyword), ctxt), PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)rule.DataTypeKeyword), ctxt), PrepareOptionTypeMatcher(true, rule.Size.HasValue ? (PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)rule.Size.Value), ctxt)) : null), PrepareOptionTypeMatcher(false, rule.Default.HasValue ? (PrepareAtomValueMatcher(((Zenletia.Common.AST.Atom)rule.Default.Value), ctxt)) : null), PrepareOptionTypeMatcher(true, rule.Constant.HasValue ? (PrepareTypeMatcher(((Zenletia.Common.AST.ICompound)rule.Constant.Value), ctxt)) : null));
        }

        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareVariableDeclarationResultSetMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var rule = (Db2VariableDeclarationResultSet)xP;
            // No children are passed, so the matcher is the same for every node of this type.
            return Factory.CreateDb2VariableDeclarationResultSetMatcher();
        }

    }
} // end namespace

#pragma warning restore
