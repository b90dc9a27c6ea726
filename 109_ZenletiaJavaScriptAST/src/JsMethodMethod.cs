/*
 * Holds a class method as an immutable node with optional static and async keywords, a name
 * identifier, a parameter list, a block body and an optional trailing semicolon kept by the
 * JSClassMember base. The internal constructors check that name, params and body are not null,
 * while the keyword and semicolon options may be empty. The nested Serializer writes the six
 * children in a fixed order and reads them back in that same order, and Copy and Replace rebuild
 * the node through JSEmit.Instance. The nested Builder tracks keyword and semicolon presence as
 * nullable booleans and builds either a copy of its origin or a new method.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    public class JSMethod : JSClassMember
    {
        #region Node members
        public readonly Option<JSKeyword> Static;
        public readonly Option<JSKeyword> Async;
        public readonly JSIdent Name;
        public readonly JSParamList Params;
        public readonly JSBlock Body;
        public const string NodeName = "Method";
        private static NodeFactory factory;
        private const long uniqueKey = 637496653824941296L;

        /// <summary>
        /// Only name, params and body are checked, and the first null one wins. For example, null
        /// params together with a null body gives the parameter name "Params".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(JSIdent name, JSParamList @params, JSBlock body)
		{
			var message =
                name == null? "Name":
                @params == null? "Params":
                body == null? "Body":
				null;
				if (message != null)
					throw new ArgumentNullException(message, "JSMethod must not contain null members.");

			return true;
		}

		[ExcludeFromCodeCoverage]
		internal JSMethod(Option<JSKeyword> @static, Option<JSKeyword> @async, JSIdent name, JSParamList @params, JSBlock body, Option<JSPunctuator> semicolon) : this(MemberValidation(name, @params, body) ? @static : default, @async, name, @params, body, semicolon, 0) { }

		[ExcludeFromCodeCoverage]
		internal JSMethod(Option<JSKeyword> @static, Option<JSKeyword> @async, JSIdent name, JSParamList @params, JSBlock body, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, @params, body) ? @static : default, @async, name, @params, body, semicolon) { }

		/// <summary>
		/// Stores the members without checks; the semicolon goes to the base, which exposes it as
		/// Semicolon.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected JSMethod(Option<JSKeyword> @static, Option<JSKeyword> @async, JSIdent name, JSParamList @params, JSBlock body, Option<JSPunctuator> semicolon, int __filler)
			: base(semicolon, 0)
		{
			Static = @static;
			Async = @async;
			Name = name;
			Params = @params;
			Body = body;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected JSMethod(ref LocationInfo locationInfo, Option<JSKeyword> @static, Option<JSKeyword> @async, JSIdent name, JSParamList @params, JSBlock body, Option<JSPunctuator> semicolon)
			: base(ref locationInfo, semicolon)
		{
			Static = @static;
			Async = @async;
			Name = name;
			Params = @params;
			Body = body;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		
		protected JSMethod(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal JSMethod(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location: the base receives isError true, and no member is assigned.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal JSMethod(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected JSMethod(PlainAtom node)
			: base(node)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.Method;		
		
		/// <summary>
		/// Slots 0 to 5 follow source order: static, async, name, params, body, semicolon. Option
		/// members fill the slot through their own Fill, and any index outside 0 to 5 throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return this.Static.Fill(ref slot);
				case 1: return this.Async.Fill(ref slot);
				case 2: return slot.Fill(this.Name);
				case 3: return slot.Fill(this.Params);
				case 4: return slot.Fill(this.Body);
				case 5: return this.Semicolon.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;	
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<JSMethod, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion
        #region Node factory
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSMethod, Builder>
        {
            protected override JSMethod CreateErrorNode(ref LocationInfo location)
            {
                return new JSMethod(ref location);
            }
            
			protected override JSMethod CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new JSMethod(text);
			}

			public override Builder CreateBuilder(JSMethod node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Serialization support
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSMethod>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Option members serialize themselves and are read back with Option&lt;T&gt;.Read;
            /// this order must match CreateObject.
            /// </summary>
            protected override void WriteChildren(JSMethod node, SerializerContext ctx)
            {
                node.Static.Serialize(ctx);
                node.Async.Serialize(ctx);
                ctx.Write<JSIdent>(node.Name);
                ctx.Write<JSParamList>(node.Params);
                ctx.Write<JSBlock>(node.Body);
                node.Semicolon.Serialize(ctx);
            }

            protected override JSMethod CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked __filler constructor, so deserialized members bypass
                // MemberValidation.
                var result = new JSMethod(
                    Option<JSKeyword>.Read(ctx),
                    Option<JSKeyword>.Read(ctx),
                    (JSIdent)ctx.Read(),
                    (JSParamList)ctx.Read(),
                    (JSBlock)ctx.Read(),
                    Option<JSPunctuator>.Read(ctx),
                    0 // __filler
                    );
                return result;
            }
        }
        #endregion
        #region Copy
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override JSClassMember CopyClassMember(bool? semicolon, ICopyTrackerTokenSource trackerTokenSource)
		{
            var _semicolon = semicolon;
            var _trackerTokenSource = trackerTokenSource;            
            return Copy(default(bool?), default(bool?), null, null, null, _semicolon, _trackerTokenSource);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public JSMethod Copy(bool? @static = default(bool?), bool? @async = default(bool?), JSIdent name = null, JSParamList @params = null, JSBlock body = null, bool? semicolon = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = JSEmit.Instance.CreateMethod(@static.HasValue? @static.Value? (Option<JSKeyword>)Keyword.Static: Option.Empty: this.Static, @async.HasValue? @async.Value? (Option<JSKeyword>)Keyword.Async: Option.Empty: this.Async, name == null? this.Name: name, @params ?? this.Params, body ?? this.Body, semicolon.HasValue? semicolon.Value? (Option<JSPunctuator>)Punctuator.Semicolon: Option.Empty: this.Semicolon);
			TrackCopy(result, trackerTokenSource);
		    return result;	
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)=>
		  JSEmit.Instance.CreateMethod(ctx.Apply<JSKeyword>(Static), ctx.Apply<JSKeyword>(Async), ctx.Apply<JSIdent>(Name), ctx.Apply<JSParamList>(Params), ctx.Apply<JSBlock>(Body), ctx.Apply<JSPunctuator>(Semicolon));
        #endregion		
		#region Builder
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<JSMethod>
		{
			/// <summary>
			/// Null means "keep the origin's member" when there is an origin; otherwise it is
			/// passed as is to JSEmit.Instance.Method.
			/// </summary>
			private bool? @static ;
			private bool? @async ;
			private JSIdent name ;
			private BaseBuilder.Member<JSParamList> @params ;
			private BaseBuilder.Member<JSBlock> body ;
			private bool? semicolon ;
            /// <summary>
            /// With an origin, name, params and body start from its members.
            /// </summary>
            public Builder(JSMethod origin = null) : base(origin)
			{
				if (origin != null)
				{
					// A keyword present in the origin sets the flag to true. An absent one leaves
					// the flag null, which Copy treats as keep, so an empty option stays empty.
					if(origin.Static.HasValue)@static = origin.Static.HasValue;
					if(origin.Async.HasValue)@async = origin.Async.HasValue;
					name = origin.Name;
					@params.Value = origin.Params;
					body.Value = origin.Body;
					if(origin.Semicolon.HasValue)semicolon = origin.Semicolon.HasValue;
				}
			}
			
			public override int TypeId => JSConstants.Method;
			
			public bool? Static
			{
				get => @static;
				set { @static = value; this.SetModified(); }
			}
            
			public bool? Async
			{
				get => @async;
				set { @async = value; this.SetModified(); }
			}
			
			public JSIdent Name
			{
				get => name;
				set
				{
					// Null is rejected only without an origin; with an origin, a null name falls
					// back to the origin's name in Copy.
					if ((object)this.Origin == null && (object)value == null) throw new ArgumentNullException(nameof(value), "Name value can't be null.");
					name = value;
					this.SetModified();
				}
			}
            
            public JSParamList Params
			{
				get => @params.Value;
				// Params and Body reject null even when an origin exists.
				set => @params.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Params value can't be null."), this);
			}
			public TBuilder GetParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSParamList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @params);			        
			}
			/// <summary>
			/// Parameterless overload that uses JSParamList.Factory.
			/// </summary>
			public JSParamList.Builder GetParamsBuilder()
			{
			    return GetParamsBuilder<JSParamList, JSParamList.Builder>(JSParamList.Factory);
			}
			public void SetParamsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSParamList
			{
				@params.SetBuilder(builder, this);
			}
		    public MemberProxy<JSParamList> GetParamsSlot()
		    {
		        return CreateMemberProxy<Builder, JSParamList>(this, static builder => ref builder.@params);
		    }
		    
			public JSBlock Body
			{
				get => body.Value;
				set => body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
			}
			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref body);			        
			}
			/// <summary>
			/// Parameterless overload that uses JSBlock.Factory.
			/// </summary>
			public JSBlock.Builder GetBodyBuilder()
			{
			    return GetBodyBuilder<JSBlock, JSBlock.Builder>(JSBlock.Factory);
			}
			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSBlock
			{
				body.SetBuilder(builder, this);
			}
		    public MemberProxy<JSBlock> GetBodySlot()
		    {
		        return CreateMemberProxy<Builder, JSBlock>(this, static builder => ref builder.body);
		    }
		    
			public bool? Semicolon
			{
				get => semicolon;
				set { semicolon = value; this.SetModified(); }
			}
			/// <summary>
			/// A nested builder for params or body is built and takes precedence over the stored
			/// value. With an origin, the results feed Origin.Copy. Otherwise
			/// JSEmit.Instance.Method is called with name first and Comments last, and an
			/// ArgumentNullException is rethrown as the exception GetMissingMemberException
			/// returns.
			/// </summary>
			protected override JSMethod BuildImpl()
		    {
				if (Origin != null)
					return Origin.Copy(@static, @async, name, @params.Builder?.Build() ?? @params.Value, body.Builder?.Build() ?? body.Value, semicolon, CopyTrackerToken);
				else
				{
					try
					{
						return JSEmit.Instance.Method(name, @static, @async, @params.Builder?.Build() ?? @params.Value, body.Builder?.Build() ?? body.Value, semicolon, Comments);
					}
					catch (ArgumentNullException ane)
					{
						throw GetMissingMemberException(ane);
					}
				}
		    }
		}
		#endregion
    }
}
