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
	/// Defines the node Db2CurrentLockTimeout.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public partial class Db2CurrentLockTimeout: SqlExpr, IDb2Ast
	{
		/// <summary>
		/// Node name - used for serialization.
		/// </summary>
		public const string NodeName = "CurrentLockTimeout";
		
		
		
		
		/// <summary>
		/// Holds node Factory value for the node specification of CurrentLockTimeout
		/// </summary>
		private static NodeFactory factory = null;
		

		/// <summary>
		/// Gets node factory object used for the node specification of CurrentLockTimeout
		/// </summary>
		public static Factory<Db2CurrentLockTimeout, Db2CurrentLockTimeout.Builder> Factory {
			// Lazy creation with no lock; concurrent first calls may each build a factory.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Unique key used for serialization version.
		/// </summary>
		private const long uniqueKey = 639276723740614679L;
		
		/// <summary>
		/// Gets the precendence of the CurrentLockTimeout node.
		/// </summary>
		protected override Precedence Precedence {
			get { return Precedence.Atomic; }
		}
		#pragma warning restore 0162

		
		/// <summary>Initializes a new instance of the Db2CurrentLockTimeout class.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when Current, LOCK, TIMEOUT is <c>null</c>.</exception>
		internal Db2CurrentLockTimeout(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCK, Db2Keyword TIMEOUT): this(MemberValidation(current, LOCK, TIMEOUT) ? @current : null, @LOCK, @TIMEOUT, 0) {}
				/// <summary>
				/// The null checks run in the order Current, LOCK, TIMEOUT, and the first null
				/// found is the parameter named in the exception. It returns true only so it can be
				/// used inside the constructor initializer.
				/// </summary>
				private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCK, Db2Keyword TIMEOUT) {
			string parameterName = current == null ? "Current" : LOCK == null ? "LOCK" : TIMEOUT == null ? "TIMEOUT" : null;
			if(parameterName != null) throw new System.ArgumentNullException(parameterName, "Db2CurrentLockTimeout must not contain null members.");
			return true;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLockTimeout class.</summary>
		protected Db2CurrentLockTimeout(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCK, Db2Keyword TIMEOUT, int __filler): base(0) {
			// Reading InitToken forces the static constructor before the instance is used.
			_ = InitToken;
			this.Current = current;
			this.LOCK = LOCK;
			this.TIMEOUT = TIMEOUT;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLockTimeout class.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when Current, LOCK, TIMEOUT is <c>null</c>.</exception>
		internal Db2CurrentLockTimeout(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCK, Db2Keyword TIMEOUT, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, LOCK, TIMEOUT) ? @current : null, @LOCK, @TIMEOUT) {}
			
		/// <summary>Initializes a new instance of the Db2CurrentLockTimeout class.</summary>
		protected Db2CurrentLockTimeout(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCK, Db2Keyword TIMEOUT)
			: base(ref locationInfo, false) {
			_ = InitToken;
			this.Current = current;
			this.LOCK = LOCK;
			this.TIMEOUT = TIMEOUT;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLockTimeout class in an error state.</summary>
		protected Db2CurrentLockTimeout(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLockTimeout class to be created by the parser.</summary>
		protected internal Db2CurrentLockTimeout(Sequence<PlainAtom> text): base(text) {
			_ = InitToken;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLockTimeout class to be created by the parser in an error state.</summary>
		protected internal Db2CurrentLockTimeout(ref LocationInfo locationInfo): base(ref locationInfo, true) {
			_ = InitToken;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLockTimeout class based on a recovered Tree node.</summary>
		protected Db2CurrentLockTimeout(PlainAtom node) : base(node) {
			_ = InitToken;
		}
		
		/// <summary>
		/// Gets the node AST type.
		/// </summary>
		protected override int AstType {
			get {
				return Db2Constants.CurrentLockTimeout;
			}
		}
		
		/// <summary>
		/// Provides the slot of the requested index.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			// Query which slot the index corresponds to.
			switch(index) {
				// Indices follow declaration order and must stay aligned with SlotCount (3) and
				// the serializer.
				case 0: return slot.@Fill(Current);
				case 1: return slot.@Fill(LOCK);
				case 2: return slot.@Fill(TIMEOUT);
				// Any index outside 0..2 throws ArgumentException.
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Provides the slot count.
		/// </summary>
		protected override int SlotCount {
			get {
				return 3;
			}
		}
		
		
		/// <summary>
		/// Creates a new Db2CurrentLockTimeout that is copied from this instance.
		/// </summary>
		public new Db2CurrentLockTimeout Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			// The new node reuses the same three child instances. TrackCopy records the copy
			// through the optional token source.
			Db2CurrentLockTimeout newNode = Db2Emit.Instance.@CreateCurrentLockTimeout(Current, LOCK, TIMEOUT);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
		/// <summary>
		/// Copy implementation.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) {
			// Every child goes through the replacer, and a new node is always emitted.
			return Db2Emit.Instance.@CreateCurrentLockTimeout(ctx.@Apply(Current), ctx.@Apply(LOCK), ctx.@Apply(TIMEOUT));
		}
		
		/// <summary>
		/// Gets the language services implementation.
		/// </summary>
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
		


		private readonly static Nil InitToken;
		
		static Db2CurrentLockTimeout() {
			InitToken = Db2LanguageServices.InitToken;
		}
		
		/// <summary>
		/// Stores the child node Current.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Current;
		/// <summary>
		/// Stores the child node LOCK.
		/// </summary>
		public readonly Db2Keyword LOCK;
		/// <summary>
		/// Stores the child node TIMEOUT.
		/// </summary>
		public readonly Db2Keyword TIMEOUT;
		
		#region NodeFactory
		/// <summary>
		/// Creates error nodes and builders for Db2CurrentLockTimeout.
		/// </summary>
		private class NodeFactory : Factory<Db2CurrentLockTimeout, Db2CurrentLockTimeout.Builder>
		{
			protected override Db2CurrentLockTimeout CreateErrorNode(ref LocationInfo location) {
				return new Db2CurrentLockTimeout(ref location);
			}
			
			protected override Db2CurrentLockTimeout CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2CurrentLockTimeout(text);
			}
			
			/// <summary>
			/// Creates a builder object for a certain node.
			/// </summary>
			/// <param name="node">The node to spawn</param>
			public override Db2CurrentLockTimeout.Builder CreateBuilder(Db2CurrentLockTimeout node){
				return new Db2CurrentLockTimeout.Builder(node);
			}
		}
		#endregion Factory
		
		#region Serialization
		/// <summary>
		/// Serializator for node Db2CurrentLockTimeout
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<Db2CurrentLockTimeout>
		{
			public override long Key 
			{
				get { return uniqueKey; }
			}
			
			/// <summary>
			/// Serialization for the children of Db2CurrentLockTimeout node
			/// using the declaration order
			/// </summary>
			protected override void WriteChildren(Db2CurrentLockTimeout node, SerializerContext ctx) {
				// The write order must match the reads in CreateObject. Swapping LOCK and TIMEOUT
				// on either side would silently exchange them, since both are Db2Keyword and the
				// casts would still succeed.
				ctx.@Write(node.Current);
				ctx.@Write(node.LOCK);
				ctx.@Write(node.TIMEOUT);
			}
			
			/// <summary>
			/// Deserialization for the children of Db2CurrentLockTimeout node
			/// using the declaration order
			/// </summary>
			protected override Db2CurrentLockTimeout CreateObject(SerializerContext ctx) {
				// Reads the three children in the order they were written. The trailing 0 selects
				// the unvalidated constructor, so stored nulls are not rechecked.
				return new Db2CurrentLockTimeout((Miberia.AnsiSql.AST.SqlKeyword) ctx.@Read(), (Db2Keyword) ctx.@Read(), (Db2Keyword) ctx.@Read(), 0);
			}
		}
		#endregion Serialization		
		#region BuilderPart 1
		/// <summary>
		/// Basic builder class used to create nodes or deserialize nodes
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2CurrentLockTimeout>
		{
						/// <summary>Initializes a new instance of the Db2CurrentLockTimeout.Builder.</summary>
			public Builder(Db2CurrentLockTimeout origin = null): base(origin) {}
						public override int TypeId {
				get { return Db2Constants.CurrentLockTimeout; }
			}
			#pragma warning restore 0162
				/// <summary>
		/// Handles the creation of a Db2CurrentLockTimeout node
		/// </summary>
		protected override Db2CurrentLockTimeout BuildImpl(){
			// Checks whether we build from another node
			if(Origin != null) return Origin.Copy(CopyTrackerToken);
			// Call the emit helper method for Db2CurrentLockTimeout
			try {
				return Db2Emit.Instance.@CurrentLockTimeout(Comments);
			} catch (System.ArgumentNullException exception) {
				// Turns the emitter's null-argument failure into the builder's missing-member
				// exception.
				throw GetMissingMemberException(exception);
			}
		}
		}
		#endregion Builder
		#pragma warning restore	
	}
}
