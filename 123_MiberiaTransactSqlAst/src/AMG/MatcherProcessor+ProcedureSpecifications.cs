/*
 * Turns Transact-SQL AST nodes for procedure parameters, procedure options, column options and
 * constraints, index options and table storage options into matchers. Each handler takes a generic
 * ICompound and casts it to the one concrete node type it serves. It then prepares a matcher for
 * every child field through the shared PrepareTypeMatcher, PrepareAtomValueMatcher,
 * PrepareOptionTypeMatcher and PrepareCompoundSequenceTypeMatcher helpers and passes them to the
 * matching Factory method in the node's field order. The same prepare context flows unchanged into
 * every child call, so nested nodes are prepared recursively under one context. Handlers are
 * virtual, so a derived processor can replace the handling of a single node kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG;

// Handlers for TSqlProcedureParameter, procedure option nodes and
// column-related and table-related Transact-SQL AST nodes.
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Builds the parameter matcher from eight child matchers in a fixed order. The Factory takes
    /// them by position, so reordering the arguments would pair matchers with the wrong fields.
    /// Each optional field is tested with HasValue: when it is present its inner matcher is
    /// prepared, otherwise null goes into PrepareOptionTypeMatcher. Throughout this file that flag
    /// is true when the inner matcher comes from PrepareTypeMatcher and false when it comes from
    /// PrepareAtomValueMatcher, as with Name (true) and Aas (false) here. C# evaluates the
    /// arguments left to right, so the children are prepared in declaration order.
    /// </summary>
    public virtual IMatcher PrepareProcedureParameterMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException for any other node type, so callers must route only
        // TSqlProcedureParameter nodes here. A null xP passes the cast and then fails on the first
        // field access.
        var n = (TSqlProcedureParameter)xP;
        return Factory.CreateTSqlProcedureParameterMatcher(
            PrepareOptionTypeMatcher(true, n.Name.HasValue ? PrepareTypeMatcher(n.Name.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, n.Aas.HasValue ? PrepareAtomValueMatcher(n.Aas.Value, ctxt) : null),
            PrepareTypeMatcher(n.DataType, ctxt),
            PrepareOptionTypeMatcher(false, n.Varying.HasValue ? PrepareAtomValueMatcher(n.Varying.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.Default.HasValue ? PrepareTypeMatcher(n.Default.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.NullClause.HasValue ? PrepareTypeMatcher(n.NullClause.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, n.OutOrOutput.HasValue ? PrepareAtomValueMatcher(n.OutOrOutput.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, n.Readonly.HasValue ? PrepareAtomValueMatcher(n.Readonly.Value, ctxt) : null));
    }

    /// <summary>
    /// A recompile option has no children, so its matcher is created without arguments and ctxt is
    /// not used.
    /// </summary>
    public virtual IMatcher PrepareRecompileOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        // The result is discarded, but the cast still makes a node of the wrong type throw before
        // a matcher is built. A null xP passes this check.
        _ = (TSqlRecompileOption)xP;
        return Factory.CreateTSqlRecompileOptionMatcher();
    }

    public virtual IMatcher PrepareSchemaBindingOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        // The same type check as the recompile handler, for a childless schema-binding option.
        _ = (TSqlSchemaBindingOption)xP;
        return Factory.CreateTSqlSchemaBindingOptionMatcher();
    }

    /// <summary>
    /// The procedure options form a sequence, so they are prepared as one sequence matcher rather
    /// than one matcher per item.
    /// </summary>
    public virtual IMatcher PrepareWithProcedureOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlWithProcedureOption)xP;
        return Factory.CreateTSqlWithProcedureOptionMatcher(
            PrepareCompoundSequenceTypeMatcher(n.ProcedureOption, ctxt));
    }

    /// <summary>
    /// The single required child is the computed-column expression, prepared as a compound.
    /// </summary>
    public virtual IMatcher PrepareAsExpressionColumnOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlAsExpressionColumnOption)xP;
        return Factory.CreateTSqlAsExpressionColumnOptionMatcher(
            PrepareTypeMatcher(n.ComputedColumnExpr, ctxt));
    }

    /// <summary>
    /// All three fields are optional here, even Body. A constraint node with none present still
    /// yields a matcher with three null-backed optional children.
    /// </summary>
    public virtual IMatcher PrepareCheckColumnConstraintMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlCheckColumnConstraint)xP;
        return Factory.CreateTSqlCheckColumnConstraintMatcher(
            PrepareOptionTypeMatcher(true, n.NameDefinition.HasValue ? PrepareTypeMatcher(n.NameDefinition.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.NotForReplication.HasValue ? PrepareTypeMatcher(n.NotForReplication.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.Body.HasValue ? PrepareTypeMatcher(n.Body.Value, ctxt) : null));
    }

    /// <summary>
    /// Three required compound children with no optional parts, so every field is always prepared.
    /// </summary>
    public virtual IMatcher PrepareColumnEncryptedOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlColumnEncryptedOption)xP;
        return Factory.CreateTSqlColumnEncryptedOptionMatcher(
            PrepareTypeMatcher(n.ColumnEquals, ctxt),
            PrepareTypeMatcher(n.EncryptionEquals, ctxt),
            PrepareTypeMatcher(n.AlgorithmEquals, ctxt));
    }

    /// <summary>
    /// IndexName is required and the remaining four fields are optional compounds. Each is tested
    /// separately, so any mix of present and absent fields is carried through.
    /// </summary>
    public virtual IMatcher PrepareColumnIndexMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlColumnIndex)xP;
        return Factory.CreateTSqlColumnIndexMatcher(
            PrepareTypeMatcher(n.IndexName, ctxt),
            PrepareOptionTypeMatcher(true, n.Keyword.HasValue ? PrepareTypeMatcher(n.Keyword.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.WithIndex.HasValue ? PrepareTypeMatcher(n.WithIndex.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.Value.HasValue ? PrepareTypeMatcher(n.Value.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.FileStreamNode.HasValue ? PrepareTypeMatcher(n.FileStreamNode.Value, ctxt) : null));
    }

    /// <summary>
    /// Mixes token and node children. With, Lpar, Function, Equal and Rpar are atoms flagged false,
    /// and MaskFunction is a compound flagged true. For example, a node where only MaskFunction is
    /// set produces five optional matchers built from null and one that wraps a type matcher.
    /// </summary>
    public virtual IMatcher PrepareColumnMaskedOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlColumnMaskedOption)xP;
        return Factory.CreateTSqlColumnMaskedOptionMatcher(
            PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, n.Lpar.HasValue ? PrepareAtomValueMatcher(n.Lpar.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, n.Function.HasValue ? PrepareAtomValueMatcher(n.Function.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, n.Equal.HasValue ? PrepareAtomValueMatcher(n.Equal.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.MaskFunction.HasValue ? PrepareTypeMatcher(n.MaskFunction.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, n.Rpar.HasValue ? PrepareAtomValueMatcher(n.Rpar.Value, ctxt) : null));
    }

    /// <summary>
    /// Wraps the single keyword atom with no optional parts.
    /// </summary>
    public virtual IMatcher PrepareColumnOptionKeywordMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlColumnOptionKeyword)xP;
        return Factory.CreateTSqlColumnOptionKeywordMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt));
    }

    /// <summary>
    /// The compression keyword is a required atom, and the partition range is an optional compound.
    /// </summary>
    public virtual IMatcher PrepareDataCompressionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlDataCompression)xP;
        return Factory.CreateTSqlDataCompressionMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt),
            PrepareOptionTypeMatcher(true, n.OnPartitions.HasValue ? PrepareTypeMatcher(n.OnPartitions.Value, ctxt) : null));
    }

    /// <summary>
    /// The encryption type is carried only as a keyword atom.
    /// </summary>
    public virtual IMatcher PrepareEncryptionTypeEqualsMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlEncryptionTypeEquals)xP;
        return Factory.CreateTSqlEncryptionTypeEqualsMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt));
    }

    /// <summary>
    /// The filestream value is a required compound child.
    /// </summary>
    public virtual IMatcher PrepareFileStreamOnMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlFileStreamOn)xP;
        return Factory.CreateTSqlFileStreamOnMatcher(
            PrepareTypeMatcher(n.FilestreamValue, ctxt));
    }

    /// <summary>
    /// The fill factor value is a required compound child.
    /// </summary>
    public virtual IMatcher PrepareFillFactorMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlFillFactor)xP;
        return Factory.CreateTSqlFillFactorMatcher(
            PrepareTypeMatcher(n.FillfactorValue, ctxt));
    }

    /// <summary>
    /// The keyword is required, and Hidden is an optional atom, so it gets the false flag.
    /// </summary>
    public virtual IMatcher PrepareGeneratedAsRowMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlGeneratedAsRow)xP;
        return Factory.CreateTSqlGeneratedAsRowMatcher(
            PrepareAtomValueMatcher(n.Keyword, ctxt),
            PrepareOptionTypeMatcher(false, n.Hidden.HasValue ? PrepareAtomValueMatcher(n.Hidden.Value, ctxt) : null));
    }

    /// <summary>
    /// Delay is a required compound, and the trailing Minutes token is optional and prepared as an
    /// atom.
    /// </summary>
    public virtual IMatcher PrepareIndexOptionCompressionDelayMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlIndexOptionCompressionDelay)xP;
        return Factory.CreateTSqlIndexOptionCompressionDelayMatcher(
            PrepareTypeMatcher(n.Delay, ctxt),
            PrepareOptionTypeMatcher(false, n.Minutes.HasValue ? PrepareAtomValueMatcher(n.Minutes.Value, ctxt) : null));
    }

    /// <summary>
    /// The nested data-compression node is prepared as a compound child.
    /// </summary>
    public virtual IMatcher PrepareIndexOptionDataCompressionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlIndexOptionDataCompression)xP;
        return Factory.CreateTSqlIndexOptionDataCompressionMatcher(
            PrepareTypeMatcher(n.DataCompression, ctxt));
    }

    /// <summary>
    /// The Fillfactor child is prepared as a compound here, unlike keyword-only options.
    /// </summary>
    public virtual IMatcher PrepareIndexOptionFillfactorMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlIndexOptionFillfactor)xP;
        return Factory.CreateTSqlIndexOptionFillfactorMatcher(
            PrepareTypeMatcher(n.Fillfactor, ctxt));
    }

    /// <summary>
    /// The option name is prepared as a compound, but the on/off keyword is prepared as an atom.
    /// The two arguments use different preparers and must keep this order.
    /// </summary>
    public virtual IMatcher PrepareIndexOptionOnOffMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlIndexOptionOnOff)xP;
        return Factory.CreateTSqlIndexOptionOnOffMatcher(
            PrepareTypeMatcher(n.IndexOption, ctxt),
            PrepareAtomValueMatcher(n.KeywordOnOff, ctxt));
    }

    /// <summary>
    /// Both the option name and its value are required compound children.
    /// </summary>
    public virtual IMatcher PrepareIndexOptionValueMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlIndexOptionValue)xP;
        return Factory.CreateTSqlIndexOptionValueMatcher(
            PrepareTypeMatcher(n.IndexOption, ctxt),
            PrepareTypeMatcher(n.Value, ctxt));
    }

    /// <summary>
    /// Pairs one option name with a sequence of values, so a list of any length is matched by one
    /// sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareIndexOptionValueListMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlIndexOptionValueList)xP;
        return Factory.CreateTSqlIndexOptionValueListMatcher(
            PrepareTypeMatcher(n.IndexOption, ctxt),
            PrepareCompoundSequenceTypeMatcher(n.Values, ctxt));
    }

    /// <summary>
    /// The XML compression setting is a nested compound child.
    /// </summary>
    public virtual IMatcher PrepareIndexOptionXMLCompressionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlIndexOptionXMLCompression)xP;
        return Factory.CreateTSqlIndexOptionXMLCompressionMatcher(
            PrepareTypeMatcher(n.XMLCompression, ctxt));
    }

    /// <summary>
    /// The parallelism degree is the only child and is required.
    /// </summary>
    public virtual IMatcher PrepareMaxdopIndexOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlMaxdopIndexOption)xP;
        return Factory.CreateTSqlMaxdopIndexOptionMatcher(
            PrepareTypeMatcher(n.ParallelismDegree, ctxt));
    }

    /// <summary>
    /// Same shape as the compression delay handler: a required Time compound followed by an
    /// optional Minutes atom.
    /// </summary>
    public virtual IMatcher PrepareMaxDurationOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlMaxDurationOption)xP;
        return Factory.CreateTSqlMaxDurationOptionMatcher(
            PrepareTypeMatcher(n.Time, ctxt),
            PrepareOptionTypeMatcher(false, n.Minutes.HasValue ? PrepareAtomValueMatcher(n.Minutes.Value, ctxt) : null));
    }

    /// <summary>
    /// The move target is a single required compound.
    /// </summary>
    public virtual IMatcher PrepareMoveToIndexOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlMoveToIndexOption)xP;
        return Factory.CreateTSqlMoveToIndexOptionMatcher(
            PrepareTypeMatcher(n.Target, ctxt));
    }

    /// <summary>
    /// A childless option, handled the same way as the recompile option.
    /// </summary>
    public virtual IMatcher PrepareNotForReplicationOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        _ = (TSqlNotForReplicationOption)xP;
        return Factory.CreateTSqlNotForReplicationOptionMatcher();
    }

    /// <summary>
    /// The file group or default choice is held in one compound child.
    /// </summary>
    public virtual IMatcher PrepareOnFileGroupDefaultMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlOnFileGroupDefault)xP;
        return Factory.CreateTSqlOnFileGroupDefaultMatcher(
            PrepareTypeMatcher(n.FileGroupOrDefault, ctxt));
    }

    /// <summary>
    /// OnOff is a required atom. The parentheses are optional atoms around an optional
    /// WaitAtLowPriority compound. Each is tested independently, so a node with parentheses but no
    /// inner option is still matched field by field.
    /// </summary>
    public virtual IMatcher PrepareOnlineIndexOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlOnlineIndexOption)xP;
        return Factory.CreateTSqlOnlineIndexOptionMatcher(
            PrepareAtomValueMatcher(n.OnOff, ctxt),
            PrepareOptionTypeMatcher(false, n.Lpar.HasValue ? PrepareAtomValueMatcher(n.Lpar.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.WaitAtLowPriority.HasValue ? PrepareTypeMatcher(n.WaitAtLowPriority.Value, ctxt) : null),
            PrepareOptionTypeMatcher(false, n.Rpar.HasValue ? PrepareAtomValueMatcher(n.Rpar.Value, ctxt) : null));
    }

    /// <summary>
    /// The partition values form a sequence and are prepared as one sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareOnPartitionsMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlOnPartitions)xP;
        return Factory.CreateTSqlOnPartitionsMatcher(
            PrepareCompoundSequenceTypeMatcher(n.PartitionsValue, ctxt));
    }

    /// <summary>
    /// Both the schema name and the partitioning column are required compound children.
    /// </summary>
    public virtual IMatcher PrepareOnPartitionSchemaMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlOnPartitionSchema)xP;
        return Factory.CreateTSqlOnPartitionSchemaMatcher(
            PrepareTypeMatcher(n.PartitionSchemaName, ctxt),
            PrepareTypeMatcher(n.PartitionColumnName, ctxt));
    }

    /// <summary>
    /// Only the first expression is required. The To token (an atom) and the second expression (a
    /// compound) are optional and tested separately, so a single partition number and a range both
    /// fit this node.
    /// </summary>
    public virtual IMatcher PreparePartitionsItemMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlPartitionsItem)xP;
        return Factory.CreateTSqlPartitionsItemMatcher(
            PrepareTypeMatcher(n.PartitionExpr, ctxt),
            PrepareOptionTypeMatcher(false, n.To.HasValue ? PrepareAtomValueMatcher(n.To.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.PartitionExpr2.HasValue ? PrepareTypeMatcher(n.PartitionExpr2.Value, ctxt) : null));
    }

    /// <summary>
    /// The only child is an optional not-null clause. Without one the matcher still gets a
    /// null-backed optional child.
    /// </summary>
    public virtual IMatcher PreparePersistedColumnOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlPersistedColumnOption)xP;
        return Factory.CreateTSqlPersistedColumnOptionMatcher(
            PrepareOptionTypeMatcher(true, n.NotNullClause.HasValue ? PrepareTypeMatcher(n.NotNullClause.Value, ctxt) : null));
    }

    /// <summary>
    /// Unique is the only required field. The name, keyword, WITH part, value and column list are
    /// optional compounds, each prepared only when present.
    /// </summary>
    public virtual IMatcher PrepareUniqueColumnConstraintMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlUniqueColumnConstraint)xP;
        return Factory.CreateTSqlUniqueColumnConstraintMatcher(
            PrepareOptionTypeMatcher(true, n.NameDefinition.HasValue ? PrepareTypeMatcher(n.NameDefinition.Value, ctxt) : null),
            PrepareTypeMatcher(n.Unique, ctxt),
            PrepareOptionTypeMatcher(true, n.Keyword.HasValue ? PrepareTypeMatcher(n.Keyword.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.WithNode.HasValue ? PrepareTypeMatcher(n.WithNode.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.Value.HasValue ? PrepareTypeMatcher(n.Value.Value, ctxt) : null),
            PrepareOptionTypeMatcher(true, n.ColumnNameList.HasValue ? PrepareTypeMatcher(n.ColumnNameList.Value, ctxt) : null));
    }

    /// <summary>
    /// Only the constraint name is optional. Unique and HashClause are always prepared.
    /// </summary>
    public virtual IMatcher PrepareUniqueIndexColumnConstraintMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlUniqueIndexColumnConstraint)xP;
        return Factory.CreateTSqlUniqueIndexColumnConstraintMatcher(
            PrepareOptionTypeMatcher(true, n.NameDefinition.HasValue ? PrepareTypeMatcher(n.NameDefinition.Value, ctxt) : null),
            PrepareTypeMatcher(n.Unique, ctxt),
            PrepareTypeMatcher(n.HashClause, ctxt));
    }

    /// <summary>
    /// The fill factor value is a required compound child.
    /// </summary>
    public virtual IMatcher PrepareWithFillFactorMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlWithFillFactor)xP;
        return Factory.CreateTSqlWithFillFactorMatcher(
            PrepareTypeMatcher(n.Fillfactor, ctxt));
    }

    /// <summary>
    /// The index options form a sequence and are prepared as one sequence matcher.
    /// </summary>
    public virtual IMatcher PrepareWithIndexOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlWithIndexOption)xP;
        return Factory.CreateTSqlWithIndexOptionMatcher(
            PrepareCompoundSequenceTypeMatcher(n.IndexOption, ctxt));
    }

    /// <summary>
    /// Same pattern as data compression: an on/off atom plus an optional partition range compound.
    /// </summary>
    public virtual IMatcher PrepareXMLCompressionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlXMLCompression)xP;
        return Factory.CreateTSqlXMLCompressionMatcher(
            PrepareAtomValueMatcher(n.OnOff, ctxt),
            PrepareOptionTypeMatcher(true, n.OnPartitions.HasValue ? PrepareTypeMatcher(n.OnPartitions.Value, ctxt) : null));
    }

    /// <summary>
    /// The column set name is the only child.
    /// </summary>
    public virtual IMatcher PrepareColumnSetDefinitionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlColumnSetDefinition)xP;
        return Factory.CreateTSqlColumnSetDefinitionMatcher(
            PrepareTypeMatcher(n.ColumnSetName, ctxt));
    }

    /// <summary>
    /// Wraps the nested filestream-on node as a required compound child.
    /// </summary>
    public virtual IMatcher PrepareFileStreamOnOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlFileStreamOnOption)xP;
        return Factory.CreateTSqlFileStreamOnOptionMatcher(
            PrepareTypeMatcher(n.FileStreamOn, ctxt));
    }

    /// <summary>
    /// Same single-child shape as the on-file-group handler.
    /// </summary>
    public virtual IMatcher PrepareTextImageOnMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlTextImageOn)xP;
        return Factory.CreateTSqlTextImageOnMatcher(
            PrepareTypeMatcher(n.FileGroupOrDefault, ctxt));
    }

    /// <summary>
    /// The table options form a sequence and are prepared as one sequence matcher, so a WITH clause
    /// holding any number of options produces one child matcher.
    /// </summary>
    public virtual IMatcher PrepareWithTableOptionMatcher(
        ICompound xP, IPrepareContext ctxt)
    {
        var n = (TSqlWithTableOption)xP;
        return Factory.CreateTSqlWithTableOptionMatcher(
            PrepareCompoundSequenceTypeMatcher(n.TableOption, ctxt));
    }
}
