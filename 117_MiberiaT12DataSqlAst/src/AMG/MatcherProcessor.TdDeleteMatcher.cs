using Zenletia.Common.AST;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// "Pattern matching tools for TdCreate.TdDelete"
        /// </summary>
        public partial class TdDeleteMatcher : BaseTypeMatcher
        {
            // typename WithIsolatedLoading Option meta property matcher
            private OptionMatcher WithIsolatedLoadingPropMatcher;

            // typename Database Option meta property matcher
            private OptionMatcher DatabasePropMatcher;

            // typename User Option meta property matcher
            private OptionMatcher UserPropMatcher;

            // typename TableName Option meta property matcher
            private OptionMatcher TableNamePropMatcher;

            // typename From Option meta property matcher
            private OptionMatcher FromPropMatcher;

            // typename Where Option meta property matcher
            private OptionMatcher WherePropMatcher;

            // typename Using Option meta property matcher
            private OptionMatcher UsingPropMatcher;

            // typename All Option meta property matcher
            private OptionMatcher AllPropMatcher;

            // Create a new TdDelete matcher tool.
            /// <param name="WithIsolatedLoadingPropMatcher">Option Matcher for TdDelete.WithIsolatedLoading</param>
            /// <param name="DatabasePropMatcher">Option Matcher for TdDelete.Database</param>
            /// <param name="UserPropMatcher">Option Matcher for TdDelete.User</param>
            /// <param name="TableNamePropMatcher">Option Matcher for TdDelete.TableName</param>
            /// <param name="FromPropMatcher">Option Matcher for TdDelete.From</param>
            /// <param name="WherePropMatcher">Option Matcher for TdDelete.Where</param>
            /// <param name="UsingPropMatcher">Option Matcher for TdDelete.Using</param>
            /// <param name="AllPropMatcher">Option Matcher for TdDelete.All</param>
            public TdDeleteMatcher(OptionMatcher WithIsolatedLoadingPropMatcher,
                OptionMatcher DatabasePropMatcher,
                OptionMatcher UserPropMatcher,
                OptionMatcher TableNamePropMatcher,
                OptionMatcher FromPropMatcher,
                OptionMatcher WherePropMatcher,
                OptionMatcher UsingPropMatcher,
                OptionMatcher AllPropMatcher)
            {
                // All eight parts of a delete are optional, so each one gets an OptionMatcher.
                // None of them is null-checked, and the argument order must line up with the
                // parameter list.
                this.WithIsolatedLoadingPropMatcher = WithIsolatedLoadingPropMatcher;
                this.DatabasePropMatcher = DatabasePropMatcher;
                this.UserPropMatcher = UserPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.FromPropMatcher = FromPropMatcher;
                this.WherePropMatcher = WherePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
                this.AllPropMatcher = AllPropMatcher;
            }
        }
    }
}
