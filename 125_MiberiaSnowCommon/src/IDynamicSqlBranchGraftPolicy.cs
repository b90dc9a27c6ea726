using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Language-specific policy for the EXEC ('&lt;const&gt;') constant graft, which emits each
/// literal-resolved EXEC branch as real, transformed code. The policy decides, per source
/// language, how branches that could not be transformed or parsed are treated.
/// </summary>
public interface IDynamicSqlBranchGraftPolicy
{
    /// <summary>
    /// Whether this policy serves the given source language.
    /// </summary>
    bool Handles(SourceLanguage language);

    /// <summary>
    /// Whether a constant-resolved branch whose emitted text could neither be transformed nor parsed
    /// should be abandoned.
    /// </summary>
    bool ShouldAbandonUnparseableBranch(string emittedBranchText);

    /// <summary>
    /// Whether a constant-resolved branch that could be parsed should still be abandoned.
    /// Defaults to <see langword="false"/>.
    /// </summary>
    bool ShouldAbandonParsedBranch(string emittedBranchText) => false;

    /// <summary>
    /// Whether an abandoned branch is left untranslated for the given execution.
    /// Defaults to <see langword="false"/>.
    /// </summary>
    bool LeavesAbandonedBranchUntranslated(string emittedBranchText, ISqlDynamicSqlExecution execution) => false;

    /// <summary>
    /// Whether an abandoned branch runs untranslated; when it does, returns the id of the
    /// translating assignment. Defaults to <see langword="false"/>.
    /// </summary>
    bool AbandonedBranchRunsUntranslated(string emittedBranchText, out int translatingAssignmentId) {
        // The out value is 0 whenever the method returns false.
        translatingAssignmentId = 0;
        return false;
    }
}
