using System;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common;

using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Defines the node Db2CurrentIsolation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public partial class Db2CurrentIsolation: SqlExpr, IDb2Ast
	{
		/// <summary>
		/// Node name - used for serialization.
		/// </summary>
		public const string NodeName = "CurrentIsolation";
		
		
		
		
		/// <summary>
		/// Holds node Factory value for the node specification of CurrentIsolation
		/// </summary>
		private static NodeFactory factory = null;
		

		/// <summary>
		/// Gets node factory object used for the node specification of CurrentIsolation
		/// </summary>
		public static Factory<Db2CurrentIsolation, Db2CurrentIsolation.Builder> Factory {
			// This lazy creation is not guarded by a lock, so two threads may each create a
			// factory. The instance stored last wins.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Unique key used for serialization version.
		/// </summary>
		private const long uniqueKey = 639276723740609978L;
		
		/// <summary>
		/// Gets the precendence of the CurrentIsolation node.
		/// </summary>
		protected override Precedence Precedence {
			get { return Precedence.Atomic; }
		}
		#pragma warning restore 0162

		
		/// <summary>Initializes a new instance of the Db2CurrentIsolation class.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when Current, Isolation is <c>null</c>.</exception>
		internal Db2CurrentIsolation(Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword isolation): this(MemberValidation(current, isolation) ? @current : null, @isolation, 0) {}
				/// <summary>
				/// Throws ArgumentNullException naming the first null member, checking Current
				/// before Isolation, so when both are null the name reported is "Current". It
				/// returns true only so it can run inside the constructor initializer before
				/// chaining.
				/// </summary>
				private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword isolation) {
			string parameterName = current == null ? "Current" : isolation == null ? "Isolation" : null;
			if(parameterName != null) throw new System.ArgumentNullException(parameterName, "Db2CurrentIsolation must not contain null members.");
			return true;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentIsolation class.</summary>
		protected Db2CurrentIsolation(Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword isolation, int __filler): base(0) {
			// Reading InitToken forces the static constructor, and with it
			// Db2LanguageServices.InitToken, to run before any instance is used. Every constructor
			// repeats this read.
			_ = InitToken;
			this.Current = current;
			this.Isolation = isolation;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentIsolation class.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when Current, Isolation is <c>null</c>.</exception>
		internal Db2CurrentIsolation(Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword isolation, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, isolation) ? @current : null, @isolation) {}
			
		/// <summary>Initializes a new instance of the Db2CurrentIsolation class.</summary>
		protected Db2CurrentIsolation(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword current, Miberia.AnsiSql.AST.SqlKeyword isolation)
			: base(ref locationInfo, false) {
			_ = InitToken;
			this.Current = current;
			this.Isolation = isolation;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentIsolation class in an error state.</summary>
		protected Db2CurrentIsolation(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentIsolation class to be created by the parser.</summary>
		protected internal Db2CurrentIsolation(Sequence<PlainAtom> text): base(text) {
			_ = InitToken;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentIsolation class to be created by the parser in an error state.</summary>
		protected internal Db2CurrentIsolation(ref LocationInfo locationInfo): base(ref locationInfo, true) {
			_ = InitToken;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentIsolation class based on a recovered Tree node.</summary>
		protected Db2CurrentIsolation(PlainAtom node) : base(node) {
			_ = InitToken;
		}
		
		/// <summary>
		/// Gets the node AST type.
		/// </summary>
		protected override int AstType {
			get {
				return Db2Constants.CurrentIsolation;
			}
		}
		
		/// <summary>
		/// Provides the slot of the requested index.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			// Query which slot the index corresponds to.
			switch(index) {
				// The slot indices follow declaration order and must agree with SlotCount (2) and
				// with the serializer's order.
				case 0: return slot.@Fill(Current);
				case 1: return slot.@Fill(Isolation);
				// Any index outside 0..1 is rejected, so callers must stay below SlotCount.
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Provides the slot count.
		/// </summary>
		protected override int SlotCount {
			get {
				return 2;
			}
		}
		
		
		/// <summary>
		/// Creates a new Db2CurrentIsolation that is copied from this instance.
		/// </summary>
		public new Db2CurrentIsolation Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			// Copy passes the same child instances to the emitter, so the new node shares Current
			// and Isolation with this one. TrackCopy then links the two through the optional token
			// source.
			Db2CurrentIsolation newNode = Db2Emit.Instance.@CreateCurrentIsolation(Current, Isolation);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
		/// <summary>
		/// Copy implementation.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) {
			// Each child goes through the replacer before a new node is emitted, so a rewrite
			// gives a fresh parent even when the children come back unchanged.
			return Db2Emit.Instance.@CreateCurrentIsolation(ctx.@Apply(Current), ctx.@Apply(Isolation));
		}
		
		/// <summary>
		/// Gets the language services implementation.
		/// </summary>
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
		


		private readonly static Nil InitToken;
		
		static Db2CurrentIsolation() {
			InitToken = Db2LanguageServices.InitToken;
		}
		
		/// <summary>
		/// Stores the child node Current.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Current;
		/// <summary>
		/// Stores the child node Isolation.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Isolation;
		
		#region NodeFactory
		/// <summary>
		/// Creates error nodes and builders for Db2CurrentIsolation.
		/// </summary>
		private class NodeFactory : Factory<Db2CurrentIsolation, Db2CurrentIsolation.Builder>
		{
			/// <summary>
			/// Error nodes skip member validation and leave both children null.
			/// </summary>
			protected override Db2CurrentIsolation CreateErrorNode(ref LocationInfo location) {
				return new Db2CurrentIsolation(ref location);
			}
			
			protected override Db2CurrentIsolation CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2CurrentIsolation(text);
			}
			
			/// <summary>
			/// Creates a builder object for a certain node.
			/// </summary>
			/// <param name="node">The node to spawn</param>
			public override Db2CurrentIsolation.Builder CreateBuilder(Db2CurrentIsolation node){
				return new Db2CurrentIsolation.Builder(node);
			}
		}
		#endregion Factory
		
		#region Serialization
		/// <summary>
		/// Serializator for node Db2CurrentIsolation
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<Db2CurrentIsolation>
		{
			public override long Key 
			{
				get { return uniqueKey; }
			}
			
			/// <summary>
			/// Serialization for the children of Db2CurrentIsolation node
			/// using the declaration order
			/// </summary>
			protected override void WriteChildren(Db2CurrentIsolation node, SerializerContext ctx) {
				// The write order must match the read order in CreateObject. Reordering either
				// side would cast a stored child to the wrong slot on deserialization.
				ctx.@Write(node.Current);
				ctx.@Write(node.Isolation);
			}
			
			/// <summary>
			/// Deserialization for the children of Db2CurrentIsolation node
			/// using the declaration order
			/// </summary>
			protected override Db2CurrentIsolation CreateObject(SerializerContext ctx) {
				// Reads the children in the order WriteChildren wrote them, Current then
				// Isolation. The trailing 0 picks the constructor without the null check, so a
				// stream holding null members is read back as is.
				return new Db2CurrentIsolation((Miberia.AnsiSql.AST.SqlKeyword) ctx.@Read(), (Miberia.AnsiSql.AST.SqlKeyword) ctx.@Read(), 0);
			}
		}
		#endregion Serialization		
		#region BuilderPart 1
		/// <summary>
		/// Basic builder class used to create nodes or deserialize nodes
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2CurrentIsolation>
		{
						/// <summary>Initializes a new instance of the Db2CurrentIsolation.Builder.</summary>
			public Builder(Db2CurrentIsolation origin = null): base(origin) {}
						public override int TypeId {
				get { return Db2Constants.CurrentIsolation; }
			}
			#pragma warning restore 0162
				/// <summary>
		/// Handles the creation of a Db2CurrentIsolation node
		/// </summary>
		protected override Db2CurrentIsolation BuildImpl(){
			// Checks whether we build from another node
			if(Origin != null) return Origin.Copy(CopyTrackerToken);
			// Call the emit helper method for Db2CurrentIsolation
			try {
				return Db2Emit.Instance.@CurrentIsolation(Comments);
			} catch (System.ArgumentNullException exception) {
				// A null member reported by the emitter is turned into the builder's
				// missing-member exception instead of being rethrown raw.
				throw GetMissingMemberException(exception);
			}
		}
		}
		#endregion Builder
		#pragma warning restore	
	}
}
