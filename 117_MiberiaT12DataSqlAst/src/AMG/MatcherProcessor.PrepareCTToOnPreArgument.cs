using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>Prepares a matcher for node type CT</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCTMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
// The cast is kept even though the node's fields are not read. It throws InvalidCastException when
// the dispatcher hands over a node of another type, so a wrong mapping fails here instead of
// producing a matcher for the wrong kind. The same holds for every other leaf method below that
// builds a matcher with no children.
TdCT xTdCT = (TdCT)xP;
            // A node with no children yields a matcher with no sub-matchers. ctxt is not
            // consulted.
            return Factory.CreateTdCTMatcher();
        }
        /// <summary>Prepares a matcher for node type GeneratedAsTimeColumn</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGeneratedAsTimeColumnMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdGeneratedAsTimeColumn xTdGeneratedAsTimeColumn = (TdGeneratedAsTimeColumn)xP;
            // System is an optional atom, so the flag is false. When it is absent, null is wrapped
            // instead of a sub-matcher, which keeps the factory's single argument slot filled.
            return Factory.CreateTdGeneratedAsTimeColumnMatcher((PrepareOptionTypeMatcher(false, xTdGeneratedAsTimeColumn.System.HasValue ? PrepareAtomValueMatcher(xTdGeneratedAsTimeColumn.System.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type TdMultiSet</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMultiSetMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdMultiSet xTdMultiSet = (TdMultiSet)xP;
            return Factory.CreateTdMultiSetMatcher();
        }
        /// <summary>Prepares a matcher for node type Set</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdSet xTdSet = (TdSet)xP;
            return Factory.CreateTdSetMatcher();
        }
        /// <summary>Prepares a matcher for node type TdCVStart</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCVStartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdCVStart xTdCVStart = (TdCVStart)xP;
            return Factory.CreateTdCVStartMatcher();
        }
        /// <summary>Prepares a matcher for node type TdReplaceViewStart</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReplaceViewStartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdReplaceViewStart xTdReplaceViewStart = (TdReplaceViewStart)xP;
            // Recursive is an optional atom and takes the false flag. Absence is passed on as
            // null, never as a missing argument.
            return Factory.CreateTdReplaceViewStartMatcher((PrepareOptionTypeMatcher(false, xTdReplaceViewStart.Recursive.HasValue ? PrepareAtomValueMatcher(xTdReplaceViewStart.Recursive.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type ViewQuery</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareViewQueryMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdViewQuery xTdViewQuery = (TdViewQuery)xP;
            // Ten sub-matchers are passed in the order the node's children appear: Lpar, Locking,
            // TemporalQualifier, AsOf, Lpar2, QueryExpression, ViewWith, OrderBy, Rpar, Rpar2. The
            // factory takes them by position, so reordering or dropping one shifts every later
            // argument onto the wrong slot without a compile error if the types line up. The false
            // flag goes with atom-valued optionals such as the parentheses and the true flag with
            // compound optionals. An absent optional is passed as null rather than skipped, so the
            // position count never changes. Locking is a sequence and may be empty.
            return Factory.CreateTdViewQueryMatcher((PrepareOptionTypeMatcher(false, xTdViewQuery.Lpar.HasValue ? PrepareAtomValueMatcher(xTdViewQuery.Lpar.Value, ctxt) : null)), (PrepareCompoundSequenceTypeMatcher(xTdViewQuery.Locking, ctxt)), (PrepareOptionTypeMatcher(true, xTdViewQuery.TemporalQualifier.HasValue ? PrepareTypeMatcher(xTdViewQuery.TemporalQualifier.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, xTdViewQuery.AsOf.HasValue ? PrepareTypeMatcher(xTdViewQuery.AsOf.Value, ctxt) : null)), (PrepareOptionTypeMatcher(false, xTdViewQuery.Lpar2.HasValue ? PrepareAtomValueMatcher(xTdViewQuery.Lpar2.Value, ctxt) : null)), (PrepareTypeMatcher(xTdViewQuery.QueryExpression, ctxt)), (PrepareOptionTypeMatcher(true, xTdViewQuery.ViewWith.HasValue ? PrepareTypeMatcher(xTdViewQuery.ViewWith.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, xTdViewQuery.OrderBy.HasValue ? PrepareTypeMatcher(xTdViewQuery.OrderBy.Value, ctxt) : null)), (PrepareOptionTypeMatcher(false, xTdViewQuery.Rpar.HasValue ? PrepareAtomValueMatcher(xTdViewQuery.Rpar.Value, ctxt) : null)), (PrepareOptionTypeMatcher(false, xTdViewQuery.Rpar2.HasValue ? PrepareAtomValueMatcher(xTdViewQuery.Rpar2.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type TdAfterJournalValuesEnums</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAfterJournalValuesEnumsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdAfterJournalValuesEnums xTdAfterJournalValuesEnums = (TdAfterJournalValuesEnums)xP;
            // AfterJournalEnums is a single required atom value.
            return Factory.CreateTdAfterJournalValuesEnumsMatcher((PrepareAtomValueMatcher(xTdAfterJournalValuesEnums.AfterJournalEnums, ctxt)));
        }
        /// <summary>Prepares a matcher for node type AfterJournalValuesNotLocal</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAfterJournalValuesNotLocalMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdAfterJournalValuesNotLocal xTdAfterJournalValuesNotLocal = (TdAfterJournalValuesNotLocal)xP;
            return Factory.CreateTdAfterJournalValuesNotLocalMatcher();
        }
        /// <summary>Prepares a matcher for node type TdCDKeyword</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCDKeywordMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdCDKeyword xTdCDKeyword = (TdCDKeyword)xP;
            return Factory.CreateTdCDKeywordMatcher();
        }
        /// <summary>Prepares a matcher for node type TdCreateDatabase</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateDatabaseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdCreateDatabase xTdCreateDatabase = (TdCreateDatabase)xP;
            // CreateDatabase and Name are required and always prepared. From is optional and
            // passes null when absent, so the argument count stays fixed at four. CreateOptions is
            // a sequence that may hold zero options; it is still passed so the factory sees an
            // empty sequence rather than a missing one.
            return Factory.CreateTdCreateDatabaseMatcher((PrepareTypeMatcher(xTdCreateDatabase.CreateDatabase, ctxt)), (PrepareTypeMatcher(xTdCreateDatabase.Name, ctxt)), (PrepareOptionTypeMatcher(true, xTdCreateDatabase.From.HasValue ? PrepareTypeMatcher(xTdCreateDatabase.From.Value, ctxt) : null)), (PrepareCompoundSequenceTypeMatcher(xTdCreateDatabase.CreateOptions, ctxt)));
        }
        /// <summary>Prepares a matcher for node type CreateDatabaseKeyword</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateDatabaseKeywordMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdCreateDatabaseKeyword xTdCreateDatabaseKeyword = (TdCreateDatabaseKeyword)xP;
            return Factory.CreateTdCreateDatabaseKeywordMatcher();
        }
        /// <summary>Prepares a matcher for node type TdDataBaseName</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDataBaseNameMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdDataBaseName xTdDataBaseName = (TdDataBaseName)xP;
            // Name is the only child and is required.
            return Factory.CreateTdDataBaseNameMatcher((PrepareTypeMatcher(xTdDataBaseName.Name, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdDropDatabase</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropDatabaseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdDropDatabase xTdDropDatabase = (TdDropDatabase)xP;
            // Name is the only child and is required.
            return Factory.CreateTdDropDatabaseMatcher((PrepareTypeMatcher(xTdDropDatabase.Name, ctxt)));
        }
        /// <summary>Prepares a matcher for node type HelpDatabase</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareHelpDatabaseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdHelpDatabase xTdHelpDatabase = (TdHelpDatabase)xP;
            // Name is the only child and is required.
            return Factory.CreateTdHelpDatabaseMatcher((PrepareTypeMatcher(xTdHelpDatabase.Name, ctxt)));
        }
        /// <summary>Prepares a matcher for node type ModifyDatabase</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareModifyDatabaseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdModifyDatabase xTdModifyDatabase = (TdModifyDatabase)xP;
            // Name must be present. ModifyOptions is prepared as a sequence and may be empty; the
            // order is the factory's parameter order.
            return Factory.CreateTdModifyDatabaseMatcher((PrepareTypeMatcher(xTdModifyDatabase.Name, ctxt)), (PrepareCompoundSequenceTypeMatcher(xTdModifyDatabase.ModifyOptions, ctxt)));
        }
        /// <summary>Prepares a matcher for node type OverrideOnError</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOverrideOnErrorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdOverrideOnError xTdOverrideOnError = (TdOverrideOnError)xP;
            // Not is an optional atom, so the flag is false. When it is absent, null is wrapped so
            // the matcher can tell the bare form from the negated one.
            return Factory.CreateTdOverrideOnErrorMatcher((PrepareOptionTypeMatcher(false, xTdOverrideOnError.Not.HasValue ? PrepareAtomValueMatcher(xTdOverrideOnError.Not.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type Skew</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSkewMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdSkew xTdSkew = (TdSkew)xP;
            // Expression is required. Percent is an optional atom that is passed as null when
            // missing; the factory keeps its two slots either way.
            return Factory.CreateTdSkewMatcher((PrepareTypeMatcher(xTdSkew.Expression, ctxt)), (PrepareOptionTypeMatcher(false, xTdSkew.Percent.HasValue ? PrepareAtomValueMatcher(xTdSkew.Percent.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type TdStorageOption</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStorageOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdStorageOption xTdStorageOption = (TdStorageOption)xP;
            // Expression, Bytes and Skew are passed in node order. Bytes is an atom, so it takes
            // the false flag. Skew is a compound child, so it takes the true flag and is prepared
            // through PrepareTypeMatcher. This leads to PrepareSkewMatcher for that child.
            return Factory.CreateTdStorageOptionMatcher((PrepareTypeMatcher(xTdStorageOption.Expression, ctxt)), (PrepareOptionTypeMatcher(false, xTdStorageOption.Bytes.HasValue ? PrepareAtomValueMatcher(xTdStorageOption.Bytes.Value, ctxt) : null)), (PrepareOptionTypeMatcher(true, xTdStorageOption.Skew.HasValue ? PrepareTypeMatcher(xTdStorageOption.Skew.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type AutoColumnAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAutoColumnAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdAutoColumnAttribute xTdAutoColumnAttribute = (TdAutoColumnAttribute)xP;
            return Factory.CreateTdAutoColumnAttributeMatcher();
        }
        /// <summary>Prepares a matcher for node type CaseSpecificAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCaseSpecificAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdCaseSpecificAttribute xTdCaseSpecificAttribute = (TdCaseSpecificAttribute)xP;
            // CaseSpecificPhrase is a single required compound child.
            return Factory.CreateTdCaseSpecificAttributeMatcher((PrepareTypeMatcher(xTdCaseSpecificAttribute.CaseSpecificPhrase, ctxt)));
        }
        /// <summary>Prepares a matcher for node type CharacterSetDataTypeAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCharacterSetDataTypeAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdCharacterSetDataTypeAttribute xTdCharacterSetDataTypeAttribute = (TdCharacterSetDataTypeAttribute)xP;
            // CharacterSetPhrase is a single required compound child.
            return Factory.CreateTdCharacterSetDataTypeAttributeMatcher((PrepareTypeMatcher(xTdCharacterSetDataTypeAttribute.CharacterSetPhrase, ctxt)));
        }
        /// <summary>Prepares a matcher for node type ConstraintAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareConstraintAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdConstraintAttribute xTdConstraintAttribute = (TdConstraintAttribute)xP;
            // ColumnNames is a sequence. An empty list still produces a sequence matcher rather
            // than null.
            return Factory.CreateTdConstraintAttributeMatcher((PrepareCompoundSequenceTypeMatcher(xTdConstraintAttribute.ColumnNames, ctxt)));
        }
        /// <summary>Prepares a matcher for node type DefaultClauseAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultClauseAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdDefaultClauseAttribute xTdDefaultClauseAttribute = (TdDefaultClauseAttribute)xP;
            // DefaultClause is a single required compound child.
            return Factory.CreateTdDefaultClauseAttributeMatcher((PrepareTypeMatcher(xTdDefaultClauseAttribute.DefaultClause, ctxt)));
        }
        /// <summary>Prepares a matcher for node type FormatDataTypeAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFormatDataTypeAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdFormatDataTypeAttribute xTdFormatDataTypeAttribute = (TdFormatDataTypeAttribute)xP;
            // QuotedString is prepared as an atom value here. The title attribute below prepares
            // its own QuotedString as a compound type, so the two are not interchangeable.
            return Factory.CreateTdFormatDataTypeAttributeMatcher((PrepareAtomValueMatcher(xTdFormatDataTypeAttribute.QuotedString, ctxt)));
        }
        /// <summary>Prepares a matcher for node type NamedAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNamedAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdNamedAttribute xTdNamedAttribute = (TdNamedAttribute)xP;
            // Name is a single required compound child.
            return Factory.CreateTdNamedAttributeMatcher((PrepareTypeMatcher(xTdNamedAttribute.Name, ctxt)));
        }
        /// <summary>Prepares a matcher for node type NoCompressAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNoCompressAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdNoCompressAttribute xTdNoCompressAttribute = (TdNoCompressAttribute)xP;
            return Factory.CreateTdNoCompressAttributeMatcher();
        }
        /// <summary>Prepares a matcher for node type NotNullAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNotNullAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdNotNullAttribute xTdNotNullAttribute = (TdNotNullAttribute)xP;
            // Not is optional and atom-valued. This follows the same pattern as the
            // override-on-error node, with a null sub-matcher when the keyword is absent.
            return Factory.CreateTdNotNullAttributeMatcher((PrepareOptionTypeMatcher(false, xTdNotNullAttribute.Not.HasValue ? PrepareAtomValueMatcher(xTdNotNullAttribute.Not.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type TitleDataTypeAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareTitleDataTypeAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdTitleDataTypeAttribute xTdTitleDataTypeAttribute = (TdTitleDataTypeAttribute)xP;
            // QuotedString here goes through PrepareTypeMatcher, which differs from the format
            // attribute that treats it as an atom.
            return Factory.CreateTdTitleDataTypeAttributeMatcher((PrepareTypeMatcher(xTdTitleDataTypeAttribute.QuotedString, ctxt)));
        }
        /// <summary>Prepares a matcher for node type UpperCaseAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUpperCaseAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdUpperCaseAttribute xTdUpperCaseAttribute = (TdUpperCaseAttribute)xP;
            // UppercasePhrase is a single required compound child.
            return Factory.CreateTdUpperCaseAttributeMatcher((PrepareTypeMatcher(xTdUpperCaseAttribute.UppercasePhrase, ctxt)));
        }
        /// <summary>Prepares a matcher for node type WithDefaultAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithDefaultAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdWithDefaultAttribute xTdWithDefaultAttribute = (TdWithDefaultAttribute)xP;
            return Factory.CreateTdWithDefaultAttributeMatcher();
        }
        /// <summary>Prepares a matcher for node type TdWithSchemaAttribute</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithSchemaAttributeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdWithSchemaAttribute xTdWithSchemaAttribute = (TdWithSchemaAttribute)xP;
            // SchemaName is a single required compound child.
            return Factory.CreateTdWithSchemaAttributeMatcher((PrepareTypeMatcher(xTdWithSchemaAttribute.SchemaName, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdMonitorExcludePrivileges</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMonitorExcludePrivilegesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdMonitorExcludePrivileges xTdMonitorExcludePrivileges = (TdMonitorExcludePrivileges)xP;
            // Privileges is a sequence child and may hold no entries.
            return Factory.CreateTdMonitorExcludePrivilegesMatcher((PrepareCompoundSequenceTypeMatcher(xTdMonitorExcludePrivileges.Privileges, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdMonitorPrivilege</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMonitorPrivilegeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdMonitorPrivilege xTdMonitorPrivilege = (TdMonitorPrivilege)xP;
            // MonitorOption is prepared as a sequence, not as a single value, even though the
            // member name is singular.
            return Factory.CreateTdMonitorPrivilegeMatcher((PrepareCompoundSequenceTypeMatcher(xTdMonitorPrivilege.MonitorOption, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdMonitorPrivilegesList</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMonitorPrivilegesListMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdMonitorPrivilegesList xTdMonitorPrivilegesList = (TdMonitorPrivilegesList)xP;
            // Privileges is a sequence and follows the same handling as the exclude-privileges
            // node.
            return Factory.CreateTdMonitorPrivilegesListMatcher((PrepareCompoundSequenceTypeMatcher(xTdMonitorPrivilegesList.Privileges, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdPermanentUsers</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePermanentUsersMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdPermanentUsers xTdPermanentUsers = (TdPermanentUsers)xP;
            // Users is prepared as one compound child, not as a sequence.
            return Factory.CreateTdPermanentUsersMatcher((PrepareTypeMatcher(xTdPermanentUsers.Users, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdPrivilegeAction</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePrivilegeActionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdPrivilegeAction xTdPrivilegeAction = (TdPrivilegeAction)xP;
            // Privilege is a required atom. NameList is an optional compound, so it takes the true
            // flag and passes null when missing.
            return Factory.CreateTdPrivilegeActionMatcher((PrepareAtomValueMatcher(xTdPrivilegeAction.Privilege, ctxt)), (PrepareOptionTypeMatcher(true, xTdPrivilegeAction.NameList.HasValue ? PrepareTypeMatcher(xTdPrivilegeAction.NameList.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type TdPrivilegeOption</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePrivilegeOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdPrivilegeOption xTdPrivilegeOption = (TdPrivilegeOption)xP;
            return Factory.CreateTdPrivilegeOptionMatcher();
        }
        /// <summary>Prepares a matcher for node type RoleName</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRoleNameMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdRoleName xTdRoleName = (TdRoleName)xP;
            // RoleName is a single required compound child.
            return Factory.CreateTdRoleNameMatcher((PrepareTypeMatcher(xTdRoleName.RoleName, ctxt)));
        }
        /// <summary>Prepares a matcher for node type WithProfile</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithProfileMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdWithProfile xTdWithProfile = (TdWithProfile)xP;
            // Name is a single required compound child.
            return Factory.CreateTdWithProfileMatcher((PrepareTypeMatcher(xTdWithProfile.Name, ctxt)));
        }
        /// <summary>Prepares a matcher for node type WithRoleNames</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWithRoleNamesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdWithRoleNames xTdWithRoleNames = (TdWithRoleNames)xP;
            // RoleNames is prepared as one compound child, not through the sequence helper.
            return Factory.CreateTdWithRoleNamesMatcher((PrepareTypeMatcher(xTdWithRoleNames.RoleNames, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdDefaultOptionDatabase</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultOptionDatabaseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdDefaultOptionDatabase xTdDefaultOptionDatabase = (TdDefaultOptionDatabase)xP;
            return Factory.CreateTdDefaultOptionDatabaseMatcher();
        }
        /// <summary>Prepares a matcher for node type TdDefaultOptionDate</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultOptionDateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdDefaultOptionDate xTdDefaultOptionDate = (TdDefaultOptionDate)xP;
            // Kind 1 takes Value1 as an atom value; every other Kind, including zero or any
            // unexpected number, falls through to Value2 as a compound type. The same Kind is also
            // handed to PrepareChoiceTypeMatcher, so the selector and the branch picked here must
            // always agree. Adding a third alternative needs a new arm here, or it will silently
            // be prepared as Value2.
            return Factory.CreateTdDefaultOptionDateMatcher((PrepareChoiceTypeMatcher(xTdDefaultOptionDate.Date.Kind, (int)xTdDefaultOptionDate.Date.Kind switch { 1=>PrepareAtomValueMatcher(xTdDefaultOptionDate.Date.Value1, ctxt), _=>PrepareTypeMatcher(xTdDefaultOptionDate.Date.Value2, ctxt)})));
        }
        /// <summary>Prepares a matcher for node type TdDefaultOptionPeriod</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultOptionPeriodMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdDefaultOptionPeriod xTdDefaultOptionPeriod = (TdDefaultOptionPeriod)xP;
            // PeriodExpr is a single required compound child.
            return Factory.CreateTdDefaultOptionPeriodMatcher((PrepareTypeMatcher(xTdDefaultOptionPeriod.PeriodExpr, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdDefaultOptionSession</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultOptionSessionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdDefaultOptionSession xTdDefaultOptionSession = (TdDefaultOptionSession)xP;
            return Factory.CreateTdDefaultOptionSessionMatcher();
        }
        /// <summary>Prepares a matcher for node type TdDefaultOptionTime</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultOptionTimeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdDefaultOptionTime xTdDefaultOptionTime = (TdDefaultOptionTime)xP;
            // The arms are the reverse of the date option: Kind 1 takes Value1 as a compound type,
            // and every other Kind falls through to Value2 as an atom value. Copying the switch
            // from the date option would swap atom and type preparation and pick the wrong member.
            // As there, the Kind passed first and the branch taken must match.
            return Factory.CreateTdDefaultOptionTimeMatcher((PrepareChoiceTypeMatcher(xTdDefaultOptionTime.Time.Kind, (int)xTdDefaultOptionTime.Time.Kind switch { 1=>PrepareTypeMatcher(xTdDefaultOptionTime.Time.Value1, ctxt), _=>PrepareAtomValueMatcher(xTdDefaultOptionTime.Time.Value2, ctxt)})));
        }
        /// <summary>Prepares a matcher for node type TdAsLiteral</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdAsLiteral xTdAsLiteral = (TdAsLiteral)xP;
            // Aas is an optional atom that goes before the required LiteralValue. Argument order
            // must follow the factory's parameters, with the optional first.
            return Factory.CreateTdAsLiteralMatcher((PrepareOptionTypeMatcher(false, xTdAsLiteral.Aas.HasValue ? PrepareAtomValueMatcher(xTdAsLiteral.Aas.Value, ctxt) : null)), (PrepareTypeMatcher(xTdAsLiteral.LiteralValue, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdExprAsLiteral</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExprAsLiteralMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdExprAsLiteral xTdExprAsLiteral = (TdExprAsLiteral)xP;
            // Expr comes before Alias, and both are required compound children.
            return Factory.CreateTdExprAsLiteralMatcher((PrepareTypeMatcher(xTdExprAsLiteral.Expr, ctxt)), (PrepareTypeMatcher(xTdExprAsLiteral.Alias, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdLiteralNameNExpr</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLiteralNameNExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdLiteralNameNExpr xTdLiteralNameNExpr = (TdLiteralNameNExpr)xP;
            // LiteralValue is prepared as a compound type, while the plain literal node below
            // prepares Literal as an atom.
            return Factory.CreateTdLiteralNameNExprMatcher((PrepareTypeMatcher(xTdLiteralNameNExpr.LiteralValue, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdLiteralNExpr</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLiteralNExprMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdLiteralNExpr xTdLiteralNExpr = (TdLiteralNExpr)xP;
            // Literal is an atom value.
            return Factory.CreateTdLiteralNExprMatcher((PrepareAtomValueMatcher(xTdLiteralNExpr.Literal, ctxt)));
        }
        /// <summary>Prepares a matcher for node type AccordingToXmlSchemaValuePostArgument</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAccordingToXmlSchemaValuePostArgumentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdAccordingToXmlSchemaValuePostArgument xTdAccordingToXmlSchemaValuePostArgument = (TdAccordingToXmlSchemaValuePostArgument)xP;
            // XmlValueExpr is the single required compound child.
            return Factory.CreateTdAccordingToXmlSchemaValuePostArgumentMatcher((PrepareTypeMatcher(xTdAccordingToXmlSchemaValuePostArgument.XmlValueExpr, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdDirectionPostArgument</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDirectionPostArgumentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdDirectionPostArgument xTdDirectionPostArgument = (TdDirectionPostArgument)xP;
            // Direction is a required atom. NullsFirstLast is an optional compound that takes the
            // true flag and is null when absent.
            return Factory.CreateTdDirectionPostArgumentMatcher((PrepareAtomValueMatcher(xTdDirectionPostArgument.Direction, ctxt)), (PrepareOptionTypeMatcher(true, xTdDirectionPostArgument.NullsFirstLast.HasValue ? PrepareTypeMatcher(xTdDirectionPostArgument.NullsFirstLast.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type ElementExpressionPostArgument</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareElementExpressionPostArgumentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdElementExpressionPostArgument xTdElementExpressionPostArgument = (TdElementExpressionPostArgument)xP;
            // ValidElementName is the single required compound child.
            return Factory.CreateTdElementExpressionPostArgumentMatcher((PrepareTypeMatcher(xTdElementExpressionPostArgument.ValidElementName, ctxt)));
        }
        /// <summary>Prepares a matcher for node type UsingNameValuesPostArgument</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUsingNameValuesPostArgumentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdUsingNameValuesPostArgument xTdUsingNameValuesPostArgument = (TdUsingNameValuesPostArgument)xP;
            // UsingNameValues comes before ColExpr. Both are prepared as compound types, and
            // swapping them would still compile.
            return Factory.CreateTdUsingNameValuesPostArgumentMatcher((PrepareTypeMatcher(xTdUsingNameValuesPostArgument.UsingNameValues, ctxt)), (PrepareTypeMatcher(xTdUsingNameValuesPostArgument.ColExpr, ctxt)));
        }
        /// <summary>Prepares a matcher for node type TdWhitespacePostArgument</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareWhitespacePostArgumentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdWhitespacePostArgument xTdWhitespacePostArgument = (TdWhitespacePostArgument)xP;
            return Factory.CreateTdWhitespacePostArgumentMatcher();
        }
        /// <summary>Prepares a matcher for node type TdNamePreArgument</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNamePreArgumentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdNamePreArgument xTdNamePreArgument = (TdNamePreArgument)xP;
            // OptionalName is the only child, so the matcher built from a node without a name
            // wraps null and still carries one argument.
            return Factory.CreateTdNamePreArgumentMatcher((PrepareOptionTypeMatcher(true, xTdNamePreArgument.OptionalName.HasValue ? PrepareTypeMatcher(xTdNamePreArgument.OptionalName.Value, ctxt) : null)));
        }
        /// <summary>Prepares a matcher for node type OnPreArgument</summary>
        /// <param name="xP">The node to match</param>
        /// <param name="ctxt">The current processor context, prepared for the children of xP</param>
public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOnPreArgumentMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
TdOnPreArgument xTdOnPreArgument = (TdOnPreArgument)xP;
            return Factory.CreateTdOnPreArgumentMatcher();
        }
    }
}
