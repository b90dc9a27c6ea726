/*
 * Builder for the WITH ORDINALITY node. The node has no editable members, so the builder carries
 * only the origin and comments. BuildImpl copies the origin when there is one; otherwise it emits
 * a new node through SqlEmit with the builder's comments, turning an ArgumentNullException into
 * the missing-member error.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common;

    public partial class SqlWithOrdinality
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithOrdinality>
        {
            
            [ExcludeFromCodeCoverage]
            public Builder(SqlWithOrdinality origin = null) : base(origin)
            {
            }
            
            public override int TypeId
            {
                get { return SqlConstants.WithOrdinality; }
            }
            
            protected override SqlWithOrdinality BuildImpl()
            {
                if (Origin != null)
                {
                    // Comments gathered in the builder are not passed on this path; only the copy
                    // tracker token is.
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.WithOrdinality(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
