/*
 * Mutable builder for the locator procedure-parameter attribute. It holds the single
 * LocatorIndication child in a Member slot, either as a value or as a nested builder. BuildImpl
 * never consults Origin, so even a builder seeded from an existing node produces a fresh node
 * through TdEmit rather than a tracked copy. Any ArgumentNullException from that call is rethrown
 * as a missing-member error.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	partial class TdProcedureParameterLocatorAttribute
	{
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<TdProcedureParameterLocatorAttribute>
		{
			public Builder(TdProcedureParameterLocatorAttribute origin = null):
			    base(origin)
			{
			    // Only a seeded builder starts with a value; without an origin the slot stays
			    // empty until it is assigned.
			    if(origin != null)
			    {
			    	this.locatorIndication.Value = origin.LocatorIndication;
			    }
			}

			public override int TypeId
			{
				get { return TdConstants.ProcedureParameterLocatorAttribute; }
			}

			Member<global::Miberia.AnsiSql.AST.SqlLocatorIndication> locatorIndication;

			public global::Miberia.AnsiSql.AST.SqlLocatorIndication LocatorIndication
			{
				get { return this.locatorIndication.Value; }
				// Null is rejected at assignment time, not when the node is built.
				set { this.locatorIndication.SetValue(value ?? throw new ArgumentNullException("value", "LocatorIndication value can't be null."), this); }
			}

			public TBuilder GetLocatorIndicationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : global::Miberia.AnsiSql.AST.SqlLocatorIndication
			    where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
			    // The field is passed by ref so GetBuilder can store the child builder it creates
			    // in this builder's slot.
			    return GetBuilder<global::Miberia.AnsiSql.AST.SqlLocatorIndication, TNode, TBuilder>(factory, ref this.locatorIndication);
			}

			public void SetLocatorIndicationBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : global::Miberia.AnsiSql.AST.SqlLocatorIndication
			{
			    this.locatorIndication.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.AnsiSql.AST.SqlLocatorIndication> GetLocatorIndicationSlot()
			{
			    // The ref-returning lambda gives the proxy direct access to this builder's field.
			    return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.locatorIndication);
			}

			protected override TdProcedureParameterLocatorAttribute BuildImpl()
			{
			    try
			    {
			    	// A nested builder, when one is set, is built and takes precedence over the
			    	// stored value; only when it yields null is Value used.
			    	return TdEmit.Instance.ProcedureParameterLocatorAttribute(this.locatorIndication.Builder?.Build() ?? this.locatorIndication.Value);
			    }
			    catch(ArgumentNullException e)
			    {
			        throw GetMissingMemberException(e);
			    }
			}
		}
	}
}
