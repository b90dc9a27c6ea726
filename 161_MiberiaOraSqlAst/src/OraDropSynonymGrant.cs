namespace Miberia.Ora.Sql.Ast
{
	using System;
	using Zenletia.Common.AST;
	using global::Miberia.AnsiSql.AST;
	using Zenletia.Common.Serialization;
	using MF = Zenletia.Common.AST.Factory<OraDropSynonymGrant , OraDropSynonymGrant.Builder>;
	using Zenletia.Common.Tools;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Immutable node for the Oracle privilege DROP ANY SYNONYM in a GRANT. It has three keyword
	/// children: Drop, Any and Synonym. The child order is fixed by GetSlot, and WriteChildren,
	/// CreateObject, Replace and Copy all follow that same order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	/// <summary>
	/// OraDropSynonymGrant node class..
	/// </summary>
	/// <remarks>
	/// OraDropSynonymGrant is read-only, and all its properties cannot be assigned.
	/// </remarks>
	public class OraDropSynonymGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql
	{		
		/// <summary>
		/// Drop keyword.
		/// </summary>
		public readonly SqlKeyword Drop;

		/// <summary>
		/// Any keyword.
		/// </summary>
		public readonly SqlKeyword Any;

		/// <summary>
		/// Synonym keyword.
		/// </summary>
		public readonly SqlKeyword Synonym;

		/// <summary>
		/// Name of the node type
		/// </summary>
		public const string NodeName = "DropSynonymGrant";
		
		/// <summary>
		/// Initializes a new instance of OraDropSynonymGrant
		/// </summary>
		/// <param name="drop">Drop property. Must have a valid SqlKeyword instance. </param>
		/// <param name="any">Any property. Must have a valid SqlKeyword instance. </param>
		/// <param name="synonym">Synonym property. Must have a valid SqlKeyword instance. </param>
		/// <exception cref="System.ArgumentNullException">
		/// When <paramref name="drop"/>, <paramref name="any"/> or <paramref name="synonym"/> is null.
		/// </exception>
		internal OraDropSynonymGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword synonym) : this(MemberValidation(drop, any, synonym) ? drop : null, any, synonym, 0) { }
		/// <summary>
		/// Runs inside the constructor initializer, so a null child is rejected before the base
		/// constructor runs. It always returns true, so the ternary in the caller always passes
		/// drop through unchanged.
		/// </summary>
		private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, SqlKeyword synonym)
		{
			// Only the first null member is reported, checked in declaration order. For example,
			// with both drop and synonym null, the exception names "Drop".
			string memberFails = null;
			if (drop == null) memberFails = "Drop";
			else if (any == null) memberFails = "Any";
			else if (synonym == null) memberFails = "Synonym";

			// The member name goes in as the ParamName of ArgumentNullException. Builder.BuildImpl
			// catches this exception type and turns it into a missing-member error.
			if (memberFails != null) throw new ArgumentNullException(memberFails, "OraDropSynonymGrant must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// Constructor used by the builder.
		/// </summary>
		/// <param name="drop">Drop property. Must have a valid SqlKeyword instance. </param>
		/// <param name="any">Any property. Must have a valid SqlKeyword instance. </param>
		/// <param name="synonym">Synonym property. Must have a valid SqlKeyword instance. </param>
		protected OraDropSynonymGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword synonym, int __filler) : base(0)
		{
			// The unused int parameter only makes this signature differ from the validating
			// internal constructor. This constructor does no null check, so the serializer and
			// builder can call it directly.
			Drop = drop;
			Any = any;
			Synonym = synonym;
		}
		/// <summary>
		/// Initializes a new instance of OraDropSynonymGrant
		/// </summary>
		/// <param name="drop">Drop property. Must have a valid SqlKeyword instance. </param>
		/// <param name="any">Any property. Must have a valid SqlKeyword instance. </param>
		/// <param name="synonym">Synonym property. Must have a valid SqlKeyword instance. </param>
		/// <param name="locationInfo">AST location.</param>
		/// <exception cref="System.ArgumentNullException">
		/// When <paramref name="drop"/>, <paramref name="any"/> or <paramref name="synonym"/> is null.
		/// </exception>
		internal OraDropSynonymGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword synonym, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, any, synonym) ? drop : null, any, synonym) { }
		
		/// <summary>
		/// Constructor used by the builder.
		/// </summary>
		/// <param name="drop">Drop property. Must have a valid SqlKeyword instance. </param>
		/// <param name="any">Any property. Must have a valid SqlKeyword instance. </param>
		/// <param name="synonym">Synonym property. Must have a valid SqlKeyword instance. </param>
		/// <param name="locationInfo">AST location.</param>
		protected OraDropSynonymGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, SqlKeyword synonym) : base(ref locationInfo, false)
		{
			Drop = drop;
			Any = any;
			Synonym = synonym;
		}
		
		/// <summary>
		/// Initializes a new instance of OraDropSynonymGrant. Used by the builder.
		/// </summary>
		protected OraDropSynonymGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		/// <summary>
		/// Initializes a new instance of OraDropSynonymGrant. Used by AnsiEmitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropSynonymGrant(Sequence<PlainAtom> text) : base(text) { }
		
		/// <summary>
		/// Initialize a new instance of OraDropSynonymGrant. Used for error node construction.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropSynonymGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		
		/// <summary>
		/// Initialize a new instance of OraDropSynonymGrant. Used by PlainAstVisitorHelper.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropSynonymGrant(PlainAtom node) : base(node) { }

		/// <summary>
		/// Type of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must match the Builder's TypeId, which returns the same OraConstants value.
			get { return OraConstants.DropSynonymGrant; }
		}
		
		/// <summary>
		/// Returns the slot value associated with the index.
		/// </summary>
		/// <param name="index">Slot index.</param>
		/// <param name="slot">Slot value index.</param>
		/// <returns>New slot index</returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot indices 0..2 define the child order. Keep them in step with SlotCount,
			// WriteChildren, CreateObject and Replace.
			switch (index)
			{
				case 0: return slot.Fill(Drop);
				case 1: return slot.Fill(Any);
				case 2: return slot.Fill(Synonym);
				// Any index outside 0..SlotCount-1 throws ArgumentException.
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Amount of node children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases in GetSlot.
			get { return 3; }
		}
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Gets a reference to the OraDropSynonymGrant factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static MF Factory
		{
			get
			{
				// The factory is created on first access and the same instance is returned
				// afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <summary>
		/// Creates a copy of this node.
		/// </summary>
		/// <remarks>
		/// Making a copy of a node produces also recursive copy all its children.
		/// The created copy is a detached node, that may be attached to another tree.
		/// </remarks>
		/// <param name="trackerTokenSource">Copy-tracker context</param>
		[ExcludeFromCodeCoverage]
		public OraDropSynonymGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{ 
			// Passes the current children to the emitter, then records the new node against this
			// one through the tracker source, which may be null.
			var result = OraEmit.Instance.CreateDropSynonymGrant(Drop,Any,Synonym);
			TrackCopy(result, trackerTokenSource);
    		return result;
		}

		/// <summary>
		/// Creates a new node replacing children nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
    	protected override Compound Replace(ReplacerContext ctx) 
		{
    		// Each child goes through the replacer in slot order. The result is always a new node,
    		// even when no child changes.
    		return OraEmit.Instance.CreateDropSynonymGrant(ctx.Apply(Drop),ctx.Apply(Any),ctx.Apply(Synonym));
    	}		

		[ExcludeFromCodeCoverage]
		private class NodeFactory : MF
		{
			/// <summary>
			/// Error nodes carry only a location or raw text and have no keyword children.
			/// </summary>
			protected override OraDropSynonymGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraDropSynonymGrant(ref location);
			}
		
			protected override OraDropSynonymGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDropSynonymGrant(text);
			}
			
			public override Builder CreateBuilder(OraDropSynonymGrant node)
			{
    			return new Builder(node);
    		}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropSynonymGrant>
		{

			/// <summary>
			/// Identifies this node type to the serializer. It must differ from the keys of the
			/// other serializers, for example the tablespace and execute-class grants.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order here is the order CreateObject reads back. Changing one without the
			/// other swaps children.
			/// </summary>
			protected override void WriteChildren(OraDropSynonymGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Any);
				ctx.Write(node.Synonym);
			}

			protected override OraDropSynonymGrant CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three reads come back in write
				// order. This uses the non-validating constructor, so a null read is not rejected
				// here.
				return new OraDropSynonymGrant((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDropSynonymGrant>
		{
			public Builder(OraDropSynonymGrant origin = null): base(origin) { }

			public override int TypeId
			{
				get { return OraConstants.DropSynonymGrant; }
			}

			protected override OraDropSynonymGrant BuildImpl()
			{
				// When built from an existing node, the result is a copy of that node, and
				// anything set on the builder is not used.
				if (Origin != null) return Origin.Copy(CopyTrackerToken);
				try
				{
					return OraEmit.Instance.DropSynonymGrant(Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A null member reported by the emitter becomes the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		private const long uniqueKey = 639276723779560670L;
	}
}
