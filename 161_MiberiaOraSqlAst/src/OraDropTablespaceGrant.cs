namespace Miberia.Ora.Sql.Ast
{
	using System;
	using Zenletia.Common.AST;
	using global::Miberia.AnsiSql.AST;
	using Zenletia.Common.Serialization;
	using MF = Zenletia.Common.AST.Factory<OraDropTablespaceGrant , OraDropTablespaceGrant.Builder>;
	using Zenletia.Common.Tools;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Immutable node for the Oracle privilege DROP TABLESPACE in a GRANT. It has two keyword
	/// children: Drop and Tablespace. Unlike the synonym grant, there is no Any keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	/// <summary>
	/// OraDropTablespaceGrant node class..
	/// </summary>
	/// <remarks>
	/// OraDropTablespaceGrant is read-only, and all its properties cannot be assigned.
	/// </remarks>
	public class OraDropTablespaceGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql
	{		
		/// <summary>
		/// Drop keyword.
		/// </summary>
		public readonly SqlKeyword Drop;

		/// <summary>
		/// Tablespace keyword.
		/// </summary>
		public readonly SqlKeyword Tablespace;

		/// <summary>
		/// Name of the node type
		/// </summary>
		public const string NodeName = "DropTablespaceGrant";
		
		/// <summary>
		/// Initializes a new instance of OraDropTablespaceGrant
		/// </summary>
		/// <param name="drop">Drop property. Must have a valid SqlKeyword instance. </param>
		/// <param name="tablespace">Tablespace property. Must have a valid SqlKeyword instance. </param>
		/// <exception cref="System.ArgumentNullException">
		/// When <paramref name="drop"/> or <paramref name="tablespace"/> is null.
		/// </exception>
		internal OraDropTablespaceGrant(SqlKeyword drop, SqlKeyword tablespace) : this(MemberValidation(drop, tablespace) ? drop : null, tablespace, 0) { }
		/// <summary>
		/// Runs in the constructor initializer, before the base constructor. It throws on the first
		/// null child and otherwise always returns true, so drop passes through the ternary
		/// unchanged.
		/// </summary>
		private static bool MemberValidation(SqlKeyword drop, SqlKeyword tablespace)
		{
			// When both members are null, only "Drop" is reported, because the checks run in
			// declaration order.
			string memberFails = null;
			if (drop == null) memberFails = "Drop";
			else if (tablespace == null) memberFails = "Tablespace";

			// The member name becomes the ParamName. The Builder converts this exception into a
			// missing-member error.
			if (memberFails != null) throw new ArgumentNullException(memberFails, "OraDropTablespaceGrant must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// Constructor used by the builder.
		/// </summary>
		/// <param name="drop">Drop property. Must have a valid SqlKeyword instance. </param>
		/// <param name="tablespace">Tablespace property. Must have a valid SqlKeyword instance. </param>
		protected OraDropTablespaceGrant(SqlKeyword drop, SqlKeyword tablespace, int __filler) : base(0)
		{
			// The int parameter only separates this non-validating constructor from the internal
			// one with the same keyword parameters.
			Drop = drop;
			Tablespace = tablespace;
		}
		/// <summary>
		/// Initializes a new instance of OraDropTablespaceGrant
		/// </summary>
		/// <param name="drop">Drop property. Must have a valid SqlKeyword instance. </param>
		/// <param name="tablespace">Tablespace property. Must have a valid SqlKeyword instance. </param>
		/// <param name="locationInfo">AST location.</param>
		/// <exception cref="System.ArgumentNullException">
		/// When <paramref name="drop"/> or <paramref name="tablespace"/> is null.
		/// </exception>
		internal OraDropTablespaceGrant(SqlKeyword drop, SqlKeyword tablespace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, tablespace) ? drop : null, tablespace) { }
		
		/// <summary>
		/// Constructor used by the builder.
		/// </summary>
		/// <param name="drop">Drop property. Must have a valid SqlKeyword instance. </param>
		/// <param name="tablespace">Tablespace property. Must have a valid SqlKeyword instance. </param>
		/// <param name="locationInfo">AST location.</param>
		protected OraDropTablespaceGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword tablespace) : base(ref locationInfo, false)
		{
			Drop = drop;
			Tablespace = tablespace;
		}
		
		/// <summary>
		/// Initializes a new instance of OraDropTablespaceGrant. Used by the builder.
		/// </summary>
		protected OraDropTablespaceGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		/// <summary>
		/// Initializes a new instance of OraDropTablespaceGrant. Used by AnsiEmitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropTablespaceGrant(Sequence<PlainAtom> text) : base(text) { }
		
		/// <summary>
		/// Initialize a new instance of OraDropTablespaceGrant. Used for error node construction.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropTablespaceGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		
		/// <summary>
		/// Initialize a new instance of OraDropTablespaceGrant. Used by PlainAstVisitorHelper.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropTablespaceGrant(PlainAtom node) : base(node) { }

		/// <summary>
		/// Type of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must match the Builder's TypeId.
			get { return OraConstants.DropTablespaceGrant; }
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
			// Index 0 is Drop and index 1 is Tablespace. WriteChildren, CreateObject and Replace
			// depend on this order.
			switch (index)
			{
				case 0: return slot.Fill(Drop);
				case 1: return slot.Fill(Tablespace);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Amount of node children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the case count in GetSlot. Any other index throws.
			get { return 2; }
		}
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Gets a reference to the OraDropTablespaceGrant factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static MF Factory
		{
			get
			{
				// The factory is created on first use and reused afterwards.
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
		public OraDropTablespaceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{ 
			// Creates the new node through the emitter, then registers it with the copy tracker,
			// if one is given.
			var result = OraEmit.Instance.CreateDropTablespaceGrant(Drop,Tablespace);
			TrackCopy(result, trackerTokenSource);
    		return result;
		}

		/// <summary>
		/// Creates a new node replacing children nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
    	protected override Compound Replace(ReplacerContext ctx) 
		{
    		// Applies the replacer to each child in slot order and always returns a new node.
    		return OraEmit.Instance.CreateDropTablespaceGrant(ctx.Apply(Drop),ctx.Apply(Tablespace));
    	}		

		[ExcludeFromCodeCoverage]
		private class NodeFactory : MF
		{
			protected override OraDropTablespaceGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraDropTablespaceGrant(ref location);
			}
		
			protected override OraDropTablespaceGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDropTablespaceGrant(text);
			}
			
			public override Builder CreateBuilder(OraDropTablespaceGrant node)
			{
    			return new Builder(node);
    		}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropTablespaceGrant>
		{

			/// <summary>
			/// The serializer key for this node type. It must differ from the other node
			/// serializers' keys.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraDropTablespaceGrant node, SerializerContext ctx)
			{
				// Writes Drop first and Tablespace second. CreateObject reads back in exactly this
				// order.
				ctx.Write(node.Drop);
				ctx.Write(node.Tablespace);
			}

			protected override OraDropTablespaceGrant CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, matching the write order. The
				// non-validating constructor is used, so null children are not checked here.
				return new OraDropTablespaceGrant((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDropTablespaceGrant>
		{
			public Builder(OraDropTablespaceGrant origin = null): base(origin) { }

			public override int TypeId
			{
				get { return OraConstants.DropTablespaceGrant; }
			}

			protected override OraDropTablespaceGrant BuildImpl()
			{
				// An origin node takes precedence. Building then just copies it and ignores the
				// builder's own state.
				if (Origin != null) return Origin.Copy(CopyTrackerToken);
				try
				{
					return OraEmit.Instance.DropTablespaceGrant(Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Converts the emitter's ArgumentNullException into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		private const long uniqueKey = 639276723779563038L;
	}
}
