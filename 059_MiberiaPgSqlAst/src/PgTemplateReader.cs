/*
 * Builds the PostgreSQL lookup from code template names to the integer node kinds, taken from
 * PgConstants, that each template applies to. PgTemplateReader plugs into SqlTemplateReader by
 * overriding Setup, which fills a new dictionary with one entry per template name and returns it,
 * so no state is kept between calls. Each value is an int array built with a collection
 * expression, so one template can serve many node kinds, and a node kind may also be listed under
 * more than one template name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Maps the PostgreSQL code template names to the node kinds they apply to
/// </summary>
[ExcludeFromCodeCoverage]
public class PgTemplateReader : SqlTemplateReader
{
    /// <summary>
    /// Returns a new dictionary every time it runs, with template names as keys and the PgConstants
    /// kinds each template covers as values. Entries are added with Add, which throws
    /// ArgumentException on a repeated key, so each name here must appear only once.
    /// </summary>
    protected override Dictionary<string, int[]> Setup()
    {
        // Created with the default string comparer, so key lookups are ordinal and case-sensitive:
        // "Keyword" and "keyword" would be different names.
        var codeTemplates = new Dictionary<string, int[]>();
        // Single-element arrays are allowed: the AlterMaterializedView template applies only to
        // AlterViewTablespaceStatement.
        codeTemplates.Add("AlterMaterializedView", [PgConstants.AlterViewTablespaceStatement]);
        // The rule form and the trigger form of the alter-table enable/disable kinds share the one
        // EnableDisableReplicaAlways template.
        codeTemplates.Add("EnableDisableReplicaAlways", [PgConstants.AlterTableEnableDisableRule, PgConstants.AlterTableEnableDisableTrigger]);
        // AlterViewAlterColumnDrop and AlterViewAlterColumnSet are also listed under Compound
        // further down, so a search of this map by kind finds both names for them.
        codeTemplates.Add("AlterViewAlterColumnSetOrDrop", [PgConstants.AlterViewAlterColumnDrop, PgConstants.AlterViewAlterColumnSet]);
        // The Keyword template groups every keyword-style kind listed here, including alternatives
        // such as FirstOrLastKeyword and IsOrNotKeyword, under a single name. The order inside the
        // array has no meaning to the dictionary itself.
        codeTemplates.Add("Keyword", [PgConstants.ActionKeyword,PgConstants.AfterOrBeforeKeyword ,PgConstants.AggregateOptionKeyword,
            PgConstants.AllSchemaObjectKeyword, PgConstants.AllUserKeyword, PgConstants.AnalyseOrAnalyzeKeyword, PgConstants.ClassFamilyKeyword,
            PgConstants.ClusterOidsKeyword, PgConstants.CommentOnObjectKeyword, PgConstants.CommentOnObjectOnKeyword, PgConstants.CommentOnTextKeyword, PgConstants.ConcurrentlyFinalizeKeyword,
            PgConstants.CreateUserKeyword, PgConstants.DataTableKeyword, PgConstants.DefaultFullNothingKeyword, PgConstants.DeferredOrImmediateKeyword,
            PgConstants.DeleteOrPreserveKeyword, PgConstants.FinalFuncModifyKeyword, PgConstants.FirstOrLastKeyword, PgConstants.GeometryTypeKeyword,
            PgConstants.GlobalOrLocalKeyword, PgConstants.InOrVariadicKeyword, PgConstants.IsOrNotKeyword, PgConstants.LanguageNameKeyword, PgConstants.LikeOptionKeyword,
            PgConstants.LoggedUnloggedKeyword, PgConstants.MaxvalueOrMinvalueKeyword, PgConstants.ObjectIdentifierTypeKeyword, PgConstants.OwnerToKeyword,
            PgConstants.ParallelKeyword, PgConstants.PredicateKeyword, PgConstants.PseudoTypeKeyword,
            PgConstants.RaiseLevelKeyword, PgConstants.RangeOrListOrHashKeyword, PgConstants.ReferenceKeyword,
            PgConstants.ReplicaAlwaysKeyword, PgConstants.RoleSpecificationKeyword, PgConstants.RowTypeOrTypeKeyword, PgConstants.SelectIntoKeyword, PgConstants.SetResetKeyword,
            PgConstants.SetStorageKeyword
        ]);
        // Operator lists processor kinds and operator kinds together, for example
        // ExcludeOperatorProcessor and CompoundAssignmentOperator, under one name.
        codeTemplates.Add("Operator", [PgConstants.ExcludeOperatorProcessor, PgConstants.LikeOperator, PgConstants.UserDefinedOperator, PgConstants.CompoundAssignmentOperator,
            PgConstants.UsingOperatorProcessor]);
        // All three AggregateSignature kinds reappear in the Compound list. The same holds for the
        // kinds under CommentOnOperator, CopyWithHeader, AggregateOption, IndexParameters,
        // ForValuesOrDefault and PartitionBoundySpec below.
        codeTemplates.Add("AggregateSignature", [PgConstants.AggregateSignatureAll, PgConstants.AggregateSignatureArgType, PgConstants.AggregateSignatureOrderBy]);
        
        codeTemplates.Add("CommentOnOperator", [PgConstants.CommentOnOperatorFunction, PgConstants.CommentOnOperatorUsing]);
        codeTemplates.Add("CopyWithHeader", [PgConstants.CopyWithHeaderExpr]);
        codeTemplates.Add("AggregateOption", [PgConstants.AggregateExpressionOption, PgConstants.AggregateFinalFuncModifyOption, PgConstants.AggregateNameOption,
            PgConstants.AggregateParallelOption, PgConstants.AggregateTypeOption]);
        
        // WithClause and WithOutClause appear only under WithTableOption, unlike the neighbouring
        // groups whose kinds are also listed in Compound.
        codeTemplates.Add("WithTableOption", [PgConstants.WithClause, PgConstants.WithOutClause]);
        
        codeTemplates.Add("IndexParameters", [PgConstants.IncludeParameter, PgConstants.UsingParameter, PgConstants.WithParameter]);
        // Default here is a PgConstants member, not the C# default keyword; it is grouped with
        // ForValues under ForValuesOrDefault.
        codeTemplates.Add("ForValuesOrDefault", [PgConstants.Default, PgConstants.ForValues]);
        codeTemplates.Add("PartitionBoundySpec", [PgConstants.BoundSpecFromTo, PgConstants.BoundSpecIn, PgConstants.BoundSpecWith]);


        // BinaryOperatorBase collects a long list of operator kinds, from IsAboveOperator to
        // MatchInsensitiveOperator. It ends with UserDefinedOperation, a separate constant from
        // the UserDefinedOperator listed under Operator above.
        codeTemplates.Add("BinaryOperatorBase", [PgConstants.AdjacentOperator, PgConstants.AllTopKeyOperator, PgConstants.AndQueryOperator, PgConstants.AnyTopKeyOperator,
            PgConstants.ArePararellOperator, PgConstants.ArePerpendicularOperator, PgConstants.AreTheSameOperator, PgConstants.ClosestPointOperator,
            PgConstants.DeleteFieldOperator, PgConstants.DistanceBetweenOperator, PgConstants.ExclusiveOrOperator, PgConstants.ExponentiationOperator, PgConstants.ExtendAboveOperator,
            PgConstants.ExtendBelowOperator, PgConstants.ExtendLeftOperator, PgConstants.ExtendRightOperator, PgConstants.ExtractNOperator, PgConstants.ExtractNTextOperator,
            PgConstants.ExtractSubObjectOperator, PgConstants.ExtractSubObjectTextOperator, PgConstants.IsAboveOperator, PgConstants.IsBelowOperator,
            PgConstants.IsTopKeyOperator, PgConstants.LeftContainedOperator, PgConstants.MatchInsensitiveOperator, PgConstants.MatchQueryOperator, PgConstants.MatchSensitiveOperator,
            PgConstants.NotMatchInsensitiveOperator, PgConstants.NotMatchSensitiveOperator, PgConstants.ObjectIntersectOperator, PgConstants.PathAnyItemOperator, PgConstants.PathCheckOperator,
            PgConstants.RightContainedOperator, PgConstants.StrictAboveOperator, PgConstants.StrictBelowOperator, PgConstants.SubNetLeftEqualOperator, PgConstants.SubNetRightEqualOperator,
            PgConstants.UserDefinedOperation]);

        // UnaryExpr covers nine operator kinds, such as AbsoluteOperator and SquareRootOperator.
        // None of them appears under BinaryOperatorBase or Operator.
        codeTemplates.Add("UnaryExpr", [PgConstants.AbsoluteOperator, PgConstants.CenterPointOperator, PgConstants.CubeRootOperator, PgConstants.IsHorizontalOperator,
            PgConstants.IsVerticalOperator, PgConstants.NegatesQueryOperator, PgConstants.NumberOfPointsOperator, PgConstants.SquareRootOperator,
            PgConstants.TotalLengthOperator]);

        // Compound is the largest entry. It repeats many kinds that also have a narrower template
        // above, for example AlterViewAlterColumnDrop, BoundSpecIn and CopyWithHeaderExpr, so both
        // the narrower name and Compound claim those kinds in this map.
        codeTemplates.Add("Compound", [PgConstants.AlterTableEnableDisableTriggerValue, PgConstants.SetSchema, PgConstants.AddValue,
            PgConstants.AfterOrBeforeStatement, PgConstants.AlterAttributeElement, PgConstants.RenameAttributeTo, PgConstants.RenameValue, PgConstants.AlterViewAlterColumn,
            PgConstants.AlterViewAlterColumnDrop, PgConstants.AlterViewAlterColumnSet, PgConstants.AlterViewOwnerTo, PgConstants.AlterViewRename, PgConstants.AlterViewSetResetExpression, PgConstants.AlterViewSetSchema,
            PgConstants.AnalyzeSkipLocked, PgConstants.AnalyzeSpecification, PgConstants.AnalyzeTableColumn, PgConstants.AnalyzeVerbose, PgConstants.AggregateSignatureAll,
            PgConstants.AggregateSignatureArgType, PgConstants.AggregateSignatureOrderBy, PgConstants.CommentOnAccess, PgConstants.CommentOnAggregate, PgConstants.CommentOnCast,
            PgConstants.CommentOnConstraint, PgConstants.CommentOnEvent, PgConstants.CommentOnForeign, PgConstants.CommentOnLanguage, PgConstants.CommentOnLargeObject, PgConstants.CommentOnObject,
            PgConstants.CommentOnObjectOn, PgConstants.CommentOnOperator, PgConstants.CommentOnOperatorFunction, PgConstants.CommentOnOperatorUsing, PgConstants.CommentOnText,
            PgConstants.CommentOnTransform, PgConstants.CopyCsvForceNotNull, PgConstants.CopyCsvForceQuote, PgConstants.CopyFromProgram, PgConstants.CopyFromStdin, PgConstants.CopyFromStdout,
            PgConstants.CopyWithDelimiter, PgConstants.CopyWithEncoding, PgConstants.CopyWithEscape, PgConstants.CopyWithForceNotNull, PgConstants.CopyWithForceNull, PgConstants.CopyWithForceQuote,
            PgConstants.CopyWithFormat, PgConstants.CopyWithFreeze, PgConstants.CopyWithHeader, PgConstants.CopyWithHeaderExpr, PgConstants.CopyWithNull, PgConstants.CopyWithQuote, 
            PgConstants.CopyBinaryOption, PgConstants.CopyCsvClauseOption, PgConstants.CopyDelimitersOption, PgConstants.CopyFromOrToClauseOption, PgConstants.CopyWithClauseOption,
            PgConstants.CopyWithOption, PgConstants.CopyColumnOption, PgConstants.CopyQueryOption, PgConstants.AggregateArgument, PgConstants.AggregateArgumentListClause,
            PgConstants.AggregateOption, PgConstants.AggregateExpressionOption, PgConstants.AggregateFinalFuncModifyOption, PgConstants.AggregateNameOption,
            PgConstants.AggregateParallelOption, PgConstants.AggregateTypeOption, PgConstants.AggregateOptionClause, PgConstants.AggregateOrderBy, PgConstants.EncodingAttribute, PgConstants.OwnerAttribute, 
            PgConstants.CreateGroup, PgConstants.NullsDistinctOption, PgConstants.OpClass, PgConstants.ColumnConstraintDeferrable, PgConstants.ColumnConstraintInitially, PgConstants.NoInheritOption,
            PgConstants.DropCommitAction, PgConstants.IncludeParameter, PgConstants.UsingParameter, PgConstants.WithParameter, PgConstants.BoundExpr, PgConstants.BoundSpecFromTo, PgConstants.BoundSpecFromToBody,
            PgConstants.BoundSpecIn, PgConstants.BoundSpecWith, PgConstants.Default, PgConstants.ExcludeElement, PgConstants.ForValues, PgConstants.NullsClause, PgConstants.WithOptions,
            PgConstants.ExcludeBody, PgConstants.UsingIndexMethod, PgConstants.CreateUser, PgConstants.CursorOpenBoundValue, PgConstants.ActionValue, PgConstants.AlterSystemPrivilege,
            PgConstants.ForeignDataWrapperPrivileges, PgConstants.ForeignServerPrivileges, PgConstants.LargeObjectPrivileges,
            PgConstants.RoleSpecification, PgConstants.WithAdminOption, PgConstants.AccessExclusive, PgConstants.AccessShare, PgConstants.Exclusive, PgConstants.RowExclusive, PgConstants.RowShare,
            PgConstants.Share, PgConstants.ShareRowExclusive, PgConstants.ShareUpdateExclusive, PgConstants.LockMode, PgConstants.AliasParameter, PgConstants.ArgumentAssignment,
            PgConstants.ConfigurationParameterClause, PgConstants.ConflictAction, PgConstants.ConflictTarget, PgConstants.ForTypeClause, PgConstants.FromCurrentClause,
            PgConstants.IndexExpressionName, PgConstants.MaterializedStatement, PgConstants.NotNullStatement, PgConstants.NotValid, PgConstants.OnConflictClause, PgConstants.OutputExpression, PgConstants.OwnedByName, PgConstants.ParameterDefaultExpr, PgConstants.RowLevelSecurity,
            PgConstants.SetData, PgConstants.SetResetExpression, PgConstants.UsingIndex, PgConstants.WhenClause, PgConstants.ReturnExecuteCommand, PgConstants.ReturnNextExpression, 
            PgConstants.ReturnQuery, PgConstants.AdminRoleOption, PgConstants.ConnectionLimitOption, PgConstants.InGroupRoleOption, PgConstants.InRoleRoleOption, PgConstants.KeywordRoleOption,
            PgConstants.PasswordRoleOption, PgConstants.SysidRoleOption, PgConstants.UserNameRoleOption, PgConstants.ValidUntilRoleOption, PgConstants.WithRoleOption,
            PgConstants.AsColumnDefinition
        ]);
        
        // LanguageName, LockStrength, SetQuery and WaitOption each cover only their own kinds, and
        // none of those kinds is also listed in Compound.
        codeTemplates.Add("LanguageName", [PgConstants.LanguageKeyword, PgConstants.LanguageLiteral]);
        codeTemplates.Add("LockStrength", [PgConstants.LockKeyShare, PgConstants.LockNoKeyUpdate, PgConstants.LockShare]);
        // SetQuery maps a single kind, ValuesQuery, in the same way AlterMaterializedView maps
        // only AlterViewTablespaceStatement.
        codeTemplates.Add("SetQuery", [PgConstants.ValuesQuery]);
        codeTemplates.Add("WaitOption", [PgConstants.NoWait, PgConstants.SkipLocked]);
        // The filled dictionary is handed to the caller as is. Changes the caller makes to it do
        // not carry over to the next Setup call, which starts again from an empty dictionary.
        return codeTemplates;
    }
}
