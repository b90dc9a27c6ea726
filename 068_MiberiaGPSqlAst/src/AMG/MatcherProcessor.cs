/*
 * Turns each GP SQL syntax node into a matcher. Every method casts the incoming ICompound to one
 * concrete node type and prepares a child matcher for each field. The matchers go, in field order,
 * to the matching Factory.CreateGP...Matcher call. Node fields go through PrepareTypeMatcher, atom
 * values through PrepareAtomValueMatcher and sequences through PrepareCompoundSequenceTypeMatcher.
 * Optional fields are wrapped by PrepareOptionTypeMatcher and two-way choices by
 * PrepareChoiceTypeMatcher. The same IPrepareContext is handed to every nested call that takes
 * one, and each method is virtual, so a derived class can override the matcher for a single node
 * type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast.AMG;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public abstract partial class MatcherProcessor : BaseMatcherProcessor {

    public virtual IMatcher PrepareAlterExternalTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The explicit cast throws InvalidCastException when the compound is not a
        // GPAlterExternalTable, and every method here starts with such a cast. The caller must
        // therefore pick the method that matches the node's concrete type.
        GPAlterExternalTable node = (GPAlterExternalTable)xP;
        // TableName is a single node, while AlterTableAction is a sequence and gets a sequence
        // matcher. C# evaluates arguments left to right, so the two child matchers are prepared in
        // that order.
        return Factory.CreateGPAlterExternalTableMatcher(PrepareTypeMatcher(node.TableName, ctxt), PrepareCompoundSequenceTypeMatcher(node.AlterTableAction, ctxt));
    }
    public virtual IMatcher PrepareAlterPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPAlterPartition node = (GPAlterPartition)xP;
        // The node's only child is the sequence SeqValue, which is prepared as one sequence
        // matcher.
        return Factory.CreateGPAlterPartitionMatcher(PrepareCompoundSequenceTypeMatcher(node.SeqValue, ctxt));
    }
    public virtual IMatcher PrepareAlterPartitionChoiceValueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPAlterPartitionChoiceValue node = (GPAlterPartitionChoiceValue)xP;
        // Kind is passed as an int together with a matcher for the active branch only. Kind 1
        // prepares Value1, and any other Kind, for example 2, prepares Value2. The branch that is
        // not selected is never read.
        return Factory.CreateGPAlterPartitionChoiceValueMatcher(PrepareChoiceTypeMatcher((int)node.Value.Kind, ((node.Value.Kind == 1) ? PrepareTypeMatcher(node.Value.Value1, ctxt) : PrepareTypeMatcher(node.Value.Value2, ctxt))));
    }
    public virtual IMatcher PrepareAlterProtocolMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPAlterProtocol node = (GPAlterProtocol)xP;
        return Factory.CreateGPAlterProtocolMatcher(PrepareTypeMatcher(node.Name, ctxt), PrepareTypeMatcher(node.Action, ctxt));
    }
    public virtual IMatcher PrepareAlterTableAlterPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPAlterTableAlterPartition node = (GPAlterTableAlterPartition)xP;
        // An optional node-valued field is wrapped with the flag true. When AlterPartition has no
        // value, the inner matcher is null, but the option matcher is still built, so the factory
        // always receives an argument in that position.
        return Factory.CreateGPAlterTableAlterPartitionMatcher(PrepareOptionTypeMatcher(true, ((node.AlterPartition.HasValue) ? PrepareTypeMatcher(node.AlterPartition.Value, ctxt) : null)), PrepareTypeMatcher(node.Action, ctxt));
    }
    public virtual IMatcher PrepareAlterTableSetEncodingMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPAlterTableSetEncoding node = (GPAlterTableSetEncoding)xP;
        // Default is an optional atom, so its inner matcher comes from PrepareAtomValueMatcher.
        // Across this class, atom-valued options take the flag false and node-valued ones take
        // true. An absent Default gives PrepareOptionTypeMatcher(false, null).
        return Factory.CreateGPAlterTableSetEncodingMatcher(PrepareOptionTypeMatcher(false, ((node.Default.HasValue) ? PrepareAtomValueMatcher(node.Default.Value, ctxt) : null)), PrepareTypeMatcher(node.Encoding, ctxt));
    }
    public virtual IMatcher PrepareAlterTableSetWithMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPAlterTableSetWith node = (GPAlterTableSetWith)xP;
        // WithClause and Distributed are checked independently. Each of the four present or absent
        // combinations yields two option matchers, with a null inner matcher wherever a field is
        // missing.
        return Factory.CreateGPAlterTableSetWithMatcher(PrepareOptionTypeMatcher(true, ((node.WithClause.HasValue) ? PrepareTypeMatcher(node.WithClause.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.Distributed.HasValue) ? PrepareTypeMatcher(node.Distributed.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareAddPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPAddPartition node = (GPAddPartition)xP;
        // The four optional fields go in the order Default, Name, PartitionElement,
        // SubpartitionSpec. Only Default is an atom and takes false; the others take true.
        return Factory.CreateGPAddPartitionMatcher(PrepareOptionTypeMatcher(false, ((node.Default.HasValue) ? PrepareAtomValueMatcher(node.Default.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.Name.HasValue) ? PrepareTypeMatcher(node.Name.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.PartitionElement.HasValue) ? PrepareTypeMatcher(node.PartitionElement.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.SubpartitionSpec.HasValue) ? PrepareTypeMatcher(node.SubpartitionSpec.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareAlterDefaultPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPAlterDefaultPartition node = (GPAlterDefaultPartition)xP;
        // No child matchers are prepared and the factory call takes no arguments, so the result
        // depends only on the compound passing the cast.
        return Factory.CreateGPAlterDefaultPartitionMatcher();
    }
    public virtual IMatcher PrepareDropPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPDropPartition node = (GPDropPartition)xP;
        // The argument order is Default, IfExists, Value, Cascade. Default and Cascade are atoms
        // with flag false, and IfExists and Value are nodes with flag true. Swapping two arguments
        // of the same type would still compile but would pair fields with the wrong factory
        // parameters.
        return Factory.CreateGPDropPartitionMatcher(PrepareOptionTypeMatcher(false, ((node.Default.HasValue) ? PrepareAtomValueMatcher(node.Default.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.IfExists.HasValue) ? PrepareTypeMatcher(node.IfExists.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.Value.HasValue) ? PrepareTypeMatcher(node.Value.Value, ctxt) : null)), PrepareOptionTypeMatcher(false, ((node.Cascade.HasValue) ? PrepareAtomValueMatcher(node.Cascade.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareExchangePartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExchangePartition node = (GPExchangePartition)xP;
        // TableName is the only required field and sits third, between the optional Value and
        // WithWithout matchers.
        return Factory.CreateGPExchangePartitionMatcher(PrepareOptionTypeMatcher(false, ((node.Default.HasValue) ? PrepareAtomValueMatcher(node.Default.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.Value.HasValue) ? PrepareTypeMatcher(node.Value.Value, ctxt) : null)), PrepareTypeMatcher(node.TableName, ctxt), PrepareOptionTypeMatcher(true, ((node.WithWithout.HasValue) ? PrepareTypeMatcher(node.WithWithout.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareRenamePartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPRenamePartition node = (GPRenamePartition)xP;
        // NewName is required, while Default and Value are optional. A rename with neither set
        // still yields two option matchers with null inner matchers, followed by the NewName
        // matcher.
        return Factory.CreateGPRenamePartitionMatcher(PrepareOptionTypeMatcher(false, ((node.Default.HasValue) ? PrepareAtomValueMatcher(node.Default.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.Value.HasValue) ? PrepareTypeMatcher(node.Value.Value, ctxt) : null)), PrepareTypeMatcher(node.NewName, ctxt));
    }
    public virtual IMatcher PrepareSetSubpartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPSetSubpartition node = (GPSetSubpartition)xP;
        // SubpartitionSpec is required here and passed without an option wrapper, unlike the
        // same-named optional field in PrepareAddPartitionMatcher.
        return Factory.CreateGPSetSubpartitionMatcher(PrepareTypeMatcher(node.SubpartitionSpec, ctxt));
    }
    public virtual IMatcher PrepareSplitDefaultPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPSplitDefaultPartition node = (GPSplitDefaultPartition)xP;
        // At, Start, End and IntoPartition are all optional nodes and are checked one by one, so
        // any subset of them may be present.
        return Factory.CreateGPSplitDefaultPartitionMatcher(PrepareOptionTypeMatcher(true, ((node.At.HasValue) ? PrepareTypeMatcher(node.At.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.Start.HasValue) ? PrepareTypeMatcher(node.Start.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.End.HasValue) ? PrepareTypeMatcher(node.End.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.IntoPartition.HasValue) ? PrepareTypeMatcher(node.IntoPartition.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareSplitPartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPSplitPartition node = (GPSplitPartition)xP;
        // Value and AtValue are required nodes. Only IntoPartition is optional.
        return Factory.CreateGPSplitPartitionMatcher(PrepareTypeMatcher(node.Value, ctxt), PrepareTypeMatcher(node.AtValue, ctxt), PrepareOptionTypeMatcher(true, ((node.IntoPartition.HasValue) ? PrepareTypeMatcher(node.IntoPartition.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareTruncatePartitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPTruncatePartition node = (GPTruncatePartition)xP;
        // The leading Default/Value pair is built exactly as in the drop, exchange and rename
        // partition matchers.
        return Factory.CreateGPTruncatePartitionMatcher(PrepareOptionTypeMatcher(false, ((node.Default.HasValue) ? PrepareAtomValueMatcher(node.Default.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.Value.HasValue) ? PrepareTypeMatcher(node.Value.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareAnalyzeRootPartitionOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPAnalyzeRootPartitionOption node = (GPAnalyzeRootPartitionOption)xP;
        // The choice and the option are independent. Kind 1 prepares Value1 as an atom, and any
        // other Kind prepares Value2 as a node. Columns becomes an option matcher with the flag
        // true, holding null when absent.
        return Factory.CreateGPAnalyzeRootPartitionOptionMatcher(PrepareChoiceTypeMatcher((int)node.AllOrName.Kind, ((node.AllOrName.Kind == 1) ? PrepareAtomValueMatcher(node.AllOrName.Value1, ctxt) : PrepareTypeMatcher(node.AllOrName.Value2, ctxt))), PrepareOptionTypeMatcher(true, ((node.Columns.HasValue) ? PrepareTypeMatcher(node.Columns.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareCommentOnResourceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPCommentOnResource node = (GPCommentOnResource)xP;
        // Keyword is read as an atom value and ObjectName as a node, so the two go through
        // different helpers.
        return Factory.CreateGPCommentOnResourceMatcher(PrepareAtomValueMatcher(node.Keyword, ctxt), PrepareTypeMatcher(node.ObjectName, ctxt));
    }
    public virtual IMatcher PrepareCopyWithIgnoreExternalMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPCopyWithIgnoreExternal node = (GPCopyWithIgnoreExternal)xP;
        // As with the other argument-free factory calls in this class, no field of the node is
        // read after the cast.
        return Factory.CreateGPCopyWithIgnoreExternalMatcher();
    }
    public virtual IMatcher PrepareCopyWithOidsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPCopyWithOids node = (GPCopyWithOids)xP;
        // An absent Value yields PrepareOptionTypeMatcher(true, null).
        return Factory.CreateGPCopyWithOidsMatcher(PrepareOptionTypeMatcher(true, ((node.Value.HasValue) ? PrepareTypeMatcher(node.Value.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareCopyNewLineOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPCopyNewLineOption node = (GPCopyNewLineOption)xP;
        // Aas is an optional atom and Value an optional node. For a node with only Value set, the
        // arguments are PrepareOptionTypeMatcher(false, null) and then
        // PrepareOptionTypeMatcher(true, matcher for Value).
        return Factory.CreateGPCopyNewLineOptionMatcher(PrepareOptionTypeMatcher(false, ((node.Aas.HasValue) ? PrepareAtomValueMatcher(node.Aas.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((node.Value.HasValue) ? PrepareTypeMatcher(node.Value.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareCopyOnSegmentOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPCopyOnSegmentOption node = (GPCopyOnSegmentOption)xP;
        return Factory.CreateGPCopyOnSegmentOptionMatcher();
    }
    public virtual IMatcher PrepareDescribeFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPDescribeFunction node = (GPDescribeFunction)xP;
        return Factory.CreateGPDescribeFunctionMatcher(PrepareTypeMatcher(node.DescribeFunctionName, ctxt));
    }
    public virtual IMatcher PrepareExecuteOnAllSegmentsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExecuteOnAllSegments node = (GPExecuteOnAllSegments)xP;
        return Factory.CreateGPExecuteOnAllSegmentsMatcher();
    }
    public virtual IMatcher PrepareExecuteOnOptionsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExecuteOnOptions node = (GPExecuteOnOptions)xP;
        // ExecuteOptions is prepared as an atom value rather than a node.
        return Factory.CreateGPExecuteOnOptionsMatcher(PrepareAtomValueMatcher(node.ExecuteOptions, ctxt));
    }
    public virtual IMatcher PrepareWithDescribeFunctionClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPWithDescribeFunctionClause node = (GPWithDescribeFunctionClause)xP;
        // DescribeFunction is a sequence, so it becomes one sequence matcher.
        return Factory.CreateGPWithDescribeFunctionClauseMatcher(PrepareCompoundSequenceTypeMatcher(node.DescribeFunction, ctxt));
    }
    public virtual IMatcher PrepareExecuteLocationAllMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExecuteLocationAll node = (GPExecuteLocationAll)xP;
        return Factory.CreateGPExecuteLocationAllMatcher();
    }
    public virtual IMatcher PrepareExecuteLocationHostMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExecuteLocationHost node = (GPExecuteLocationHost)xP;
        // SegmentHostName is optional; when it is missing, the option matcher wraps null.
        return Factory.CreateGPExecuteLocationHostMatcher(PrepareOptionTypeMatcher(true, ((node.SegmentHostName.HasValue) ? PrepareTypeMatcher(node.SegmentHostName.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareExecuteLocationMasterMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExecuteLocationMaster node = (GPExecuteLocationMaster)xP;
        return Factory.CreateGPExecuteLocationMasterMatcher();
    }
    public virtual IMatcher PrepareExecuteLocationNumberSegmentsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExecuteLocationNumberSegments node = (GPExecuteLocationNumberSegments)xP;
        // NumberSegments is an atom value, so it goes through PrepareAtomValueMatcher.
        return Factory.CreateGPExecuteLocationNumberSegmentsMatcher(PrepareAtomValueMatcher(node.NumberSegments, ctxt));
    }
    public virtual IMatcher PrepareExecuteLocationSegmentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExecuteLocationSegment node = (GPExecuteLocationSegment)xP;
        // SegmentId is likewise an atom value and goes through PrepareAtomValueMatcher rather than
        // PrepareTypeMatcher.
        return Factory.CreateGPExecuteLocationSegmentMatcher(PrepareAtomValueMatcher(node.SegmentId, ctxt));
    }
    public virtual IMatcher PrepareExternalTableOnOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExternalTableOnOption node = (GPExternalTableOnOption)xP;
        return Factory.CreateGPExternalTableOnOptionMatcher(PrepareTypeMatcher(node.ExecuteOnOption, ctxt));
    }
    public virtual IMatcher PrepareFormatAsteriskMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPFormatAsterisk node = (GPFormatAsterisk)xP;
        return Factory.CreateGPFormatAsteriskMatcher();
    }
    public virtual IMatcher PrepareFormatFillMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPFormatFill node = (GPFormatFill)xP;
        return Factory.CreateGPFormatFillMatcher();
    }
    public virtual IMatcher PrepareFormatForceNotNullMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPFormatForceNotNull node = (GPFormatForceNotNull)xP;
        // Both NotNull and ColumnsNames are required nodes, prepared in that order.
        return Factory.CreateGPFormatForceNotNullMatcher(PrepareTypeMatcher(node.NotNull, ctxt), PrepareTypeMatcher(node.ColumnsNames, ctxt));
    }
    public virtual IMatcher PrepareFormatForceQuoteMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPFormatForceQuote node = (GPFormatForceQuote)xP;
        return Factory.CreateGPFormatForceQuoteMatcher(PrepareTypeMatcher(node.NamesOrExpr, ctxt));
    }
    public virtual IMatcher PrepareFormatFormatterMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPFormatFormatter node = (GPFormatFormatter)xP;
        return Factory.CreateGPFormatFormatterMatcher(PrepareTypeMatcher(node.Expression, ctxt));
    }
    public virtual IMatcher PrepareFormatHeaderMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPFormatHeader node = (GPFormatHeader)xP;
        return Factory.CreateGPFormatHeaderMatcher();
    }
    public virtual IMatcher PrepareFormatNamesMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPFormatNames node = (GPFormatNames)xP;
        return Factory.CreateGPFormatNamesMatcher(PrepareTypeMatcher(node.Names, ctxt));
    }
    public virtual IMatcher PrepareFormatOptionsListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPFormatOptionsList node = (GPFormatOptionsList)xP;
        // The whole option list is a single sequence field.
        return Factory.CreateGPFormatOptionsListMatcher(PrepareCompoundSequenceTypeMatcher(node.List, ctxt));
    }
    public virtual IMatcher PrepareFormatOptionsWithLiteralMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPFormatOptionsWithLiteral node = (GPFormatOptionsWithLiteral)xP;
        // Three arguments are built: the required atom KeywordOptions, the optional atom Aas
        // wrapped with false, and the required node Literal.
        return Factory.CreateGPFormatOptionsWithLiteralMatcher(PrepareAtomValueMatcher(node.KeywordOptions, ctxt), PrepareOptionTypeMatcher(false, ((node.Aas.HasValue) ? PrepareAtomValueMatcher(node.Aas.Value, ctxt) : null)), PrepareTypeMatcher(node.Literal, ctxt));
    }
    public virtual IMatcher PrepareCreateExternalTableStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPCreateExternalTableStart node = (GPCreateExternalTableStart)xP;
        // OrReplace, TableScope and IfNotExists are read through this SqlCreateTableStartBase
        // reference. ReadableWritable and Web are read from the derived node.
        SqlCreateTableStartBase baseNode = node;
        // Base and derived fields are interleaved in the order OrReplace, ReadableWritable, Web,
        // TableScope, IfNotExists. Node options take true and atom options take false. A node with
        // only Web set gives null inner matchers in the first, second, fourth and fifth positions.
        return Factory.CreateGPCreateExternalTableStartMatcher(PrepareOptionTypeMatcher(true, ((baseNode.OrReplace.HasValue) ? PrepareTypeMatcher(baseNode.OrReplace.Value, ctxt) : null)), PrepareOptionTypeMatcher(false, ((node.ReadableWritable.HasValue) ? PrepareAtomValueMatcher(node.ReadableWritable.Value, ctxt) : null)), PrepareOptionTypeMatcher(false, ((node.Web.HasValue) ? PrepareAtomValueMatcher(node.Web.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((baseNode.TableScope.HasValue) ? PrepareTypeMatcher(baseNode.TableScope.Value, ctxt) : null)), PrepareOptionTypeMatcher(true, ((baseNode.IfNotExists.HasValue) ? PrepareTypeMatcher(baseNode.IfNotExists.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareExternalTableEncodingMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExternalTableEncoding node = (GPExternalTableEncoding)xP;
        return Factory.CreateGPExternalTableEncodingMatcher(PrepareTypeMatcher(node.Expression, ctxt));
    }
    public virtual IMatcher PrepareExternalTableExecuteMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExternalTableExecute node = (GPExternalTableExecute)xP;
        return Factory.CreateGPExternalTableExecuteMatcher(PrepareTypeMatcher(node.Expression, ctxt));
    }
    public virtual IMatcher PrepareExternalTableFormatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExternalTableFormat node = (GPExternalTableFormat)xP;
        // Expr is required and Options optional. An empty Options yields
        // PrepareOptionTypeMatcher(true, null).
        return Factory.CreateGPExternalTableFormatMatcher(PrepareTypeMatcher(node.Expr, ctxt), PrepareOptionTypeMatcher(true, ((node.Options.HasValue) ? PrepareTypeMatcher(node.Options.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareExternalTableFormatOptionListMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExternalTableFormatOptionList node = (GPExternalTableFormatOptionList)xP;
        // The single field Options is optional, so a list without options still produces one
        // option matcher wrapping null.
        return Factory.CreateGPExternalTableFormatOptionListMatcher(PrepareOptionTypeMatcher(true, ((node.Options.HasValue) ? PrepareTypeMatcher(node.Options.Value, ctxt) : null)));
    }
    public virtual IMatcher PrepareExternalTableKeyValueOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        GPExternalTableKeyValueOption node = (GPExternalTableKeyValueOption)xP;
        // OptionsList is a required sequence, prepared as one sequence matcher.
        return Factory.CreateGPExternalTableKeyValueOptionMatcher(PrepareCompoundSequenceTypeMatcher(node.OptionsList, ctxt));
    }
}
