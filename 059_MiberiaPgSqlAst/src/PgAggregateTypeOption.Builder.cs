/*
 * Builder for PgAggregateTypeOption, whose data type member can be held either as a finished
 * SqlDataType or as a nested builder. Keyword and equal behave as in the other aggregate option
 * builders. The type lives in a Member wrapper that GetTypeBuilder, SetTypeBuilder and GetTypeSlot
 * expose. BuildImpl reads the type through GetValue before either copying the origin or emitting a
 * new node through PgEmit, and any ArgumentNullException from PgEmit goes through
 * GetMissingMemberException.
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

	public partial class PgAggregateTypeOption
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgAggregateTypeOption>
		{
			private PgAggregateOptionKeyword keyword;
			private bool? equal;
			/// <summary>
			/// Holds the type either as a value or through a child builder; BuildImpl reads it
			/// through GetValue.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlDataType> type;

			public Builder(PgAggregateTypeOption origin = null)
				: base(origin)
			{
				if(origin != null)
				{
                    this.keyword = origin.Keyword;
                    if(origin.Equal.HasValue)
                    {
                        // Only a present operator sets the flag; otherwise it stays null and Copy
                        // keeps the origin's Equal.
                        this.equal = origin.Equal.HasValue;
                    }
                    // Assigned through the Value field instead of the Type setter, so seeding from
                    // an origin skips the setter's null check and does not call SetValue.
                    this.type.Value = origin.Type;
				}
			}

			public override int TypeId { get { return PgConstants.AggregateTypeOption; } }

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
            public Miberia.AnsiSql.AST.SqlDataType Type
            {
            	get { return this.type.Value; }
                // Unlike Keyword, a null type is rejected even when the builder has an origin.
                set { this.type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this); }
            }
        	public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the type field by reference so GetBuilder can update the stored member in
				// place.
				return this.GetBuilder(factory, ref this.type);
			}

			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlDataType
            {
            	// Passes this builder as the owner, just as SetValue does in the Type setter.
            	type.SetBuilder(builder, this);
            }

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlDataType> GetTypeSlot()
			{
				// The delegate returns the type field by reference, so the proxy can later read
				// and write this builder's member.
				return CreateMemberProxy(this, delegate(Builder builder) { return ref builder.type; });
			}

            protected override PgAggregateTypeOption BuildImpl()
            {
                if (Origin != null)
                {
                    // If GetValue yields null, Copy falls back to the origin's Type through ??.
                    return Origin.Copy(keyword, equal, type.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // PgEmit takes the type before equal, which is the reverse of Copy's order.
                    return PgEmit.Instance.AggregateTypeOption(keyword, type.GetValue(), equal, Comments);
                }
                catch(System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
		}
	}
}
