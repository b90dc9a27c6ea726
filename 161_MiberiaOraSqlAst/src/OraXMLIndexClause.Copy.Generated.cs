/*
 * Produces modified copies of an XML index clause node and rebuilds the node during tree
 * replacement. Both paths create the new node through the shared emitter. Copy always carries the
 * XMLIndex keyword over unchanged.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    partial class OraXMLIndexClause
    {
        [ExcludeFromCodeCoverage]
        public OraXMLIndexClause Copy(
            Nullable<Boolean> xdb = null,
            Nullable<Boolean> dot = null,
            Nullable<Option<OraLocalXMLIndexClause>> localXMLIndexClause = null,
            Nullable<Option<OraParallelClause>> parallelClause = null,
            Nullable<Option<OraXMLIndexParameterClause>> xMLIndexParameterClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. For the two flags, true becomes the Xdb
            // keyword or the Dot operator and false becomes an empty option, so Copy(xdb: false)
            // drops an existing Xdb keyword while Copy() keeps it.
            OraXMLIndexClause node = OraEmit.Instance.CreateXMLIndexClause(xdb == null ? this.Xdb : xdb.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Xdb : (Option<OraKeyword>)Option.Empty, dot == null ? this.Dot : dot.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Dot : (Option<SqlOperator>)Option.Empty, this.XMLIndex, localXMLIndexClause == null ? this.LocalXMLIndexClause : localXMLIndexClause.Value, parallelClause == null ? this.ParallelClause : parallelClause.Value, xMLIndexParameterClause == null ? this.XMLIndexParameterClause : xMLIndexParameterClause.Value);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
// All six members, including the XMLIndex keyword, go through the replacer context in slot order.
return OraEmit.Instance.CreateXMLIndexClause( ctx.Apply<OraKeyword>(this.Xdb), ctx.Apply<SqlOperator>(this.Dot), ctx.Apply<OraKeyword>(this.XMLIndex), ctx.Apply<OraLocalXMLIndexClause>(this.LocalXMLIndexClause), ctx.Apply<OraParallelClause>(this.ParallelClause), ctx.Apply<OraXMLIndexParameterClause>(this.XMLIndexParameterClause));

        }

    }
}
