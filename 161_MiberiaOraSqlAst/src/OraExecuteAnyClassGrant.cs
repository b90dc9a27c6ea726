namespace Miberia.Ora.Sql.Ast
{
	using System;
	using Zenletia.Common.AST;
	using global::Miberia.AnsiSql.AST;
	using Zenletia.Common.Serialization;
	using MF = Zenletia.Common.AST.Factory<OraExecuteAnyClassGrant , OraExecuteAnyClassGrant.Builder>;
	using Zenletia.Common.Tools;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Immutable node for the Oracle privilege EXECUTE ANY CLASS in a GRANT. Its children are
	/// Execute, Any and Class. Class is an OraKeyword, while the other two are SqlKeyword, and
	/// every cast and factory call must respect that.
	/// </summary>
	[ExcludeFromCodeCoverage]
	/// <summary>
	/// OraExecuteAnyClassGrant node class..
	/// </summary>
	/// <remarks>
	/// OraExecuteAnyClassGrant is read-only, and all its properties cannot be assigned.
	/// </remarks>
	public class OraExecuteAnyClassGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql
	{		
		/// <summary>
		/// Execute keyword.
		/// </summary>
		public readonly SqlKeyword Execute;

		/// <summary>
		/// Any keyword.
		/// </summary>
		public readonly SqlKeyword Any;

		/// <summary>
		/// Class keyword.
		/// </summary>
		public readonly OraKeyword Class;

		/// <summary>
		/// Name of the node type
		/// </summary>
		public const string NodeName = "ExecuteAnyClassGrant";
		
		/// <summary>
		/// Initializes a new instance of OraExecuteAnyClassGrant
		/// </summary>
		/// <param name="execute">Execute property. Must have a valid SqlKeyword instance. </param>
		/// <param name="any">Any property. Must have a valid SqlKeyword instance. </param>
		/// <param name="class">Class property. Must have a valid OraKeyword instance. </param>
		/// <exception cref="System.ArgumentNullException">
		/// When <paramref name="execute"/>, <paramref name="any"/> or <paramref name="class"/> is null.
		/// </exception>
		internal OraExecuteAnyClassGrant(SqlKeyword execute, SqlKeyword any, OraKeyword @class) : this(MemberValidation(execute, any, @class) ? execute : null, any, @class, 0) { }
		/// <summary>
		/// Evaluated in the constructor initializer, so a null child throws before the base
		/// constructor runs. It always returns true, so execute is passed on unchanged.
		/// </summary>
		private static bool MemberValidation(SqlKeyword execute, SqlKeyword any, OraKeyword @class)
		{
			string memberFails = null;
			// Checks run in declaration order, and only the first null member is named.
			if (execute == null) memberFails = "Execute";
			else if (any == null) memberFails = "Any";
			else if (@class == null) memberFails = "Class";

			// The member name is stored as the exception's ParamName, which the Builder maps to a
			// missing-member error.
			if (memberFails != null) throw new ArgumentNullException(memberFails, "OraExecuteAnyClassGrant must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// Constructor used by the builder.
		/// </summary>
		/// <param name="execute">Execute property. Must have a valid SqlKeyword instance. </param>
		/// <param name="any">Any property. Must have a valid SqlKeyword instance. </param>
		/// <param name="class">Class property. Must have a valid OraKeyword instance. </param>
		protected OraExecuteAnyClassGrant(SqlKeyword execute, SqlKeyword any, OraKeyword @class, int __filler) : base(0)
		{
			// The int parameter exists only to tell this unchecked constructor apart from the
			// validating internal one.
			Execute = execute;
			Any = any;
			Class = @class;
		}
		/// <summary>
		/// Initializes a new instance of OraExecuteAnyClassGrant
		/// </summary>
		/// <param name="execute">Execute property. Must have a valid SqlKeyword instance. </param>
		/// <param name="any">Any property. Must have a valid SqlKeyword instance. </param>
		/// <param name="class">Class property. Must have a valid OraKeyword instance. </param>
		/// <param name="locationInfo">AST location.</param>
		/// <exception cref="System.ArgumentNullException">
		/// When <paramref name="execute"/>, <paramref name="any"/> or <paramref name="class"/> is null.
		/// </exception>
		internal OraExecuteAnyClassGrant(SqlKeyword execute, SqlKeyword any, OraKeyword @class, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(execute, any, @class) ? execute : null, any, @class) { }
		
		/// <summary>
		/// Constructor used by the builder.
		/// </summary>
		/// <param name="execute">Execute property. Must have a valid SqlKeyword instance. </param>
		/// <param name="any">Any property. Must have a valid SqlKeyword instance. </param>
		/// <param name="class">Class property. Must have a valid OraKeyword instance. </param>
		/// <param name="locationInfo">AST location.</param>
		protected OraExecuteAnyClassGrant(ref LocationInfo locationInfo, SqlKeyword execute, SqlKeyword any, OraKeyword @class) : base(ref locationInfo, false)
		{
			Execute = execute;
			Any = any;
			Class = @class;
		}
		
		/// <summary>
		/// Initializes a new instance of OraExecuteAnyClassGrant. Used by the builder.
		/// </summary>
		protected OraExecuteAnyClassGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		/// <summary>
		/// Initializes a new instance of OraExecuteAnyClassGrant. Used by AnsiEmitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraExecuteAnyClassGrant(Sequence<PlainAtom> text) : base(text) { }
		
		/// <summary>
		/// Initialize a new instance of OraExecuteAnyClassGrant. Used for error node construction.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraExecuteAnyClassGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		
		/// <summary>
		/// Initialize a new instance of OraExecuteAnyClassGrant. Used by PlainAstVisitorHelper.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraExecuteAnyClassGrant(PlainAtom node) : base(node) { }

		/// <summary>
		/// Type of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must match the Builder's TypeId.
			get { return OraConstants.ExecuteAnyClassGrant; }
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
			// Index 0 is Execute, 1 is Any and 2 is Class. The serializer and Replace must use the
			// same order.
			switch (index)
			{
				case 0: return slot.Fill(Execute);
				case 1: return slot.Fill(Any);
				case 2: return slot.Fill(Class);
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
		/// Gets a reference to the OraExecuteAnyClassGrant factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static MF Factory
		{
			get
			{
				// The factory is created lazily on first access and then reused.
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
		public OraExecuteAnyClassGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{ 
			// Builds the new node through the emitter, then links it to this node through the copy
			// tracker, if given.
			var result = OraEmit.Instance.CreateExecuteAnyClassGrant(Execute,Any,Class);
			TrackCopy(result, trackerTokenSource);
    		return result;
		}

		/// <summary>
		/// Creates a new node replacing children nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
    	protected override Compound Replace(ReplacerContext ctx) 
		{
    		// Each child passes through the replacer in slot order, and a new node is always
    		// returned.
    		return OraEmit.Instance.CreateExecuteAnyClassGrant(ctx.Apply(Execute),ctx.Apply(Any),ctx.Apply(Class));
    	}		

		[ExcludeFromCodeCoverage]
		private class NodeFactory : MF
		{
			protected override OraExecuteAnyClassGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraExecuteAnyClassGrant(ref location);
			}
		
			protected override OraExecuteAnyClassGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraExecuteAnyClassGrant(text);
			}
			
			public override Builder CreateBuilder(OraExecuteAnyClassGrant node)
			{
    			return new Builder(node);
    		}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraExecuteAnyClassGrant>
		{

			/// <summary>
			/// The serializer key for this node type. It must stay distinct from the other node
			/// serializers' keys.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraExecuteAnyClassGrant node, SerializerContext ctx)
			{
				// This write order defines the read order in CreateObject.
				ctx.Write(node.Execute);
				ctx.Write(node.Any);
				ctx.Write(node.Class);
			}

			protected override OraExecuteAnyClassGrant CreateObject(SerializerContext ctx)
			{
				// The reads run left to right in write order. The third value is cast to
				// OraKeyword, not SqlKeyword. Nulls are not rejected because the non-validating
				// constructor is used.
				return new OraExecuteAnyClassGrant((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(OraKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraExecuteAnyClassGrant>
		{
			public Builder(OraExecuteAnyClassGrant origin = null): base(origin) { }

			public override int TypeId
			{
				get { return OraConstants.ExecuteAnyClassGrant; }
			}

			protected override OraExecuteAnyClassGrant BuildImpl()
			{
				// When an origin node is set, the build returns a copy of it instead of a node
				// made from the builder's state.
				if (Origin != null) return Origin.Copy(CopyTrackerToken);
				try
				{
					return OraEmit.Instance.ExecuteAnyClassGrant(Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A null member reported by the emitter becomes the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		private const long uniqueKey = 639276723779565741L;
	}
}
