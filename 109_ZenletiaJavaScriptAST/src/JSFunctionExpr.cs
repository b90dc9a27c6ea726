/*
 * Represents a JavaScript function expression as an immutable syntax node with the function
 * keyword, an optional generator asterisk, an optional name, a parameter list and a body. The
 * internal constructors reject a null keyword, params or body before the fields are set. The
 * protected constructors set the fields without checks and serve error nodes and deserialization.
 * The five children are exposed by slot index in source order. Copy and Replace rebuild the node
 * through JSEmit, and the nested Serializer writes and reads the children in that order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
	public partial class JSFunctionExpr : JSExpr
	{
		public readonly JSKeyword Function; //function
		public readonly Option<JSPunctuator> Asterisk;
		public readonly Option<JSIdent> Name;
		public readonly JSParamList Params;
		public readonly JSBlock Body;


		public const string NodeName = "FunctionExpr";

		/// <summary>
		/// Fixed at Precedence.Atomic for every instance, independent of its children.
		/// </summary>
		public override Precedence Precedence
		{
			get
			{
				return Precedence.Atomic;
			}
		}

		/// <summary>
		/// MemberValidation runs in the this(...) argument list, so a null required child throws
		/// before the base constructor runs. Name is an Option and is not validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSFunctionExpr(JSKeyword function, Option<JSPunctuator> asterisk, Option<JSIdent> name, JSParamList @params, JSBlock body)
			: this(MemberValidation(function, @params, body) ? function : null, asterisk, name, @params, body, 0) { }            

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(JSKeyword function, JSParamList @params, JSBlock body)
		{
			// Reports only the first null in the order Function, Params, Body. For example, a null
			// params and a null body give paramName "Params".
			var memberNull = (function == null ? "Function" : @params == null ? "Params" : body == null ? "Body" : null);
			if (memberNull != null) throw new ArgumentNullException(memberNull, "JSFunctionExpr must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only distinguishes this unchecked overload from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSFunctionExpr(JSKeyword function, Option<JSPunctuator> asterisk, Option<JSIdent> name, JSParamList @params, JSBlock body, int __filler) : base(0)
		{
			Function = function;
			Asterisk = asterisk;
			Name = name;
			Params = @params;
			Body = body;
		}

		[ExcludeFromCodeCoverage]
		internal JSFunctionExpr(JSKeyword function, Option<JSPunctuator> asterisk, Option<JSIdent> name, JSParamList @params, JSBlock body, 
			ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(function, @params, body) ? function : null, asterisk, name, @params, body)
        {
        }

		[ExcludeFromCodeCoverage]
		protected JSFunctionExpr(ref LocationInfo locationInfo, JSKeyword function, Option<JSPunctuator> asterisk, Option<JSIdent> name, JSParamList @params, JSBlock body) : 
            base(ref locationInfo, false)
        {
			Function = function;
			Asterisk = asterisk;
			Name = name;
			Params = @params;
			Body = body;
		}

		[ExcludeFromCodeCoverage]
		protected JSFunctionExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
           
		[ExcludeFromCodeCoverage]
		protected internal JSFunctionExpr(Sequence<PlainAtom> text) : base(text) { }
          
		[ExcludeFromCodeCoverage]
		protected internal JSFunctionExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
           
		[ExcludeFromCodeCoverage]
		protected JSFunctionExpr(PlainAtom node) : base(node) { }
           
		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.FunctionExpr;

		/// <summary>
		/// Indexes 1 and 2 are Options that fill the slot themselves, so an absent asterisk or name
		/// is handled there. Indexes outside 0 to 4 throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Atom)Function);
				case 1: return Asterisk.Fill(ref slot);
				case 2: return Name.Fill(ref slot);
				case 3: return slot.Fill((ICompound)Params);
				case 4: return slot.Fill((ICompound)Body);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Built lazily on first access and kept in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSFunctionExpr, Builder> Factory => factory ?? (factory = new NodeFactory());
		static NodeFactory factory;

		/// <summary>
		/// The name parameter is a nullable Option: null keeps the current Name, while any value
		/// replaces it, including an empty Option. For example, passing an empty Option drops the
		/// name from function g(){}. The asterisk argument follows the same rule: null keeps, true
		/// sets Punctuator.Asterisk and false clears. Other null arguments keep their child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public JSFunctionExpr Copy(
			bool? asterisk = null, Option<JSIdent>? name = null, JSParamList @params = null, JSBlock body = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			JSFunctionExpr result = JSEmit.Instance.CreateFunctionExpr(Function, 
                asterisk.HasValue?(asterisk.Value ? Punctuator.Asterisk : Option.Empty):this.Asterisk,
				name.HasValue?name.Value: Name, @params ?? Params, body ?? Body);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies ctx to each of the five children, both Options included, and builds a new
		/// expression from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateFunctionExpr(ctx.Apply(Function), ctx.Apply(Asterisk), ctx.Apply(Name), ctx.Apply(Params), ctx.Apply(Body));

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<JSFunctionExpr, Builder>
		{
			protected override JSFunctionExpr CreateErrorNode(ref LocationInfo location) => new JSFunctionExpr(ref location);
			
			protected override JSFunctionExpr CreateErrorNode(Sequence<PlainAtom> text) => new JSFunctionExpr(text);
			
			public override Builder CreateBuilder(JSFunctionExpr node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<JSFunctionExpr>
		{
			public override long Key => uniqueKey;
			const long uniqueKey = 635931956086352753;

			protected override void WriteChildren(JSFunctionExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Function);
				node.Asterisk.Serialize(ctx);
				node.Name.Serialize(ctx);
				ctx.Write(node.Params);
				ctx.Write(node.Body);
			}

			/// <summary>
			/// Reads in the order WriteChildren writes, reading both Options through
			/// Option&lt;T&gt;.Read. It bypasses validation by calling the unchecked constructor.
			/// </summary>
			protected override JSFunctionExpr CreateObject(SerializerContext ctx)
			{
				var value = new JSFunctionExpr((JSKeyword)ctx.Read(), Option<JSPunctuator>.Read(ctx), Option<JSIdent>.Read(ctx), (JSParamList)ctx.Read(), (JSBlock)ctx.Read(), 0);
				return value;
			}
		}
	}
}
