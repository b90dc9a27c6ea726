/*
 * Mutable builder for JSFunction that either starts from an existing node and edits it, or
 * assembles a new node from scratch. Params and Body are held in Member slots that carry either a
 * finished node or a nested builder, and BuildImpl prefers the nested builder's result. With an
 * origin, the result comes from Origin.Copy, so untouched children carry over. Without one,
 * JSEmit.Instance.Function builds the node, and a missing required child surfaces as the exception
 * from GetMissingMemberException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST
{
	public partial class JSFunction
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JSFunction>
		{
			bool? asterisk;
			JSIdent name;
			Member<JSParamList> @params;
			Member<JSBlock> body;

			public Builder(JSFunction origin = null) : base(origin)
			{
				if (origin != null)
				{
					// The asterisk flag is only ever set to true from an origin. When the origin
					// has no asterisk the flag stays null, which Copy treats as keeping the
					// original Asterisk.
					if (origin.Asterisk.HasValue) asterisk = origin.Asterisk.HasValue;
					name = origin.Name;
					@params.Value = origin.Params;
					body.Value = origin.Body;
				}
			}

			public override int TypeId => JSConstants.Function;
			public bool? Asterisk
			{
				get { return asterisk; }
				set
				{
					asterisk = value;
					SetModified();
				}
			}
			public JSIdent Name
			{
				get { return name; }
				set
				{
					// Null is accepted while editing an origin, because a null name makes Copy
					// keep the origin's name. For a new node it is rejected at once.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Name value can't be null.");
					name = value;
					SetModified();
				}
			}
			public JSParamList Params
			{
				get { return @params.Value; }
				set { @params.SetValue(value ?? throw new ArgumentNullException("value", "Params value can't be null."), this); }
			}
			public TBuilder GetParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JSParamList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref @params);
			}

			public JSParamList.Builder GetParamsBuilder()
			{
				return GetParamsBuilder(JSParamList.Factory);
			}

			public void SetParamsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSParamList
			{
				@params.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda lets the proxy reach the builder's own params field rather
			/// than a copy of it.
			/// </summary>
			public MemberProxy<JSParamList> GetParamsSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.@params);
			}
			public JSBlock Body
			{
				get { return body.Value; }
				set { body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); }
			}
			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JSBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref body);
			}

			public JSBlock.Builder GetBodyBuilder()
			{
				return GetBodyBuilder(JSBlock.Factory);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSBlock
			{
				body.SetBuilder(builder, this);
			}

			public MemberProxy<JSBlock> GetBodySlot()
			{
				return CreateMemberProxy(this, builder => ref builder.body);
			}
			/// <summary>
			/// A nested builder, if one was set or requested, is built first and wins over the
			/// stored Value.
			/// </summary>
			protected override JSFunction BuildImpl()
			{
				if (Origin != null) return Origin.Copy(asterisk, name, @params.Builder?.Build() ?? @params.Value,
					body.Builder?.Build() ?? body.Value, CopyTrackerToken);
				try
				{
					return JSEmit.Instance.Function(name, asterisk, @params.Builder?.Build() ?? @params.Value,
						body.Builder?.Build() ?? body.Value, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
        }
    }
}
