/*
 * Converts one top-level SQL statement from a script into Snow statements. The statement is
 * converted only when it lacks the GetDecorationForTdQuery decoration and the target is a
 * statement sequence builder; otherwise an empty query is added. On that path, the replacers
 * rewrite the statement. Output is then added in this order: an optional status reset, one NULL
 * assignment per call-out argument listed on the context, then either a drop-if-exists form or the
 * rewritten statement, each wrapped with its semicolon flag set to true. The context's
 * CallOutArgumentResets list is cleared before and after, so names never carry over from one
 * statement to the next.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// The class is registered through MEF under the "Script-&gt;Snow" contract as an
    /// IExtensibleAstDelegate, so it is found by composition and not built directly.
    /// </summary>
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSSqlTransformer : TdBaseTransformAstDelegate<ISqlTopLevelStatement, T12ScriptsToSnowTransformerContext>
    {
        private const string Null = "NULL";

        public override PriorityLevel SCPriority => (PriorityLevel)10;

        protected override void Transform(ISqlTopLevelStatement node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            if (!Decorations.GetDecorationForTdQuery(node, ctx.ItemInstance))
            {
                if (target is ISequenceBuilder<ISqlStatement> seqBuilder)
                {
                    // This list lives on the shared replacer context, so only names present after
                    // the replacer call below come from this statement.
                    IList<string> callOutArgumentResets = ctx.T12ToSnowReplacerContext.CallOutArgumentResets;
                    callOutArgumentResets.Clear();
                    ISqlTopLevelStatement ssSqlStatement = this.ExecuteT12ToSnowReplacers(node, ctx);
                    if (ctx.IsSupportedScriptToSnow)
                        seqBuilder.Add(TdsStatusObjectHelper.BuildStatusResetStatement(ctx));
                    // Each recorded name becomes a "name = NULL" assignment with a semicolon, in
                    // list order; duplicate names give duplicate assignments.
                    foreach (string callOutArgumentName in callOutArgumentResets)
                        seqBuilder.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName((SqlIdent)callOutArgumentName), Sql.LiteralExpr(Sql.Literal(Null, Miberia.AnsiSql.AST.LiteralKind.Null, new Comments())), new Comments()), new bool?(true), new Comments()));
                    // The second clear leaves the shared list empty for the next reader of the
                    // context.
                    callOutArgumentResets.Clear();
                    // The decoration is read from the original node, but the drop form is built
                    // from the rewritten statement.
                    if (TdDecorations.IsDropStatementForIfExists(node, ctx.ItemInstance))
                    {
                        ISqlTopLevelStatement dropIfExists = TdsToSSSqlTransformer.BuildDropIfExists(ssSqlStatement);
                        // The value is null when the rewritten statement is not one of the four
                        // drop kinds; control then falls through and the rewritten statement is
                        // emitted unchanged.
                        if (dropIfExists != null)
                        {
                            // Comments gathered from the consumed drop pattern are attached as
                            // trailing same-line comments on the new drop.
                            List<IComment> collectedComments = TdDecorations.GetDropPatternCollectedComments(node, ctx.ItemInstance);
                            if (collectedComments != null && collectedComments.Any<IComment>())
                                dropIfExists = NodeCommentsUtils.AddOriginalComments<ISqlTopLevelStatement>(dropIfExists, new Dictionary<CommentPos, List<IComment>>()
                                {
                                    {
                                        CommentPos.TrailingSameLine,
                                        collectedComments
                                    }
                                }, null);
                            seqBuilder.Add(Sf.Stat((ISqlStatement)dropIfExists, new bool?(true), new Comments()));
                            // Returning here stops the plain rewritten statement from also being
                            // emitted.
                            return;
                        }
                    }
                    SfStat sfStat = Sf.Stat((ISqlStatement)ssSqlStatement, new bool?(true), new Comments());
                    seqBuilder.Add(sfStat);
                    return;
                }
            }
            // This line is reached when the query has the decoration or the target is not a
            // sequence builder.
            SfEmptyQuery node1 = Sf.EmptyQuery(new Comments());
            TargetUtils.Add<SfEmptyQuery>(target, node1);
        }

        /// <summary>
        /// The four cases reuse one IfNotExists node, created with its flag set to false; any other
        /// statement type yields null.
        /// </summary>
        private static ISqlTopLevelStatement BuildDropIfExists(ISqlTopLevelStatement transformedQuery)
        {
            SqlIfNotExists sqlIfNotExists = Sql.IfNotExists(new bool?(false), new Comments());
            switch (transformedQuery)
            {
                // A Td drop table is rebuilt as a standard drop table statement with its single
                // name as a one-item comma sequence.
                case TdDropTable tdDropTable:
                    return Sql.DropTableStatement(sqlIfNotExists, Sequence.Create<SqlName, SqlComma>(new SqlName[1]
                    {
                        tdDropTable.Name
                    }), null, new Comments());
                case SqlDropTableStatement _:
                    return ((SqlDropTableStatement)transformedQuery).Copy(new Option<SqlIfNotExists>?((Option<SqlIfNotExists>)sqlIfNotExists), null, null, null);
                case SqlDropViewStatement _:
                    return ((SqlDropViewStatement)transformedQuery).Copy(new Option<SqlIfNotExists>?((Option<SqlIfNotExists>)sqlIfNotExists), null, new Option<SqlDropBehavior>?(), null);
                case TdDropProcedureStatement dropProcedureStatement:
                    return Sf.DropProcedure(Sql.DropProcedureStart(new Comments()), sqlIfNotExists, Sequence.Create<SqlName, SqlComma>(new SqlName[1]
                    {
                        dropProcedureStatement.ProcedureName
                    }), null, new Comments());
                default:
                    return null;
            }
        }

        private ISqlStatement ExecuteT12ToSnowReplacers(
          ISqlTopLevelStatement query,
          T12ScriptsToSnowTransformerContext ctx)
        {
            // The second argument is true only when the query is a select.
            return (ISqlStatement)T12ScriptReplacersApplier.ApplyToReportQuery(query, query is ISqlSelect, ctx);
        }
    }
}
