/*
 * Builds a cache/no-cache clause node from one keyword. The keyword is taken from an existing node
 * when one is given. BuildImpl either copies that origin with the current keyword or emits a fresh
 * clause, and turns a null-argument failure into a missing-member exception.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraCacheNoCacheClause
    {
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCacheNoCacheClause>
        {
            private OraCacheNoCacheKeyword keyword;

            public Builder(OraCacheNoCacheClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId { get { return OraConstants.CacheNoCacheClause; } }
            public OraCacheNoCacheKeyword Keyword
            {
                get
                {
                    return this.keyword;
                } 
                set
                {
                    // Null is rejected only for a fresh builder; with an origin, null is allowed
                    // because Copy then keeps the origin's keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    SetModified();
                }
            } 
            
            protected override OraCacheNoCacheClause BuildImpl()
            {    
                if (this.Origin != null)
                {
                    // Passes the builder's tracker token so TrackCopy can record the new node as a
                    // copy of the origin.
                    return this.Origin.Copy(this.keyword, CopyTrackerToken);
                }
                try
                {
                    
                    return OraEmit.Instance.CacheNoCacheClause(this.keyword);
                }
                catch (ArgumentNullException e)
                {
                      // A null keyword on a fresh builder ends up here and is reported as a
                      // missing member rather than a bare argument error.
                      throw this.GetMissingMemberException(e);
                }
            } 
        }
    }
}
