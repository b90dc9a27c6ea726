using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST {
    public partial class SqlSetColumnNotNullClause {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSetColumnNotNullClause> {
            /// <summary>
            /// Creates an empty new builder of SqlSetColumnNotNullClause.
            /// </summary>
            /// <param name="origin">Optional: Original object to be build that can be reused in case it has no parent.</param>
            public Builder(SqlSetColumnNotNullClause origin = null) : base(origin) {}
            public override int TypeId =>  SqlConstants.SetColumnNotNullClause;
            /// <summary>
            /// With an origin the builder returns a copy of it; without one it emits a fresh clause
            /// carrying only the collected comments.
            /// </summary>
            protected override SqlSetColumnNotNullClause BuildImpl()
            {
                 if(this.Origin != null)
                 {
                     return this.Origin.Copy(this.CopyTrackerToken);
                 }
                 try {
                    return SqlEmit.Instance.SetColumnNotNullClause(this.Comments);
                }
                catch(ArgumentNullException exception) {
                    // Turns a null-argument failure from emitting into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(exception);
                }
            }
        } // class Builder
    } // class SqlSetColumnNotNullClause
}
