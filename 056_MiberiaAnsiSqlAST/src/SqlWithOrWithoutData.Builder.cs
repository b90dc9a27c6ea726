/*
 * Mutable builder for the WITH [NO] DATA node. It records only whether the optional NO keyword
 * should be present, as a nullable flag. It then produces a node in one of two ways: by copying an
 * existing origin with that flag applied, or by asking SqlEmit to create a fresh one. The
 * constructor seeds the flag from the origin, and the setter marks the builder modified.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common;

    public partial class SqlWithOrWithoutData
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithOrWithoutData>
        {
            /// <summary>
            /// Null means no choice has been made; true asks for the NO keyword and false asks for
            /// it to be absent.
            /// </summary>
            private bool? no;
            
            [ExcludeFromCodeCoverage]
            public Builder(SqlWithOrWithoutData origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present NO sets the flag, and then only to true. An absent one leaves
                    // the flag null, which Copy reads as keeping the origin's value, so the result
                    // is the same.
                    if (origin.No.HasValue)
                    {
                        no = origin.No.HasValue;
                    }
                }
            }
            
            public override int TypeId
            {
                get { return SqlConstants.WithOrWithoutData; }
            }
            
            public bool? No
            {
                [ExcludeFromCodeCoverage]
                get { return no; }
                [ExcludeFromCodeCoverage]
                set
                {
                    no = value;
                    SetModified();
                }
            }
    
            protected override SqlWithOrWithoutData BuildImpl()
            {
                if (Origin != null)
                {
                    // On the origin path, With and Data are reused from the origin and only NO
                    // follows the flag.
                    return Origin.Copy(no, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.WithOrWithoutData(no, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from SqlEmit is rethrown as the base builder's
                    // missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
