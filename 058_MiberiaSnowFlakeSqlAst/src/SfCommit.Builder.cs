/*
 * Builds SfCommit nodes, which have no editable members. With an origin it copies that node, and
 * otherwise it emits a new commit carrying the builder's comments. An ArgumentNullException raised
 * while emitting is rethrown as the builder's missing-member exception.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfCommit
    {
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfCommit>
        {
            public Builder(SfCommit? origin = null) : base(origin)
            {
            }

            public override int TypeId => SfConstants.Commit;
            protected override SfCommit BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.Commit(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
