/*
 * Mutable builder for JSFunctionExpr that edits an existing expression or assembles a new one.
 * Params and Body live in Member slots that hold either a node or a nested builder, and the nested
 * builder's Build result takes priority in BuildImpl. With an origin, the result comes from
 * Origin.Copy. Otherwise JSEmit.Instance.FunctionExpr creates it, and a missing required child is
 * rethrown through GetMissingMemberException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST
{
	public partial class JSFunctionExpr
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JSFunctionExpr>
		{
			bool? asterisk;
			JSIdent name;
			Member<JSParamList> @params;
			Member<JSBlock> body;

			public Builder(JSFunctionExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only a present asterisk is recorded, as true. A null flag later makes Copy
					// keep the origin's Asterisk.
					if (origin.Asterisk.HasValue) asterisk = origin.Asterisk.HasValue;
					// An absent origin name leaves the field null.
					if (origin.Name.HasValue) name = origin.Name.Value;
					@params.Value = origin.Params;
					body.Value = origin.Body;
				}
			}

			public override int TypeId => JSConstants.FunctionExpr;
			public bool? Asterisk
			{
				get { return asterisk; }
				set
				{
					asterisk = value;
					SetModified();
				}
			}
			/// <summary>
			/// Unlike Params and Body, Name accepts null at any time, since a function expression
			/// may be anonymous.
			/// </summary>
			public JSIdent Name
			{
				get { return name; }
				set
				{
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
			/// Nested builders for params and body are built first and override their stored
			/// values.
			/// </summary>
			protected override JSFunctionExpr BuildImpl()
			{
				if (Origin != null) return Origin.Copy(asterisk, name, @params.Builder?.Build() ?? @params.Value,
					body.Builder?.Build() ?? body.Value, CopyTrackerToken);
				try
				{
					return JSEmit.Instance.FunctionExpr(asterisk, name, @params.Builder?.Build() ?? @params.Value,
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
