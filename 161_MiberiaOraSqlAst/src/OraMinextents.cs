/*
 * Represents a MINEXTENTS storage-clause item as a tree node that holds the keyword and a single
 * literal. Validating constructors reject a null child, the serializer uses an unchecked
 * constructor, and NodeFactory uses the error-node constructors. GetSlot exposes the two children
 * in the order that WriteChildren writes them and CreateObject reads them. Copy, Replace and
 * Builder all produce new nodes through OraEmit instead of changing an existing one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public class OraMinextents : OraStorageClauseItem
	{
		public readonly OraKeyword Minextents;
		/// <summary>
		/// Literal child, exposed as slot 1 and validated as the member named "Integer".
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlLiteral Integer;

		#region Name
		public const string NodeName = "Minextents";
		#endregion

		#region Constructors
		/// <summary>
		/// Validation happens in the chained argument, so a null keyword or literal throws before
		/// the base constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraMinextents(OraKeyword minextents, Miberia.AnsiSql.AST.SqlLiteral integer)
			: this(MemberValidation(minextents, integer) ? minextents : null, integer, 0) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword minextents, Miberia.AnsiSql.AST.SqlLiteral integer)
		{
			// The keyword is checked before the literal. With both null, the exception reports
			// NodeName, "Minextents".
			var member = minextents == null ? NodeName : integer == null ? "Integer" : null;

			if (member != null)
			{
				 throw new ArgumentNullException(member,"OraMinextents must not contain null members.");
			}
			
			return true;
		}

		/// <summary>
		/// Used by CreateObject. The int only picks this overload, and children read during
		/// deserialization skip MemberValidation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMinextents(OraKeyword minextents, Miberia.AnsiSql.AST.SqlLiteral integer, int __filler )
			: base(                     0)
		{
			Minextents = minextents;
			Integer = integer;
		}

		/// <summary>
		/// Validates like the first constructor and also passes locationInfo to the base, which is
		/// given false for the error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraMinextents(OraKeyword minextents, Miberia.AnsiSql.AST.SqlLiteral integer, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(minextents, integer) ? minextents : null, integer) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMinextents(ref LocationInfo locationInfo, OraKeyword minextents, Miberia.AnsiSql.AST.SqlLiteral integer)
			: base(ref locationInfo, false)
		{
			Minextents = minextents;
			Integer = integer;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMinextents(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraMinextents(Sequence<PlainAtom> text)
			: base( text) {
		}

		/// <summary>
		/// Marks the node as an error at the given location and sets neither child; NodeFactory
		/// uses this overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraMinextents(ref LocationInfo locationInfo)
			: base( ref locationInfo, true) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMinextents(PlainAtom node) : base(node) { }

		#endregion

		#region Node properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.Minextents; } }

		#endregion
		#region Children access methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Pre-increment gives 0 on the first test and 1 on the second, so slot 0 is Minextents
			// and slot 1 is Integer, matching SlotCount 2.
			var offset = -1;
			if (index == ++offset)
				return slot.Fill(Minextents);
            if (index == ++offset)
				return slot.Fill(Integer);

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
		private const long uniqueKey = 639276723778402530L;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraMinextents, Builder> Factory { get { return factory ?? ( factory = new NodeFactory()); } }


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraMinextents Copy(
Miberia.AnsiSql.AST.SqlLiteral integer = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current literal. For example, Copy(null) duplicates the
			// node, while Copy(lit) swaps only the literal. The keyword always comes from this
			// node.
			var retVal = OraEmit.Instance.CreateMinextents(Minextents, integer ?? Integer);
			// Registers the new node with the token source before it is returned.
			TrackCopy(retVal, trackerTokenSource);
			return retVal;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, the keyword included, goes through the context before OraEmit builds the
			// replacement.
			return OraEmit.Instance.CreateMinextents(ctx.Apply(Minextents), ctx.Apply(Integer));
		}
		#region Factory

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraMinextents, Builder>
		{
			protected override OraMinextents CreateErrorNode(ref LocationInfo location) { return new OraMinextents( ref location); }
			protected override OraMinextents CreateErrorNode(Sequence<PlainAtom> text) { return new OraMinextents( text); }
			public override Builder CreateBuilder(OraMinextents node) { return new Builder( node); }
		}
		#endregion
		#region Serialification
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraMinextents>
		{
			#region Methods

			protected override void WriteChildren(OraMinextents node, SerializerContext ctx)
			{
				// The order must stay the same as in CreateObject, which casts the first read to
				// OraKeyword and the second to SqlLiteral.
				ctx.Write(node.Minextents);
				ctx.Write(node.Integer);
			}

			protected override OraMinextents CreateObject(SerializerContext ctx)
				=> new OraMinextents((OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlLiteral)ctx.Read(), 0);
			#endregion

			#region Properties

			public override long Key { get { return uniqueKey; } }
			#endregion
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraMinextents>
		{
			#region Members

			/// <summary>
			/// Starts as the origin's literal, or null for a fresh builder.
			/// </summary>
			Miberia.AnsiSql.AST.SqlLiteral integer;
			#endregion

			#region Constructors



			public Builder(OraMinextents origin = null) : base(origin) {
				if (origin != null) {
					integer = origin.Integer;
				}
			}
			#endregion

			#region Properties

			public override int TypeId { get { return OraConstants.Minextents; } }
			public Miberia.AnsiSql.AST.SqlLiteral Integer { 
				get { return integer; } 
				set { 
					// The null check applies only when there is no origin. With an origin, null is
					// accepted, and Copy then keeps the origin's literal through its ?? fallback.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Integer value can't be null.");

					integer = value; 
					// Records the change through the base builder before BuildImpl runs.
					SetModified ();
				} 
			}
			#endregion

			#region Methods

			#region Build

			protected override OraMinextents BuildImpl()
			{
				if (Origin != null)
				{
					// Copy keeps the origin's keyword and uses the stored literal, or the origin's
					// own literal when it is null.
					return Origin.Copy(integer, this.CopyTrackerToken);
				}
				else 
				{
					try
					{
						// Emits a new node from the literal and the builder's Comments; the
						// keyword is not passed.
						return OraEmit.Instance.Minextents(integer, Comments);
					}
                    catch (ArgumentNullException ex)
					{
						// A missing literal detected during emission surfaces as
						// ArgumentNullException and is rethrown through GetMissingMemberException.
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
