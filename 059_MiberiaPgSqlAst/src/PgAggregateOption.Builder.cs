/*
 * Mutable builder for a PgAggregateOption node that holds a keyword and an optional equal flag.
 * Built from an existing node, it seeds its fields from that node, and BuildImpl copies the origin
 * with any changed values. Built with no origin, BuildImpl asks PgEmit for a fresh node and
 * converts a null-argument failure into the base builder's missing-member exception. Every setter
 * calls SetModified after it assigns.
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

	public partial class PgAggregateOption
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgAggregateOption>
		{
			private PgAggregateOptionKeyword keyword;
			private bool? equal;

			public Builder(PgAggregateOption origin = null)
				: base(origin)
			{
				if(origin != null)
				{
                    this.keyword = origin.Keyword;
                    if(origin.Equal.HasValue)
                    {
                        // Stores true when the origin has an equal operator. When the origin has
                        // none, the field stays null, so a later Copy keeps the origin's empty
                        // Equal instead of overriding it.
                        this.equal = origin.Equal.HasValue;
                    }
				}
			}

			public override int TypeId { get { return PgConstants.AggregateOption; } }

            public PgAggregateOptionKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // A null keyword is rejected only when the builder has no origin. With an
                    // origin, null is passed to Copy, which falls back to the origin's keyword
                    // through ??.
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

            protected override PgAggregateOption BuildImpl()
            {
                if (Origin != null)
                {
                    // Null fields fall back to the origin's values inside Copy. For example, equal
                    // = false yields Option.Empty and equal = true yields Operator.Equal.
                    return Origin.Copy(keyword, equal, CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.AggregateOption(keyword, equal, Comments);
                }
                catch(System.ArgumentNullException exception)
                {
                    // Any ArgumentNullException from PgEmit is converted through
                    // GetMissingMemberException rather than rethrown as is.
                    throw GetMissingMemberException(exception);
                }
            }
		}
	}
}
