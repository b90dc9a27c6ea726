/*
 * Turns a CREATE SCHEMA script statement into a list of semicolon-terminated statements. The
 * schema creation comes first, followed by each option that is itself a top-level statement.
 * TSqlCreateSchemaReplacer is the handler: EnterNode sets renaming data and registers the code
 * unit. ReplaceNode gets an optional object tag comment and delegates to
 * CreateSchemaReplacer.Replace, then marks the source statement's assessment status. It passes the
 * first produced statement to CopyDecorations and returns all produced statements in place of the
 * original. CreateSchemaReplacer keeps no state beyond three emitter instances.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow
{
    public static class CreateSchemaReplacer
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly TSqlsEmit TSql = TSqlsEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// The CREATE SCHEMA is always added first, so index 0 of the result is it. Options that
        /// implement ISqlTopLevelStatement follow in source order, each as its own terminated
        /// statement, and any other option is dropped.
        /// </summary>
        public static TSqlsStat[] Replace(IScriptTopLevelElement node, SfCommentClause commentClause, TSqlToSnowContext ctx)
        {
            var resultStats = new List<TSqlsStat>();
            var terminator = TSql.StatementTermination(StatementTerminationEnum.Semicolon);

            // The cast throws when node is not a SqlCreateSchema.
            var createSchema = (SqlCreateSchema)node;
            var statSfCreateSchema = CreateSfCreateSchema(createSchema, commentClause);

            resultStats.Add(TSql.Stat(statSfCreateSchema, terminator));

            foreach (var option in createSchema.Options)
            {
                if (option is ISqlTopLevelStatement statement)
                {
                    resultStats.Add(TSql.Stat(statement, terminator));
                }
            }

            return resultStats.ToArray();
        }

        /// <summary>
        /// A schema with a name keeps it; otherwise the authorization identifier becomes the schema
        /// name. A clause with no name that is not a SqlSchemaNameAuthorizationClause passes null.
        /// </summary>
        private static SqlSchemaNameClause GetSchemaNameClause(SqlSchemaNameClause schemaNameClause) =>
            schemaNameClause.SchemaName.HasValue
                ? Sql.SchemaNameClause((SqlName)schemaNameClause.SchemaName)
                : Sql.SchemaNameClause((schemaNameClause as SqlSchemaNameAuthorizationClause)?.AuthorizationIdentifier);

        private static SfCreateSchema CreateSfCreateSchema(SqlCreateSchema createSchema, SfCommentClause commentClause)
        {
            var schemaName = GetSchemaNameClause(createSchema.Name);

            // The comment clause is the only option carried onto the new schema; source options
            // are emitted as separate statements by Replace instead.
            var options = Sequence.Create<ISqlDdlOption>(new List<ISqlDdlOption> { commentClause });
            
            var result = Sf.CreateSchema(
                null,
                null,
                Sql.IfNotExists(true),
                schemaName,
                options
            );

            return result;
        }
    }

    /// <summary>
    /// Exported as an ITSqlsStatHandler rather than through the TSql-&gt;Snow AST delegate contract
    /// used by the database replacers.
    /// </summary>
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlCreateSchemaReplacer
        : TSqlsStatHandler
    {
        public override PriorityLevel SCPriority => PriorityLevel.TopLevelStatement;

        /// <summary>
        /// All three imports allow a default, so each may be null; the provider and code unit
        /// handler are guarded with ?. wherever they are called.
        /// </summary>
        private readonly IObjectTaggingProvider ObjectTaggingProvider;
        private readonly ISqlCodeUnitStateHandler CodeUnitStateHandler;
        private readonly RenamingDataObject RenamingData;

        [ImportingConstructor]
        public TSqlCreateSchemaReplacer(
            [Import(AllowDefault = true)] IObjectTaggingProvider objectTaggingProvider,
            [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData)
        {
            ObjectTaggingProvider = objectTaggingProvider;
            CodeUnitStateHandler = codeUnitStateHandler;
            RenamingData = renamingData;
        }

        public override void EnterNode(TSqlsStat node, TSqlToSnowContext ctx)
        {
            // Sets the context's renaming data on every entry, even when it is null, before the
            // code unit is registered.
            ctx.RenamingDataObject = RenamingData;
            CodeUnitStateHandler?.AddCodeUnit(node.Statement, ctx);
        }

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            return node.GetStat() is SqlCreateSchema;
        }

        public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
        {
            var currentScriptNode = ((TSqlsStat)ctx.OriginalNode).Statement;
            // The provider import allows a default, so it may be null, and then no tag comment
            // is produced.
            var objectTagComment = ObjectTaggingProvider?.GetObjectTagComment(ctx);
            var resultTSqlsStats = CreateSchemaReplacer.Replace(node.Statement, objectTagComment, ctx);

            // An empty result marks the statement NotSupported, returns the original node as the
            // only result, and reports false.
            if (resultTSqlsStats.Length == 0)
            {
                currentScriptNode.MarkTransformation(ctx, AssessmentStatus.NotSupported);
                result = new ITSqlsStatement[] { node };
                return false;
            }
            else
            {
                currentScriptNode.MarkTransformation(ctx, AssessmentStatus.Migrated);
            }

            // When the first result is wrapped with a terminator, its inner statement is used;
            // otherwise the result itself is used. This value is passed both to CopyDecorations
            // and to the code unit flag update.
            ICompound? compound = resultTSqlsStats[0] switch
            {
                IScriptStatWithTermination withTermination => withTermination.GetStat(),
                _ => resultTSqlsStats[0]
            };

            ctx.CurrentItem.SourceBuilder.CopyDecorations(compound, node);

            CodeUnitStateHandler?.UpdateCodeUnitContextFlags(node, compound, ctx);
            // Elements are copied one by one into an array whose declared element type is
            // ITSqlsStatement.
            result = new ITSqlsStatement[resultTSqlsStats.Length];

            for (var i = 0; i < resultTSqlsStats.Length; i++)
            {
                result[i] = resultTSqlsStats[i];
            }

            return true;
        }
    }
}
