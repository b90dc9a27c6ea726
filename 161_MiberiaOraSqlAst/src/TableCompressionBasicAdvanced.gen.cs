/*
 * Represents a table compression option node whose single child is the BasicOrAdvanced keyword,
 * held in a readonly field. The internal constructors check that child for null before storing it,
 * while the protected constructors store whatever they receive; the Serializer and the error paths
 * use those. The child is exposed as slot 0, is written and read back by the nested Serializer,
 * and is rebuilt through OraEmit by Copy and Replace. A Builder, handed out by a NodeFactory
 * created on first use, either copies an existing node with a new keyword or asks OraEmit for a
 * fresh node.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	
	public class OraTableCompressionBasicAdvanced : OraTableCompressionOption	
{
		/// <summary>
		/// The only child: slot 0, the one value the Serializer writes, and the one member a
		/// Builder can change.
		/// </summary>
		public readonly OraAdvancedOrBasicKeyword BasicOrAdvanced;
		
		public const string NodeName = "TableCompressionBasicAdvanced";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778681950L;
		
		/// <summary>
		/// The conditional runs MemberValidation while the chained call's arguments are evaluated,
		/// so a null keyword throws before the protected constructor assigns anything; when
		/// validation succeeds, the keyword itself is passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableCompressionBasicAdvanced(OraAdvancedOrBasicKeyword basicOrAdvanced) : this(MemberValidation(basicOrAdvanced) ? basicOrAdvanced : null, 0) { }
		
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(OraAdvancedOrBasicKeyword basicOrAdvanced) {
			// Yields the name of the missing child so that ArgumentNullException reports it; with
			// one member, the name can only be BasicOrAdvanced.
			string name =
				 basicOrAdvanced == null ? "BasicOrAdvanced"
				 : null;
			if (name != null) {
				throw new ArgumentNullException(name, "OraTableCompressionBasicAdvanced must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the child without validation. The trailing int gives this overload a signature
		/// distinct from the validating internal one, and both the Serializer and that constructor
		/// reach it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableCompressionBasicAdvanced(OraAdvancedOrBasicKeyword basicOrAdvanced, int __filler) : base(0) {
			this.BasicOrAdvanced = basicOrAdvanced;
		}

		/// <summary>
		/// Applies the same null check as the constructor without a location, then records the
		/// source location through the base with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableCompressionBasicAdvanced(OraAdvancedOrBasicKeyword basicOrAdvanced, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(basicOrAdvanced) ? basicOrAdvanced : null) { }

		[ExcludeFromCodeCoverage]
		protected OraTableCompressionBasicAdvanced(ref LocationInfo locationInfo, OraAdvancedOrBasicKeyword basicOrAdvanced): base(ref locationInfo, false) {
			this.BasicOrAdvanced = basicOrAdvanced;
		}

		[ExcludeFromCodeCoverage]
		protected OraTableCompressionBasicAdvanced(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal OraTableCompressionBasicAdvanced(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Builds an error node at the given location and assigns no field, so BasicOrAdvanced
		/// reads as null; NodeFactory uses this overload and the text overload above for its error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTableCompressionBasicAdvanced(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true ) {}
		
		[ExcludeFromCodeCoverage]
		protected OraTableCompressionBasicAdvanced(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.TableCompressionBasicAdvanced; }
		}
		
		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(BasicOrAdvanced);
				default: throw new ArgumentException("Index out of bounds");
			}				
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraTableCompressionBasicAdvanced>
		{
			public override long Key { get { return OraTableCompressionBasicAdvanced.uniqueKey; } }
			
			/// <summary>
			/// Writes the single child that CreateObject reads back.
			/// </summary>
			protected override void WriteChildren(OraTableCompressionBasicAdvanced node, SerializerContext ctx) {
				ctx.Write(node.BasicOrAdvanced);
			}

			/// <summary>
			/// Rebuilds through the unvalidated constructor, so whatever Read returns is stored as
			/// is.
			/// </summary>
			protected override OraTableCompressionBasicAdvanced CreateObject(SerializerContext ctx) {
				return new OraTableCompressionBasicAdvanced((OraAdvancedOrBasicKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraTableCompressionBasicAdvanced, OraTableCompressionBasicAdvanced.Builder> Factory
		{
			get
			{
				// The first access creates the NodeFactory, and later accesses reuse the cached
				// instance.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null argument keeps the current keyword, so calling Copy() with no arguments
		/// reproduces the node. The new node comes from OraEmit and is passed, with the optional
		/// token source, to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraTableCompressionBasicAdvanced Copy(OraAdvancedOrBasicKeyword basicOrAdvanced = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraTableCompressionBasicAdvanced _node = OraEmit.Instance.CreateTableCompressionBasicAdvanced(basicOrAdvanced == null ? this.BasicOrAdvanced : basicOrAdvanced);
			this.TrackCopy(_node, trackerTokenSource);
			return _node;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Sends the child through the replacer context and builds a new node from the result.
			return OraEmit.Instance.CreateTableCompressionBasicAdvanced(ctx.Apply<OraAdvancedOrBasicKeyword>(this.BasicOrAdvanced));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraTableCompressionBasicAdvanced, OraTableCompressionBasicAdvanced.Builder>
		{
			protected override OraTableCompressionBasicAdvanced CreateErrorNode(ref LocationInfo location)
			{
				return new OraTableCompressionBasicAdvanced(ref location);
			}

			protected override OraTableCompressionBasicAdvanced CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraTableCompressionBasicAdvanced(text);
			}

			public override OraTableCompressionBasicAdvanced.Builder CreateBuilder(OraTableCompressionBasicAdvanced node)
			{
				return new OraTableCompressionBasicAdvanced.Builder(node);
			}
		}

		///<summary>Builder of OraTableCompressionBasicAdvanced objects.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraTableCompressionBasicAdvanced>
		{
			private OraAdvancedOrBasicKeyword basicOrAdvanced;
			
			/// <summary>
			/// With an origin, the builder starts from that node's keyword; without one, the field
			/// stays null until it is set.
			/// </summary>
			public Builder(OraTableCompressionBasicAdvanced origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.basicOrAdvanced = origin.BasicOrAdvanced;
				}
			}
			
			public override int TypeId
			{
				get { return OraConstants.TableCompressionBasicAdvanced; }
			}
			
			public OraAdvancedOrBasicKeyword BasicOrAdvanced
			{
				get { return basicOrAdvanced; }
				set
				{
					// Null is rejected only when there is no origin. With an origin, a null value
					// is stored, and BuildImpl passes it to Copy, which then keeps the origin's
					// keyword.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "BasicOrAdvanced value can't be null.");
					}
					this.basicOrAdvanced = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// With an origin, the build is a Copy carrying the builder's CopyTrackerToken.
			/// Otherwise OraEmit creates the node, and an ArgumentNullException raised for a
			/// missing keyword is rethrown through GetMissingMemberException.
			/// </summary>
			protected override OraTableCompressionBasicAdvanced BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.basicOrAdvanced, this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.TableCompressionBasicAdvanced(this.basicOrAdvanced);
				}
				catch (ArgumentNullException error)
				{
					throw GetMissingMemberException(error);
				}
			}
		}
	}
}
