using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

/// <summary>
/// Resolves table-type variables to their definitions for lowering and reports
/// references that cannot be lowered.
/// </summary>
public interface ITSqlTableTypeVariableLowering
{
    /// <summary>
    /// definition is non-null only when this returns true.
    /// </summary>
    bool TryGetDefinition(
        ISqlName variableName,
        TSqlToSnowContext context,
        [NotNullWhen(returnValue: true)] out TSqlTableTypeDefinition? definition);

    /// <summary>
    /// A refused variable cannot be lowered; its references are reported through
    /// ReportRefusedReference.
    /// </summary>
    bool IsRefused(ISqlName variableName, TSqlToSnowContext context);

    /// <summary>
    /// Returns the rebuilt node with the issue attached at position, so it can be used directly in
    /// place of the original reference.
    /// </summary>
    T ReportRefusedReference<T>(
        T rebuiltNode,
        ISqlName sourceName,
        IEwiProcessor ewiProcessor,
        TSqlToSnowContext context,
        CommentPos position = default) where T : class, ICompound;
}
