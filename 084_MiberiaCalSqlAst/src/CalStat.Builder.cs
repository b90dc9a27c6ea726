using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Collections.Immutable;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Cal.Sql.Ast
{
    public partial class CalStat
    {
        #region Builder Base

        /// <summary>
        /// Builder for <see cref="CalStat"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<CalStat>
        {
            /// <summary>
            /// The semicolon is not a builder member. It is taken from the origin node or created
            /// fresh when the node is built.
            /// </summary>
            private BaseBuilder.Member<ISqlStatement> stat;
            public Builder(CalStat origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the statement is preloaded from the origin. The origin's semicolon
                    // comes back through Copy in BuildImpl.
                    stat.Value = origin.Stat;
                }
            }
            public override int TypeId => CalConstants.Stat;

            /// <summary>
            /// Gets/sets <see cref="CalStat.Stat"/> instance.
            /// </summary>
            public ISqlStatement Stat
            {
                get { return stat.Value; }
                // Null is rejected here, so a missing statement can only come from the member
                // never being set.
                set { stat.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Stat value can't be null."), this); }
            }
            /// <summary>
            /// Gets the instance of other Builder type, allowing to set actual values of CalStat instance of type other than ISqlStatement.
            /// This method is meant to be called internally from specific builders of type other than ISqlStatement, not from outside code. 
            /// </summary>
            /// <param name="factory">Builder factory object for the specific instance type.</param>
            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref stat);
            }

            /// <summary>
            /// Sets referenced builder of other Builder type, allowing to set actual sub-tree of CalStat instance of type other than ISqlStatement.
            /// </summary>
            /// <param name="builder">Referenced builder.</param>
            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: class, ISqlStatement
            {
                stat.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns proxy object allowing to build CalStat instance by configuring ISqlStatement instances for <see cref="Stat"/> slot.
            /// </summary>
            /// <returns>The proxy object.</returns>
            public MemberProxy<ISqlStatement> GetStatSlot()
				=> CreateMemberProxy<Builder, ISqlStatement>(this, static builder => ref builder.stat);
            protected override CalStat BuildImpl()
            {
                // When there is an origin, Copy keeps the origin's semicolon and its location, and
                // Comments are not applied. Without an origin, a new semicolon is created that
                // carries the builder's Comments.
                if (Origin != null)
                {
                    return Origin.Copy(stat.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return CalEmit.Instance.Stat(stat.GetValue(), Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // A null statement from the validation step is turned into the builder's
                    // missing-member error.
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
        #endregion
    }
}
