/*
 * Represents a JavaScript debugger statement as a syntax-tree node holding the keyword and an
 * optional semicolon. The internal constructors reject a null keyword; the filler-argument
 * constructor used by deserialization does not check. The tree framework reads the two children as
 * slots 0 and 1. Copy and Replace build new nodes through JSEmit. The Builder turns the semicolon
 * into a tri-state choice and rebuilds either from an origin node or from scratch.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Zenletia.JavaScript.AST
{
	/// <summary>
	/// debugger-stat
	/// 	: DEBUGGER ";"
	/// 	;
	/// </summary>
	public class JSDebuggerStat : JSStat
	{
		/// <summary>
		/// Token created by 'DEBUGGER' lexer tokens
		/// Matches [DEBUGGER]
		/// </summary>
		public readonly JSKeyword Debugger;

		/// <summary>
		/// Empty when the node holds no semicolon token.
		/// </summary>
		public readonly Option<JSPunctuator> Semicolon;

		public const string NodeName = "DebuggerStat";

		/// <summary>
		/// The keyword is checked inside the constructor-chain argument, so a null throws before
		/// the base constructor runs; otherwise the keyword passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSDebuggerStat(JSKeyword debugger, Option<JSPunctuator> semicolon) : this(JSDebuggerStat.MemberValidation(debugger) ? debugger : null, semicolon, 0) {}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(JSKeyword debugger)
		{
			// Yields the missing member's name as the exception's parameter name, or null when the
			// keyword is present. The semicolon is an Option and is never checked.
			var message =
				debugger == null ? "Debugger" :
			null;
			if (message != null)
				throw new ArgumentNullException(message, "JSDebuggerStat must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int argument exists only so this signature differs from the internal two-argument
		/// constructor. It performs no validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSDebuggerStat(JSKeyword debugger, Option<JSPunctuator> semicolon, int __filler) : base(0)
		{
			Debugger = debugger;
			Semicolon = semicolon;
			
		}
		
		/// <summary>
		/// Same check as the first constructor, but it also keeps the source location and marks the
		/// node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSDebuggerStat(JSKeyword debugger, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, JSDebuggerStat.MemberValidation(debugger) ? debugger : null, semicolon) {}

		[ExcludeFromCodeCoverage]
		protected JSDebuggerStat(ref LocationInfo locationInfo, JSKeyword debugger, Option<JSPunctuator> semicolon) : base(ref locationInfo, false)
		{
			Debugger = debugger;
			Semicolon = semicolon;
			
		}

		[ExcludeFromCodeCoverage]
		protected JSDebuggerStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		[ExcludeFromCodeCoverage]
		protected internal JSDebuggerStat(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Builds an error node at a location with no children set; NodeFactory returns it through
		/// CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSDebuggerStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected JSDebuggerStat(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.DebuggerStat;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword and slot 1 the semicolon, matching SlotCount; any other index
			// throws.
			switch (index)
			{
				case 0: return slot.Fill(Debugger);
				case 1: return Semicolon.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The factory is created on first access and cached in a static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSDebuggerStat, Builder> Factory => JSDebuggerStat.factory ?? (JSDebuggerStat.factory = new JSDebuggerStat.NodeFactory());

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<JSDebuggerStat, Builder>
		{
			protected override JSDebuggerStat CreateErrorNode(ref LocationInfo location) => new JSDebuggerStat(ref location);
			protected override JSDebuggerStat CreateErrorNode(Sequence<PlainAtom> text) => new JSDebuggerStat(text);

			public override Builder CreateBuilder(JSDebuggerStat node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<JSDebuggerStat>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The keyword is written before the semicolon, the same order CreateObject reads them
			/// in.
			/// </summary>
			protected override void WriteChildren(JSDebuggerStat node, SerializerContext ctx)
			{
				ctx.Write(node.Debugger);
				node.Semicolon.Serialize(ctx);
			}

			protected override JSDebuggerStat CreateObject(SerializerContext ctx)
			{
				// Calls the unchecked filler constructor, so a null keyword read from the data is
				// not rejected here.
				var __res = new JSDebuggerStat((JSKeyword)ctx.Read(), Option<JSPunctuator>.Read(ctx), 0);
				return __res;
			}
		}

		/// <summary>
		/// Factory method to create copies of this object with any number of replaced children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public JSDebuggerStat Copy(bool? semicolon = null, Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// true adds a semicolon, false drops it and null keeps the existing one; the keyword
			// is always reused.
			var _res_ = JSEmit.Instance.CreateDebuggerStat(Debugger, semicolon == true ? Punctuator.Semicolon : semicolon == false ? Option.Empty : Semicolon);
			TrackCopy(_res_, trackerTokenSource);
			return _res_;
		}

		
		/// <summary>
		/// Each child goes through the replacer context before a new node is built from them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Common.Tools.ReplacerContext ctx) =>
			JSEmit.Instance.CreateDebuggerStat(ctx.Apply(Debugger), ctx.Apply(Semicolon))
		;

		[ExcludeFromCodeCoverage]
		public class Builder : Common.AST.CompoundBuilder<JSDebuggerStat>
		{
			bool? semicolon;

			/// <summary>
			/// semicolon becomes true only when the origin has one and stays null otherwise, which
			/// makes Copy keep the origin's state.
			/// </summary>
			public Builder(JSDebuggerStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Semicolon.HasValue)
						semicolon = origin.Semicolon.HasValue;
				}
			}

			public override int TypeId => JSConstants.DebuggerStat;

			public bool? Semicolon { get => semicolon; set { semicolon = value; SetModified(); } }

			/// <summary>
			/// With an origin, changes are applied through Copy. Without one, JSEmit creates the
			/// node, and a null-member ArgumentNullException is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override JSDebuggerStat BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(Semicolon, CopyTrackerToken);
				else
				{
					try
					{
						return JSEmit.Instance.DebuggerStat(Semicolon , Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		const long uniqueKey = 635931956083385017;
		static JSDebuggerStat.NodeFactory factory;

	}
}
