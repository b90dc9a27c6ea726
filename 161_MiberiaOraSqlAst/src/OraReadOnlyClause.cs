/*
 * Defines an immutable syntax-tree node for a clause made of two keyword children: Read, then
 * OnlyOrWriteKeyword. The internal constructors require both to be non-null, while the protected
 * ones assign them unchecked for deserialization. The children occupy slots 0 and 1, and Copy and
 * Replace rebuild the node through OraEmit. The Serializer writes both children in order and reads
 * them back in the same order. The Builder edits only OnlyOrWriteKeyword: copies keep the origin's
 * Read, and a new node's Read is left to emit.ReadOnlyClause, which receives only the keyword and
 * the builder's Comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	public class OraReadOnlyClause : OraClause
	{
	
			/// <summary>
			/// Slot 0. Copy always reuses it, and no builder member sets it.
			/// </summary>
			public readonly SqlKeyword Read;
	
			/// <summary>
			/// Slot 1, and the only child that Copy and the Builder can change.
			/// </summary>
			public readonly OraOnlyOrWriteKeyword OnlyOrWriteKeyword;
	

		public new const string NodeName = "ReadOnlyClause";


		private static NodeFactory factory;

		private const long uniqueKey = 639276723778849685;

		/// <summary>
		/// MemberValidation either throws or returns true, so read always passes through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraReadOnlyClause(SqlKeyword read, OraOnlyOrWriteKeyword onlyOrWriteKeyword) : this(MemberValidation(read, onlyOrWriteKeyword)?read:null, onlyOrWriteKeyword, 0)
		{
		}
		
		/// <summary>
		/// Read is checked first, so when both arguments are null the exception names Read.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword read, OraOnlyOrWriteKeyword onlyOrWriteKeyword)
		{
			if (read == null){
				throw new System.ArgumentNullException("Read", "OraReadOnlyClause must not contain null members.");
			}
			if (onlyOrWriteKeyword == null){
				throw new System.ArgumentNullException("OnlyOrWriteKeyword", "OraReadOnlyClause must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The unvalidated overload used by the serializer; __filler only separates its signature.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraReadOnlyClause(SqlKeyword read, OraOnlyOrWriteKeyword onlyOrWriteKeyword,  int __filler)
			: base(0)
		{
			this.Read = read;
			this.OnlyOrWriteKeyword = onlyOrWriteKeyword;
		
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraReadOnlyClause(SqlKeyword read, OraOnlyOrWriteKeyword onlyOrWriteKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(read, onlyOrWriteKeyword)?read:null, onlyOrWriteKeyword)
		{
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraReadOnlyClause(ref LocationInfo locationInfo,  SqlKeyword read,  OraOnlyOrWriteKeyword onlyOrWriteKeyword) : base(ref locationInfo, false)
		{
			this.Read = read;
			this.OnlyOrWriteKeyword = onlyOrWriteKeyword;

		}

		/// <summary>
		/// Children stay null here, and the caller chooses isError.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraReadOnlyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraReadOnlyClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error-node constructor with isError true and both children null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraReadOnlyClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraReadOnlyClause(PlainAtom node) : base(node)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get => OraConstants.ReadOnlyClause; }

		/// <summary>
		/// Index 0 gives Read and index 1 gives OnlyOrWriteKeyword, matching SlotCount 2. Any other
		/// index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
			
				case 0: 
					return slot.Fill(Read);
			
				case 1: 
					return slot.Fill(OnlyOrWriteKeyword);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get => 2; }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraReadOnlyClause,Builder> Factory { get => factory ?? (factory = new NodeFactory()); }

		/// <summary>
		/// A null argument keeps the current keyword, so Copy() duplicates the node with both
		/// children unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraReadOnlyClause Copy(OraOnlyOrWriteKeyword onlyOrWriteKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateReadOnlyClause(this.Read, onlyOrWriteKeyword != null ? onlyOrWriteKeyword: this.OnlyOrWriteKeyword);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children pass through the replacer context before a fresh node is emitted.
			return OraEmit.Instance.CreateReadOnlyClause( ctx.Apply<SqlKeyword>(this.Read), ctx.Apply<OraOnlyOrWriteKeyword>(this.OnlyOrWriteKeyword));
		}

		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraReadOnlyClause, Builder> 
		{
			protected override OraReadOnlyClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraReadOnlyClause(ref location);
			}
			protected override OraReadOnlyClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraReadOnlyClause(text);
			}

			public override Builder CreateBuilder(OraReadOnlyClause node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraReadOnlyClause>
		{
			public override long Key { get => OraReadOnlyClause.uniqueKey; }
		
			protected override void WriteChildren(OraReadOnlyClause node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject.
				ctx.Write(node.Read);
				ctx.Write(node.OnlyOrWriteKeyword);
			}

			protected override OraReadOnlyClause CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read() becomes Read and the
				// second becomes OnlyOrWriteKeyword. A value of any other type fails the cast.
				return new OraReadOnlyClause( (SqlKeyword)ctx.Read(), (OraOnlyOrWriteKeyword)ctx.Read(), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraReadOnlyClause>
		{
			/// <summary>
			/// The only tracked member; Read comes from the origin or from emit.ReadOnlyClause.
			/// </summary>
			private OraOnlyOrWriteKeyword onlyOrWriteKeyword;

			public Builder(OraReadOnlyClause origin = null) : base(origin)
			{
				if (origin != null){
					this.onlyOrWriteKeyword = origin.OnlyOrWriteKeyword;
				}
			}

			public override int TypeId => OraConstants.ReadOnlyClause;

			public OraOnlyOrWriteKeyword OnlyOrWriteKeyword
			{
				get {
					return this.onlyOrWriteKeyword;
				}
				set {
					// A null value is refused only when building from scratch. With an Origin,
					// null makes Copy keep the origin's keyword.
					if (this.Origin == null && value == null){
						throw new System.ArgumentNullException("value", "OnlyOrWriteKeyword value can't be null.");
					}
					this.onlyOrWriteKeyword = value;
					this.SetModified();
				}
			}

			protected override OraReadOnlyClause BuildImpl()
			{
				if (this.Origin != null){
					var origin = this.Origin;
					// The stored keyword may be null here, in which case Copy keeps the origin's
					// value.
					return origin.Copy(onlyOrWriteKeyword, this.CopyTrackerToken);
				} else {
					try {
						var emit = OraEmit.Instance;
						// An ArgumentNullException from a missing keyword is rethrown as the
						// builder's missing-member exception.
						return emit.ReadOnlyClause( this.onlyOrWriteKeyword, this.Comments);
					}	catch (ArgumentNullException e){
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
