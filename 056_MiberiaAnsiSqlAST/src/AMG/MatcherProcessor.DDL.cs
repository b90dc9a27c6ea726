/*
 * Builds matcher objects for SQL definition nodes such as tables, indexes, sequence-generator
 * options and column constraints. Each virtual Prepare…Matcher method casts the incoming ICompound
 * to one concrete node type and turns each child into a child matcher. Required compound children
 * go through PrepareTypeMatcher, optional children through PrepareOptionTypeMatcher, lists through
 * PrepareCompoundSequenceTypeMatcher and two-way choices through PrepareChoiceTypeMatcher. The
 * results go in order to the matching Factory.Create…Matcher call, and the same IPrepareContext is
 * passed to every nested call. Because the methods are virtual, a subclass can replace the
 * handling of a single node kind without touching the rest.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// When ReturnValue is present, its inner matcher comes from PrepareTypeMatcher. When it is
    /// absent, null is passed in its place, and the literal flag true is passed either way.
    /// </summary>
    public virtual IMatcher PrepareReturnStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The direct cast throws InvalidCastException for a node of any other type, so a node must
        // reach the method written for its own type; every method here casts this way.
        var x = (SqlReturnStatement)xP;
        return Factory.CreateSqlReturnStatementMatcher(
            PrepareOptionTypeMatcher(true, x.ReturnValue.HasValue ? PrepareTypeMatcher(x.ReturnValue.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareAscOrDescIndexColumnItemMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlAscOrDescIndexColumnItem)xP;
        // ColumnName is required and cast to ICompound, while Direction is an optional atom and is
        // built by PrepareAtomValueMatcher under flag false. For a column written without a
        // direction, HasValue is false and the option matcher receives null.
        return Factory.CreateSqlAscOrDescIndexColumnItemMatcher(
            PrepareTypeMatcher((ICompound)x.ColumnName, ctxt),
            PrepareOptionTypeMatcher(false, x.Direction.HasValue ? PrepareAtomValueMatcher((Atom)x.Direction.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareCreateIndexMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCreateIndex)xP;
        // The arguments are positional, so their order must match the factory's parameters.
        // Properties and IndexName are optional compounds, IndexDefinition is required, and
        // IndexOption is handed over as a whole sequence rather than as per-element matchers.
        return Factory.CreateSqlCreateIndexMatcher(
            PrepareOptionTypeMatcher(true, x.Properties.HasValue ? PrepareTypeMatcher(x.Properties.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, x.IndexName.HasValue ? PrepareTypeMatcher(x.IndexName.Value, ctxt) : null),
            PrepareTypeMatcher(x.IndexDefinition, ctxt),
            PrepareCompoundSequenceTypeMatcher(x.IndexOption, ctxt)
        );
    }
    
    public virtual IMatcher PrepareIndexElementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlIndexElement)xP;
        // An element with no Value still yields an option matcher holding null. OptionList is
        // prepared as one sequence matcher regardless of how many entries it has.
        return Factory.CreateSqlIndexElementMatcher(
            PrepareOptionTypeMatcher(true, x.Value.HasValue ? PrepareTypeMatcher(x.Value.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(x.OptionList, ctxt)
        );
    }
    
    public virtual IMatcher PrepareIndexOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlIndexOption)xP;
        // No child matchers are passed, so the resulting matcher depends only on the node's type.
        // The cast above still rejects a node of any other type.
        return Factory.CreateSqlIndexOptionMatcher(
            
        );
    }
    
    public virtual IMatcher PrepareTableIndexDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlTableIndexDefinition)xP;
        // Lpar and Rpar are wrapped independently. If only one parenthesis is present, one option
        // matcher holds an atom matcher and the other holds null. ElementList sits between them as
        // a sequence matcher.
        return Factory.CreateSqlTableIndexDefinitionMatcher(
            PrepareTypeMatcher((ICompound)x.TableName, ctxt),
            PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? PrepareAtomValueMatcher((Atom)x.Lpar.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(x.ElementList, ctxt),
            PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? PrepareAtomValueMatcher((Atom)x.Rpar.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareCacheMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCache)xP;
        // The single required child is cast to ICompound before preparation, and a null-check is
        // not done here.
        return Factory.CreateSqlCacheMatcher(
            PrepareTypeMatcher((ICompound)x.NumericConstant, ctxt)
        );
    }
    
    public virtual IMatcher PrepareCycleMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCycle)xP;
        // No is an optional atom, so this uses flag false. With No present, the option wraps its
        // atom matcher; otherwise it wraps null.
        return Factory.CreateSqlCycleMatcher(
            PrepareOptionTypeMatcher(false, x.No.HasValue ? PrepareAtomValueMatcher((Atom)x.No.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareMaxValueSequenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlMaxValueSequence)xP;
        // Same single-required-child shape as the cache and min-value methods, using
        // GeneratorMaxValue as the child.
        return Factory.CreateSqlMaxValueSequenceMatcher(
            PrepareTypeMatcher((ICompound)x.GeneratorMaxValue, ctxt)
        );
    }
    
    public virtual IMatcher PrepareMinValueSequenceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlMinValueSequence)xP;
        // MinValue is cast to ICompound and prepared as a required child.
        return Factory.CreateSqlMinValueSequenceMatcher(
            PrepareTypeMatcher((ICompound)x.MinValue, ctxt)
        );
    }
    
    public virtual IMatcher PrepareNoCacheMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlNoCache)xP;
        // Like the other parameterless factory calls that follow, this passes no child matchers
        // and only the node's type is captured.
        return Factory.CreateSqlNoCacheMatcher(
            
        );
    }
    
    public virtual IMatcher PrepareNoCacheNoSpacesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlNoCacheNoSpaces)xP;
        return Factory.CreateSqlNoCacheNoSpacesMatcher(
            
        );
    }
    
    public virtual IMatcher PrepareNoCycleNoSpacesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlNoCycleNoSpaces)xP;
        return Factory.CreateSqlNoCycleNoSpacesMatcher(
            
        );
    }
    
    public virtual IMatcher PrepareNoMaxValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlNoMaxValue)xP;
        return Factory.CreateSqlNoMaxValueMatcher(
            
        );
    }
    
    public virtual IMatcher PrepareNoMaxValueNoSpacesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlNoMaxValueNoSpaces)xP;
        return Factory.CreateSqlNoMaxValueNoSpacesMatcher(
            
        );
    }
    
    public virtual IMatcher PrepareNoMinValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlNoMinValue)xP;
        return Factory.CreateSqlNoMinValueMatcher(
            
        );
    }
    
    public virtual IMatcher PrepareNoMinValueNoSpacesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlNoMinValueNoSpaces)xP;
        return Factory.CreateSqlNoMinValueNoSpacesMatcher(
            
        );
    }
    
    public virtual IMatcher PrepareNoOrderNoSpacesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlNoOrderNoSpaces)xP;
        return Factory.CreateSqlNoOrderNoSpacesMatcher(
            
        );
    }
    
    public virtual IMatcher PrepareOrderMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlOrder)xP;
        // Same shape as PrepareCycleMatcher: one optional No atom under flag false.
        return Factory.CreateSqlOrderMatcher(
            PrepareOptionTypeMatcher(false, x.No.HasValue ? PrepareAtomValueMatcher((Atom)x.No.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareSequenceGeneratorIncrementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlSequenceGeneratorIncrement)xP;
        // IncrementValue is the only child and is treated as a required compound.
        return Factory.CreateSqlSequenceGeneratorIncrementMatcher(
            PrepareTypeMatcher((ICompound)x.IncrementValue, ctxt)
        );
    }
    
    public virtual IMatcher PrepareSequenceGeneratorIncrementByOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlSequenceGeneratorIncrementByOption)xP;
        // The optional By atom comes first, then the required GeneratorIncrement. An increment
        // written without By yields an option matcher holding null followed by the increment's
        // matcher.
        return Factory.CreateSqlSequenceGeneratorIncrementByOptionMatcher(
            PrepareOptionTypeMatcher(false, x.By.HasValue ? PrepareAtomValueMatcher((Atom)x.By.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)x.GeneratorIncrement, ctxt)
        );
    }
    
    public virtual IMatcher PrepareSequenceGeneratorMaxValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlSequenceGeneratorMaxValue)xP;
        // Value is cast to ICompound and prepared as a required child; the min-value method below
        // has the same shape.
        return Factory.CreateSqlSequenceGeneratorMaxValueMatcher(
            PrepareTypeMatcher((ICompound)x.Value, ctxt)
        );
    }
    
    public virtual IMatcher PrepareSequenceGeneratorMinValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlSequenceGeneratorMinValue)xP;
        return Factory.CreateSqlSequenceGeneratorMinValueMatcher(
            PrepareTypeMatcher((ICompound)x.Value, ctxt)
        );
    }
    
    public virtual IMatcher PrepareAlwaysOrDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlAlwaysOrDefault)xP;
        // The choice kind is passed as its integer value together with the prepared branch. Only
        // Kind == Value1 takes the atom path through PrepareAtomValueMatcher, and any other kind
        // falls to Value2 through PrepareTypeMatcher. For example, a node holding Value1 produces
        // a choice matcher with (int)ChoiceKind.Value1 and an atom matcher.
        return Factory.CreateSqlAlwaysOrDefaultMatcher(
            PrepareChoiceTypeMatcher((int)x.Value.Kind,
                x.Value.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher(x.Value.Value1, ctxt) : PrepareTypeMatcher(x.Value.Value2, ctxt))
        );
    }
    
    public virtual IMatcher PrepareCommonSequenceGeneratorOptionsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCommonSequenceGeneratorOptions)xP;
        // The only child is the CommonSequenceOption list, prepared as one sequence matcher.
        return Factory.CreateSqlCommonSequenceGeneratorOptionsMatcher(
            PrepareCompoundSequenceTypeMatcher(x.CommonSequenceOption, ctxt)
        );
    }
    
    public virtual IMatcher PrepareGeneratedAsIdentityMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlGeneratedAsIdentity)xP;
        // CommonSequence is an optional compound. With no sequence options present, the option
        // matcher receives null.
        return Factory.CreateSqlGeneratedAsIdentityMatcher(
            PrepareOptionTypeMatcher(true, x.CommonSequence.HasValue ? PrepareTypeMatcher(x.CommonSequence.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareGeneratedAsRowMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlGeneratedAsRow)xP;
        // Keyword is a required atom, so it goes straight to PrepareAtomValueMatcher without an
        // option wrapper, unlike the optional atoms elsewhere here.
        return Factory.CreateSqlGeneratedAsRowMatcher(
            PrepareAtomValueMatcher((Atom)x.Keyword, ctxt)
        );
    }
    
    public virtual IMatcher PrepareGeneratedClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlGeneratedClause)xP;
        // AlwaysOrDefault is optional and precedes the required Value. Value is cast to ICompound,
        // while the optional child's inner value is passed uncast.
        return Factory.CreateSqlGeneratedClauseMatcher(
            PrepareOptionTypeMatcher(true, x.AlwaysOrDefault.HasValue ? PrepareTypeMatcher(x.AlwaysOrDefault.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)x.Value, ctxt)
        );
    }
    
    public virtual IMatcher PrepareSequenceGeneratorRenameOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlSequenceGeneratorRenameOption)xP;
        // Name is prepared as a required compound; the set-schema method below has the identical
        // shape.
        return Factory.CreateSqlSequenceGeneratorRenameOptionMatcher(
            PrepareTypeMatcher((ICompound)x.Name, ctxt)
        );
    }
    
    public virtual IMatcher PrepareSequenceGeneratorSetSchemaOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlSequenceGeneratorSetSchemaOption)xP;
        return Factory.CreateSqlSequenceGeneratorSetSchemaOptionMatcher(
            PrepareTypeMatcher((ICompound)x.Name, ctxt)
        );
    }
    
    public virtual IMatcher PrepareSequenceGeneratorStartValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlSequenceGeneratorStartValue)xP;
        // StartValue is the single required child.
        return Factory.CreateSqlSequenceGeneratorStartValueMatcher(
            PrepareTypeMatcher((ICompound)x.StartValue, ctxt)
        );
    }
    
    public virtual IMatcher PrepareSequenceGeneratorStartWithOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlSequenceGeneratorStartWithOption)xP;
        // Same layout as the increment-by option: the optional With atom under flag false, then
        // the required GeneratorValue.
        return Factory.CreateSqlSequenceGeneratorStartWithOptionMatcher(
            PrepareOptionTypeMatcher(false, x.With.HasValue ? PrepareAtomValueMatcher((Atom)x.With.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)x.GeneratorValue, ctxt)
        );
    }
    
    public virtual IMatcher PrepareCheckColumnConstraintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCheckColumnConstraint)xP;
        // Both children are optional compounds, so a node with neither present yields two option
        // matchers that both hold null.
        return Factory.CreateSqlCheckColumnConstraintMatcher(
            PrepareOptionTypeMatcher(true, x.NameDefinition.HasValue ? PrepareTypeMatcher(x.NameDefinition.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, x.Body.HasValue ? PrepareTypeMatcher(x.Body.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareColumnConstraintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlColumnConstraint)xP;
        // Only the optional constraint name is prepared here.
        return Factory.CreateSqlColumnConstraintMatcher(
            PrepareOptionTypeMatcher(true, x.NameDefinition.HasValue ? PrepareTypeMatcher(x.NameDefinition.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareConstraintNameDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlConstraintNameDefinition)xP;
        // Name is a required compound cast to ICompound.
        return Factory.CreateSqlConstraintNameDefinitionMatcher(
            PrepareTypeMatcher((ICompound)x.Name, ctxt)
        );
    }
    
    public virtual IMatcher PrepareDefaultColumnConstraintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlDefaultColumnConstraint)xP;
        // The optional NameDefinition comes first, then the required DefaultClause cast to
        // ICompound.
        return Factory.CreateSqlDefaultColumnConstraintMatcher(
            PrepareOptionTypeMatcher(true, x.NameDefinition.HasValue ? PrepareTypeMatcher(x.NameDefinition.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)x.DefaultClause, ctxt)
        );
    }
    
    public virtual IMatcher PrepareIdentityColumnOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlIdentityColumnOption)xP;
        // Expr is optional. When it is absent, the option matcher holds null under flag true.
        return Factory.CreateSqlIdentityColumnOptionMatcher(
            PrepareOptionTypeMatcher(true, x.Expr.HasValue ? PrepareTypeMatcher(x.Expr.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareNullColumnConstraintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlNullColumnConstraint)xP;
        // Not is prepared with PrepareTypeMatcher under flag true, unlike the No atoms in the
        // cycle and order methods, which use PrepareAtomValueMatcher under flag false.
        return Factory.CreateSqlNullColumnConstraintMatcher(
            PrepareOptionTypeMatcher(true, x.NameDefinition.HasValue ? PrepareTypeMatcher(x.NameDefinition.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, x.Not.HasValue ? PrepareTypeMatcher(x.Not.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareReferencesColumnConstraintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlReferencesColumnConstraint)xP;
        // The optional name is followed by the required ReferencesSpecification.
        return Factory.CreateSqlReferencesColumnConstraintMatcher(
            PrepareOptionTypeMatcher(true, x.NameDefinition.HasValue ? PrepareTypeMatcher(x.NameDefinition.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)x.ReferencesSpecification, ctxt)
        );
    }
    
    public virtual IMatcher PrepareUniqueColumnConstraintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlUniqueColumnConstraint)xP;
        // Unique is a required child cast to ICompound, placed after the optional name.
        return Factory.CreateSqlUniqueColumnConstraintMatcher(
            PrepareOptionTypeMatcher(true, x.NameDefinition.HasValue ? PrepareTypeMatcher(x.NameDefinition.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)x.Unique, ctxt)
        );
    }
    
    public virtual IMatcher PrepareCreateExternalTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCreateExternalTable)xP;
        // Same five-argument layout as PrepareCreateTableMatcher: start, name, property options,
        // optional contents source and table options, but built through its own factory method.
        // The two sequences surround the one optional child.
        return Factory.CreateSqlCreateExternalTableMatcher(
            PrepareTypeMatcher((ICompound)x.TableStart, ctxt),
            PrepareTypeMatcher((ICompound)x.TableName, ctxt),
            PrepareCompoundSequenceTypeMatcher(x.PropertiesOptions, ctxt),
            PrepareOptionTypeMatcher(true, x.TableContentsSource.HasValue ? PrepareTypeMatcher(x.TableContentsSource.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(x.CreateTableOptions, ctxt)
        );
    }
    
    public virtual IMatcher PrepareCreateExternalTableStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCreateExternalTableStart)xP;
        // OrReplace, TableScope and IfNotExists are each wrapped independently, so any combination
        // of present and absent parts yields three option matchers.
        return Factory.CreateSqlCreateExternalTableStartMatcher(
            PrepareOptionTypeMatcher(true, x.OrReplace.HasValue ? PrepareTypeMatcher(x.OrReplace.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, x.TableScope.HasValue ? PrepareTypeMatcher(x.TableScope.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, x.IfNotExists.HasValue ? PrepareTypeMatcher(x.IfNotExists.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareAsSubqueryClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlAsSubqueryClause)xP;
        // Aas is the one atom among these children and uses flag false. The column list and the
        // with-or-without-data part are optional compounds under flag true, and TableSubquery is
        // required.
        return Factory.CreateSqlAsSubqueryClauseMatcher(
            PrepareOptionTypeMatcher(true, x.ColumnNameList.HasValue ? PrepareTypeMatcher(x.ColumnNameList.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, x.Aas.HasValue ? PrepareAtomValueMatcher((Atom)x.Aas.Value, ctxt) : null),
            PrepareTypeMatcher((ICompound)x.TableSubquery, ctxt),
            PrepareOptionTypeMatcher(true, x.WithOrWithoutData.HasValue ? PrepareTypeMatcher(x.WithOrWithoutData.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareClusterMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCluster)xP;
        // No child matchers are passed; only the node's type is captured.
        return Factory.CreateSqlClusterMatcher(
            
        );
    }
    
    /// <summary>
    /// As in the index definition, the parentheses here use false because they are atoms; the flag
    /// follows the atom/compound split.
    /// </summary>
    public virtual IMatcher PrepareClusterByMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlClusterBy)xP;
        // Cluster is required and comes first, ahead of the two independently optional parenthesis
        // atoms and the ElementList sequence.
        return Factory.CreateSqlClusterByMatcher(
            PrepareTypeMatcher((ICompound)x.Cluster, ctxt),
            PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? PrepareAtomValueMatcher((Atom)x.Lpar.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(x.ElementList, ctxt),
            PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? PrepareAtomValueMatcher((Atom)x.Rpar.Value, ctxt) : null)
        );
    }
    
    public virtual IMatcher PrepareColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlColumnDefinition)xP;
        // ColumnName is required, ColumnType is optional, and ColumnOptions is always prepared as
        // a sequence, even when it holds no entries.
        return Factory.CreateSqlColumnDefinitionMatcher(
            PrepareTypeMatcher((ICompound)x.ColumnName, ctxt),
            PrepareOptionTypeMatcher(true, x.ColumnType.HasValue ? PrepareTypeMatcher(x.ColumnType.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(x.ColumnOptions, ctxt)
        );
    }
    
    public virtual IMatcher PrepareCreateTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCreateTable)xP;
        // Required TableStart and TableName are followed by the PropertiesOptions sequence, the
        // optional TableContentsSource and the CreateTableOptions sequence, in that positional
        // order.
        return Factory.CreateSqlCreateTableMatcher(
            PrepareTypeMatcher((ICompound)x.TableStart, ctxt),
            PrepareTypeMatcher((ICompound)x.TableName, ctxt),
            PrepareCompoundSequenceTypeMatcher(x.PropertiesOptions, ctxt),
            PrepareOptionTypeMatcher(true, x.TableContentsSource.HasValue ? PrepareTypeMatcher(x.TableContentsSource.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(x.CreateTableOptions, ctxt)
        );
    }
    
    public virtual IMatcher PrepareCreateTableOnCommitMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCreateTableOnCommit)xP;
        // CommitAction is the single required child.
        return Factory.CreateSqlCreateTableOnCommitMatcher(
            PrepareTypeMatcher((ICompound)x.CommitAction, ctxt)
        );
    }
    
    public virtual IMatcher PrepareCreateTableStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var x = (SqlCreateTableStart)xP;
        // Same three optional compounds as the external-table start, each producing an option
        // matcher whether or not its part is present.
        return Factory.CreateSqlCreateTableStartMatcher(
            PrepareOptionTypeMatcher(true, x.OrReplace.HasValue ? PrepareTypeMatcher(x.OrReplace.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, x.TableScope.HasValue ? PrepareTypeMatcher(x.TableScope.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, x.IfNotExists.HasValue ? PrepareTypeMatcher(x.IfNotExists.Value, ctxt) : null)
        );
    }
}
