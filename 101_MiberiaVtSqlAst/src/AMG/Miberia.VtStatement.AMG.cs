/*
 * Builds a matcher for each node kind of a SQL syntax tree whose type names start with Vt, inside
 * a partial processor that derives from BaseMatcherProcessor. Each method takes a node typed as
 * ICompound and a prepare context, and casts the node to its concrete kind. It then turns each
 * child into a child matcher and passes them, in field order, to the matching Factory create
 * method. Atom children go through PrepareAtomValueMatcher, compound children through
 * PrepareTypeMatcher, and sequences through PrepareCompoundSequenceTypeMatcher. Optional children
 * are wrapped by PrepareOptionTypeMatcher, which gets null when the option is empty, and one
 * context object is passed down every nested call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;


namespace Miberia.Vt.Sql.Ast.AMG;


[ExcludeFromCodeCoverage]
public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    /// <summary>
    /// Prepares an added table element from five children in a fixed order: optional Column
    /// keyword, optional IfNotExists clause, optional opening parenthesis, the Elements sequence
    /// and optional closing parenthesis. The flag given to PrepareOptionTypeMatcher is false when
    /// the wrapped child is an atom and true when it is a compound, and every method below keeps
    /// this pairing. Example: with no Column and no parentheses but an IfNotExists clause, the
    /// factory receives options (false, null), (true, matcher), (false, null), a sequence matcher
    /// and (false, null). C# evaluates arguments left to right, so children are prepared in field
    /// order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAddTableElementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        // The explicit cast throws InvalidCastException when the node is of another kind, and
        // every method here relies on the same cast; a null node gets through the cast and fails
        // at the first member access instead.
        VtAddTableElement element = (VtAddTableElement)(xP);
        return Factory.CreateVtAddTableElementMatcher(PrepareOptionTypeMatcher(false, element.Column.HasValue
                    ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom /*Miberia::AnsiSql::AST::SqlKeyword*/)element.Column.Value, ctxt)
                    : null), PrepareOptionTypeMatcher(true, element.IfNotExists.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.IfNotExists.Value, ctxt)
                    : null), PrepareOptionTypeMatcher(false, element.Lpar.HasValue
                    ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom /*Miberia::AnsiSql::AST::SqlPunctuator*/)element.Lpar.Value, ctxt)
                    : null), PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)element.Elements, ctxt), PrepareOptionTypeMatcher(false, element.Rpar.HasValue
                        ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom /*Miberia::AnsiSql::AST::SqlPunctuator*/)element.Rpar.Value, ctxt)
                        : null));
    }

    /// <summary>
    /// Prepares a constraint definition in ALTER TABLE from the constraint name compound, the
    /// keyword atom and the characteristics sequence, in that order. No child is optional, so no
    /// option wrapper is used and the factory always gets exactly three matchers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAlterTableConstraintDefinitionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtAlterTableConstraintDefinition element = (VtAlterTableConstraintDefinition)(xP);
        return Factory.CreateVtAlterTableConstraintDefinitionMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.ConstraintName, ctxt), PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)element.Keyword, ctxt), PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)element.Characteristics, ctxt));
    }

    /// <summary>
    /// The single Action child is a compound, so it goes through PrepareTypeMatcher and is never
    /// wrapped as optional.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAlterTableSetMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtAlterTableSet element = (VtAlterTableSet)(xP);
        return Factory.CreateVtAlterTableSetMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.Action, ctxt));
    }

    /// <summary>
    /// Both children are required compounds; the encoding clause comes first and the projections
    /// list second, since the factory takes them by position and a swap would pair each matcher
    /// with the wrong part.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEncodingProjectionsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtEncodingProjections element = (VtEncodingProjections)(xP);
        return Factory.CreateVtEncodingProjectionsMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.EncodingClause, ctxt), PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.ProjectionsList, ctxt));
    }

    /// <summary>
    /// The Integer child is prepared as a compound matcher, not as an atom value, even though its
    /// name suggests a literal.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForceOuterMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtForceOuter element = (VtForceOuter)(xP);
        return Factory.CreateVtForceOuterMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.Integer, ctxt));
    }

    /// <summary>
    /// The Value child is prepared as a compound matcher and is the only input to the resulting
    /// matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMergeoutMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtMergeout element = (VtMergeout)(xP);
        return Factory.CreateVtMergeoutMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.Value, ctxt));
    }

    /// <summary>
    /// The partition clause is required and prepared as a compound, while the Reorganize keyword is
    /// optional and, being an atom, is wrapped with the false flag; when it is absent the factory
    /// gets an option built from (false, null).
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePartitionReorganizeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtPartitionReorganize element = (VtPartitionReorganize)(xP);
        return Factory.CreateVtPartitionReorganizeMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.PartitionClause, ctxt), PrepareOptionTypeMatcher(false, element.Reorganize.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)element.Reorganize.Value, ctxt) : null));
    }

    /// <summary>
    /// This node kind has no children passed on, so the cast does nothing but reject a node of
    /// another kind, and the factory builds the matcher without any child matchers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRemovePartitioningMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtRemovePartitioning element = (VtRemovePartitioning)(xP);
        return Factory.CreateVtRemovePartitioningMatcher();
    }

    /// <summary>
    /// Like the previous method, only the node's kind reaches the matcher; the factory call takes
    /// no arguments.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareReorganizeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtReorganize element = (VtReorganize)(xP);
        return Factory.CreateVtReorganizeMatcher();
    }

    /// <summary>
    /// The Keyword atom is required and prepared by value; the Schema atom is optional and is
    /// wrapped with the false flag, so its absence reaches the factory as an empty option rather
    /// than being left out.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSchemaPrivilegesMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtSchemaPrivileges element = (VtSchemaPrivileges)(xP);
        return Factory.CreateVtSchemaPrivilegesMatcher(PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)element.Keyword, ctxt), PrepareOptionTypeMatcher(false, element.Schema.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)element.Schema.Value, ctxt) : null));
    }

    /// <summary>
    /// The count Value is prepared as a compound and is the only child of this matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetActivePartitionCountMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtSetActivePartitionCount element = (VtSetActivePartitionCount)(xP);
        return Factory.CreateVtSetActivePartitionCountMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.Value, ctxt));
    }

    /// <summary>
    /// Prepares the keyword atom by value, then the expression as a compound, in that order,
    /// matching the factory's parameter positions.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetDropExpressionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtSetDropExpression element = (VtSetDropExpression)(xP);
        return Factory.CreateVtSetDropExpressionMatcher(PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)element.Keyword, ctxt), PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.Expression, ctxt));
    }

    /// <summary>
    /// The schema name is a required compound and the only child, so the matcher is built from one
    /// type matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetSchemaMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtSetSchema element = (VtSetSchema)(xP);
        return Factory.CreateVtSetSchemaMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.SchemaName, ctxt));
    }

    /// <summary>
    /// The Expr child is a sequence and is prepared as a whole by
    /// PrepareCompoundSequenceTypeMatcher; the call is made whatever the sequence's length.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareUsingParametersMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtUsingParameters element = (VtUsingParameters)(xP);
        return Factory.CreateVtUsingParametersMatcher(PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)element.Expr, ctxt));
    }

    /// <summary>
    /// The StartOptions sequence comes first and the optional IfNotExists compound second; an
    /// absent IfNotExists reaches the factory as an option built from (true, null).
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateProcedureStartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtCreateProcedureStart element = (VtCreateProcedureStart)(xP);
        return Factory.CreateVtCreateProcedureStartMatcher(PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)element.StartOptions, ctxt), PrepareOptionTypeMatcher(true, element.IfNotExists.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.IfNotExists.Value, ctxt)
                    : null));
    }

    /// <summary>
    /// All three children are required compounds and are prepared in the order external name,
    /// language name, user name, which is also the factory's parameter order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExternalRoutineBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtExternalRoutineBody element = (VtExternalRoutineBody)(xP);
        return Factory.CreateVtExternalRoutineBodyMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.ExternalName, ctxt), PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.LanguageName, ctxt), PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.UserName, ctxt));
    }

    /// <summary>
    /// The node's only child is optional, so the factory always gets one option matcher: (true,
    /// inner matcher) when the parenthesized expression is present, (true, null) otherwise.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAutoIncrementSequenceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtAutoIncrementSequence element = (VtAutoIncrementSequence)(xP);
        return Factory.CreateVtAutoIncrementSequenceMatcher(PrepareOptionTypeMatcher(true, element.ParenthesizedExpr.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.ParenthesizedExpr.Value, ctxt)
                    : null));
    }

    /// <summary>
    /// The Expr child is a required compound and is the only input to this clause's matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultUsingClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtDefaultUsingClause element = (VtDefaultUsingClause)(xP);
        return Factory.CreateVtDefaultUsingClauseMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.Expr, ctxt));
    }

    /// <summary>
    /// Same shape as the default clause above: one required compound expression, passed to a
    /// different factory method, so the two clause kinds get distinct matchers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetUsingClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtSetUsingClause element = (VtSetUsingClause)(xP);
        return Factory.CreateVtSetUsingClauseMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.Expr, ctxt));
    }

    /// <summary>
    /// The name definition is optional and prepared as a compound when present; the using clause is
    /// required and always prepared, and it comes second in the factory call.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetUsingColumnConstraintMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtSetUsingColumnConstraint element = (VtSetUsingColumnConstraint)(xP);
        return Factory.CreateVtSetUsingColumnConstraintMatcher(PrepareOptionTypeMatcher(true, element.NameDefinition.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound /*Miberia::AnsiSql::AST::SqlConstraintNameDefinition*/)element.NameDefinition.Value, ctxt)
                    : null), PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.UsingClause, ctxt));
    }

    /// <summary>
    /// The single InheritedPrivileges child is required here and prepared as a compound, whereas
    /// other methods below wrap a child of that name as optional.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareInheritedPrivilegesOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtInheritedPrivilegesOption element = (VtInheritedPrivilegesOption)(xP);
        return Factory.CreateVtInheritedPrivilegesOptionMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.InheritedPrivileges, ctxt));
    }

    /// <summary>
    /// The numeric constant is optional; when present it is prepared as a compound matcher and
    /// wrapped with the true flag, otherwise (true, null) is passed.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareKsafeOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtKsafeOption element = (VtKsafeOption)(xP);
        return Factory.CreateVtKsafeOptionMatcher(PrepareOptionTypeMatcher(true, element.NumericConstant.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.NumericConstant.Value, ctxt)
                    : null));
    }

    /// <summary>
    /// The partition expression is required and prepared first; the group-by clause and the active
    /// partition count expression follow as optional compounds, each wrapped with the true flag.
    /// Example: with only the partition expression present, the factory gets one type matcher and
    /// two options built from (true, null).
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePartitionClauseOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtPartitionClauseOption element = (VtPartitionClauseOption)(xP);
        return Factory.CreateVtPartitionClauseOptionMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.PartitionExpr, ctxt), PrepareOptionTypeMatcher(true, element.GroupByClause.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.GroupByClause.Value, ctxt)
                    : null), PrepareOptionTypeMatcher(true, element.ActivePartitionCountExpr.HasValue
                        ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.ActivePartitionCountExpr.Value, ctxt)
                        : null));
    }

    /// <summary>
    /// The segmentation spec is the only child, a required compound.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSegmentationSpecOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtSegmentationSpecOption element = (VtSegmentationSpecOption)(xP);
        return Factory.CreateVtSegmentationSpecOptionMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.SegmentationSpec, ctxt));
    }

    /// <summary>
    /// Two optional atoms, Column and Option_, are each wrapped with the false flag, then the
    /// column definitions sequence is prepared last; both options are passed even when empty.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsCopyColumnsMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtAsCopyColumns element = (VtAsCopyColumns)(xP);
        return Factory.CreateVtAsCopyColumnsMatcher(PrepareOptionTypeMatcher(false, element.Column.HasValue
                    ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)element.Column.Value, ctxt)
                    : null), PrepareOptionTypeMatcher(false, element.Option_.HasValue
                        ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)element.Option_.Value, ctxt)
                        : null), PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)element.ColumnDefinitions, ctxt));
    }

    /// <summary>
    /// The copy column option is optional and comes first; the FromSource sequence is required and
    /// is prepared as a sequence matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsCopyFromMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtAsCopyFrom element = (VtAsCopyFrom)(xP);
        return Factory.CreateVtAsCopyFromMatcher(PrepareOptionTypeMatcher(true, element.CopyColumnOption.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.CopyColumnOption.Value, ctxt)
                    : null), PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)element.FromSource, ctxt));
    }

    /// <summary>
    /// The source is a required compound; the ON option is optional and wrapped with the true flag.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsCopyFromSourceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtAsCopyFromSource element = (VtAsCopyFromSource)(xP);
        return Factory.CreateVtAsCopyFromSourceMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.Source, ctxt), PrepareOptionTypeMatcher(true, element.OnOption.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.OnOption.Value, ctxt)
                    : null));
    }

    /// <summary>
    /// Combines the Managed keyword of the external table start with three options read from the
    /// base table-start view: OrReplace, TableScope and IfNotExists, in that order. Managed is an
    /// atom and gets the false flag; the other three are compounds and get the true flag.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCreateExternalTableStartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtCreateExternalTableStart element = (VtCreateExternalTableStart)(xP);
        // The same object viewed as SqlCreateTableStartBase, so the three members below are read
        // through the base class; if the derived type hides any of them, the base member is the
        // one read.
        Miberia.AnsiSql.AST.SqlCreateTableStartBase tableStart = element;
        return Factory.CreateVtCreateExternalTableStartMatcher(PrepareOptionTypeMatcher(false, element.Managed.HasValue
                    ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)element.Managed.Value, ctxt)
                    : null), PrepareOptionTypeMatcher(true, tableStart.OrReplace.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)tableStart.OrReplace.Value, ctxt) : null), PrepareOptionTypeMatcher(true, tableStart.TableScope.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)tableStart.TableScope.Value, ctxt) : null), PrepareOptionTypeMatcher(true, tableStart.IfNotExists.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)tableStart.IfNotExists.Value, ctxt) : null));
    }

    /// <summary>
    /// The source name is the only child and is prepared as a required compound.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFromSourceOnMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtFromSourceOn element = (VtFromSourceOn)(xP);
        return Factory.CreateVtFromSourceOnMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.SourceName, ctxt));
    }

    /// <summary>
    /// Prepares nine arguments in a fixed order: column name list, inherited privileges, ON COMMIT,
    /// the AS keyword atom, epoch clause, table subquery, data filling option, encoded-by clause
    /// and segmentation spec. Only the table subquery is required and it always sits sixth, and
    /// only the AS keyword gets the false flag. Example: for a plain AS subquery with nothing else,
    /// the factory gets (true, null) three times, (false, AS matcher), (true, null), the subquery
    /// matcher and (true, null) three times.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsSubqueryClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtAsSubqueryClause element = (VtAsSubqueryClause)(xP);
        return Factory.CreateVtAsSubqueryClauseMatcher(PrepareOptionTypeMatcher(true, element.ColumnNameList.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound /*Miberia::AnsiSql::AST::SqlColumnNameList*/)element.ColumnNameList.Value, ctxt)
                    : null), PrepareOptionTypeMatcher(true, element.InheritedPrivileges.HasValue
                        ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.InheritedPrivileges.Value, ctxt)
                        : null), PrepareOptionTypeMatcher(true, element.OnCommit.HasValue
                            ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.OnCommit.Value, ctxt)
                            : null), PrepareOptionTypeMatcher(false, element.Aas.HasValue
                                ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom /*Miberia::AnsiSql::AST::SqlKeyword*/)element.Aas.Value, ctxt)
                                : null), PrepareOptionTypeMatcher(true, element.EpochClause.HasValue
                                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.EpochClause.Value, ctxt)
                                    : null), PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.TableSubquery, ctxt), PrepareOptionTypeMatcher(true, element.WithOrWithoutData.HasValue
                                        ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound /*Miberia::AnsiSql::AST::SqlDataFillingOption*/)element.WithOrWithoutData.Value, ctxt)
                                        : null), PrepareOptionTypeMatcher(true, element.EncodedByClause.HasValue
                                            ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.EncodedByClause.Value, ctxt)
                                            : null), PrepareOptionTypeMatcher(true, element.SegmentationSpec.HasValue
                                                ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.SegmentationSpec.Value, ctxt)
                                                : null));
    }

    /// <summary>
    /// The source table is a required compound, the LIKE clause options are a sequence, and
    /// inherited privileges are optional here and wrapped with the true flag.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLikeTableSourceMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtLikeTableSource element = (VtLikeTableSource)(xP);
        return Factory.CreateVtLikeTableSourceMatcher(PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.SourceTable, ctxt), PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<Zenletia.Common.AST.ICompound>)element.LikeClauseOptions, ctxt), PrepareOptionTypeMatcher(true, element.InheritedPrivileges.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.InheritedPrivileges.Value, ctxt)
                    : null));
    }

    /// <summary>
    /// No children are passed on; the cast only rejects a node of another kind and the factory
    /// builds the matcher with no arguments.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNoProjectionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtNoProjection element = (VtNoProjection)(xP);
        return Factory.CreateVtNoProjectionMatcher();
    }

    /// <summary>
    /// All four children are optional compounds and each is wrapped with the true flag, so a node
    /// with none of them still yields four options, each built from (true, null), in the order
    /// name, encoding, access rank and grouped clause.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareColumnNameDefinitionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
    {
        VtColumnNameDefinition element = (VtColumnNameDefinition)(xP);
        return Factory.CreateVtColumnNameDefinitionMatcher(PrepareOptionTypeMatcher(true, element.Name.HasValue
                    ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.Name.Value, ctxt)
                    : null), PrepareOptionTypeMatcher(true, element.EncodingClause.HasValue
                        ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.EncodingClause.Value, ctxt)
                        : null), PrepareOptionTypeMatcher(true, element.AccessrankClause.HasValue
                            ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.AccessrankClause.Value, ctxt)
                            : null), PrepareOptionTypeMatcher(true, element.GroupedClause.HasValue
                                ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)element.GroupedClause.Value, ctxt)
                                : null));
    }
}
