using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator
{
/// <summary>
/// Maps a DataStage link's <c>sourceStageId</c> to the dbt relation that
/// downstream translators should reference. Upstream stages are either
/// dbt sources or models, so the translator just needs to look up the
/// upstream stage in the incoming transformations and pick the right
/// dbt table-factor shape.
/// <para>
/// This helper exists so DSX translators don't have to duplicate the
/// upstream lookup and the source / ref selection.
/// </para>
/// </summary>
internal static class DsxLinkTableResolver
{
    /// <summary>
    /// Resolves the upstream link to a <see cref="SqlTableFactor"/> the caller can
    /// drop directly into its <c>FROM</c> clause. When the upstream is a Source
    /// stage, we emit a source call for its name. Otherwise we emit a table
    /// reference to the upstream model. Falls back to a source call named after
    /// <c>upstreamStageId</c> when we can't find the upstream.
    /// </summary>
    public static SqlTableFactor Resolve(
        Models.Transformation transformation,
        IEtlIrToDbtContext ctx,
        Models.Transformation[] incoming,
        string upstreamStageId,
        string aliasName,
        int ordinal,
        System.Func<Models.Transformation, ReferencedModelKind> modelKind)
    {
        // Match by stage id first; fall back to the link's position among the
        // incoming transformations.
        var upstream = incoming.FirstOrDefault(entity => string.Equals(entity.Id, upstreamStageId, System.StringComparison.Ordinal));
        // The position fallback only runs when no id matches, and the bounds check keeps a
        // negative-free ordinal past the end from throwing; an out-of-range ordinal leaves
        // upstream null.
        if (upstream is null && ordinal < incoming.Length)
        {
            // With three incoming transformations and ordinal 1, the second one is used even
            // though its id differs from upstreamStageId.
            upstream = incoming[ordinal];
        }

        // A null alias stays null rather than being quoted, so the factor is emitted without an
        // alias.
        var aliasLiteral = aliasName is null ? null : DsxSqlIdentifiers.QuoteIfNeeded(aliasName);

        if (upstream is null)
        {
            // Upstream stage isn't available. We still need a
            // syntactically-valid dbt file, so emit a source call
            // pointing at the DSX upstream stage name.
            return BaseEtlElementTranslator.CreateSourceCall(upstreamStageId, aliasLiteral);
        }

        // This check must precede the model lookup, because a Source stage is referenced by its
        // declared name, not by a generated model name.
        if (upstream is Source)
        {
            // Source stages keep their declared name.
            return BaseEtlElementTranslator.CreateSourceCall(upstream.Name, aliasLiteral);
        }

        // The model name depends on both the upstream and the current transformation, so the same
        // upstream can resolve differently per consumer.
        var resultModelName = ctx.GetSourceModelNameForRelation(upstream, transformation);
        return BaseEtlElementTranslator.CreateTableRef(resultModelName, modelKind(upstream), ctx, aliasLiteral);
    }
}
}
