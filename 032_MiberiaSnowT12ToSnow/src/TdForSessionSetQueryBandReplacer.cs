/*
 * Translates SET QUERY_BAND for a session or a transaction into ALTER SESSION SET QUERY_TAG. The
 * query band specification passes through unchanged as the parameter value, and any other scope is
 * not handled here.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdForSessionSetQueryBandReplacer : TdSingleReplaceAstDelegate<TdSetQueryBand, SfAlterSession, T12ToSnowReplacerContext>
    {
        private const string QueryTag = "QUERY_TAG";

        protected override bool IsApplicable(TdSetQueryBand node, T12ToSnowReplacerContext context)
        {
            var scope = node.ForSetQueryBand;
            return scope is TdForSessionSetQueryBand || scope is TdForTransactionSetQueryBand;
        }

        protected override SfAlterSession NewNode(TdSetQueryBand node, T12ToSnowReplacerContext ctx)
        {
            var expr = node.QueryBandSpecification;

            // The statement is built inside out: the parameter first, then a SET holding that one
            // parameter, then ALTER SESSION.
            var parameter = Sf.AlterSessionSetParameter(Sql.SimpleName(QueryTag), expr);
            var set = Sf.AlterSessionSet(new List<SfAlterSessionSetParameter> { parameter });
            var session = Sf.AlterSession(set);
            // Transaction scope still yields the same session-wide statement, so it gets a
            // QueryTagTransactionalSet EWI on the ALTER SESSION node.
            if (node.ForSetQueryBand is TdForTransactionSetQueryBand)
            {
                base.EwiProcessor.AddEwiDecoration(session, ctx, IssueName.QueryTagTransactionalSet);
            }
            return session;
        }
    }
}
