/*
 * Builds a TSqlQueryStoreClear node, using a nullable bool to control the optional ALL keyword.
 * When seeded from an existing node, BuildImpl rebuilds through that node's Copy. Otherwise it
 * creates a new node via TSqlEmit and passes along the builder's Comments.
 */
namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlQueryStoreClear
    {
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TSqlQueryStoreClear>
        {
            private System.Nullable<bool> all;

            public Builder(TSqlQueryStoreClear origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.All.HasValue)
                    {
                        // Records true only when the origin carries the ALL keyword; an origin
                        // without it leaves all as null, which Copy reads as "keep the existing
                        // value".
                        this.all = new System.Nullable<bool>(origin.All.HasValue);
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.QueryStoreClear;
                }
            }

            public System.Nullable<bool> All
            {
                get { return this.all; }
                set
                {
                    this.all = value;
                    SetModified();
                }
            }

            protected override TSqlQueryStoreClear BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        all: all
                        , trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.QueryStoreClear(
                        all: all
                        , comments: Comments);
                }
                catch (global::System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emitter is turned into the base class's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
