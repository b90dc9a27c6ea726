/*
 * Mutable builder for the character-set procedure-parameter attribute node. It holds the single
 * CharacterSetPhrase child in a Member slot, either as a value or as a nested builder set through
 * SetCharacterSetPhraseBuilder, and BuildImpl turns that slot into an immutable node. A builder
 * seeded from an existing node builds through that node's Copy, so the result is tracked as a copy
 * of the origin. An unseeded builder builds through TdEmit, and any ArgumentNullException from
 * that call is rethrown as a missing-member error.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	partial class TdProcedureParameterCharacterSetAttribute
	{
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<TdProcedureParameterCharacterSetAttribute>
		{
			public Builder(TdProcedureParameterCharacterSetAttribute origin = null):
			    base(origin)
			{
			    // Only a seeded builder starts with a value; one made with no origin has an empty
			    // slot until a phrase or a child builder is assigned.
			    if(origin != null)
			    {
			    	this.characterSetPhrase.Value = origin.CharacterSetPhrase;
			    }
			}

			public override int TypeId
			{
				get { return TdConstants.ProcedureParameterCharacterSetAttribute; }
			}

			Member<global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType> characterSetPhrase;

			public global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType CharacterSetPhrase
			{
				get { return this.characterSetPhrase.Value; }
				// Null is rejected here, at assignment time, rather than when the node is built.
				set { this.characterSetPhrase.SetValue(value ?? throw new ArgumentNullException("value", "CharacterSetPhrase value can't be null."), this); }
			}

			public TBuilder GetCharacterSetPhraseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType
			    where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
			    // The field is passed by ref so GetBuilder can store the child builder it creates
			    // in this builder's slot.
			    return GetBuilder<global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType, TNode, TBuilder>(factory, ref this.characterSetPhrase);
			}

			public void SetCharacterSetPhraseBuilder<TNode>(IAstBuilder<TNode> builder)
			    where TNode : global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType
			{
			    this.characterSetPhrase.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType> GetCharacterSetPhraseSlot()
			{
			    // The ref-returning lambda lets the proxy read and write this builder's field
			    // directly, not a copy of it.
			    return BaseBuilder.CreateMemberProxy(this, (Builder builder) => ref builder.characterSetPhrase);
			}

			protected override TdProcedureParameterCharacterSetAttribute BuildImpl()
			{
			    // If GetValue returns null, Copy falls back to the origin's own
			    // CharacterSetPhrase.
			    if(this.Origin != null)
			        return this.Origin.Copy(this.characterSetPhrase.GetValue(), this.CopyTrackerToken);
			    try
			    {
			    	return TdEmit.Instance.ProcedureParameterCharacterSetAttribute(this.characterSetPhrase.GetValue());
			    }
			    catch(ArgumentNullException e)
			    {
			        throw GetMissingMemberException(e);
			    }
			}
		}
	}
}
