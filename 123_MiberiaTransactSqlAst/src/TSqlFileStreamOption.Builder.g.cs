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
    /// The builder partial part for 'TSqlFileStreamOption'.
    /// </summary>
    public partial class TSqlFileStreamOption
    {

        /// <summary>
        /// The builder partial part for 'TSqlFileStreamOption'.
        /// Specify a builder besides the Factory<TSqlFileStreamOption, TSqlFileStreamOption.Builder> if you want
        /// to use the FileStreamOption production.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlFileStreamOption>
        {
            /// <summary>
            /// Member 'optionValue'.
            /// </summary>
            BaseBuilder.Member<ITSqlFilestreamOption> optionValue;

            /// <summary>
            /// Only OptionValue is captured from the origin; the keyword and parentheses come back
            /// from the origin itself when the node is built.
            /// </summary>
            public Builder(TSqlFileStreamOption? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.optionValue.Value = origin.OptionValue;
                }
            }

            /// <summary>
            /// Gets the node identifier.
            /// </summary>
            public override int TypeId
            {
                get { return TSqlConstants.FileStreamOption; }
            }

            /// <summary>
            /// Gets or sets the semantic slot 'optionValue'
            /// </summary>
            public ITSqlFilestreamOption OptionValue
            {
                get { return this.optionValue.Value; }
                // Null is rejected here, so this setter can never clear the slot.
                set { this.optionValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OptionValue value can't be null."), this); }
            }

            /// <summary>
            /// Gets an auxiliary node builder for the member 'OptionValue'.
            /// The new builder object will be set to this slot.
            /// </summary>
            public TBuilder GetOptionValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ITSqlFilestreamOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The new builder is stored in the slot and replaces any value already set there.
                return this.GetBuilder(factory, ref this.optionValue);
            }

            /// <summary>
            /// Sets an auxiliary node builder for the member 'OptionValue'.
            /// </summary>
            public void SetOptionValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ITSqlFilestreamOption
            {
                this.optionValue.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a memberProxy to the semantic slot 'OptionValue'
            /// </summary>
            public MemberProxy<ITSqlFilestreamOption> GetOptionValueSlot()
            {
                return CreateMemberProxy<Builder, ITSqlFilestreamOption>(
                    this, b => ref b.optionValue);
            }


            /// <summary>
            /// Creates a new instance of TSqlFileStreamOption node with the values of this builder.
            /// </summary>
            protected override TSqlFileStreamOption BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, which keeps the origin's
                // tokens and its copy tracking.
                if (this.Origin != null)
                {
                    // If the slot value is null, Copy keeps the origin's option value instead of
                    // failing.
                    return this.Origin.Copy(
                        optionValue: this.optionValue.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }
                // Without an origin, the node is built from the option value and the comments
                // only; the fixed tokens are supplied by the emitter.
                try
                {
                    return
                        TSqlEmit.Instance.FileStreamOption (
                            this.optionValue.GetValue(),
                            this.Comments);
                }
                catch (System.ArgumentNullException argumentNullException)
                {
                    // A null member surfaces as a missing-member error from the builder instead of
                    // a plain argument exception.
                    throw this.GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
