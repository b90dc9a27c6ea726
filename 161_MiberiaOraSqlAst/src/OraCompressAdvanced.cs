namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode;
    
    /// <content>
    /// This part of <see cref="T:Miberia.Ora.Sql.Ast.OraCompressAdvanced"/> contains the definition of its inner class <see cref="T:Miberia.Ora.Sql.Ast.OraCompressAdvanced.Builder"/>.
    /// </content>
    public partial class OraCompressAdvanced
    {
        /// <summary>
        /// Used to build <see cref="OraCompressAdvanced"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCompressAdvanced>
        {
            /// <summary>
            /// A keyword node, not a member slot, so this builder has no nested builder or proxy
            /// for it.
            /// </summary>
            private OraHighOrLowKeyword highOrLow;
            /// <summary>
            /// Initializes a new instance of <see cref="Builder"/> that extends <paramref name="origin"/> if it is not <see langword="null"/>.
            /// </summary>
            /// <param name="origin"></param>
            public Builder(OraCompressAdvanced origin = default(OraCompressAdvanced)): base(origin)
            {
                if (origin != null)
                {
                    this.highOrLow = origin.HighOrLow;
                }
            }

            /// <inheritdoc />
            public override int TypeId
            {
                get
                {
                    return OraConstants.CompressAdvanced;
                }
            }
            /// <summary>
            /// Gets or sets an instance of <see cref="OraHighOrLowKeyword"/>.
            /// </summary>
            public OraHighOrLowKeyword HighOrLow
            {
                get => this.highOrLow;
                set
                {
                    // Null is allowed only with an origin, because Copy then treats null as "keep
                    // the origin's HighOrLow".
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "HighOrLow value can't be null.");
                    }
                    this.highOrLow = value;
                    this.SetModified();
                }
            }

            /// <inheritdoc/>
            protected override OraCompressAdvanced BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A null highOrLow here keeps the origin's value, as Copy falls back to
                    // this.HighOrLow.
                    return this.Origin.Copy(this.highOrLow, this.CopyTrackerToken);
                }
                try
                {
                    // Null highOrLow ends up as ArgumentNullException from the node constructor's
                    // validation, reported as a missing member.
                    return OraEmit.Instance.CompressAdvanced(this.highOrLow, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
