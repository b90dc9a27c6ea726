/*
 * Supplies the builder for SfVolatileTableScope nodes. With an origin, it returns a tracked copy
 * of that node; otherwise it asks SfEmit to create a node carrying the collected comments.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfVolatileTableScope
{
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfVolatileTableScope>
    {
        public Builder(SfVolatileTableScope origin = null)
            : base(origin)
        {
        }

        public override int TypeId => SfConstants.VolatileTableScope;

        protected override SfVolatileTableScope BuildImpl()
        {
            if (Origin is object)
            {
                // The builder's CopyTrackerToken goes to Copy, which passes it to TrackCopy.
                return Origin.Copy(CopyTrackerToken);
            }
            try
            {
                return SfEmit.Instance.VolatileTableScope(
                    Comments);
            }
            catch (ArgumentNullException e)
            {
                // An ArgumentNullException from SfEmit is rethrown as the base builder's
                // missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
