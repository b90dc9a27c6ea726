/*
 * Builder for PgAggregateParallelOption that tracks the keyword, the equal flag and the parallel
 * keyword. Seeded from an existing node, it copies those values and BuildImpl calls the origin's
 * three-member Copy. Started empty, BuildImpl asks PgEmit for a new node. The setters reject a
 * null keyword or parallel keyword only when there is no origin, and each setter calls
 * SetModified.
 */
namespace Miberia.Pg.Sql.Ast
{
	using System;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common;
	using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;

	public partial class PgAggregateParallelOption
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgAggregateParallelOption>
		{
			private PgAggregateOptionKeyword keyword;
			private bool? equal;
			private PgParallelKeyword optionParallel;

			public Builder(PgAggregateParallelOption origin = null)
				: base(origin)
			{
				if(origin != null)
				{
                    this.keyword = origin.Keyword;
                    if(origin.Equal.HasValue)
                    {
                        // A present operator becomes true. An absent one leaves the field null, so
                        // Copy keeps the origin's Equal as it is.
                        this.equal = origin.Equal.HasValue;
                    }
                    // The parallel keyword is taken directly from the origin, bypassing the
                    // setter's null check.
                    this.optionParallel = origin.OptionParallel;
				}
			}

			public override int TypeId { get { return PgConstants.AggregateParallelOption; } }

            public PgAggregateOptionKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    if(Origin == null && value == null) { throw new ArgumentNullException("value", "Keyword value can't be null."); }
                    keyword = value;
                    SetModified();
                }
            }
            public bool? Equal
            {
                get
                {
                    return this.equal;
                }
                set
                {
                    this.equal = value;
                    SetModified();
                }
            }
            public PgParallelKeyword OptionParallel
            {
                get
                {
                    return this.optionParallel;
                }
                set
                {
                    // The same rule as Keyword applies: null is allowed only with an origin, where
                    // Copy then keeps the origin's parallel keyword.
                    if(Origin == null && value == null) { throw new ArgumentNullException("value", "OptionParallel value can't be null."); }
                    optionParallel = value;
                    SetModified();
                }
            }

            protected override PgAggregateParallelOption BuildImpl()
            {
                if (Origin != null)
                {
                    // Arguments go in Copy's order: keyword, equal, optionParallel, then the
                    // tracker token.
                    return Origin.Copy(keyword, equal, optionParallel, CopyTrackerToken);
                }
                try
                {
                    // PgEmit's factory takes the parallel keyword before the equal flag, which is
                    // the reverse of Copy's order.
                    return PgEmit.Instance.AggregateParallelOption(keyword, optionParallel, equal, Comments);
                }
                catch(System.ArgumentNullException exception)
                {
                    // A null-argument failure from PgEmit is reported through
                    // GetMissingMemberException.
                    throw GetMissingMemberException(exception);
                }
            }
		}
	}
}
