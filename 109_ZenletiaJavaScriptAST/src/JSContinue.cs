/*
 * Represents a JavaScript continue statement as a syntax-tree node with readonly fields for the
 * keyword, an optional label and an optional semicolon. The internal constructors check for a null
 * keyword before any field is set. The nested Builder either copies an existing node with changed
 * children or asks JSEmit to create a new one. The tree framework sees the children as slots 0 to
 * 2, in the same order the Serializer writes and reads them. Copy and Replace return new nodes
 * instead of changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Zenletia.JavaScript.AST
{
	/// <summary>
	/// continue-stat
	/// 	: CONTINUE (Identifier)? ";"
	/// 	;
	/// </summary>
	public class JSContinue : JSStat
	{
		/// <summary>
		/// Token created by 'CONTINUE' lexer tokens
		/// Matches [CONTINUE]
		/// </summary>
		public readonly JSKeyword Continue;

		/// <summary>
		/// Empty when the statement names no target label, as in a bare continue.
		/// </summary>
		public readonly Option<JSIdent> Label;

		/// <summary>
		/// Empty when the node holds no semicolon token; Copy and Builder treat its presence as a
		/// yes/no choice.
		/// </summary>
		public readonly Option<JSPunctuator> Semicolon;

		public const string NodeName = "Continue";

		/// <summary>
		/// MemberValidation runs inside the constructor-chain argument, so a null keyword throws
		/// before the base constructor runs. Validation either returns true or throws, so the
		/// ternary always passes the keyword through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSContinue(JSKeyword @continue, Option<JSIdent> label, Option<JSPunctuator> semicolon) : this(JSContinue.MemberValidation(@continue) ? @continue : null, label, semicolon, 0) {}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(JSKeyword @continue)
		{
			// Picks the name of the first null required member to use as the exception's parameter
			// name; null means nothing is missing. Only the keyword is checked, because label and
			// semicolon are Option values.
			var message =
				@continue == null ? "Continue" :
			null;
			if (message != null)
				throw new ArgumentNullException(message, "JSContinue must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only gives this constructor a signature distinct from the internal
		/// three-argument one. It skips validation, and it is the one the Serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSContinue(JSKeyword @continue, Option<JSIdent> label, Option<JSPunctuator> semicolon, int __filler) : base(0)
		{
			Continue = @continue;
			Label = label;
			Semicolon = semicolon;
			
		}
		
		/// <summary>
		/// Same null check as the first constructor, but it also records the source location and
		/// marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSContinue(JSKeyword @continue, Option<JSIdent> label, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, JSContinue.MemberValidation(@continue) ? @continue : null, label, semicolon) {}

		[ExcludeFromCodeCoverage]
		protected JSContinue(ref LocationInfo locationInfo, JSKeyword @continue, Option<JSIdent> label, Option<JSPunctuator> semicolon) : base(ref locationInfo, false)
		{
			Continue = @continue;
			Label = label;
			Semicolon = semicolon;
			
		}

		[ExcludeFromCodeCoverage]
		protected JSContinue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		[ExcludeFromCodeCoverage]
		protected internal JSContinue(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Creates an error node at a location with no children set; NodeFactory uses it when it
		/// needs an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSContinue(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected JSContinue(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => JSConstants.Continue;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the keyword, 1 the label and 2 the semicolon; this must agree with
			// SlotCount, so index 3 throws.
			switch (index)
			{
				case 0: return slot.Fill(Continue);
				case 1: return Label.Fill(ref slot);
				case 2: return Semicolon.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created on first access and then reused from the static factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<JSContinue, Builder> Factory => JSContinue.factory ?? (JSContinue.factory = new JSContinue.NodeFactory());

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<JSContinue, Builder>
		{
			protected override JSContinue CreateErrorNode(ref LocationInfo location) => new JSContinue(ref location);
			protected override JSContinue CreateErrorNode(Sequence<PlainAtom> text) => new JSContinue(text);

			public override Builder CreateBuilder(JSContinue node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<JSContinue>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order here must match the read order in CreateObject: keyword, then label,
			/// then semicolon.
			/// </summary>
			protected override void WriteChildren(JSContinue node, SerializerContext ctx)
			{
				ctx.Write(node.Continue);
				node.Label.Serialize(ctx);
				node.Semicolon.Serialize(ctx);
			}

			protected override JSContinue CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized data bypasses the null check on the
				// keyword.
				var __res = new JSContinue((JSKeyword)ctx.Read(), Option<JSIdent>.Read(ctx), Option<JSPunctuator>.Read(ctx), 0);
				return __res;
			}
		}

		/// <summary>
		/// Factory method to create copies of this object with any number of replaced children.
		/// </summary>
		/// <param name="label">Optional: Replaces the member in the copy with the same name.</param>
		[ExcludeFromCodeCoverage]
		public JSContinue Copy(Option<JSIdent>? label = null, bool? semicolon = null, Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// semicolon true forces a semicolon, false removes it and null keeps the current one.
			// A null label keeps Label, and the keyword is always carried over.
			var _res_ = JSEmit.Instance.CreateContinue(Continue, label ?? Label, semicolon == true ? Punctuator.Semicolon : semicolon == false ? Option.Empty : Semicolon);
			TrackCopy(_res_, trackerTokenSource);
			return _res_;
		}

		
		/// <summary>
		/// Passes each child through the replacer context and builds a fresh node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Common.Tools.ReplacerContext ctx) =>
			JSEmit.Instance.CreateContinue(ctx.Apply(Continue), ctx.Apply(Label), ctx.Apply(Semicolon))
		;

		[ExcludeFromCodeCoverage]
		public class Builder : Common.AST.CompoundBuilder<JSContinue>
		{
			JSIdent label;
			bool? semicolon;

			/// <summary>
			/// Takes the origin's label and stores true only when the origin has a semicolon. A
			/// missing semicolon stays null, which makes Copy keep it absent.
			/// </summary>
			public Builder(JSContinue origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Label.HasValue)
						label = origin.Label.Value;
					if (origin.Semicolon.HasValue)
						semicolon = origin.Semicolon.HasValue;
				}
			}

			public override int TypeId => JSConstants.Continue;

			public JSIdent Label { get => label; set { label = value; SetModified(); } }
			public bool? Semicolon { get => semicolon; set { semicolon = value; SetModified(); } }

			/// <summary>
			/// With an origin it goes through Copy, so unchanged children are reused. Otherwise
			/// JSEmit builds a new node, and an ArgumentNullException for a missing member is
			/// turned into the builder's missing-member exception.
			/// </summary>
			protected override JSContinue BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(Label, Semicolon, CopyTrackerToken);
				else
				{
					try
					{
						return JSEmit.Instance.Continue(Label , Semicolon , Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		const long uniqueKey = 635931956084477633;
		static JSContinue.NodeFactory factory;

	}
}
