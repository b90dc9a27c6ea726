/*
 * Turns T-SQL syntax-tree nodes into matcher objects. The nodes cover query store, recovery,
 * remote data archive, SET options, ALTER DATABASE, ALTER LOGIN, ALTER ROLE, index and filegroup
 * bodies, and ALTER COLUMN. Each method casts the incoming ICompound to one concrete node type,
 * builds a child matcher per field in field order, and passes them to the matching Factory create
 * method, handing the same context to every nested call. Compound children go through
 * PrepareTypeMatcher, atoms through PrepareAtomValueMatcher, lists through
 * PrepareCompoundSequenceTypeMatcher, optional fields through PrepareOptionTypeMatcher and
 * alternatives through PrepareChoiceTypeMatcher.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG;

/* Partial Matcher for the ASTMatcherFactory */
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /* Partial Matcher for the ASTMatcherFactory */
    public virtual IMatcher PrepareQueryStoreOnMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        // The explicit cast is the only type check here: a node of any other type throws
        // InvalidCastException, so a caller must route only TSqlQueryStoreOn nodes to this method.
        var xE = (TSqlQueryStoreOn)xP;
        // An absent List still yields an option matcher, built over null instead of a child, so
        // the factory always gets one argument per field. The true flag accompanies a child built
        // by PrepareTypeMatcher, while optional atoms elsewhere in this file use false.
        return Factory.CreateTSqlQueryStoreOnMatcher(
            PrepareOptionTypeMatcher(
                true, xE.List.HasValue ? PrepareTypeMatcher<ICompound, IMatcher>(xE.List.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareQueryStoreOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlQueryStoreOption)xP;
        return Factory.CreateTSqlQueryStoreOptionMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Value, ctxt)
        );
    }

    public virtual IMatcher PrepareRecoveryOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlRecoveryOption)xP;
        // Both parts are keywords, but the first is a compound node and the second an atom, so
        // they go through different helpers.
        return Factory.CreateTSqlRecoveryOptionMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.FirstKeyword, ctxt),
            PrepareAtomValueMatcher(xE.SecondKeyword, ctxt)
        );
    }

    public virtual IMatcher PrepareRemoteDataArchiveOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlRemoteDataArchiveOption)xP;
        // The required OnOff atom comes first, then the optional server part. The arguments are
        // positional, so their order must line up with the factory method's parameters.
        return Factory.CreateTSqlRemoteDataArchiveOptionMatcher(
            PrepareAtomValueMatcher(xE.OnOff, ctxt),
            PrepareOptionTypeMatcher(
                true, xE.ServerValue.HasValue ? PrepareTypeMatcher<ICompound, IMatcher>(xE.ServerValue.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareRemoteDataArchiveServerMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlRemoteDataArchiveServer)xP;
        return Factory.CreateTSqlRemoteDataArchiveServerMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.ServerName, ctxt),
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Value, ctxt)
        );
    }

    public virtual IMatcher PrepareServerCredentialMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlServerCredential)xP;
        return Factory.CreateTSqlServerCredentialMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.CredentialName, ctxt)
        );
    }

    public virtual IMatcher PrepareSetEncryptionOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlSetEncryptionOption)xP;
        return Factory.CreateTSqlSetEncryptionOptionMatcher(
            PrepareAtomValueMatcher(xE.Keyword, ctxt)
        );
    }

    public virtual IMatcher PrepareSetKeywordOnOffMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlSetKeywordOnOff)xP;
        // KeywordValue is a compound child and OnOff an atom, built in that order.
        return Factory.CreateTSqlSetKeywordOnOffMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.KeywordValue, ctxt),
            PrepareAtomValueMatcher(xE.OnOff, ctxt)
        );
    }

    public virtual IMatcher PrepareSetKeywordOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlSetKeywordOption)xP;
        return Factory.CreateTSqlSetKeywordOptionMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.KeywordValue, ctxt)
        );
    }

    public virtual IMatcher PrepareSuspendForSnapshotMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlSuspendForSnapshot)xP;
        // Keyword is required; Mode is an optional compound, so only a present Mode gets a child
        // matcher.
        return Factory.CreateTSqlSuspendForSnapshotMatcher(
            PrepareAtomValueMatcher(xE.Keyword, ctxt),
            PrepareOptionTypeMatcher(
                true, xE.Mode.HasValue ? PrepareTypeMatcher<ICompound, IMatcher>(xE.Mode.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareTargetRecoveryTimeMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlTargetRecoveryTime)xP;
        // Here the optional Keyword is an atom, so the flag is false. When Keyword is missing, the
        // option matcher receives null and no atom matcher is built.
        return Factory.CreateTSqlTargetRecoveryTimeMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.RecoveryTime, ctxt),
            PrepareOptionTypeMatcher(
                false, xE.Keyword.HasValue ? PrepareAtomValueMatcher(xE.Keyword.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareTwoDigitYearMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlTwoDigitYear)xP;
        // ValueSeq is a sequence field, so it goes through PrepareCompoundSequenceTypeMatcher
        // instead of PrepareTypeMatcher.
        return Factory.CreateTSqlTwoDigitYearMatcher(
            PrepareCompoundSequenceTypeMatcher(xE.ValueSeq, ctxt)
        );
    }

    // Alter database partial matchers

    public virtual IMatcher PrepareAlterDatabaseMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterDatabase)xP;
        // The choice kind is passed as an int along with a matcher for the active branch only.
        // Kind 1 builds a compound matcher from Value1; any other kind builds an atom matcher from
        // Value2. For example, Kind 2 reads Value2 and never touches Value1.
        return Factory.CreateTSqlAlterDatabaseMatcher(
                PrepareChoiceTypeMatcher((int)xE.DatabaseNameOrCurrent.Kind,
                    xE.DatabaseNameOrCurrent.Kind == 1 ?
                    PrepareTypeMatcher<ICompound, IMatcher>(xE.DatabaseNameOrCurrent.Value1, ctxt)
                    : PrepareAtomValueMatcher(xE.DatabaseNameOrCurrent.Value2, ctxt)),
                PrepareTypeMatcher<ICompound, IMatcher>(xE.DatabaseOptions, ctxt));
    }

    public virtual IMatcher PrepareAlterDatabaseCollateNameMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterDatabaseCollateName)xP;
        return Factory.CreateTSqlAlterDatabaseCollateNameMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.CollateDatabaseName, ctxt));
    }

    public virtual IMatcher PrepareAlterDatabaseScopedMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterDatabaseScoped)xP;
        return Factory.CreateTSqlAlterDatabaseScopedMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Body, ctxt));
    }

    public virtual IMatcher PrepareAlterScopedSetValueMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterScopedSetValue)xP;
        // Same shape as PrepareRecoveryOptionMatcher: a compound first keyword followed by an atom
        // second keyword.
        return Factory.CreateTSqlAlterScopedSetValueMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.FirstKeyword, ctxt),
            PrepareAtomValueMatcher(xE.SecondKeyword, ctxt));
    }

    public virtual IMatcher PrepareClearProcedureCacheMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlClearProcedureCache)xP;
        // PlanHandle is optional; with no handle the factory still receives an option matcher
        // wrapping null.
        return Factory.CreateTSqlClearProcedureCacheMatcher(
            PrepareOptionTypeMatcher(
                true, xE.PlanHandle.HasValue ?
                    PrepareTypeMatcher<ICompound, IMatcher>(xE.PlanHandle.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareDbUserAccessOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlDbUserAccessOption)xP;
        return Factory.CreateTSqlDbUserAccessOptionMatcher(
            PrepareAtomValueMatcher(xE.DbUserAccessKeyword, ctxt));
    }

    public virtual IMatcher PrepareForSecondaryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The node carries no fields, yet the cast still runs, so a mismatched node fails here.
        // The context is not consulted, and the factory takes no arguments.
        var xE = (TSqlForSecondary)xP;
        return Factory.CreateTSqlForSecondaryMatcher();
    }

    public virtual IMatcher PrepareModifyDatabaseNameMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlModifyDatabaseName)xP;
        return Factory.CreateTSqlModifyDatabaseNameMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.NewDatabaseName, ctxt));
    }

    public virtual IMatcher PrepareNoWaitMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlNoWait)xP;
        // Same shape as PrepareForSecondaryMatcher: only the cast happens before an argument-less
        // factory call.
        return Factory.CreateTSqlNoWaitMatcher();
    }

    public virtual IMatcher PrepareRollbackAfterValueMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlRollbackAfterValue)xP;
        // Number is required and Seconds optional, both atoms, so the option flag is false. For
        // example, a node with Number set and no Seconds gives a matcher for Number plus an option
        // matcher over null.
        return Factory.CreateTSqlRollbackAfterValueMatcher(
            PrepareAtomValueMatcher(xE.Number, ctxt),
            PrepareOptionTypeMatcher(
                false, xE.Seconds.HasValue ? PrepareAtomValueMatcher(xE.Seconds.Value, ctxt) : null
                ));
    }

    public virtual IMatcher PrepareRollbackImmediateMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlRollbackImmediate)xP;
        // Another field-less node: the cast is the whole check before the empty factory call.
        return Factory.CreateTSqlRollbackImmediateMatcher();
    }

    public virtual IMatcher PrepareScopedConfigurationSetOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlScopedConfigurationSetOption)xP;
        // The optional ForSecondary part precedes the required Value, following field order. When
        // present, it is built through PrepareTypeMatcher as a compound child.
        return Factory.CreateTSqlScopedConfigurationSetOptionMatcher(
            PrepareOptionTypeMatcher(
                true, xE.ForSecondary.HasValue ? PrepareTypeMatcher<ICompound, IMatcher>(xE.ForSecondary.Value, ctxt): null),
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Value, ctxt));
    }

    public virtual IMatcher PrepareSetOptionKeywordExprMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlSetOptionKeywordExpr)xP;
        // The branches are the reverse of PrepareAlterDatabaseMatcher. Kind 1 takes Value1 as an
        // atom, and every other kind takes Value2 as a compound node, so each branch's helper must
        // follow the node's own Value1 and Value2 types.
        return Factory.CreateTSqlSetOptionKeywordExprMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Keyword, ctxt),
            PrepareChoiceTypeMatcher((int)xE.SetValue.Kind, xE.SetValue.Kind == 1 ? PrepareAtomValueMatcher(xE.SetValue.Value1, ctxt) : PrepareTypeMatcher<ICompound, IMatcher>(xE.SetValue.Value2, ctxt)));
    }

    public virtual IMatcher PrepareSetOptionSpecWithTerminationMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlSetOptionSpecWithTermination)xP;
        // OptionSpecs is a list and WithTermination an optional compound, so this pairs the
        // sequence helper with a true-flag option matcher.
        return Factory.CreateTSqlSetOptionSpecWithTerminationMatcher(
            PrepareCompoundSequenceTypeMatcher(
                xE.OptionSpecs, ctxt),
            PrepareOptionTypeMatcher(true, 
                xE.WithTermination.HasValue ? 
                PrepareTypeMatcher<ICompound, IMatcher>(
                    xE.WithTermination.Value, ctxt)
                    : null));
    }

    public virtual IMatcher PrepareWithTerminationMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlWithTermination)xP;
        return Factory.CreateTSqlWithTerminationMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Termination, ctxt));
    }

    // Start alter login statement partial matchers

    public virtual IMatcher PrepareAddDropCredentialMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAddDropCredential)xP;
        // Keyword is an atom while CredentialName is a compound child.
        return Factory.CreateTSqlAddDropCredentialMatcher(
            PrepareAtomValueMatcher(xE.Keyword, ctxt),
            PrepareTypeMatcher<ICompound, IMatcher>(xE.CredentialName, ctxt));
    }

    public virtual IMatcher PrepareAlterLoginStatementMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterLoginStatement)xP;
        // LoginName and Body are both compound children, built with the same helper and context.
        return Factory.CreateTSqlAlterLoginStatementMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.LoginName, ctxt),
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Body, ctxt));
    }

    public virtual IMatcher PrepareCheckOnOffMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlCheckOnOff)xP;
        return Factory.CreateTSqlCheckOnOffMatcher(
            PrepareAtomValueMatcher(xE.Keyword, ctxt),
            PrepareAtomValueMatcher(xE.OnOffKeyword, ctxt));
    }

    public virtual IMatcher PrepareNoCredentialMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlNoCredential)xP;
        // No-field node: the cast is followed by an argument-less factory call.
        return Factory.CreateTSqlNoCredentialMatcher();
    }

    public virtual IMatcher PrepareOldPasswordMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlOldPassword)xP;
        return Factory.CreateTSqlOldPasswordMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Value, ctxt));
    }

    public virtual IMatcher PreparePasswordOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlPasswordOption)xP;
        // FirstOption is required. SecondOption may be missing, and since it is an atom it uses
        // the false flag.
        return Factory.CreateTSqlPasswordOptionMatcher(
            PrepareAtomValueMatcher(xE.FirstOption, ctxt),
            PrepareOptionTypeMatcher(
                false, xE.SecondOption.HasValue ? PrepareAtomValueMatcher(xE.SecondOption.Value, ctxt) : null)
        );
    }

    public virtual IMatcher PrepareSetOptionAssignMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlSetOptionAssign)xP;
        // Keyword is an atom and Value a compound, the reverse of the order in
        // PrepareSetKeywordOnOffMatcher.
        return Factory.CreateTSqlSetOptionAssignMatcher(
            PrepareAtomValueMatcher(xE.Keyword, ctxt),
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Value, ctxt));
    }

    public virtual IMatcher PrepareSetPasswordMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlSetPassword)xP;
        // Three arguments in field order: the required Value, the optional atom Hashed (false
        // flag) and the optional compound PasswordOption (true flag). For example, a node with
        // only Value set gives one real child matcher and two option matchers over null.
        return Factory.CreateTSqlSetPasswordMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Value, ctxt),
            PrepareOptionTypeMatcher(
                false, xE.Hashed.HasValue ? PrepareAtomValueMatcher(xE.Hashed.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, 
                    xE.PasswordOption.HasValue ?
                    PrepareTypeMatcher<ICompound, IMatcher>(xE.PasswordOption.Value, ctxt) 
                    : null)
        );
    }

    public virtual IMatcher PrepareStatusOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlStatusOption)xP;
        return Factory.CreateTSqlStatusOptionMatcher(
            PrepareAtomValueMatcher(xE.Keyword, ctxt));
    }

    public virtual IMatcher PrepareWithAlterLoginOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlWithAlterLoginOption)xP;
        // SetOption is a sequence field, built in a single call by the sequence helper.
        return Factory.CreateTSqlWithAlterLoginOptionMatcher(
            PrepareCompoundSequenceTypeMatcher(xE.SetOption, ctxt));
    }

    // End alter login statement partial matchers

    // Start partial matchers for alter role body

    public virtual IMatcher PrepareAlterRoleMemberMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterRoleMember)xP;
        // AddOrDrop is an atom and DatabasePrincipal a compound child.
        return Factory.CreateTSqlAlterRoleMemberMatcher(
            PrepareAtomValueMatcher(xE.AddOrDrop, ctxt),
            PrepareTypeMatcher<ICompound, IMatcher>(xE.DatabasePrincipal, ctxt));
    }

    public virtual IMatcher PrepareAlterRoleWithNameMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterRoleWithName)xP;
        return Factory.CreateTSqlAlterRoleWithNameMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.NewName, ctxt));
    }

    // End partial matchers for alter role body

    public virtual IMatcher PrepareAddClusteredBodyMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAddClusteredBody)xP;
        // Both fields are optional compounds, so each gets its own true-flag option matcher. With
        // neither present, the factory receives two option matchers over null.
        return Factory.CreateTSqlAddClusteredBodyMatcher(
            PrepareOptionTypeMatcher(true,
                xE.Delay.HasValue ? PrepareTypeMatcher<ICompound, IMatcher>(xE.Delay.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true,
                xE.FileGroupDefault.HasValue ? PrepareTypeMatcher<ICompound, IMatcher>(xE.FileGroupDefault.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareAddFileGroupBodyMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAddFileGroupBody)xP;
        // The optional kinds are mixed: Nonclustered is an atom (false flag), Columns a required
        // sequence and FilegroupDefault a compound (true flag). The three arguments keep that
        // order.
        return Factory.CreateTSqlAddFileGroupBodyMatcher(
            PrepareOptionTypeMatcher(false,
                xE.Nonclustered.HasValue ? PrepareAtomValueMatcher(xE.Nonclustered.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(xE.Columns, ctxt),
            PrepareOptionTypeMatcher(true, 
                xE.FilegroupDefault.HasValue ? PrepareTypeMatcher<ICompound, IMatcher>(xE.FilegroupDefault.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareAddIndexClauseMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAddIndexClause)xP;
        // IndexName is required and IndexBody optional; only a present body is prepared.
        return Factory.CreateTSqlAddIndexClauseMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.IndexName, ctxt),
            PrepareOptionTypeMatcher(true,
                xE.IndexBody.HasValue ? PrepareTypeMatcher<ICompound, IMatcher>(xE.IndexBody.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareAddNonClusteredBodyMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAddNonClusteredBody)xP;
        return Factory.CreateTSqlAddNonClusteredBodyMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.NonClusteredClause, ctxt));
    }

    public virtual IMatcher PrepareBucketClauseMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlBucketClause)xP;
        return Factory.CreateTSqlBucketClauseMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Count, ctxt));
    }

    public virtual IMatcher PrepareHashBucketClauseMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlHashBucketClause)xP;
        // The optional Columns comes first and the required BucketCount after it, matching the
        // factory's argument order.
        return Factory.CreateTSqlHashBucketClauseMatcher(
            PrepareOptionTypeMatcher(true,
                xE.Columns.HasValue ? 
                PrepareTypeMatcher<ICompound, IMatcher>(
                    xE.Columns.Value, ctxt): null),
            PrepareTypeMatcher<ICompound, IMatcher>(xE.BucketCount, ctxt));
    }

    public virtual IMatcher PrepareNonClusteredClauseMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlNonClusteredClause)xP;
        // The only field is an optional atom, so a node without Nonclustered still produces a
        // matcher, holding an option matcher over null.
        return Factory.CreateTSqlNonClusteredClauseMatcher(
            PrepareOptionTypeMatcher(false,
                xE.Nonclustered.HasValue ?
                PrepareAtomValueMatcher(xE.Nonclustered.Value, ctxt)
                : null));
    }

    public virtual IMatcher PrepareNonClusteredHashBucketClauseMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlNonClusteredHashBucketClause)xP;
        // Adds an optional compound hash bucket clause to the optional Nonclustered atom used by
        // PrepareNonClusteredClauseMatcher. Either, both or neither may be present, and each case
        // still yields two option arguments.
        return Factory.CreateTSqlNonClusteredHashBucketClauseMatcher(
            PrepareOptionTypeMatcher(false,
                xE.Nonclustered.HasValue ?
                PrepareAtomValueMatcher(xE.Nonclustered.Value, ctxt)
                : null),
            PrepareOptionTypeMatcher(true, 
                xE.HashBucketClause.HasValue ?
                PrepareTypeMatcher<ICompound, IMatcher>(
                    xE.HashBucketClause.Value, ctxt) 
                    : null));
    }

    public virtual IMatcher PrepareAlterColumnAddDropColumnMaskedOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterColumnAddDropColumnMaskedOption)xP;
        return Factory.CreateTSqlAlterColumnAddDropColumnMaskedOptionMatcher(
            PrepareAtomValueMatcher(xE.AddOrDrop, ctxt),
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Masked, ctxt));
    }

    public virtual IMatcher PrepareAlterColumnAddDropColumnPropertyMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterColumnAddDropColumnProperty)xP;
        // The AddOrDrop atom is built first, then the property choice. Kind 1 means Value1 is an
        // atom, and any other kind means Value2 is a compound node, the same branch layout as
        // PrepareSetOptionKeywordExprMatcher.
        return Factory.CreateTSqlAlterColumnAddDropColumnPropertyMatcher(
            PrepareAtomValueMatcher(xE.AddOrDrop, ctxt),
            PrepareChoiceTypeMatcher((int)xE.Property.Kind,
                xE.Property.Kind == 1 ? 
                    PrepareAtomValueMatcher(xE.Property.Value1, ctxt) 
                    : PrepareTypeMatcher<ICompound, IMatcher>(xE.Property.Value2, ctxt)));
    }

    public virtual IMatcher PrepareAlterColumnDataTypeMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var xE = (TSqlAlterColumnDataType)xP;
        // Five arguments in field order: the required Type, the optional compound Collation (true
        // flag), then the optional atoms Not, Null and Sparse (false flag) as separate options.
        // For example, a node with Not and Null set but no Collation or Sparse gives option
        // matchers with children for Not and Null and null for Collation and Sparse.
        return Factory.CreateTSqlAlterColumnDataTypeMatcher(
            PrepareTypeMatcher<ICompound, IMatcher>(xE.Type, ctxt), 
            PrepareOptionTypeMatcher(true, 
                xE.Collation.HasValue ? 
                    PrepareTypeMatcher<ICompound, IMatcher>(
                        xE.Collation.Value, ctxt) : null),
            PrepareOptionTypeMatcher(
                false, xE.Not.HasValue ? PrepareAtomValueMatcher(xE.Not.Value, ctxt) : null),
            PrepareOptionTypeMatcher(
                false, xE.Null.HasValue ? PrepareAtomValueMatcher(xE.Null.Value, ctxt) : null),
            PrepareOptionTypeMatcher(
                false, xE.Sparse.HasValue ? PrepareAtomValueMatcher(xE.Sparse.Value, ctxt) : null));
    }
}
