using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The builder partial part for 'TSqlIncrementalOnOff'.
    /// </summary>
    public partial class TSqlIncrementalOnOff
    {

        /// <summary>
        /// The builder partial part for 'TSqlIncrementalOnOff'.
        /// Specify a builder besides the Factory<TSqlIncrementalOnOff, TSqlIncrementalOnOff.Builder> if you want
        /// to use the IncrementalOnOff production.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlIncrementalOnOff>
        {
            /// <summary>
            /// Member 'onOff'.
            /// </summary>
            OnOffKeyword onOff;

            /// <summary>
            /// Only the keyword's kind is kept, not the token, so a rebuilt node gets a freshly
            /// emitted ON/OFF keyword.
            /// </summary>
            public Builder(TSqlIncrementalOnOff? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Assumes origin.OnOff is not null; an error-node origin has null members and
                    // would throw here.
                    this.onOff=(OnOffKeyword)origin.OnOff.Kind;
                }
            }

            /// <summary>
            /// Gets the node identifier.
            /// </summary>
            public override int TypeId
            {
                get { return TSqlConstants.IncrementalOnOff; }
            }

            /// <summary>
            /// Gets or sets the semantic slot 'onOff'
            /// </summary>
            public OnOffKeyword OnOff
            {
                get { return onOff; }
                set
                {
                    this.onOff = value;
                    // Marks the builder as changed; the field is an enum value, so there is no
                    // null check.
                    SetModified();
                }
            }


            /// <summary>
            /// Creates a new instance of TSqlIncrementalOnOff node with the values of this builder.
            /// </summary>
            protected override TSqlIncrementalOnOff BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The enum is always passed, so Copy always replaces the OnOff token, even
                    // when the value is unchanged.
                    return this.Origin.Copy(
                        onOff: this.onOff,
                        trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, an unset field builds with the enum's default value
                    // rather than failing for a missing member.
                    return
                        TSqlEmit.Instance.IncrementalOnOff (
                            this.onOff,
                            this.Comments);
                }
                catch (System.ArgumentNullException argumentNullException)
                {
                    throw this.GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
