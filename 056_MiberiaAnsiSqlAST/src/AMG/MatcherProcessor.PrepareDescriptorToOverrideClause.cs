/*
 * Turns SQL syntax-tree nodes into matcher objects, with one virtual method per node type that
 * takes the node as an ICompound plus a shared IPrepareContext. Each method casts the node to its
 * concrete Sql type, builds a child matcher for each of its fields, and passes those children to
 * the matching Factory.CreateSql…Matcher call in field order. Compound children go through
 * PrepareTypeMatcher and atom values through PrepareAtomValueMatcher. Optional fields go through
 * PrepareOptionTypeMatcher, two-way choices through PrepareChoiceTypeMatcher, and lists through
 * PrepareCompoundSequenceTypeMatcher. The same ctxt is handed to every child call, so a node and
 * all its fields are prepared against one context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Builds three children in field order: DescKey as an atom, the optional Sql atom wrapped
        /// as an option, and DescriptorName as a compound. In this class the first argument to
        /// PrepareOptionTypeMatcher is false whenever the wrapped value comes from
        /// PrepareAtomValueMatcher and true whenever it comes from PrepareTypeMatcher; new optional
        /// fields should keep that pairing.
        /// </summary>
        public virtual IMatcher PrepareDescriptorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException when given a node of another type, so
            // callers must route each node to the method for its real type.
            var x = (SqlDescriptor)xP;

            // Factory arguments are positional, so their order must match the factory method's
            // parameters. When Sql has no value, null is passed as the inner matcher and no atom
            // matcher is built, but an option matcher is still supplied in that slot.
            return Factory.CreateSqlDescriptorMatcher(
                PrepareAtomValueMatcher(x.DescKey, ctxt),
                PrepareOptionTypeMatcher(false, x.Sql.HasValue ? PrepareAtomValueMatcher(x.Sql.Value, ctxt) : null),
                PrepareTypeMatcher(x.DescriptorName, ctxt));
        }

        /// <summary>
        /// The only field is the optional Not atom. A node without Not gets
        /// PrepareOptionTypeMatcher(false, null); a node with Not gets its atom matcher wrapped
        /// with the same false flag.
        /// </summary>
        public virtual IMatcher PrepareDeterministicCharacteristicMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDeterministicCharacteristic)xP;

            return Factory.CreateSqlDeterministicCharacteristicMatcher(
                PrepareOptionTypeMatcher(false, x.Not.HasValue ? PrepareAtomValueMatcher(x.Not.Value, ctxt) : null));
        }

        /// <summary>
        /// ValueExpressionPrimary and MethodName are required compounds, prepared in that order.
        /// ArgumentList is optional and, being a compound, is wrapped with the flag true.
        /// </summary>
        public virtual IMatcher PrepareDirectInvocationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDirectInvocation)xP;

            return Factory.CreateSqlDirectInvocationMatcher(
                PrepareTypeMatcher(x.ValueExpressionPrimary, ctxt),
                PrepareTypeMatcher(x.MethodName, ctxt),
                PrepareOptionTypeMatcher(true, x.ArgumentList.HasValue ? PrepareTypeMatcher(x.ArgumentList.Value, ctxt) : null));
        }

        /// <summary>
        /// Both fields are optional compounds checked independently, so a node with neither set
        /// still yields a matcher built from two option matchers, each wrapping null.
        /// </summary>
        public virtual IMatcher PrepareDisconnectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDisconnect)xP;

            return Factory.CreateSqlDisconnectMatcher(
                PrepareOptionTypeMatcher(true, x.DisconnectObject.HasValue ? PrepareTypeMatcher(x.DisconnectObject.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, x.Using.HasValue ? PrepareTypeMatcher(x.Using.Value, ctxt) : null));
        }

        /// <summary>
        /// A two-way choice passes the int value of Kind together with a matcher for the active
        /// branch only. Kind equal to ChoiceKind.Value1 prepares Value1 as a compound; any other
        /// Kind falls to Value2, prepared as an atom, so the branch not taken is never read.
        /// </summary>
        public virtual IMatcher PrepareDisconnectObjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDisconnectObject)xP;

            return Factory.CreateSqlDisconnectObjectMatcher(
                PrepareChoiceTypeMatcher((int)x.DisconnectObject.Kind,
                    x.DisconnectObject.Kind == ChoiceKind.Value1
                        ? PrepareTypeMatcher(x.DisconnectObject.Value1, ctxt)
                        : PrepareAtomValueMatcher(x.DisconnectObject.Value2, ctxt)));
        }

        /// <summary>
        /// Nothing from the node reaches the factory, and the cast serves only as a type check.
        /// Each other no-argument method in this class follows the same pattern.
        /// </summary>
        public virtual IMatcher PrepareDynamicParameterSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDynamicParameterSpecification)xP;

            return Factory.CreateSqlDynamicParameterSpecificationMatcher();
        }

        /// <summary>
        /// Dynamic is an optional atom, while MaximumReturnedResultSet is required and is always
        /// prepared as an atom, even when Dynamic is absent.
        /// </summary>
        public virtual IMatcher PrepareDynamicResultSetRoutineCharacteristicMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDynamicResultSetRoutineCharacteristic)xP;

            return Factory.CreateSqlDynamicResultSetRoutineCharacteristicMatcher(
                PrepareOptionTypeMatcher(false, x.Dynamic.HasValue ? PrepareAtomValueMatcher(x.Dynamic.Value, ctxt) : null),
                PrepareAtomValueMatcher(x.MaximumReturnedResultSet, ctxt));
        }

        /// <summary>
        /// The left punctuator is prepared before the right, matching the factory's parameter
        /// order. The multiset method below has the same shape.
        /// </summary>
        public virtual IMatcher PrepareEmptyArrayMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEmptyArray)xP;

            return Factory.CreateSqlEmptyArrayMatcher(
                PrepareTypeMatcher(x.LeftPunctuator, ctxt),
                PrepareTypeMatcher(x.RightPunctuator, ctxt));
        }

        public virtual IMatcher PrepareEmptyMultisetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEmptyMultiset)xP;

            return Factory.CreateSqlEmptyMultisetMatcher(
                PrepareTypeMatcher(x.LeftPunctuator, ctxt),
                PrepareTypeMatcher(x.RightPunctuator, ctxt));
        }

        /// <summary>
        /// Unlike the other choices here, both branches are compounds, so PrepareTypeMatcher is
        /// used for Value1 when Kind is ChoiceKind.Value1 and for Value2 otherwise.
        /// </summary>
        public virtual IMatcher PrepareEmptySpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEmptySpecification)xP;

            return Factory.CreateSqlEmptySpecificationMatcher(
                PrepareChoiceTypeMatcher((int)x.Specification.Kind,
                    x.Specification.Kind == ChoiceKind.Value1
                        ? PrepareTypeMatcher(x.Specification.Value1, ctxt)
                        : PrepareTypeMatcher(x.Specification.Value2, ctxt)));
        }

        public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEmptyStat)xP;

            return Factory.CreateSqlEmptyStatMatcher();
        }

        public virtual IMatcher PrepareEndTransactionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlEndTransaction)xP;

            return Factory.CreateSqlEndTransactionMatcher();
        }

        public virtual IMatcher PrepareExplainMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlExplain)xP;

            return Factory.CreateSqlExplainMatcher(
                PrepareTypeMatcher(x.Statement, ctxt));
        }

        /// <summary>
        /// ScopeOption is an optional atom placed before the required ValueSpecification compound;
        /// its absence only changes the first argument to an option wrapping null.
        /// </summary>
        public virtual IMatcher PrepareExtendedStatementNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlExtendedStatementName)xP;

            return Factory.CreateSqlExtendedStatementNameMatcher(
                PrepareOptionTypeMatcher(false, x.ScopeOption.HasValue ? PrepareAtomValueMatcher(x.ScopeOption.Value, ctxt) : null),
                PrepareTypeMatcher(x.ValueSpecification, ctxt));
        }

        /// <summary>
        /// Passes four arguments in field order: the FirstNextKeyword atom, the optional Quantity
        /// compound, the RowRowsKeyword atom, and the Only choice. For Only, Kind ChoiceKind.Value1
        /// builds an atom matcher from Value1, and any other Kind builds a compound matcher from
        /// Value2.
        /// </summary>
        public virtual IMatcher PrepareFetchFirstClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlFetchFirstClause)xP;

            return Factory.CreateSqlFetchFirstClauseMatcher(
                PrepareAtomValueMatcher(x.FirstNextKeyword, ctxt),
                PrepareOptionTypeMatcher(true, x.Quantity.HasValue ? PrepareTypeMatcher(x.Quantity.Value, ctxt) : null),
                PrepareAtomValueMatcher(x.RowRowsKeyword, ctxt),
                PrepareChoiceTypeMatcher((int)x.Only.Kind,
                    x.Only.Kind == ChoiceKind.Value1
                        ? PrepareAtomValueMatcher(x.Only.Value1, ctxt)
                        : PrepareTypeMatcher(x.Only.Value2, ctxt)));
        }

        /// <summary>
        /// RowCount is a required compound. Percent is an optional atom, so a quantity without it
        /// passes PrepareOptionTypeMatcher(false, null) as the second argument.
        /// </summary>
        public virtual IMatcher PrepareFetchFirstQuantityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlFetchFirstQuantity)xP;

            return Factory.CreateSqlFetchFirstQuantityMatcher(
                PrepareTypeMatcher(x.RowCount, ctxt),
                PrepareOptionTypeMatcher(false, x.Percent.HasValue ? PrepareAtomValueMatcher(x.Percent.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareFilterClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlFilterClause)xP;

            return Factory.CreateSqlFilterClauseMatcher(
                PrepareTypeMatcher(x.Where, ctxt));
        }

        /// <summary>
        /// Mixes both kinds of option: LabelName and Condition are compounds wrapped with true, and
        /// When is an atom wrapped with false. Action is a required atom prepared first. Each
        /// optional field is tested on its own, so any mix of present and absent fields is accepted
        /// here.
        /// </summary>
        public virtual IMatcher PrepareFlowInterruptionStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlFlowInterruptionStatement)xP;

            return Factory.CreateSqlFlowInterruptionStatementMatcher(
                PrepareAtomValueMatcher(x.Action, ctxt),
                PrepareOptionTypeMatcher(true, x.LabelName.HasValue ? PrepareTypeMatcher(x.LabelName.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, x.When.HasValue ? PrepareAtomValueMatcher(x.When.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, x.Condition.HasValue ? PrepareTypeMatcher(x.Condition.Value, ctxt) : null));
        }

        /// <summary>
        /// LockStrength is required. Of is an optional atom and Expr an optional compound, checked
        /// separately, so Expr can be present here without Of.
        /// </summary>
        public virtual IMatcher PrepareForUpdateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlForUpdate)xP;

            return Factory.CreateSqlForUpdateMatcher(
                PrepareTypeMatcher(x.LockStrength, ctxt),
                PrepareOptionTypeMatcher(false, x.Of.HasValue ? PrepareAtomValueMatcher(x.Of.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, x.Expr.HasValue ? PrepareTypeMatcher(x.Expr.Value, ctxt) : null));
        }

        /// <summary>
        /// Label is the single required compound passed to the factory.
        /// </summary>
        public virtual IMatcher PrepareGotoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlGoto)xP;

            return Factory.CreateSqlGotoMatcher(
                PrepareTypeMatcher(x.Label, ctxt));
        }

        /// <summary>
        /// The whole Columns collection goes to PrepareCompoundSequenceTypeMatcher as one argument
        /// rather than element by element. Strategy is an optional compound wrapped with true.
        /// </summary>
        public virtual IMatcher PrepareGroupByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlGroupBy)xP;

            return Factory.CreateSqlGroupByMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Columns, ctxt),
                PrepareOptionTypeMatcher(true, x.Strategy.HasValue ? PrepareTypeMatcher(x.Strategy.Value, ctxt) : null));
        }

        /// <summary>
        /// Keyword is the only field and is prepared as an atom.
        /// </summary>
        public virtual IMatcher PrepareGroupByWithStrategyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlGroupByWithStrategy)xP;

            return Factory.CreateSqlGroupByWithStrategyMatcher(
                PrepareAtomValueMatcher(x.Keyword, ctxt));
        }

        /// <summary>
        /// Conditions is handed over whole as a sequence, in the same way as Columns in the
        /// group-by method.
        /// </summary>
        public virtual IMatcher PrepareHavingClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlHavingClause)xP;

            return Factory.CreateSqlHavingClauseMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Conditions, ctxt));
        }

        public virtual IMatcher PrepareHostParameterNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlHostParameterName)xP;

            return Factory.CreateSqlHostParameterNameMatcher(
                PrepareTypeMatcher(x.Identifier, ctxt));
        }

        public virtual IMatcher PrepareIdentifierPeriodAsteriskMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlIdentifierPeriodAsterisk)xP;

            return Factory.CreateSqlIdentifierPeriodAsteriskMatcher(
                PrepareTypeMatcher(x.AsteriskedIdent, ctxt));
        }

        /// <summary>
        /// Keyw is the single atom field passed through.
        /// </summary>
        public virtual IMatcher PrepareIdentityColumnRestartOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlIdentityColumnRestartOption)xP;

            return Factory.CreateSqlIdentityColumnRestartOptionMatcher(
                PrepareAtomValueMatcher(x.Keyw, ctxt));
        }

        /// <summary>
        /// The optional Not atom is wrapped with the false flag; an absent Not still yields an
        /// option matcher.
        /// </summary>
        public virtual IMatcher PrepareIfNotExistsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlIfNotExists)xP;

            return Factory.CreateSqlIfNotExistsMatcher(
                PrepareOptionTypeMatcher(false, x.Not.HasValue ? PrepareAtomValueMatcher(x.Not.Value, ctxt) : null));
        }

        /// <summary>
        /// In this choice Value1 is an atom and Value2 a compound: Kind ChoiceKind.Value1 uses
        /// PrepareAtomValueMatcher, and every other Kind uses PrepareTypeMatcher on Value2.
        /// </summary>
        public virtual IMatcher PrepareImplicitlyTypedValueSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlImplicitlyTypedValueSpecification)xP;

            return Factory.CreateSqlImplicitlyTypedValueSpecificationMatcher(
                PrepareChoiceTypeMatcher((int)x.Specification.Kind,
                    x.Specification.Kind == ChoiceKind.Value1
                        ? PrepareAtomValueMatcher(x.Specification.Value1, ctxt)
                        : PrepareTypeMatcher(x.Specification.Value2, ctxt)));
        }

        /// <summary>
        /// IncludeExclude is an optional atom; when it is absent, null is wrapped instead.
        /// </summary>
        public virtual IMatcher PrepareIncludeExcludeNullsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlIncludeExcludeNulls)xP;

            return Factory.CreateSqlIncludeExcludeNullsMatcher(
                PrepareOptionTypeMatcher(false, x.IncludeExclude.HasValue ? PrepareAtomValueMatcher(x.IncludeExclude.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareIntervalFractionalPrecisionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlIntervalFractionalPrecision)xP;

            return Factory.CreateSqlIntervalFractionalPrecisionMatcher(
                PrepareAtomValueMatcher(x.Digit, ctxt));
        }

        /// <summary>
        /// Start is a required compound, To an optional atom and End an optional compound. To and
        /// End are tested independently, so this code accepts End without To and To without End.
        /// </summary>
        public virtual IMatcher PrepareIntervalQualifierMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlIntervalQualifier)xP;

            return Factory.CreateSqlIntervalQualifierMatcher(
                PrepareTypeMatcher(x.Start, ctxt),
                PrepareOptionTypeMatcher(false, x.To.HasValue ? PrepareAtomValueMatcher(x.To.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, x.End.HasValue ? PrepareTypeMatcher(x.End.Value, ctxt) : null));
        }

        /// <summary>
        /// Arguments is passed whole to the sequence helper as the single factory argument.
        /// </summary>
        public virtual IMatcher PrepareIntoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInto)xP;

            return Factory.CreateSqlIntoMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Arguments, ctxt));
        }

        /// <summary>
        /// ValueList is passed whole to the sequence helper, like the other list-holding nodes.
        /// </summary>
        public virtual IMatcher PrepareInValueListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlInValueList)xP;

            return Factory.CreateSqlInValueListMatcher(
                PrepareCompoundSequenceTypeMatcher(x.ValueList, ctxt));
        }

        public virtual IMatcher PrepareLanguageClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlLanguageClause)xP;

            return Factory.CreateSqlLanguageClauseMatcher(
                PrepareTypeMatcher(x.LanguageName, ctxt));
        }

        /// <summary>
        /// Language is a single atom, prepared the same way as keyword fields elsewhere.
        /// </summary>
        public virtual IMatcher PrepareSpecificLanguageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlSpecificLanguage)xP;

            return Factory.CreateSqlSpecificLanguageMatcher(
                PrepareAtomValueMatcher(x.Language, ctxt));
        }

        public virtual IMatcher PrepareLbMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlLb)xP;

            return Factory.CreateSqlLbMatcher();
        }

        public virtual IMatcher PrepareLbTMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlLbT)xP;

            return Factory.CreateSqlLbTMatcher();
        }

        public virtual IMatcher PrepareLengthUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlLengthUnit)xP;

            return Factory.CreateSqlLengthUnitMatcher(
                PrepareAtomValueMatcher(x.Keyword, ctxt));
        }

        public virtual IMatcher PrepareLocatorIndicationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlLocatorIndication)xP;

            return Factory.CreateSqlLocatorIndicationMatcher();
        }

        public virtual IMatcher PrepareLockUpdateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlLockUpdate)xP;

            return Factory.CreateSqlLockUpdateMatcher();
        }

        /// <summary>
        /// ModifiesOrReads is the single atom field.
        /// </summary>
        public virtual IMatcher PrepareModifiesOrReadsSQLMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlModifiesOrReadsSQL)xP;

            return Factory.CreateSqlModifiesOrReadsSQLMatcher(
                PrepareAtomValueMatcher(x.ModifiesOrReads, ctxt));
        }

        /// <summary>
        /// Both fields are required compounds, with ParameterName prepared before Expr.
        /// </summary>
        public virtual IMatcher PrepareNamedArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNamedArgument)xP;

            return Factory.CreateSqlNamedArgumentMatcher(
                PrepareTypeMatcher(x.ParameterName, ctxt),
                PrepareTypeMatcher(x.Expr, ctxt));
        }

        /// <summary>
        /// Name is required. Equal (atom) and Value (compound) are optional and checked separately,
        /// so a node with Value but no Equal still prepares.
        /// </summary>
        public virtual IMatcher PrepareNameExprValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNameExprValue)xP;

            return Factory.CreateSqlNameExprValueMatcher(
                PrepareTypeMatcher(x.Name, ctxt),
                PrepareOptionTypeMatcher(false, x.Equal.HasValue ? PrepareAtomValueMatcher(x.Equal.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, x.Value.HasValue ? PrepareTypeMatcher(x.Value.Value, ctxt) : null));
        }

        /// <summary>
        /// Names is passed whole as a sequence.
        /// </summary>
        public virtual IMatcher PrepareNameListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNameList)xP;

            return Factory.CreateSqlNameListMatcher(
                PrepareCompoundSequenceTypeMatcher(x.Names, ctxt));
        }

        public virtual IMatcher PrepareNotKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNotKeyword)xP;

            return Factory.CreateSqlNotKeywordMatcher();
        }

        /// <summary>
        /// Same shape as the if-not-exists method: only an optional Not atom with the false flag.
        /// </summary>
        public virtual IMatcher PrepareNotNullClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNotNullClause)xP;

            return Factory.CreateSqlNotNullClauseMatcher(
                PrepareOptionTypeMatcher(false, x.Not.HasValue ? PrepareAtomValueMatcher(x.Not.Value, ctxt) : null));
        }

        /// <summary>
        /// The branch types here are the reverse of the implicitly typed specification: Kind
        /// ChoiceKind.Value1 prepares Value1 as a compound, and any other Kind prepares Value2 as
        /// an atom.
        /// </summary>
        public virtual IMatcher PrepareNullCallClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNullCallClause)xP;

            return Factory.CreateSqlNullCallClauseMatcher(
                PrepareChoiceTypeMatcher((int)x.ReturnsNullOrCalled.Kind,
                    x.ReturnsNullOrCalled.Kind == ChoiceKind.Value1
                        ? PrepareTypeMatcher(x.ReturnsNullOrCalled.Value1, ctxt)
                        : PrepareAtomValueMatcher(x.ReturnsNullOrCalled.Value2, ctxt)));
        }

        /// <summary>
        /// NullDirec is the single atom field.
        /// </summary>
        public virtual IMatcher PrepareNullsFirstLastMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNullsFirstLast)xP;

            return Factory.CreateSqlNullsFirstLastMatcher(
                PrepareAtomValueMatcher(x.NullDirec, ctxt));
        }

        public virtual IMatcher PrepareNullStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNullStatement)xP;

            return Factory.CreateSqlNullStatementMatcher();
        }

        public virtual IMatcher PrepareNullStrictClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNullStrictClause)xP;

            return Factory.CreateSqlNullStrictClauseMatcher();
        }

        public virtual IMatcher PrepareNullTreatmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlNullTreatment)xP;

            return Factory.CreateSqlNullTreatmentMatcher();
        }

        public virtual IMatcher PrepareRespectNullsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlRespectNulls)xP;

            return Factory.CreateSqlRespectNullsMatcher();
        }

        public virtual IMatcher PrepareIgnoreNullsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlIgnoreNulls)xP;

            return Factory.CreateSqlIgnoreNullsMatcher();
        }

        /// <summary>
        /// Lpar and Rpar are optional atoms tested separately, so a node with only one of them
        /// still prepares. ColumnNames, the required sequence between them, is the middle factory
        /// argument.
        /// </summary>
        public virtual IMatcher PrepareOfColumnsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlOfColumns)xP;

            return Factory.CreateSqlOfColumnsMatcher(
                PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? PrepareAtomValueMatcher(x.Lpar.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(x.ColumnNames, ctxt),
                PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? PrepareAtomValueMatcher(x.Rpar.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareOrReplaceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlOrReplace)xP;

            return Factory.CreateSqlOrReplaceMatcher();
        }

        /// <summary>
        /// UserSystemKeyword is the single atom field passed to the factory.
        /// </summary>
        public virtual IMatcher PrepareOverrideClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlOverrideClause)xP;

            return Factory.CreateSqlOverrideClauseMatcher(
                PrepareAtomValueMatcher(x.UserSystemKeyword, ctxt));
        }
    }
}
