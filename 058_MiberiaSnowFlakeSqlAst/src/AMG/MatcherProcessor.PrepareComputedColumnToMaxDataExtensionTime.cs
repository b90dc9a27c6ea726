/*
 * Turns Snowflake-specific AST nodes into matchers, one virtual method per node kind, so a
 * subclass can override the handling of a single kind. Each method casts the incoming compound to
 * its concrete node type, builds a child matcher for every field, and passes those children to the
 * Factory create call named after the node in the same positional order. Required nested nodes
 * recurse through PrepareTypeMatcher, lists go through PrepareCompoundSequenceTypeMatcher, bare
 * tokens go through PrepareAtomValueMatcher, and absent optionals are passed as null to
 * PrepareOptionTypeMatcher. The same ctxt is passed unchanged to every nested call, so whatever
 * state it carries is shared across the whole tree being prepared.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {

    /// <summary>
    /// A compound of any other type makes this cast throw InvalidCastException, and every method
    /// below fails the same way. Name, type and expression are required nested nodes, while the
    /// column options always go through the sequence helper, however many there are.
    /// </summary>
    public virtual IMatcher PrepareComputedColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfComputedColumnDefinition) xP;
        return this.Factory.CreateSfComputedColumnDefinitionMatcher(this.PrepareTypeMatcher(n.ColumnName, ctxt), this.PrepareTypeMatcher(n.ColumnType, ctxt), this.PrepareTypeMatcher(n.ComputedColumnExpr, ctxt), this.PrepareCompoundSequenceTypeMatcher(n.ColumnOption, ctxt));
    }
    
    public virtual IMatcher PrepareCreateIcebergTableStartMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfCreateIcebergTableStart) xP;
        // All three parts are optional. Each HasValue test turns an absent part into a null inner
        // matcher, so the factory still gets exactly three option matchers in the fixed order
        // OrReplace, TableScope, IfNotExists.
        return this.Factory.CreateSfCreateIcebergTableStartMatcher(this.PrepareOptionTypeMatcher(true, n.OrReplace.HasValue ? this.PrepareTypeMatcher(n.OrReplace.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, n.TableScope.HasValue ? this.PrepareTypeMatcher(n.TableScope.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, n.IfNotExists.HasValue ? this.PrepareTypeMatcher(n.IfNotExists.Value, ctxt) : null));
    }
    
    public virtual IMatcher PrepareCursorDeclarationMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfCursorDeclaration) xP;
        // Arguments sits between two required children, so the optional wrapper must be built in
        // place to keep the factory's positional order intact.
        return this.Factory.CreateSfCursorDeclarationMatcher(this.PrepareTypeMatcher(n.Name, ctxt), this.PrepareOptionTypeMatcher(true, n.Arguments.HasValue ? this.PrepareTypeMatcher(n.Arguments.Value, ctxt) : null), this.PrepareTypeMatcher(n.QueryOrResultsetName, ctxt));
    }
    
    public virtual IMatcher PrepareDefaultDDLCollationMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfDefaultDDLCollation) xP;
        return this.Factory.CreateSfDefaultDDLCollationMatcher(this.PrepareTypeMatcher(n.Literal, ctxt));
    }
    
    public virtual IMatcher PrepareDefaultModeMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfDefaultMode) xP;
        // This node kind has no fields to match, so the factory call takes no arguments and the
        // cast serves only as a type check.
        return this.Factory.CreateSfDefaultModeMatcher();
    }
    
    public virtual IMatcher PrepareDefaultSequenceColumnOptionMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfDefaultSequenceColumnOption) xP;
        // OriginalSpecification is an optional nested node. When it is missing, the option matcher
        // receives null rather than being left out.
        return this.Factory.CreateSfDefaultSequenceColumnOptionMatcher(this.PrepareTypeMatcher(n.SequenceName, ctxt), this.PrepareOptionTypeMatcher(true, n.OriginalSpecification.HasValue ? this.PrepareTypeMatcher(n.OriginalSpecification.Value, ctxt) : null));
    }
    
    public virtual IMatcher PrepareDollarCharacterExpressionMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfDollarCharacterExpression) xP;
        // As with the default mode, the node carries nothing to match and only its type is
        // checked.
        return this.Factory.CreateSfDollarCharacterExpressionMatcher();
    }
    
    public virtual IMatcher PrepareDoubleDollarSignBodyMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfDoubleDollarSignBody) xP;
        // The body is matched only through its statement list, which is prepared as a sequence of
        // compounds.
        return this.Factory.CreateSfDoubleDollarSignBodyMatcher(this.PrepareCompoundSequenceTypeMatcher(n.Stats, ctxt));
    }
    
    public virtual IMatcher PrepareDropFunctionMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfDropFunction) xP;
        // Function names and datatypes are two separate sequences, prepared independently in the
        // order the factory expects.
        return this.Factory.CreateSfDropFunctionMatcher(this.PrepareOptionTypeMatcher(true, n.IfExists.HasValue ? this.PrepareTypeMatcher(n.IfExists.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(n.FunctionNames, ctxt), this.PrepareCompoundSequenceTypeMatcher(n.Datatypes, ctxt));
    }
    
    public virtual IMatcher PrepareDropProcedureMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfDropProcedure) xP;
        // ProcedureStart is a required nested node placed ahead of the optional IfExists, unlike
        // the function drop, which has no leading child.
        return this.Factory.CreateSfDropProcedureMatcher(this.PrepareTypeMatcher(n.ProcedureStart, ctxt), this.PrepareOptionTypeMatcher(true, n.IfExists.HasValue ? this.PrepareTypeMatcher(n.IfExists.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(n.ProcedureNames, ctxt), this.PrepareCompoundSequenceTypeMatcher(n.Datatypes, ctxt));
    }
    
    public virtual IMatcher PrepareDummyColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfDummyColumnDefinition) xP;
        // The dummy column definition has no fields, so only its type is checked.
        return this.Factory.CreateSfDummyColumnDefinitionMatcher();
    }
    
    public virtual IMatcher PrepareElseIfMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfElseIf) xP;
        // Then is a bare token, so it goes through PrepareAtomValueMatcher and is wrapped with
        // flag false. Optional nested nodes elsewhere use PrepareTypeMatcher with flag true, so
        // the flag follows the kind of the inner matcher.
        return this.Factory.CreateSfElseIfMatcher(this.PrepareTypeMatcher(n.ElseIfStart, ctxt), this.PrepareTypeMatcher(n.ConditionalExpression, ctxt), this.PrepareOptionTypeMatcher(false, n.Then.HasValue ? this.PrepareAtomValueMatcher(n.Then.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(n.Statements, ctxt));
    }
    
    public virtual IMatcher PrepareElseIntoStatementMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfElseIntoStatement) xP;
        // Only the list of insert targets takes part in matching.
        return this.Factory.CreateSfElseIntoStatementMatcher(this.PrepareCompoundSequenceTypeMatcher(n.InsertIntoValues, ctxt));
    }
    
    public virtual IMatcher PrepareErrorStateConditionMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfErrorStateCondition) xP;
        // SqlState, Equal and Value are three optional tokens, each prepared as an atom with flag
        // false. StateCode is the one required nested node and comes last.
        return this.Factory.CreateSfErrorStateConditionMatcher(this.PrepareOptionTypeMatcher(false, n.SqlState.HasValue ? this.PrepareAtomValueMatcher(n.SqlState.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, n.Equal.HasValue ? this.PrepareAtomValueMatcher(n.Equal.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, n.Value.HasValue ? this.PrepareAtomValueMatcher(n.Value.Value, ctxt) : null), this.PrepareTypeMatcher(n.StateCode, ctxt));
    }
    
    public virtual IMatcher PrepareErrorTableNameMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfErrorTableName) xP;
        // The name is prepared as a nested node rather than as a raw token.
        return this.Factory.CreateSfErrorTableNameMatcher(this.PrepareTypeMatcher(n.Name, ctxt));
    }
    
    public virtual IMatcher PrepareExceptionDataMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfExceptionData) xP;
        // Code and message are both required atom values, so neither is wrapped in an option
        // matcher.
        return this.Factory.CreateSfExceptionDataMatcher(this.PrepareAtomValueMatcher(n.Code, ctxt), this.PrepareAtomValueMatcher(n.Message, ctxt));
    }
    
    public virtual IMatcher PrepareExceptionDeclarationMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfExceptionDeclaration) xP;
        // Data is optional. With n.Data empty, the second factory argument is an option matcher
        // around null.
        return this.Factory.CreateSfExceptionDeclarationMatcher(this.PrepareTypeMatcher(n.Name, ctxt), this.PrepareOptionTypeMatcher(true, n.Data.HasValue ? this.PrepareTypeMatcher(n.Data.Value, ctxt) : null));
    }
    
    public virtual IMatcher PrepareExceptionHandlerMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfExceptionHandler) xP;
        // Five arguments in fixed order. When and Then are optional tokens with flag false,
        // ContinueOrExit is an optional nested node with flag true, and Condition and Statements
        // are sequences.
        return this.Factory.CreateSfExceptionHandlerMatcher(this.PrepareOptionTypeMatcher(false, n.When.HasValue ? this.PrepareAtomValueMatcher(n.When.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(n.Condition, ctxt), this.PrepareOptionTypeMatcher(true, n.ContinueOrExit.HasValue ? this.PrepareTypeMatcher(n.ContinueOrExit.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, n.Then.HasValue ? this.PrepareAtomValueMatcher(n.Then.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(n.Statements, ctxt));
    }
    
    public virtual IMatcher PrepareExceptionOtherMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfExceptionOther) xP;
        // The node has no fields, so only its type is checked.
        return this.Factory.CreateSfExceptionOtherMatcher();
    }
    
    public virtual IMatcher PrepareExecuteDbtProjectStatMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfExecuteDbtProjectStat) xP;
        // Both the name and the arguments clause are required nested nodes.
        return this.Factory.CreateSfExecuteDbtProjectStatMatcher(this.PrepareTypeMatcher(n.Name, ctxt), this.PrepareTypeMatcher(n.ArgumentsClause, ctxt));
    }
    
    public virtual IMatcher PrepareExecuteDollarSignBodyMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfExecuteDollarSignBody) xP;
        // The dollar-sign body is one nested node, and the execute options follow as a sequence.
        return this.Factory.CreateSfExecuteDollarSignBodyMatcher(this.PrepareTypeMatcher(n.DollarSignBody, ctxt), this.PrepareCompoundSequenceTypeMatcher(n.ExecuteOptions, ctxt));
    }
    
    public virtual IMatcher PrepareExecuteImmediateFromBodyMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfExecuteImmediateFromBody) xP;
        // StagePath here is a single nested node, not a sequence as in PrepareGetMatcher.
        return this.Factory.CreateSfExecuteImmediateFromBodyMatcher(this.PrepareTypeMatcher(n.StagePath, ctxt), this.PrepareCompoundSequenceTypeMatcher(n.ExecuteOptions, ctxt));
    }
    
    public virtual IMatcher PrepareExecuteTaskStatementMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfExecuteTaskStatement) xP;
        // RetryLastClause is optional and becomes null inside the option matcher when absent.
        return this.Factory.CreateSfExecuteTaskStatementMatcher(this.PrepareTypeMatcher(n.Name, ctxt), this.PrepareOptionTypeMatcher(true, n.RetryLastClause.HasValue ? this.PrepareTypeMatcher(n.RetryLastClause.Value, ctxt) : null));
    }
    
    public virtual IMatcher PrepareExprOuterJoinMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfExprOuterJoin) xP;
        // Wraps exactly one required expression child.
        return this.Factory.CreateSfExprOuterJoinMatcher(this.PrepareTypeMatcher(n.Expression, ctxt));
    }
    
    public virtual IMatcher PrepareFileMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfFile) xP;
        // FilePath is matched as an atom value, not as a nested node.
        return this.Factory.CreateSfFileMatcher(this.PrepareAtomValueMatcher(n.FilePath, ctxt));
    }
    
    public virtual IMatcher PrepareFileLiteralMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfFileLiteral) xP;
        // Same shape as the file matcher, but it reads LiteralFilePath.
        return this.Factory.CreateSfFileLiteralMatcher(this.PrepareAtomValueMatcher(n.LiteralFilePath, ctxt));
    }
    
    public virtual IMatcher PrepareFileUriMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfFileUri) xP;
        // The URI is matched as a single atom value.
        return this.Factory.CreateSfFileUriMatcher(this.PrepareAtomValueMatcher(n.Uri, ctxt));
    }
    
    public virtual IMatcher PrepareForCursorBodyMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfForCursorBody) xP;
        // Only the cursor name takes part in matching.
        return this.Factory.CreateSfForCursorBodyMatcher(this.PrepareTypeMatcher(n.CursorName, ctxt));
    }
    
    public virtual IMatcher PrepareForRangeBodyMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfForRangeBody) xP;
        // Reverse is an optional token (flag false), both range bounds are required, and ByExpr is
        // an optional nested node (flag true). The arguments keep the order Reverse, LeftExpr,
        // RightExpr, ByExpr.
        return this.Factory.CreateSfForRangeBodyMatcher(this.PrepareOptionTypeMatcher(false, n.Reverse.HasValue ? this.PrepareAtomValueMatcher(n.Reverse.Value, ctxt) : null), this.PrepareTypeMatcher(n.LeftExpr, ctxt), this.PrepareTypeMatcher(n.RightExpr, ctxt), this.PrepareOptionTypeMatcher(true, n.ByExpr.HasValue ? this.PrepareTypeMatcher(n.ByExpr.Value, ctxt) : null));
    }
    
    public virtual IMatcher PrepareForWithDeclarationStatMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfForWithDeclarationStat) xP;
        // OpenCursor is optional and sits between the required declaration and the required
        // for-statement.
        return this.Factory.CreateSfForWithDeclarationStatMatcher(this.PrepareTypeMatcher(n.Declaration, ctxt), this.PrepareOptionTypeMatcher(true, n.OpenCursor.HasValue ? this.PrepareTypeMatcher(n.OpenCursor.Value, ctxt) : null), this.PrepareTypeMatcher(n.ForStatement, ctxt));
    }
    
    public virtual IMatcher PrepareGetMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfGet) xP;
        // Unlike in PrepareListMatcher, StagePath on this node is a sequence, so it goes through
        // the sequence helper. Options are also a sequence.
        return this.Factory.CreateSfGetMatcher(this.PrepareTypeMatcher(n.Stage, ctxt), this.PrepareCompoundSequenceTypeMatcher(n.StagePath, ctxt), this.PrepareTypeMatcher(n.File, ctxt), this.PrepareCompoundSequenceTypeMatcher(n.Options, ctxt));
    }
    
    public virtual IMatcher PrepareGlobalMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfGlobal) xP;
        // The node has no fields, so only its type is checked.
        return this.Factory.CreateSfGlobalMatcher();
    }
    
    public virtual IMatcher PrepareLocalMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfLocal) xP;
        // Same shape as the global matcher: no arguments, with the cast acting as the type check.
        return this.Factory.CreateSfLocalMatcher();
    }
    
    public virtual IMatcher PrepareIdentifierNameMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfIdentifierName) xP;
        // Wraps one required nested argument.
        return this.Factory.CreateSfIdentifierNameMatcher(this.PrepareTypeMatcher(n.Argument, ctxt));
    }

    public virtual IMatcher PrepareIfStatementMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfIfStatement) xP;
        // The condition and the statement list are required, the ElseIf branches are a sequence,
        // and Else is an optional nested node that becomes null inside its option matcher when
        // absent.
        return this.Factory.CreateSfIfStatementMatcher(
            this.PrepareTypeMatcher(n.ConditionalExpression, ctxt),
            this.PrepareCompoundSequenceTypeMatcher(n.Statements, ctxt),
            this.PrepareCompoundSequenceTypeMatcher(n.ElseIf, ctxt),
            this.PrepareOptionTypeMatcher(true, n.Else.HasValue ? this.PrepareTypeMatcher(n.Else.Value, ctxt) : null));
    }

    public virtual IMatcher PrepareInlineDeclarationMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfInlineDeclaration) xP;
        // Passes the single declaration child through as a nested matcher.
        return this.Factory.CreateSfInlineDeclarationMatcher(this.PrepareTypeMatcher(n.Declaration, ctxt));
    }
    
    public virtual IMatcher PrepareListMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfList) xP;
        // StagePath is required and the pattern option is optional.
        return this.Factory.CreateSfListMatcher(this.PrepareTypeMatcher(n.StagePath, ctxt), this.PrepareOptionTypeMatcher(true, n.PatternOption.HasValue ? this.PrepareTypeMatcher(n.PatternOption.Value, ctxt) : null));
    }
    
    public virtual IMatcher PrepareMaxDataExtensionTimeMatcher(ICompound xP, IPrepareContext ctxt) {
        var n = (SfMaxDataExtensionTime) xP;
        // Days is prepared as an atom value, not as a nested node.
        return this.Factory.CreateSfMaxDataExtensionTimeMatcher(this.PrepareAtomValueMatcher(n.Days, ctxt));
    }
}
