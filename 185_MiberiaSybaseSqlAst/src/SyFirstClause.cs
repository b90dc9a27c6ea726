using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
#pragma warning disable CS0108, CS8424

namespace Miberia.Sybase.Sql.Ast
{
	/// <summary>
	/// Syntax node for the row-limiting keyword that may open a SELECT body; it holds a single
	/// keyword child.
	/// </summary>
	public class SyFirstClause : SyCompound, ISqlSelectBodyStartOption
	{
		/// <summary>The name of this node kind ('FirstClause').</summary>
		public const string NodeName = "FirstClause";

		public readonly SqlKeyword First;

		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type; it must stay fixed and distinct from every other
		/// node's key, or stored trees can no longer be read back.
		/// </summary>
		private const long uniqueKey = 639276723919732140L;

		[ExcludeFromCodeCoverage]
		internal SyFirstClause(SqlKeyword first) : this(MemberValidation(first) ? first : null, 0) {}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword first)
		{
			// Names the first null member so the exception's parameter name points at it; null
			// here means every member is present.
			var missing = 
				first == null ? "First" :
				null;
			
			if (missing != null)
				throw new ArgumentNullException(missing, "SyFirstClause must not contain null members.");
			return true;
		}

		/// <summary>Callers with no node agreement must use SyEmit.Instance to create a new instance.</summary>
		/// <param name="first"></param>
		/// <param name="__filler">Unused. Enables overloading.</param>
		[ExcludeFromCodeCoverage]
		protected SyFirstClause (SqlKeyword first, int __filler) : base(0)
		{
			
			// No validation on this path; callers are expected to pass a non-null keyword, and
			// deserialization also comes through here.
			First = first;
		}

		[ExcludeFromCodeCoverage]
		internal SyFirstClause(SqlKeyword first, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(first) ? first : null) {}

		/// <summary>Callers with node agreement use CompoundNode.Create or SyLexer token callbacks.</summary>
		/// <param name="locationInfo">Mandatory. Must be a lexer token; Location.Nowhere is allowed for CompoundNode and error node slots</param>
		/// <param name="first"></param>
		[ExcludeFromCodeCoverage]
		protected SyFirstClause (ref LocationInfo locationInfo, SqlKeyword first) : base(ref locationInfo, false)
		{
			First = first;
		}

		/// <summary>For error node creation.</summary>
		/// <param name="locationInfo"></param>
		/// <param name="isError">Unused. Please set to true.</param>
		[ExcludeFromCodeCoverage]
		protected SyFirstClause ( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SyFirstClause (Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>Empty array as child. Only use to create temporary parent (e.g. lexer instruction) nodes.</summary>
		/// <param name="locationInfo">Must be a lexer token.</param>
		[ExcludeFromCodeCoverage]
		protected internal SyFirstClause (ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SyFirstClause(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { 
				return SyConstants.FirstClause;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index) {
				// Slot 0 is the only child; the index order must match SlotCount and the order
				// used by the serializer.
				case  0: return slot.Fill(First);
			}
			// Any index other than 0 is a caller error, as SlotCount reports exactly one slot.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 1;
			}
		}

		// Creates a factory object that one can use to create nodes of this class and its related builders.
		[ExcludeFromCodeCoverage]
		public static Factory<SyFirstClause, Builder> Factory { 
			// Created lazily on first access and cached; the unsynchronized check means concurrent
			// first calls may each build a factory.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public SyFirstClause Copy (ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Copies go through SyEmit rather than a constructor so creation stays in one place;
			// the keyword reference is reused, not cloned.
			SyFirstClause res = SyEmit.Instance.CreateFirstClause(First);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from the replaced child, since First is readonly and the node
			// cannot be changed in place.
			return SyEmit.Instance.CreateFirstClause(ctx.Apply(First));
		}
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SyFirstClause, Builder>
		{
			/// <summary>Abstract method, creates an error node.</summary>
			[ExcludeFromCodeCoverage]
			protected override SyFirstClause CreateErrorNode(ref LocationInfo location)
			{
				return new SyFirstClause (ref location);
			}
			/// <summary>Abstract method, creates a node similar to this, but based on provided parameters.</summary>
			[ExcludeFromCodeCoverage]
			protected override SyFirstClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyFirstClause (text);
			}
			/// <summary>Abstract method. Casts the provided object to a T_Compound.</summary>
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(SyFirstClause node)
			{
				return new Builder((SyFirstClause)node);
			}
		}

		/// <summary>Defines how this type moves its values as a delegate (efficient serialization). </summary>
		/// <remarks>Abstract types use SerializableAttribute to compute a set of subtypes with delegates.</remarks>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SyFirstClause> {
			/// <summary>Uniquely identifies the type this serializer can process.</summary>
			/// <remarks>Abstract types use SerializableAttribute to compute a set of subtypes with delegates.</remarks>
			public override long Key { get { return uniqueKey; } }

			/// <summary>Serializes an instance of <see cref="SyFirstClause"/> that belongs to an immutable link structure with parent pointers.</summary>
			protected override void WriteChildren(SyFirstClause node, SerializerContext ctx)
			{
				// Writes the single child; CreateObject must read values back in this same order.
				ctx.Write(node.First);
			}
			/// <summary>Deserializes an instance of <see cref="SyFirstClause"/> that belongs to an immutable link structure with parent pointers.</summary>
			protected override SyFirstClause CreateObject (SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so a null read from the stream is stored as is
				// rather than rejected.
				return new SyFirstClause((SqlKeyword)ctx.Read(),
                    0
                );
			}
		}


		/// <summary>Defines an construction type that populates fields of a <see cref="SyFirstClause"/> before instantiation.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyFirstClause>
		{
			public Builder(SyFirstClause origin = null)  : base(origin) {
			}

			/// <summary>Abstract method. Translates a syntax kind to `SyConstants` constant.</summary>
			public override int TypeId {
				get {
					return SyConstants.FirstClause;
				}
			}
			/// <summary>Abstract method. Creates an instance of <see cref="SyFirstClause"/>.</summary>
			protected override SyFirstClause BuildImpl()
			{
				if (Origin != null) {
					// With an origin the builder only copies it, since it exposes no members of
					// its own to change.
					return Origin.Copy(CopyTrackerToken);
				} else {
					try {
						return SyEmit.Instance.FirstClause ( Comments);
					} catch (ArgumentNullException x) {
						throw GetMissingMemberException(x);
					}
				}
			}
		}
	}
}
