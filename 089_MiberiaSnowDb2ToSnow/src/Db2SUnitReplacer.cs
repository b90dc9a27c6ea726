/*
 * Rebuilds the top-level DB2 script unit so that its statement list passes through
 * Db2IdentityColumnConverter, which adds sequence statements and modifies CREATE TABLE statements.
 * The replacement unit comes from a fresh builder that is given only the converted statement list.
 */
using Miberia.Snow.Common;

using Miberia.DB2.Script.Ast;

using System.Collections.Generic;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using System.Linq;
using Zenletia.Common.Tools;

namespace Miberia.Snow.Db2ToSnow {
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2SUnitReplacer : ScopeReplaceAstDelegate<Db2sUnit,Db2sUnit, Db2ToSnowContext> {
        private readonly Db2IdentityColumnConverter IdentityColumnConverter;
        public override bool PreserveInnerComments => false;

        [ImportingConstructor]
        public Db2SUnitReplacer([Import(AllowDefault = true)] Db2IdentityColumnConverter identityColumnConverter) {
            IdentityColumnConverter = identityColumnConverter;
        }
        /// <summary>
        /// Always reports a replacement.
        /// </summary>
        protected override bool ReplaceScope(Db2sUnit node, Db2ToSnowContext ctx, out Db2sUnit result) {
            var builder = new Db2sUnit.Builder();
            builder.Stats = InsertArtificialStatements(node, ctx);
            result = builder.Build();
            return true;
        }

        private List<IScriptStat> InsertArtificialStatements(Db2sUnit node, Db2ToSnowContext ctx) {
            // The converter receives the whole unit as well as its statements, and its result is
            // turned into a list for the builder.
            return IdentityColumnConverter.AddSequenceStatAndModifyCreateTable(node, node.Stats, ctx).ToList();
        }

    }
}
