/*
 * Builder for a format attribute that holds only the quoted string; the Format keyword is never
 * kept here. A builder made from an existing node builds by copying that node with the current
 * string. A builder made from scratch emits a new node with the string and the builder's comments.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using System;
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;

    public partial class TdFormatDataTypeAttribute
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdFormatDataTypeAttribute>
        {
            private SqlLiteral quotedString;

            public Builder(TdFormatDataTypeAttribute origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.quotedString = origin.QuotedString;
                }
            }

            public override int TypeId => TdConstants.FormatDataTypeAttribute;

            public SqlLiteral QuotedString
            {
                get => this.quotedString;
                set
                {
                    // Null is allowed once an origin exists, because Copy treats a null string as
                    // "keep the origin's". For example, setting null on a builder made from a node
                    // with literal L builds a copy that still has L.
                    if (this.Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "QuotedString value can't be null.");
                    }

                    this.quotedString = value;
                    // Marks the builder as changed after each assignment, including an assignment
                    // of null.
                    this.SetModified();
                }
            }

            protected override TdFormatDataTypeAttribute BuildImpl()
            {
                // The origin path keeps the origin's Format keyword and passes the builder's
                // copy-tracker token into Copy.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.quotedString, this.CopyTrackerToken
                   );
                }

                try
                {
                    // Only the string and comments are handed to the emitter here. A null string
                    // surfaces as ArgumentNullException, which is turned into a missing-member
                    // error.
                    return TdEmit.Instance.FormatDataTypeAttribute(this.quotedString,
this.Comments);

                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
