/*
 * Turns parsed syntax-tree nodes of many statement, clause, option and function kinds into matcher
 * objects, with one virtual method per node kind. Each method casts the generic compound to its
 * concrete kind and turns every child field into a child matcher through a base helper. It then
 * passes those matchers, in field order, to the matching create method on Factory. Single children
 * go through PrepareTypeMatcher or PrepareAtomValueMatcher and lists through
 * PrepareCompoundSequenceTypeMatcher. Optional children are prepared only when present and are
 * wrapped by PrepareOptionTypeMatcher. The same context is handed unchanged to every helper call,
 * and because each method is virtual a subclass can replace the handling of a single kind.
 */
namespace Miberia.RS.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

abstract public partial class MatcherProcessor : BaseMatcherProcessor
{
    
    /// <see cref="Ast.RSPivotingForClause.RSPivotingForClause"/>
    public virtual IMatcher PreparePivotingForClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The explicit cast is the only type check here: a node of any other kind makes it throw,
        // so callers must send each node to the method written for its kind.
        var xPAsRSPivotingForClause = (RSPivotingForClause) xP;
        // The single Column child is prepared with the caller's context, and its matcher becomes
        // the only argument to the factory.
        return Factory.CreateRSPivotingForClauseMatcher(
            PrepareTypeMatcher(xPAsRSPivotingForClause.Column, ctxt));
    }
    
    /// <see cref="Ast.RSPivotingInClause.RSPivotingInClause"/>
    public virtual IMatcher PreparePivotingInClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSPivotingInClause = (RSPivotingInClause) xP;
        // PivotBody is a list, so it is handed whole to the sequence helper rather than prepared
        // element by element here.
        return Factory.CreateRSPivotingInClauseMatcher(
            PrepareCompoundSequenceTypeMatcher(xPAsRSPivotingInClause.PivotBody, ctxt));
    }
    
    /// <see cref="Ast.RSPivotUnpivotBody.RSPivotUnpivotBody"/>
    public virtual IMatcher PreparePivotUnpivotBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSPivotUnpivotBody = (RSPivotUnpivotBody) xP;
        // C# evaluates arguments left to right, so the three child matchers are prepared in the
        // order ExpressionAlias, ForClause, InClause, which is also the factory's parameter order.
        return Factory.CreateRSPivotUnpivotBodyMatcher(
            PrepareTypeMatcher(xPAsRSPivotUnpivotBody.ExpressionAlias, ctxt),
            PrepareTypeMatcher(xPAsRSPivotUnpivotBody.ForClause, ctxt),
            PrepareTypeMatcher(xPAsRSPivotUnpivotBody.InClause, ctxt));
    }
    
    /// <see cref="Ast.RSPivotUnPivotQuery.RSPivotUnPivotQuery"/>
    public virtual IMatcher PreparePivotUnPivotQueryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSPivotUnPivotQuery = (RSPivotUnPivotQuery) xP;
        // PivotUnpivotkeyword is an atom value and TableOrQuery a compound. NullInclusion is
        // optional: when it has no value, null is passed to PrepareOptionTypeMatcher and no child
        // matcher is prepared for it.
        return Factory.CreateRSPivotUnPivotQueryMatcher(
            PrepareTypeMatcher(xPAsRSPivotUnPivotQuery.TableOrQuery, ctxt),
            PrepareAtomValueMatcher(xPAsRSPivotUnPivotQuery.PivotUnpivotkeyword, ctxt),
            PrepareOptionTypeMatcher(
                true,
                xPAsRSPivotUnPivotQuery.NullInclusion.HasValue ? PrepareTypeMatcher(xPAsRSPivotUnPivotQuery.NullInclusion.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(xPAsRSPivotUnPivotQuery.Options, ctxt));
    }
    
    /// <see cref="Ast.RSUnpivotObjectClause.RSUnpivotObjectClause"/>
    public virtual IMatcher PrepareUnpivotObjectClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSUnpivotObjectClause = (RSUnpivotObjectClause) xP;
        // Two optional fields are wrapped here: Unpivot is an atom (flag false) and AttributeAlias
        // a compound (flag true). Expression and AsClause are required and are prepared
        // unconditionally between them.
        return Factory.CreateRSUnpivotObjectClauseMatcher(
            PrepareOptionTypeMatcher(
                false,
                xPAsRSUnpivotObjectClause.Unpivot.HasValue ? PrepareAtomValueMatcher(xPAsRSUnpivotObjectClause.Unpivot.Value, ctxt) : null),
            PrepareTypeMatcher(xPAsRSUnpivotObjectClause.Expression, ctxt),
            PrepareTypeMatcher(xPAsRSUnpivotObjectClause.AsClause, ctxt),
            PrepareOptionTypeMatcher(
                true,
                xPAsRSUnpivotObjectClause.AttributeAlias.HasValue ? PrepareTypeMatcher(xPAsRSUnpivotObjectClause.AttributeAlias.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(xPAsRSUnpivotObjectClause.Options, ctxt));
    }
    
    /// <see cref="Ast.RSExternalIdRoleOption.RSExternalIdRoleOption"/>
    public virtual IMatcher PrepareExternalIdRoleOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSExternalIdRoleOption = (RSExternalIdRoleOption) xP;
        // Same shape as the session timeout option below: one Name compound. Each option still
        // calls its own factory method.
        return Factory.CreateRSExternalIdRoleOptionMatcher(
            PrepareTypeMatcher(xPAsRSExternalIdRoleOption.Name, ctxt));
    }
    
    /// <see cref="Ast.RSSessionTimeoutRoleOption.RSSessionTimeoutRoleOption"/>
    public virtual IMatcher PrepareSessionTimeoutRoleOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSSessionTimeoutRoleOption = (RSSessionTimeoutRoleOption) xP;
        return Factory.CreateRSSessionTimeoutRoleOptionMatcher(
            PrepareTypeMatcher(xPAsRSSessionTimeoutRoleOption.Name, ctxt));
    }
    
    /// <see cref="Ast.RSSyslogRoleOption.RSSyslogRoleOption"/>
    public virtual IMatcher PrepareSyslogRoleOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSSyslogRoleOption = (RSSyslogRoleOption) xP;
        // RestrictedOrUnrestricted is an atom value, so it goes through the atom helper rather
        // than the type helper.
        return Factory.CreateRSSyslogRoleOptionMatcher(
            PrepareAtomValueMatcher(xPAsRSSyslogRoleOption.RestrictedOrUnrestricted, ctxt));
    }
    
    /// <see cref="Ast.RSWithRoleOption.RSWithRoleOption"/>
    public virtual IMatcher PrepareWithRoleOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSWithRoleOption = (RSWithRoleOption) xP;
        // For a node without With, the first argument is PrepareOptionTypeMatcher(false, null).
        // UserPassword is always prepared, and RoleOption is a list passed to the sequence helper.
        return Factory.CreateRSWithRoleOptionMatcher(
            PrepareOptionTypeMatcher(
                false,
                xPAsRSWithRoleOption.With.HasValue ? PrepareAtomValueMatcher(xPAsRSWithRoleOption.With.Value, ctxt) : null),
            PrepareTypeMatcher(xPAsRSWithRoleOption.UserPassword, ctxt),
            PrepareCompoundSequenceTypeMatcher(xPAsRSWithRoleOption.RoleOption, ctxt));
    }
    
    /// <see cref="Ast.RSAllKeywordExpr.RSAllKeywordExpr"/>
    public virtual IMatcher PrepareAllKeywordExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSAllKeywordExpr = (RSAllKeywordExpr) xP;
        // No child is read from the node, so the factory call takes no arguments. The cast above
        // still throws for a node of another kind.
        return Factory.CreateRSAllKeywordExprMatcher();
    }
    
    /// <see cref="Ast.RSAnalyzeStatement.RSAnalyzeStatement"/>
    public virtual IMatcher PrepareAnalyzeStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSAnalyzeStatement = (RSAnalyzeStatement) xP;
        // Two atoms bracket two lists: Analyze and AllOrPredicate are atom values, while
        // AnalyzeOptions and TableColumn are sequences. They are passed in exactly that order.
        return Factory.CreateRSAnalyzeStatementMatcher(
            PrepareAtomValueMatcher(xPAsRSAnalyzeStatement.Analyze, ctxt),
            PrepareCompoundSequenceTypeMatcher(xPAsRSAnalyzeStatement.AnalyzeOptions, ctxt),
            PrepareCompoundSequenceTypeMatcher(xPAsRSAnalyzeStatement.TableColumn, ctxt),
            PrepareAtomValueMatcher(xPAsRSAnalyzeStatement.AllOrPredicate, ctxt));
    }
    
    /// <see cref="Ast.RSApproximateCountFunction.RSApproximateCountFunction"/>
    public virtual IMatcher PrepareApproximateCountFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSApproximateCountFunction = (RSApproximateCountFunction) xP;
        // ArgumentList is prepared as one compound through the type helper, not as a sequence.
        return Factory.CreateRSApproximateCountFunctionMatcher(
            PrepareTypeMatcher(xPAsRSApproximateCountFunction.ArgumentList, ctxt));
    }
    
    /// <see cref="Ast.RSApproximatePercentileDiscFunction.RSApproximatePercentileDiscFunction"/>
    public virtual IMatcher PrepareApproximatePercentileDiscFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSApproximatePercentileDiscFunction = (RSApproximatePercentileDiscFunction) xP;
        return Factory.CreateRSApproximatePercentileDiscFunctionMatcher(
            PrepareTypeMatcher(xPAsRSApproximatePercentileDiscFunction.PercentileDisc, ctxt));
    }
    
    /// <see cref="Ast.RSAtAttributeAlias.RSAtAttributeAlias"/>
    public virtual IMatcher PrepareAtAttributeAliasMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSAtAttributeAlias = (RSAtAttributeAlias) xP;
        return Factory.CreateRSAtAttributeAliasMatcher(
            PrepareTypeMatcher(xPAsRSAtAttributeAlias.Attribute, ctxt));
    }
    
    /// <see cref="Ast.RSBackUpOption.RSBackUpOption"/>
    public virtual IMatcher PrepareBackUpOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSBackUpOption = (RSBackUpOption) xP;
        // YesOrNo is an atom value and the factory's only argument.
        return Factory.CreateRSBackUpOptionMatcher(
            PrepareAtomValueMatcher(xPAsRSBackUpOption.YesOrNo, ctxt));
    }
    
    /// <see cref="Ast.RSCancelCommand.RSCancelCommand"/>
    public virtual IMatcher PrepareCancelCommandMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSCancelCommand = (RSCancelCommand) xP;
        // Example: for a node with a ProcessId and no Message, the factory receives the ProcessId
        // atom matcher followed by PrepareOptionTypeMatcher(false, null).
        return Factory.CreateRSCancelCommandMatcher(
            PrepareAtomValueMatcher(xPAsRSCancelCommand.ProcessId, ctxt),
            PrepareOptionTypeMatcher(
                false,
                xPAsRSCancelCommand.Message.HasValue ? PrepareAtomValueMatcher(xPAsRSCancelCommand.Message.Value, ctxt) : null));
    }
    
    /// <see cref="Ast.RSContinueOrExitHandler.RSContinueOrExitHandler"/>
    public virtual IMatcher PrepareContinueOrExitHandlerMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSContinueOrExitHandler = (RSContinueOrExitHandler) xP;
        // The single ContinueExitHandler atom is all the factory needs.
        return Factory.CreateRSContinueOrExitHandlerMatcher(
            PrepareAtomValueMatcher(xPAsRSContinueOrExitHandler.ContinueExitHandler, ctxt));
    }
    
    /// <see cref="Ast.RSCreateIdentityProvider.RSCreateIdentityProvider"/>
    public virtual IMatcher PrepareCreateIdentityProviderMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSCreateIdentityProvider = (RSCreateIdentityProvider) xP;
        // Name, TypeName and NamespaceName are compounds prepared in that order, and
        // ParametersString, an atom value, comes last.
        return Factory.CreateRSCreateIdentityProviderMatcher(
            PrepareTypeMatcher(xPAsRSCreateIdentityProvider.Name, ctxt),
            PrepareTypeMatcher(xPAsRSCreateIdentityProvider.TypeName, ctxt),
            PrepareTypeMatcher(xPAsRSCreateIdentityProvider.NamespaceName, ctxt),
            PrepareAtomValueMatcher(xPAsRSCreateIdentityProvider.ParametersString, ctxt));
    }
    
    /// <see cref="Ast.RSDataFileInputFormat.RSDataFileInputFormat"/>
    public virtual IMatcher PrepareDataFileInputFormatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSDataFileInputFormat = (RSDataFileInputFormat) xP;
        // Both class names are compounds, prepared input first and output second.
        return Factory.CreateRSDataFileInputFormatMatcher(
            PrepareTypeMatcher(xPAsRSDataFileInputFormat.InputClassName, ctxt),
            PrepareTypeMatcher(xPAsRSDataFileInputFormat.OutputClassName, ctxt));
    }
    
    /// <see cref="Ast.RSDataFileTypeFormat.RSDataFileTypeFormat"/>
    public virtual IMatcher PrepareDataFileTypeFormatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSDataFileTypeFormat = (RSDataFileTypeFormat) xP;
        // FileFormat is an atom value.
        return Factory.CreateRSDataFileTypeFormatMatcher(
            PrepareAtomValueMatcher(xPAsRSDataFileTypeFormat.FileFormat, ctxt));
    }
    
    /// <see cref="Ast.RSDistkeyOption.RSDistkeyOption"/>
    public virtual IMatcher PrepareDistkeyOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSDistkeyOption = (RSDistkeyOption) xP;
        return Factory.CreateRSDistkeyOptionMatcher(
            PrepareTypeMatcher(xPAsRSDistkeyOption.Column, ctxt));
    }
    
    /// <see cref="Ast.RSDistStyleOption.RSDistStyleOption"/>
    public virtual IMatcher PrepareDistStyleOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSDistStyleOption = (RSDistStyleOption) xP;
        // DistStyleOptionKeyword is an atom value, unlike the Column compound used for the distkey
        // option above.
        return Factory.CreateRSDistStyleOptionMatcher(
            PrepareAtomValueMatcher(xPAsRSDistStyleOption.DistStyleOptionKeyword, ctxt));
    }
    
    /// <see cref="Ast.RSDropSchema.RSDropSchema"/>
    public virtual IMatcher PrepareDropSchemaMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSDropSchema = (RSDropSchema) xP;
        // Example: with IfExists absent, DropBehavior present and two schema names, the factory
        // gets an option matcher built from null, one sequence matcher covering both names, and an
        // option matcher wrapping the DropBehavior matcher.
        return Factory.CreateRSDropSchemaMatcher(
            PrepareOptionTypeMatcher(
                true,
                xPAsRSDropSchema.IfExists.HasValue ? PrepareTypeMatcher(xPAsRSDropSchema.IfExists.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(xPAsRSDropSchema.SchemaNames, ctxt),
            PrepareOptionTypeMatcher(
                true,
                xPAsRSDropSchema.DropBehavior.HasValue ? PrepareTypeMatcher(xPAsRSDropSchema.DropBehavior.Value, ctxt) : null));
    }
    
    /// <see cref="Ast.RSMergeRemoveDuplicates.RSMergeRemoveDuplicates"/>
    public virtual IMatcher PrepareMergeRemoveDuplicatesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSMergeRemoveDuplicates = (RSMergeRemoveDuplicates) xP;
        // Like the other argument-free factories here, nothing is taken from the node.
        return Factory.CreateRSMergeRemoveDuplicatesMatcher();
    }
    
    /// <see cref="Ast.RSMergeStatement.RSMergeStatement"/>
    public virtual IMatcher PrepareMergeStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSMergeStatement = (RSMergeStatement) xP;
        // Seven arguments, in order Into, Target, AsCorrelationName, MergeUsing, SearchCondition,
        // MergeOperation, OutputClause. Into, AsCorrelationName and OutputClause are optional and
        // are checked with HasValue before any child matcher is prepared.
        return Factory.CreateRSMergeStatementMatcher(
            PrepareOptionTypeMatcher(
                false,
                xPAsRSMergeStatement.Into.HasValue ? PrepareAtomValueMatcher(xPAsRSMergeStatement.Into.Value, ctxt) : null),
            PrepareTypeMatcher(xPAsRSMergeStatement.Target, ctxt),
            PrepareOptionTypeMatcher(
                true,
                xPAsRSMergeStatement.AsCorrelationName.HasValue ? PrepareTypeMatcher(xPAsRSMergeStatement.AsCorrelationName.Value, ctxt) : null),
            PrepareTypeMatcher(xPAsRSMergeStatement.MergeUsing, ctxt),
            PrepareTypeMatcher(xPAsRSMergeStatement.SearchCondition, ctxt),
            PrepareCompoundSequenceTypeMatcher(xPAsRSMergeStatement.MergeOperation, ctxt),
            PrepareOptionTypeMatcher(
                true,
                xPAsRSMergeStatement.OutputClause.HasValue ? PrepareTypeMatcher(xPAsRSMergeStatement.OutputClause.Value, ctxt) : null));
    }
    
    /// <see cref="Ast.RSNameAndParameters.RSNameAndParameters"/>
    public virtual IMatcher PrepareNameAndParametersMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSNameAndParameters = (RSNameAndParameters) xP;
        // ParameterList is an optional compound, so a name written without parameters yields
        // PrepareOptionTypeMatcher(true, null) as the second argument.
        return Factory.CreateRSNameAndParametersMatcher(
            PrepareTypeMatcher(xPAsRSNameAndParameters.Name, ctxt),
            PrepareOptionTypeMatcher(
                true,
                xPAsRSNameAndParameters.ParameterList.HasValue ? PrepareTypeMatcher(xPAsRSNameAndParameters.ParameterList.Value, ctxt) : null));
    }
    
    /// <see cref="Ast.RSNonAtomic.RSNonAtomic"/>
    public virtual IMatcher PrepareNonAtomicMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSNonAtomic = (RSNonAtomic) xP;
        return Factory.CreateRSNonAtomicMatcher();
    }
    
    /// <see cref="Ast.RSObjectTransformFunction.RSObjectTransformFunction"/>
    public virtual IMatcher PrepareObjectTransformFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSObjectTransformFunction = (RSObjectTransformFunction) xP;
        // Keep and Set are optional atoms, but KeepValues and SetValues are sequences prepared
        // regardless, so a node lacking Keep still contributes a KeepValues matcher.
        return Factory.CreateRSObjectTransformFunctionMatcher(
            PrepareTypeMatcher(xPAsRSObjectTransformFunction.Input, ctxt),
            PrepareOptionTypeMatcher(
                false,
                xPAsRSObjectTransformFunction.Keep.HasValue ? PrepareAtomValueMatcher(xPAsRSObjectTransformFunction.Keep.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(xPAsRSObjectTransformFunction.KeepValues, ctxt),
            PrepareOptionTypeMatcher(
                false,
                xPAsRSObjectTransformFunction.Set.HasValue ? PrepareAtomValueMatcher(xPAsRSObjectTransformFunction.Set.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(xPAsRSObjectTransformFunction.SetValues, ctxt));
    }
    
    /// <see cref="Ast.RSPartitionLocation.RSPartitionLocation"/>
    public virtual IMatcher PreparePartitionLocationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSPartitionLocation = (RSPartitionLocation) xP;
        // PartitionExpr and LocationExpr are both required compounds, prepared in that order.
        return Factory.CreateRSPartitionLocationMatcher(
            PrepareTypeMatcher(xPAsRSPartitionLocation.PartitionExpr, ctxt),
            PrepareTypeMatcher(xPAsRSPartitionLocation.LocationExpr, ctxt));
    }
    
    /// <see cref="Ast.RSPriorColumnExpr.RSPriorColumnExpr"/>
    public virtual IMatcher PreparePriorColumnExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSPriorColumnExpr = (RSPriorColumnExpr) xP;
        return Factory.CreateRSPriorColumnExprMatcher(
            PrepareTypeMatcher(xPAsRSPriorColumnExpr.Name, ctxt));
    }
    
    /// <see cref="Ast.RSQuotaClause.RSQuotaClause"/>
    public virtual IMatcher PrepareQuotaClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSQuotaClause = (RSQuotaClause) xP;
        // QuotaOption is prepared as one compound through the type helper.
        return Factory.CreateRSQuotaClauseMatcher(
            PrepareTypeMatcher(xPAsRSQuotaClause.QuotaOption, ctxt));
    }
    
    /// <see cref="Ast.RSQuotaSize.RSQuotaSize"/>
    public virtual IMatcher PrepareQuotaSizeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSQuotaSize = (RSQuotaSize) xP;
        // Value is a required compound, while DataUnit is an optional atom wrapped with the false
        // flag.
        return Factory.CreateRSQuotaSizeMatcher(
            PrepareTypeMatcher(xPAsRSQuotaSize.Value, ctxt),
            PrepareOptionTypeMatcher(
                false,
                xPAsRSQuotaSize.DataUnit.HasValue ? PrepareAtomValueMatcher(xPAsRSQuotaSize.DataUnit.Value, ctxt) : null));
    }
    
    /// <see cref="Ast.RSQuotaUnlimited.RSQuotaUnlimited"/>
    public virtual IMatcher PrepareQuotaUnlimitedMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSQuotaUnlimited = (RSQuotaUnlimited) xP;
        return Factory.CreateRSQuotaUnlimitedMatcher();
    }
    
    /// <see cref="Ast.RSSelectBody.RSSelectBody"/>
    public virtual IMatcher PrepareSelectBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSSelectBody = (RSSelectBody) xP;
        // TopClause is the only optional child. StartOptions, Columns and SelectBodyClauses are
        // three sequences prepared in that order after it.
        return Factory.CreateRSSelectBodyMatcher(
            PrepareOptionTypeMatcher(
                true,
                xPAsRSSelectBody.TopClause.HasValue ? PrepareTypeMatcher(xPAsRSSelectBody.TopClause.Value, ctxt) : null),
            PrepareCompoundSequenceTypeMatcher(xPAsRSSelectBody.StartOptions, ctxt),
            PrepareCompoundSequenceTypeMatcher(xPAsRSSelectBody.Columns, ctxt),
            PrepareCompoundSequenceTypeMatcher(xPAsRSSelectBody.SelectBodyClauses, ctxt));
    }
    
    /// <see cref="Ast.RSShowProcedure.RSShowProcedure"/>
    public virtual IMatcher PrepareShowProcedureMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSShowProcedure = (RSShowProcedure) xP;
        // Arguments is prepared as one compound next to Name, not as a sequence.
        return Factory.CreateRSShowProcedureMatcher(
            PrepareTypeMatcher(xPAsRSShowProcedure.Name, ctxt),
            PrepareTypeMatcher(xPAsRSShowProcedure.Arguments, ctxt));
    }
    
    /// <see cref="Ast.RSSortkeyAuto.RSSortkeyAuto"/>
    public virtual IMatcher PrepareSortkeyAutoMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSSortkeyAuto = (RSSortkeyAuto) xP;
        return Factory.CreateRSSortkeyAutoMatcher();
    }
    
    /// <see cref="Ast.RSSortkeyColumns.RSSortkeyColumns"/>
    public virtual IMatcher PrepareSortkeyColumnsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSSortkeyColumns = (RSSortkeyColumns) xP;
        // CompoundOrInterleaved is an optional atom, so a node without it passes
        // PrepareOptionTypeMatcher(false, null) ahead of the ColumnList matcher.
        return Factory.CreateRSSortkeyColumnsMatcher(
            PrepareOptionTypeMatcher(
                false,
                xPAsRSSortkeyColumns.CompoundOrInterleaved.HasValue ? PrepareAtomValueMatcher(xPAsRSSortkeyColumns.CompoundOrInterleaved.Value, ctxt) : null),
            PrepareTypeMatcher(xPAsRSSortkeyColumns.ColumnList, ctxt));
    }
    
    /// <see cref="Ast.RSStat.RSStat"/>
    public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSStat = (RSStat) xP;
        // Stat is always prepared. Semicolon is an optional atom, so a statement without one still
        // gets an option matcher built from null.
        return Factory.CreateRSStatMatcher(
            PrepareTypeMatcher(xPAsRSStat.Stat, ctxt),
            PrepareOptionTypeMatcher(
                false,
                xPAsRSStat.Semicolon.HasValue ? PrepareAtomValueMatcher(xPAsRSStat.Semicolon.Value, ctxt) : null));
    }
    
    /// <see cref="Ast.RSSysdateFunction.RSSysdateFunction"/>
    public virtual IMatcher PrepareSysdateFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSSysdateFunction = (RSSysdateFunction) xP;
        return Factory.CreateRSSysdateFunctionMatcher();
    }
    
    /// <see cref="Ast.RSTopClause.RSTopClause"/>
    public virtual IMatcher PrepareTopClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSTopClause = (RSTopClause) xP;
        // Number is prepared as a compound.
        return Factory.CreateRSTopClauseMatcher(
            PrepareTypeMatcher(xPAsRSTopClause.Number, ctxt));
    }
    
    /// <see cref="Ast.RSEncryptedOption.RSEncryptedOption"/>
    public virtual IMatcher PrepareEncryptedOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSEncryptedOption = (RSEncryptedOption) xP;
        // Keyword is the factory's only argument. The manifest option below has the same shape but
        // calls its own factory method.
        return Factory.CreateRSEncryptedOptionMatcher(
            PrepareAtomValueMatcher(xPAsRSEncryptedOption.Keyword, ctxt));
    }
    
    /// <see cref="Ast.RSManifestOption.RSManifestOption"/>
    public virtual IMatcher PrepareManifestOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSManifestOption = (RSManifestOption) xP;
        return Factory.CreateRSManifestOptionMatcher(
            PrepareAtomValueMatcher(xPAsRSManifestOption.Keyword, ctxt));
    }
    
    /// <see cref="Ast.RSParallelOption.RSParallelOption"/>
    public virtual IMatcher PrepareParallelOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSParallelOption = (RSParallelOption) xP;
        // Both children are atom values, the Keyword first and then the on/off or true/false
        // keyword.
        return Factory.CreateRSParallelOptionMatcher(
            PrepareAtomValueMatcher(xPAsRSParallelOption.Keyword, ctxt),
            PrepareAtomValueMatcher(xPAsRSParallelOption.OnOffOrTrueFalseKeyword, ctxt));
    }
    
    /// <see cref="Ast.RSPartitionBy.RSPartitionBy"/>
    public virtual IMatcher PreparePartitionByMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSPartitionBy = (RSPartitionBy) xP;
        // Unlike most methods here, the sequence Elements comes first and the optional Include
        // atom second.
        return Factory.CreateRSPartitionByMatcher(
            PrepareCompoundSequenceTypeMatcher(xPAsRSPartitionBy.Elements, ctxt),
            PrepareOptionTypeMatcher(
                false,
                xPAsRSPartitionBy.Include.HasValue ? PrepareAtomValueMatcher(xPAsRSPartitionBy.Include.Value, ctxt) : null));
    }
    
    /// <see cref="Ast.RSUnload.RSUnload"/>
    public virtual IMatcher PrepareUnloadMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSUnload = (RSUnload) xP;
        // SelectLiteral and ObjectPath are atom values, IamRoleClause is a compound and
        // UnloadOptions a sequence, passed in that order.
        return Factory.CreateRSUnloadMatcher(
            PrepareAtomValueMatcher(xPAsRSUnload.SelectLiteral, ctxt),
            PrepareAtomValueMatcher(xPAsRSUnload.ObjectPath, ctxt),
            PrepareTypeMatcher(xPAsRSUnload.IamRoleClause, ctxt),
            PrepareCompoundSequenceTypeMatcher(xPAsRSUnload.UnloadOptions, ctxt));
    }
    
    /// <see cref="Ast.RSUnloadFormat.RSUnloadFormat"/>
    public virtual IMatcher PrepareUnloadFormatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPAsRSUnloadFormat = (RSUnloadFormat) xP;
        // Format and Aas are both optional atoms and are each checked separately. A node with only
        // FormatType therefore yields two option matchers built from null before the FormatType
        // matcher.
        return Factory.CreateRSUnloadFormatMatcher(
            PrepareOptionTypeMatcher(
                false,
                xPAsRSUnloadFormat.Format.HasValue ? PrepareAtomValueMatcher(xPAsRSUnloadFormat.Format.Value, ctxt) : null),
            PrepareOptionTypeMatcher(
                false,
                xPAsRSUnloadFormat.Aas.HasValue ? PrepareAtomValueMatcher(xPAsRSUnloadFormat.Aas.Value, ctxt) : null),
            PrepareTypeMatcher(xPAsRSUnloadFormat.FormatType, ctxt));
    }

}
