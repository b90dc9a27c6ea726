/*
 * Wraps a single literal as a heading argument node whose argument text is the literal's Text. The
 * internal constructors reject a null literal through MemberValidation before storing it, and the
 * error constructors leave it unset. The literal is the node's only slot and the only child the
 * nested Serializer writes. The nested Builder edits it and builds either a copy of its origin or
 * a fresh node through the shared TdsEmit instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsLiteralHeadingArgument : TdsCompound, ITdsHeadingArgument
	{
		public readonly TdsLiteral Literal;
		
		public const string NodeName = "LiteralHeadingArgument";

		private const long uniqueKey = 639276723739094249L;
		
		/// <summary>
		/// Reads Text directly from the stored literal with no further processing.
		/// </summary>
		public string GetArgument()
		{
			return Literal.Text;
		}

		/// <summary>
		/// MemberValidation either returns true or throws, so the conditional always passes literal
		/// on; running it in the chaining argument rejects null before the field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsLiteralHeadingArgument(TdsLiteral literal) : this (MemberValidation(literal) ? literal : default, 0) {}
	
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsLiteral literal)
		{
			// A null literal is reported under the parameter name "Literal".
			string String=literal == null
			 ? "Literal" : null;

			if (String != null)
				throw new System.ArgumentNullException(String, "TdsLiteralHeadingArgument must not contain null members.");

			return true;
		}
		
		/// <summary>
		/// The unused int separates this overload from the validating one, which lets the
		/// Serializer build a node without validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsLiteralHeadingArgument(TdsLiteral literal, int __filler) : base(0)
		{
			Literal = literal;
		}
		
		[ExcludeFromCodeCoverage]
		internal TdsLiteralHeadingArgument(TdsLiteral literal, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(literal) ? literal : default) {}
		
		[ExcludeFromCodeCoverage]
		protected TdsLiteralHeadingArgument(ref LocationInfo locationInfo, TdsLiteral literal) : base(ref locationInfo, false)
		{
			Literal = literal;
		}

		[ExcludeFromCodeCoverage]
		protected TdsLiteralHeadingArgument(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsLiteralHeadingArgument(Sequence<PlainAtom> text): base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsLiteralHeadingArgument(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsLiteralHeadingArgument(PlainAtom node) : base(node) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.LiteralHeadingArgument; } }

		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Literal);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsLiteralHeadingArgument, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null argument, including the default, keeps the current Literal. The node is created
		/// by TdsEmit and then registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsLiteralHeadingArgument Copy(TdsLiteral literal = default(TdsLiteral), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsLiteralHeadingArgument node = TdsEmit.Instance.CreateLiteralHeadingArgument(literal ?? Literal);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateLiteralHeadingArgument(ctx.Apply(Literal));
		}

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsLiteralHeadingArgument, Builder>
		{
			protected override TdsLiteralHeadingArgument CreateErrorNode(ref LocationInfo location)
			{
				return new TdsLiteralHeadingArgument(ref location);
			}

			protected override TdsLiteralHeadingArgument CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsLiteralHeadingArgument(text);
			}
			
			public override Builder CreateBuilder(TdsLiteralHeadingArgument node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Serialization
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsLiteralHeadingArgument>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(TdsLiteralHeadingArgument node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Literal);
			}

			/// <summary>
			/// Reads back the single child that WriteChildren wrote and builds through the filler
			/// constructor, so MemberValidation is skipped.
			/// </summary>
			protected override TdsLiteralHeadingArgument CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TdsLiteralHeadingArgument((TdsLiteral)ctx.Read(), 0);
			}
		}
		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsLiteralHeadingArgument>
		{
			private TdsLiteral literal;
			public override int TypeId { get { return TdsConstants.LiteralHeadingArgument; } }

            public Builder(TdsLiteralHeadingArgument origin = null) : base(origin)
            {
				if (origin != null)
				{
					this.literal = origin.Literal;
				}
            }

			public TdsLiteral Literal { 
				get
				{
					return literal;
				}
				// Null is rejected only when there is no origin. With an origin, a null literal
				// makes Copy in BuildImpl fall back to the origin's literal.
				set
				{
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Literal value can't be null.");
						
					literal = value;
					SetModified();
				}
			}
			
			/// <summary>
			/// With an origin, Copy applies the edited literal together with CopyTrackerToken.
			/// Otherwise the node is emitted from literal, and an ArgumentNullException is rethrown
			/// through GetMissingMemberException.
			/// </summary>
			protected override TdsLiteralHeadingArgument BuildImpl()
			{
				if (Origin != null) 
				{
				    TdsLiteralHeadingArgument node = Origin;
					return node.Copy(
						literal,
						CopyTrackerToken);
				}

				try
				{
				return TdsEmit.Instance.LiteralHeadingArgument(
						literal);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
