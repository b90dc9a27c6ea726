/*
 * Represents a NEXT storage-clause item as a tree node with a keyword child and a size-clause
 * child. The internal constructors validate both children, CreateObject uses an unchecked
 * constructor, and NodeFactory uses the error-node constructors. Slot access, serialization and
 * Copy all keep the order keyword first, then size. Builder keeps Size in a Member that can be set
 * directly, given a nested builder, or reached through a proxy, and it rejects a null Size even
 * when editing an existing node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public class OraNext : OraStorageClauseItem
	{
		/// <summary>
		/// Unlike the other child, this keyword is typed as SqlKeyword and not as OraKeyword.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Next;
		public readonly OraSizeClause Size;

		#region Name
		public const string NodeName = "Next";
		#endregion

		#region Constructors
		/// <summary>
		/// MemberValidation runs in the chained argument and throws on a null next or size before
		/// the base constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraNext(Miberia.AnsiSql.AST.SqlKeyword next, OraSizeClause size)
			: this(MemberValidation(next, size) ? next : null, size, 0) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword next, OraSizeClause size)
		{
			// next is tested before size, so when both are null only NodeName, "Next", is
			// reported.
			var member = next == null ? NodeName : size == null ? "Size" : null;

			if (member != null)
			{
				 throw new ArgumentNullException(member,"OraNext must not contain null members.");
			}
			
			return true;
		}

		/// <summary>
		/// The int only selects this overload. CreateObject reaches it, so deserialized children
		/// are not validated.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNext(Miberia.AnsiSql.AST.SqlKeyword next, OraSizeClause size, int __filler )
			: base(                     0)
		{
			Next = next;
			Size = size;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraNext(Miberia.AnsiSql.AST.SqlKeyword next, OraSizeClause size, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(next, size) ? next : null, size) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNext(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword next, OraSizeClause size)
			: base(ref locationInfo, false)
		{
			Next = next;
			Size = size;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNext(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraNext(Sequence<PlainAtom> text)
			: base( text) {
		}

		/// <summary>
		/// Creates an error node at the location with both children unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraNext(ref LocationInfo locationInfo)
			: base( ref locationInfo, true) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNext(PlainAtom node) : base(node) { }

		#endregion

		#region Node properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.Next; } }

		#endregion
		#region Children access methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Index 0 gives Next and index 1 gives Size; any other index throws. SlotCount must
			// change along with these tests.
			var offset = -1;
			if (index == ++offset)
				return slot.Fill(Next);
            if (index == ++offset)
				return slot.Fill(Size);

			throw new ArgumentException("Index out of bounds");
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get {return   2; }
		}
		#endregion

		#region Static

		private static NodeFactory factory;
		/// <summary>
		/// Key reported by the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723778403637L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraNext, Builder> Factory { get { return factory ?? ( factory = new NodeFactory()); } }


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraNext Copy(
OraSizeClause size = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null size keeps the current clause, and Next always comes from this node. For
			// example, Copy() duplicates the node, and Copy(s) changes only the size clause.
			var retVal = OraEmit.Instance.CreateNext(Next, size ?? Size);
			TrackCopy(retVal, trackerTokenSource);
			return retVal;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the context before OraEmit.CreateNext rebuilds the node.
			return OraEmit.Instance.CreateNext(ctx.Apply(Next), ctx.Apply(Size));
		}
		#region Factory

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraNext, Builder>
		{
			protected override OraNext CreateErrorNode(ref LocationInfo location) { return new OraNext( ref location); }
			protected override OraNext CreateErrorNode(Sequence<PlainAtom> text) { return new OraNext( text); }
			public override Builder CreateBuilder(OraNext node) { return new Builder( node); }
		}
		#endregion
		#region Serialification
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraNext>
		{
			#region Methods

			protected override void WriteChildren(OraNext node, SerializerContext ctx)
			{
				ctx.Write(node.Next);
				// Written after the keyword. CreateObject reads in the same order and casts the
				// second value to OraSizeClause.
				ctx.Write(node.Size);
			}

			protected override OraNext CreateObject(SerializerContext ctx)
				=> new OraNext((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (OraSizeClause)ctx.Read(), 0);
			#endregion

			#region Properties

			public override long Key { get { return uniqueKey; } }
			#endregion
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraNext>
		{
			#region Members

			/// <summary>
			/// Holds the size value or a nested builder set through SetSizeBuilder. It is passed by
			/// ref so the helpers below can update this same field.
			/// </summary>
			Member<OraSizeClause> size;
			#endregion

			#region Constructors



			public Builder(OraNext origin = null) : base(origin) {
				if (origin != null) {
					// Assigns Value directly instead of using the Size setter, so the setter's
					// null check is bypassed when loading from an origin.
					size.Value = origin.Size;
				}
			}
			#endregion

			#region Properties

			public override int TypeId { get { return OraConstants.Next; } }
			public OraSizeClause Size { 
				get { return size.Value; } 
				set { 
					// The null check runs whether or not there is an origin, so Size cannot be
					// cleared when editing an existing node.
					size.SetValue(value ?? throw new ArgumentNullException("value", "Size value can't be null."), this); 
				} 
			}
			public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : OraSizeClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the field by ref so the builder obtained from factory is recorded in this
				// builder's own member.
				return GetBuilder<OraSizeClause, TNode, TBuilder>(factory, ref size);
			}
			public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:OraSizeClause
			{
				size.SetBuilder(builder, this);
			}
			public MemberProxy<OraSizeClause> GetSizeSlot()
			{
				// The lambda returns the field by ref, so the proxy reads and writes this
				// builder's member directly rather than a copy.
				return  CreateMemberProxy<Builder, OraSizeClause> (this, builder => ref builder.size);
			}
			#endregion

			#region Methods

			#region Build

			protected override OraNext BuildImpl()
			{
				if (Origin != null)
				{
					// Copy keeps the origin's keyword and takes the size that GetValue supplies.
					return Origin.Copy(size.GetValue(), this.CopyTrackerToken);
				}
				else 
				{
					try
					{
						// Only the size and Comments are passed; any ArgumentNullException from
						// emission is rethrown below as the builder's missing-member exception.
						return OraEmit.Instance.Next(size.GetValue(), Comments);
					}
                    catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException (ex);
					}
				}
			}
			#endregion

			#endregion
		}
		#endregion
		#endregion
	}
}
