/*
 * Represents a JavaScript function declaration as an immutable syntax node holding the function
 * keyword, an optional generator asterisk, a name, a parameter list and a body. The internal
 * constructors check that every required child is non-null before the fields are set. The
 * protected constructors set the fields without checks and serve error nodes and deserialization.
 * GetSlot and SlotCount expose the five children by index in source order. Copy and Replace
 * rebuild the node through JSEmit, and the nested Serializer writes and reads the children in that
 * same order.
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
	public partial class JSFunction : JSCompound, IJSProgramElement
	{
		public readonly JSKeyword Function; //function
		public readonly Option<JSPunctuator> Asterisk;
		public readonly JSIdent Name;
		public readonly JSParamList Params;
		public readonly JSBlock Body;


		public const string NodeName = "Function";

		/// <summary>
		/// Validation runs inside the this(...) argument, so a null child throws before any base
		/// constructor runs. The ternary only passes function through, because MemberValidation
		/// either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSFunction(JSKeyword function, Option<JSPunctuator> asterisk, JSIdent name, JSParamList @params, JSBlock body)
			: this(MemberValidation(function, name, @params, body) ? function : null, asterisk, name, @params, body, 0) { }            

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(JSKeyword function, JSIdent name, JSParamList @params, JSBlock body)
		{
			// Checks Function, Name, Params and Body in that order and reports only the first
			// null. For example, a null name and a null body give paramName "Name". Asterisk is an
			// Option and is not checked.
			var memberNull = (function == null ? NodeName : name == null ? "Name" : @params == null ? "Params" : body == null ? "Body" : null);
			if (memberNull != null) throw new ArgumentNullException(memberNull, "JSFunction must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only separates this unchecked overload from the validating one with
		/// the same five members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSFunction(JSKeyword function, Option<JSPunctuator> asterisk, JSIdent name, JSParamList @params, JSBlock body, int __filler) : base(0)
		{
			Function = function;
			Asterisk = asterisk;
			Name = name;
			Params = @params;
			Body = body;
		}

		[ExcludeFromCodeCoverage]
		internal JSFunction(JSKeyword function, Option<JSPunctuator> asterisk, JSIdent name, JSParamList @params, JSBlock body, 
			ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(function, name, @params, body) ? function : null, asterisk, name, @params, body)
        {
        }

		[ExcludeFromCodeCoverage]
		protected JSFunction(ref LocationInfo locationInfo, JSKeyword function, Option<JSPunctuator> asterisk, JSIdent name, JSParamList @params, JSBlock body) : 
            base(ref locationInfo, false)
        {
			Function = function;
			Asterisk = asterisk;
			Name = name;
			Params = @params;
			Body = body;
		}

		[ExcludeFromCodeCoverage]
		protected JSFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
           
		[ExcludeFromCodeCoverage]
		protected internal JSFunction(Sequence<PlainAtom> text) : base(text) { }
          
		[ExcludeFromCodeCoverage]
		protected internal JSFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
           
		[ExcludeFromCodeCoverage]
		protected JSFunction(PlainAtom node) : base(node) { }
           
		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.Function;

		/// <summary>
		/// Indexes 0 to 4 follow source order, the same order the serializer uses, and any other
		/// index throws ArgumentException. The Option child fills the slot itself, so an absent
		/// asterisk is handled by Option.Fill.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Atom)Function);
				case 1: return Asterisk.Fill(ref slot);
				case 2: return slot.Fill((Atom)Name);
				case 3: return slot.Fill((ICompound)Params);
				case 4: return slot.Fill((ICompound)Body);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// Created on first access and cached in the static field below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSFunction, Builder> Factory => factory ?? (factory = new NodeFactory());
		static NodeFactory factory;

		/// <summary>
		/// A null argument keeps the current child, and the function keyword is always reused. The
		/// asterisk argument has three states: null keeps the existing Asterisk, true sets
		/// Punctuator.Asterisk and false clears it. For example, Copy(asterisk: false) on function*
		/// f(a){} yields function f(a){} with the same name, params and body. TrackCopy then
		/// records the copy against the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public JSFunction Copy(
			bool? asterisk = null, JSIdent name = null, JSParamList @params = null, JSBlock body = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			JSFunction result = JSEmit.Instance.CreateFunction(Function, 
                asterisk.HasValue?(asterisk.Value ? Punctuator.Asterisk : Option.Empty):this.Asterisk,
				name ?? Name, @params ?? Params, body ?? Body);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes every child through ctx and builds a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateFunction(ctx.Apply(Function), ctx.Apply(Asterisk), ctx.Apply(Name), ctx.Apply(Params), ctx.Apply(Body));

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<JSFunction, Builder>
		{
			protected override JSFunction CreateErrorNode(ref LocationInfo location) => new JSFunction(ref location);
			
			protected override JSFunction CreateErrorNode(Sequence<PlainAtom> text) => new JSFunction(text);
			
			public override Builder CreateBuilder(JSFunction node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<JSFunction>
		{
			/// <summary>
			/// Key identifies this serializer among the exported serializer delegates.
			/// </summary>
			public override long Key => uniqueKey;
			const long uniqueKey = 635931956086196505;

			protected override void WriteChildren(JSFunction node, SerializerContext ctx)
			{
				ctx.Write(node.Function);
				node.Asterisk.Serialize(ctx);
				ctx.Write(node.Name);
				ctx.Write(node.Params);
				ctx.Write(node.Body);
			}

			/// <summary>
			/// Reads the children in exactly the order WriteChildren wrote them. It uses the
			/// unchecked constructor, so deserialization skips MemberValidation.
			/// </summary>
			protected override JSFunction CreateObject(SerializerContext ctx)
			{
				var value = new JSFunction((JSKeyword)ctx.Read(), Option<JSPunctuator>.Read(ctx), (JSIdent)ctx.Read(), (JSParamList)ctx.Read(), (JSBlock)ctx.Read(), 0);
				return value;
			}
		}
	}
}
