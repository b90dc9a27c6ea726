#region Using Directives

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

#endregion //using directives
namespace Miberia.Pg.Sql.Ast.AMG 
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        //Matcher declaration for PgCreateIndex
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareCreateIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast throws InvalidCastException if xP is not a PgCreateIndex, so the caller
            // must route only that node type here. Arguments are positional and must keep the
            // factory's parameter order: properties, CONCURRENTLY, IF NOT EXISTS, index name,
            // ONLY, definition, options. In each PrepareOptionTypeMatcher call the flag is true
            // where the inner matcher comes from PrepareTypeMatcher and false where it comes from
            // PrepareAtomValueMatcher. An absent part is passed as null, so the matcher still
            // holds a slot for it. IndexOption is passed straight to the sequence matcher, with no
            // presence test.
            PgCreateIndex pgCreateIndex = (PgCreateIndex)xP;
            return Factory.CreatePgCreateIndexMatcher
            (PrepareOptionTypeMatcher(true, pgCreateIndex.Properties.HasValue ? PrepareTypeMatcher(pgCreateIndex.Properties.Value, ctxt) : null), PrepareOptionTypeMatcher(false, pgCreateIndex.Concurrently.HasValue ? PrepareAtomValueMatcher(pgCreateIndex.Concurrently.Value, ctxt) : null), PrepareOptionTypeMatcher(true, pgCreateIndex.IfNotExists.HasValue ? PrepareTypeMatcher(pgCreateIndex.IfNotExists.Value, ctxt) : null), PrepareOptionTypeMatcher(true, pgCreateIndex.IndexName.HasValue ? PrepareTypeMatcher(pgCreateIndex.IndexName.Value, ctxt) : null), PrepareOptionTypeMatcher(false, pgCreateIndex.Only.HasValue ? PrepareAtomValueMatcher(pgCreateIndex.Only.Value, ctxt) : null), PrepareTypeMatcher(pgCreateIndex.IndexDefinition, ctxt), PrepareCompoundSequenceTypeMatcher(pgCreateIndex.IndexOption, ctxt));
        }
    

        //Matcher declaration for PgNullsDistinctOption
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareNullsDistinctOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // NOT is an optional atom (flag false). When it is absent the slot holds null, which
            // is how NULLS DISTINCT is told apart from NULLS NOT DISTINCT.
            PgNullsDistinctOption pgNullsDistinctOption = (PgNullsDistinctOption)xP;
            return Factory.CreatePgNullsDistinctOptionMatcher
            (PrepareOptionTypeMatcher(false, pgNullsDistinctOption.Not.HasValue ? PrepareAtomValueMatcher(pgNullsDistinctOption.Not.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgOpClass
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareOpClassMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The name is required. The arguments are optional, with flag true because they are
            // matched as a compound.
            PgOpClass pgOpClass = (PgOpClass)xP;
            return Factory.CreatePgOpClassMatcher
            (PrepareTypeMatcher(pgOpClass.Name, ctxt), PrepareOptionTypeMatcher(true, pgOpClass.Arguments.HasValue ? PrepareTypeMatcher(pgOpClass.Arguments.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgTableIndexDefinition
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareTableIndexDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The parentheses are kept as optional atom parts (flag false), so a rule can tell an
            // element list written with parentheses from one without them. ElementList is a
            // sequence and is passed without a presence test. Using is optional and compound, so
            // its flag is true.
            PgTableIndexDefinition pgTableIndexDefinition = (PgTableIndexDefinition)xP;
            return Factory.CreatePgTableIndexDefinitionMatcher
            (PrepareTypeMatcher(pgTableIndexDefinition.TableName, ctxt), PrepareOptionTypeMatcher(true, pgTableIndexDefinition.Using.HasValue ? PrepareTypeMatcher(pgTableIndexDefinition.Using.Value, ctxt) : null), PrepareOptionTypeMatcher(false, pgTableIndexDefinition.Lpar.HasValue ? PrepareAtomValueMatcher(pgTableIndexDefinition.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(pgTableIndexDefinition.ElementList, ctxt), PrepareOptionTypeMatcher(false, pgTableIndexDefinition.Rpar.HasValue ? PrepareAtomValueMatcher(pgTableIndexDefinition.Rpar.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgUnloggedStartOption
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareUnloggedStartOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // A single required atom, with no optional parts.
            PgUnloggedStartOption pgUnloggedStartOption = (PgUnloggedStartOption)xP;
            return Factory.CreatePgUnloggedStartOptionMatcher
            (PrepareAtomValueMatcher(pgUnloggedStartOption.Unlogged, ctxt));
        }
    

        //Matcher declaration for PgCheckColumnConstraint
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        /// <summary>
        /// This region was edited by the user. The content was marked to be preserved and was manually updated
        /// to match the elements of the AST node this region belongs to.
        /// </summary>
        public virtual IMatcher PrepareCheckColumnConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The node is read through two references. The SqlColumnConstraint view supplies
            // NameDefinition, and the derived view supplies Body and NoInherit. Reading through
            // the base type picks the base member if the derived class hides NameDefinition with
            // its own, so switching this to pgCheckColumnConstraint.NameDefinition could read a
            // different value.
            PgCheckColumnConstraint pgCheckColumnConstraint = (PgCheckColumnConstraint)xP;
            SqlColumnConstraint columnConstraint = pgCheckColumnConstraint;
            return Factory.CreatePgCheckColumnConstraintMatcher
            (PrepareOptionTypeMatcher(true, columnConstraint.NameDefinition.HasValue ? PrepareTypeMatcher(columnConstraint.NameDefinition.Value, ctxt) : null), PrepareOptionTypeMatcher(true, pgCheckColumnConstraint.Body.HasValue ? PrepareTypeMatcher(pgCheckColumnConstraint.Body.Value, ctxt) : null), PrepareOptionTypeMatcher(true, pgCheckColumnConstraint.NoInherit.HasValue ? PrepareTypeMatcher(pgCheckColumnConstraint.NoInherit.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgColumnConstraintDeferrable
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareColumnConstraintDeferrableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // NOT is an optional atom (flag false), so DEFERRABLE and NOT DEFERRABLE give matchers
            // that differ only in this slot.
            PgColumnConstraintDeferrable pgColumnConstraintDeferrable = (PgColumnConstraintDeferrable)xP;
            return Factory.CreatePgColumnConstraintDeferrableMatcher
            (PrepareOptionTypeMatcher(false, pgColumnConstraintDeferrable.Not.HasValue ? PrepareAtomValueMatcher(pgColumnConstraintDeferrable.Not.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgColumnConstraintGenerated
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareColumnConstraintGeneratedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The name is optional (flag true) and the generated clause is required. Unlike the
            // check and unique constraints, NameDefinition is read through the derived reference
            // here.
            PgColumnConstraintGenerated pgColumnConstraintGenerated = (PgColumnConstraintGenerated)xP;
            return Factory.CreatePgColumnConstraintGeneratedMatcher
            (PrepareOptionTypeMatcher(true, pgColumnConstraintGenerated.NameDefinition.HasValue ? PrepareTypeMatcher(pgColumnConstraintGenerated.NameDefinition.Value, ctxt) : null), PrepareTypeMatcher(pgColumnConstraintGenerated.GeneratedClause, ctxt));
        }
    

        //Matcher declaration for PgColumnConstraintInitially
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareColumnConstraintInitiallyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // A single required atom holds DEFERRED or IMMEDIATE.
            PgColumnConstraintInitially pgColumnConstraintInitially = (PgColumnConstraintInitially)xP;
            return Factory.CreatePgColumnConstraintInitiallyMatcher
            (PrepareAtomValueMatcher(pgColumnConstraintInitially.DeferrableOrImmediate, ctxt));
        }
    

        //Matcher declaration for PgGeneratedAsStored
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareGeneratedAsStoredMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgGeneratedAsStored pgGeneratedAsStored = (PgGeneratedAsStored)xP;
            return Factory.CreatePgGeneratedAsStoredMatcher
            (PrepareTypeMatcher(pgGeneratedAsStored.Expr, ctxt));
        }
    

        //Matcher declaration for PgNoInheritOption
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareNoInheritOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The factory takes no parts, so every node of this type gives an equivalent matcher.
            // The cast is kept, and it still throws on a node of the wrong type.
            PgNoInheritOption pgNoInheritOption = (PgNoInheritOption)xP;
            return Factory.CreatePgNoInheritOptionMatcher
            ();
        }
    

        //Matcher declaration for PgUniqueColumnConstraint
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareUniqueColumnConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // As with the check constraint, NameDefinition is read through the SqlColumnConstraint
            // base reference so the base member is used even if the derived type declares one of
            // the same name. Unique is required and has no HasValue test. IndexParameter is
            // optional and matched as a compound.
            PgUniqueColumnConstraint pgUniqueColumnConstraint = (PgUniqueColumnConstraint)xP;
            SqlColumnConstraint columnConstraint = pgUniqueColumnConstraint;
            return Factory.CreatePgUniqueColumnConstraintMatcher
            (PrepareOptionTypeMatcher(true, columnConstraint.NameDefinition.HasValue ? PrepareTypeMatcher(columnConstraint.NameDefinition.Value, ctxt) : null), PrepareTypeMatcher(pgUniqueColumnConstraint.Unique, ctxt), PrepareOptionTypeMatcher(true, pgUniqueColumnConstraint.IndexParameter.HasValue ? PrepareTypeMatcher(pgUniqueColumnConstraint.IndexParameter.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgDropCommitAction
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareDropCommitActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The factory takes no parts. The cast still rejects a node of the wrong type.
            PgDropCommitAction pgDropCommitAction = (PgDropCommitAction)xP;
            return Factory.CreatePgDropCommitActionMatcher
            ();
        }
    

        //Matcher declaration for PgInherits
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareInheritsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // TableNames is passed straight to the sequence matcher, with no presence test.
            PgInherits pgInherits = (PgInherits)xP;
            return Factory.CreatePgInheritsMatcher
            (PrepareCompoundSequenceTypeMatcher(pgInherits.TableNames, ctxt));
        }
    

        //Matcher declaration for PgPartitionBy
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PreparePartitionByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // ByOption is a required atom, and Elements is passed to the sequence matcher without
            // a presence test.
            PgPartitionBy pgPartitionBy = (PgPartitionBy)xP;
            return Factory.CreatePgPartitionByMatcher
            (PrepareAtomValueMatcher(pgPartitionBy.ByOption, ctxt), PrepareCompoundSequenceTypeMatcher(pgPartitionBy.Elements, ctxt));
        }
    

        //Matcher declaration for PgPartitionByElement
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PreparePartitionByElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The expression is required. Collate and OpClass are optional compounds (flag true),
            // each passed as null when absent.
            PgPartitionByElement pgPartitionByElement = (PgPartitionByElement)xP;
            return Factory.CreatePgPartitionByElementMatcher
            (PrepareTypeMatcher(pgPartitionByElement.Expr, ctxt), PrepareOptionTypeMatcher(true, pgPartitionByElement.Collate.HasValue ? PrepareTypeMatcher(pgPartitionByElement.Collate.Value, ctxt) : null), PrepareOptionTypeMatcher(true, pgPartitionByElement.OpClass.HasValue ? PrepareTypeMatcher(pgPartitionByElement.OpClass.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgTableSpace
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareTableSpaceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgTableSpace pgTableSpace = (PgTableSpace)xP;
            return Factory.CreatePgTableSpaceMatcher
            (PrepareTypeMatcher(pgTableSpace.TablespaceName, ctxt));
        }
    

        //Matcher declaration for PgUsing
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareUsingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgUsing pgUsing = (PgUsing)xP;
            return Factory.CreatePgUsingMatcher
            (PrepareTypeMatcher(pgUsing.Method, ctxt));
        }
    

        //Matcher declaration for PgWithClause
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareWithClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // StorageParameters is a sequence and is passed without a presence test.
            PgWithClause pgWithClause = (PgWithClause)xP;
            return Factory.CreatePgWithClauseMatcher
            (PrepareCompoundSequenceTypeMatcher(pgWithClause.StorageParameters, ctxt));
        }
    

        //Matcher declaration for PgWithOutClause
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareWithOutClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The factory takes no parts. The cast still rejects a node of the wrong type.
            PgWithOutClause pgWithOutClause = (PgWithOutClause)xP;
            return Factory.CreatePgWithOutClauseMatcher
            ();
        }
    

        //Matcher declaration for PgIncludeParameter
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareIncludeParameterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // ColumnName is a sequence and is passed without a presence test.
            PgIncludeParameter pgIncludeParameter = (PgIncludeParameter)xP;
            return Factory.CreatePgIncludeParameterMatcher
            (PrepareCompoundSequenceTypeMatcher(pgIncludeParameter.ColumnName, ctxt));
        }
    

        //Matcher declaration for PgUsingParameter
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareUsingParameterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgUsingParameter pgUsingParameter = (PgUsingParameter)xP;
            return Factory.CreatePgUsingParameterMatcher
            (PrepareTypeMatcher(pgUsingParameter.TableSpaceClause, ctxt));
        }
    

        //Matcher declaration for PgWithParameter
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareWithParameterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgWithParameter pgWithParameter = (PgWithParameter)xP;
            return Factory.CreatePgWithParameterMatcher
            (PrepareTypeMatcher(pgWithParameter.With, ctxt));
        }
    

        //Matcher declaration for PgAsSubqueryTableContent
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareAsSubqueryTableContentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // There are five positional parts. ColumnNameList and WithOrWithoutData are optional
            // compounds (flag true), and the AS keyword is an optional atom (flag false).
            // TableOptions is a sequence and TableSubquery is required, so neither has a HasValue
            // test.
            PgAsSubqueryTableContent pgAsSubqueryTableContent = (PgAsSubqueryTableContent)xP;
            return Factory.CreatePgAsSubqueryTableContentMatcher
            (PrepareOptionTypeMatcher(true, pgAsSubqueryTableContent.ColumnNameList.HasValue ? PrepareTypeMatcher(pgAsSubqueryTableContent.ColumnNameList.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(pgAsSubqueryTableContent.TableOptions, ctxt), PrepareOptionTypeMatcher(false, pgAsSubqueryTableContent.Aas.HasValue ? PrepareAtomValueMatcher(pgAsSubqueryTableContent.Aas.Value, ctxt) : null), PrepareTypeMatcher(pgAsSubqueryTableContent.TableSubquery, ctxt), PrepareOptionTypeMatcher(true, pgAsSubqueryTableContent.WithOrWithoutData.HasValue ? PrepareTypeMatcher(pgAsSubqueryTableContent.WithOrWithoutData.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgBoundExpr
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareBoundExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Kind 1 selects Value1 and is matched as an atom; any other Kind, not just 2, falls
            // to Value2 and is cast to ICompound. Kind is passed through unchanged, so a matcher
            // for Kind 1 and one for Kind 2 differ even when the values look alike. If a new
            // alternative is added to BoundExpr, this two-way test has to grow with it, or the new
            // kind lands in the Value2 branch and the cast can throw.
            PgBoundExpr pgBoundExpr = (PgBoundExpr)xP;
            return Factory.CreatePgBoundExprMatcher
            (PrepareChoiceTypeMatcher(pgBoundExpr.BoundExpr.Kind, pgBoundExpr.BoundExpr.Kind == 1 ? PrepareAtomValueMatcher((Atom)pgBoundExpr.BoundExpr.Value1, ctxt) : PrepareTypeMatcher((ICompound)pgBoundExpr.BoundExpr.Value2, ctxt)));
        }
    

        //Matcher declaration for PgBoundSpecFromTo
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareBoundSpecFromToMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Body is the lower bound and Body2 the upper, in that order. Swapping the arguments
            // would make rules see the two bounds reversed.
            PgBoundSpecFromTo pgBoundSpecFromTo = (PgBoundSpecFromTo)xP;
            return Factory.CreatePgBoundSpecFromToMatcher
            (PrepareTypeMatcher(pgBoundSpecFromTo.Body, ctxt), PrepareTypeMatcher(pgBoundSpecFromTo.Body2, ctxt));
        }
    

        //Matcher declaration for PgBoundSpecFromToBody
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareBoundSpecFromToBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Expr is a sequence and is passed without a presence test.
            PgBoundSpecFromToBody pgBoundSpecFromToBody = (PgBoundSpecFromToBody)xP;
            return Factory.CreatePgBoundSpecFromToBodyMatcher
            (PrepareCompoundSequenceTypeMatcher(pgBoundSpecFromToBody.Expr, ctxt));
        }

        //Matcher declaration for PgBoundSpecIn
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareBoundSpecInMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgBoundSpecIn pgBoundSpecIn = (PgBoundSpecIn)xP;
            return Factory.CreatePgBoundSpecInMatcher
            (PrepareTypeMatcher(pgBoundSpecIn.Exprs, ctxt));
        }
    

        //Matcher declaration for PgBoundSpecWith
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareBoundSpecWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Both literals are required and positional, first then second. Their order in the
            // call must match the factory's parameters.
            PgBoundSpecWith pgBoundSpecWith = (PgBoundSpecWith)xP;
            return Factory.CreatePgBoundSpecWithMatcher
            (PrepareTypeMatcher(pgBoundSpecWith.NumLiteral1, ctxt), PrepareTypeMatcher(pgBoundSpecWith.NumLiteral2, ctxt));
        }

        //Matcher declaration for PgDefault
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The factory takes no parts. The cast still rejects a node of the wrong type.
            PgDefault pgDefault = (PgDefault)xP;
            return Factory.CreatePgDefaultMatcher
            ();
        }
    

        //Matcher declaration for PgExcludeElement
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareExcludeElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Kind 1 reads Value1 and every other Kind reads Value2; both branches go through
            // PrepareTypeMatcher, so only the Kind and the chosen slot decide which alternative is
            // matched. Opclass, AscOrDesc and Nulls follow as optional compound parts, each passed
            // as null when absent.
            PgExcludeElement pgExcludeElement = (PgExcludeElement)xP;
            return Factory.CreatePgExcludeElementMatcher
            (PrepareChoiceTypeMatcher(pgExcludeElement.ExcludeElementOption.Kind, pgExcludeElement.ExcludeElementOption.Kind == 1 ? PrepareTypeMatcher((ICompound)pgExcludeElement.ExcludeElementOption.Value1, ctxt) : PrepareTypeMatcher((ICompound)pgExcludeElement.ExcludeElementOption.Value2, ctxt)), PrepareOptionTypeMatcher(true, pgExcludeElement.Opclass.HasValue ? PrepareTypeMatcher(pgExcludeElement.Opclass.Value, ctxt) : null), PrepareOptionTypeMatcher(true, pgExcludeElement.AscOrDesc.HasValue ? PrepareTypeMatcher(pgExcludeElement.AscOrDesc.Value, ctxt) : null), PrepareOptionTypeMatcher(true, pgExcludeElement.Nulls.HasValue ? PrepareTypeMatcher(pgExcludeElement.Nulls.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgForValues
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareForValuesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgForValues pgForValues = (PgForValues)xP;
            return Factory.CreatePgForValuesMatcher
            (PrepareTypeMatcher(pgForValues.BoundSpec, ctxt));
        }
    

        //Matcher declaration for PgLikeOption
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareLikeOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Both keywords are required atoms and are passed in the order Keyword, then
            // LikeOptionKeyword.
            PgLikeOption pgLikeOption = (PgLikeOption)xP;
            return Factory.CreatePgLikeOptionMatcher
            (PrepareAtomValueMatcher(pgLikeOption.Keyword, ctxt), PrepareAtomValueMatcher(pgLikeOption.LikeOptionKeyword, ctxt));
        }
    

        //Matcher declaration for PgNullsClause
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareNullsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // A single required atom holds FIRST or LAST.
            PgNullsClause pgNullsClause = (PgNullsClause)xP;
            return Factory.CreatePgNullsClauseMatcher
            (PrepareAtomValueMatcher(pgNullsClause.FirstOrLast, ctxt));
        }
    

        //Matcher declaration for PgOfTypeName
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareOfTypeNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The type name is required. Elemets is optional and is used with its spelling as
            // declared on the node.
            PgOfTypeName pgOfTypeName = (PgOfTypeName)xP;
            return Factory.CreatePgOfTypeNameMatcher
            (PrepareTypeMatcher(pgOfTypeName.UserDefinedTypeName, ctxt), PrepareOptionTypeMatcher(true, pgOfTypeName.Elemets.HasValue ? PrepareTypeMatcher(pgOfTypeName.Elemets.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgPartitionOf
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PreparePartitionOfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The parent table name and the FOR VALUES or DEFAULT part are required. The element
            // list is optional and is passed as null when absent, with flag true because it is a
            // compound.
            PgPartitionOf pgPartitionOf = (PgPartitionOf)xP;
            return Factory.CreatePgPartitionOfMatcher
            (PrepareTypeMatcher(pgPartitionOf.TableName, ctxt), PrepareOptionTypeMatcher(true, pgPartitionOf.Elemets.HasValue ? PrepareTypeMatcher(pgPartitionOf.Elemets.Value, ctxt) : null), PrepareTypeMatcher(pgPartitionOf.ForValuesOrDefault, ctxt));
        }
    

        //Matcher declaration for PgUnloggedTableScope
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareUnloggedTableScopeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The factory takes no parts. The cast still rejects a node of the wrong type.
            PgUnloggedTableScope pgUnloggedTableScope = (PgUnloggedTableScope)xP;
            return Factory.CreatePgUnloggedTableScopeMatcher
            ();
        }
    

        //Matcher declaration for PgWithOptions
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareWithOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The factory takes no parts. The cast still rejects a node of the wrong type.
            PgWithOptions pgWithOptions = (PgWithOptions)xP;
            return Factory.CreatePgWithOptionsMatcher
            ();
        }
    

        //Matcher declaration for PgCheckTableConstraint
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareCheckTableConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Both parts are optional compounds. A constraint with neither present still yields a
            // matcher, with two null slots.
            PgCheckTableConstraint pgCheckTableConstraint = (PgCheckTableConstraint)xP;
            return Factory.CreatePgCheckTableConstraintMatcher
            (PrepareOptionTypeMatcher(true, pgCheckTableConstraint.SearchCondition.HasValue ? PrepareTypeMatcher(pgCheckTableConstraint.SearchCondition.Value, ctxt) : null), PrepareOptionTypeMatcher(true, pgCheckTableConstraint.NoInherit.HasValue ? PrepareTypeMatcher(pgCheckTableConstraint.NoInherit.Value, ctxt) : null));
        }
    

        //Matcher declaration for PgExcludeBody
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored
        // This node was edited. Regions of the code that will be kept.Other regions will be ignored

        public virtual IMatcher PrepareExcludeBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The element comes before the operator atom. Both are required and are passed without
            // presence tests.
            PgExcludeBody pgExcludeBody = (PgExcludeBody)xP;
            return Factory.CreatePgExcludeBodyMatcher
            (PrepareTypeMatcher(pgExcludeBody.ExcludeElement, ctxt), PrepareAtomValueMatcher(pgExcludeBody.Operator, ctxt));
        }
    }
}
