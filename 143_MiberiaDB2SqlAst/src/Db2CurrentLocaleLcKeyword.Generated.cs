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
	/// Defines the node Db2CurrentLocaleLcKeyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public partial class Db2CurrentLocaleLcKeyword: SqlExpr, IDb2Ast
	{
		/// <summary>
		/// Node name - used for serialization.
		/// </summary>
		public const string NodeName = "CurrentLocaleLcKeyword";
		
		
		
		
		/// <summary>
		/// Holds node Factory value for the node specification of CurrentLocaleLcKeyword
		/// </summary>
		private static NodeFactory factory = null;
		

		/// <summary>
		/// Gets node factory object used for the node specification of CurrentLocaleLcKeyword
		/// </summary>
		public static Factory<Db2CurrentLocaleLcKeyword, Db2CurrentLocaleLcKeyword.Builder> Factory {
			// This lazy creation has no lock, so concurrent first access may build more than one
			// factory.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Unique key used for serialization version.
		/// </summary>
		private const long uniqueKey = 639276723740612483L;
		
		/// <summary>
		/// Gets the precendence of the CurrentLocaleLcKeyword node.
		/// </summary>
		protected override Precedence Precedence {
			get { return Precedence.Atomic; }
		}
		#pragma warning restore 0162

		
		/// <summary>Initializes a new instance of the Db2CurrentLocaleLcKeyword class.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when Current, LOCALE, LcKeyword is <c>null</c>.</exception>
		internal Db2CurrentLocaleLcKeyword(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCALE, Db2LcKeyword lcKeyword): this(MemberValidation(current, LOCALE, lcKeyword) ? @current : null, @LOCALE, @lcKeyword, 0) {}
				/// <summary>
				/// The checks run in the order Current, LOCALE, LcKeyword, and the first null found
				/// names the exception. With all three null the reported name is "Current".
				/// </summary>
				private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCALE, Db2LcKeyword lcKeyword) {
			string parameterName = current == null ? "Current" : LOCALE == null ? "LOCALE" : lcKeyword == null ? "LcKeyword" : null;
			if(parameterName != null) throw new System.ArgumentNullException(parameterName, "Db2CurrentLocaleLcKeyword must not contain null members.");
			return true;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLocaleLcKeyword class.</summary>
		protected Db2CurrentLocaleLcKeyword(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCALE, Db2LcKeyword lcKeyword, int __filler): base(0) {
			// Touching InitToken forces the static constructor to run before the instance is used.
			_ = InitToken;
			this.Current = current;
			this.LOCALE = LOCALE;
			this.LcKeyword = lcKeyword;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLocaleLcKeyword class.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when Current, LOCALE, LcKeyword is <c>null</c>.</exception>
		internal Db2CurrentLocaleLcKeyword(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCALE, Db2LcKeyword lcKeyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, LOCALE, lcKeyword) ? @current : null, @LOCALE, @lcKeyword) {}
			
		/// <summary>Initializes a new instance of the Db2CurrentLocaleLcKeyword class.</summary>
		protected Db2CurrentLocaleLcKeyword(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword LOCALE, Db2LcKeyword lcKeyword)
			: base(ref locationInfo, false) {
			_ = InitToken;
			this.Current = current;
			this.LOCALE = LOCALE;
			this.LcKeyword = lcKeyword;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLocaleLcKeyword class in an error state.</summary>
		protected Db2CurrentLocaleLcKeyword(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLocaleLcKeyword class to be created by the parser.</summary>
		protected internal Db2CurrentLocaleLcKeyword(Sequence<PlainAtom> text): base(text) {
			_ = InitToken;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLocaleLcKeyword class to be created by the parser in an error state.</summary>
		protected internal Db2CurrentLocaleLcKeyword(ref LocationInfo locationInfo): base(ref locationInfo, true) {
			_ = InitToken;
		}
		
		/// <summary>Initializes a new instance of the Db2CurrentLocaleLcKeyword class based on a recovered Tree node.</summary>
		protected Db2CurrentLocaleLcKeyword(PlainAtom node) : base(node) {
			_ = InitToken;
		}
		
		/// <summary>
		/// Gets the node AST type.
		/// </summary>
		protected override int AstType {
			get {
				return Db2Constants.CurrentLocaleLcKeyword;
			}
		}
		
		/// <summary>
		/// Provides the slot of the requested index.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			// Query which slot the index corresponds to.
			switch(index) {
				// Slot indices follow declaration order and must agree with SlotCount (3) and with
				// the serialization order.
				case 0: return slot.@Fill(Current);
				case 1: return slot.@Fill(LOCALE);
				case 2: return slot.@Fill(LcKeyword);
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
		/// Creates a new Db2CurrentLocaleLcKeyword that is copied from this instance.
		/// </summary>
		public new Db2CurrentLocaleLcKeyword Copy(Db2LcKeyword lcKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null lcKeyword argument keeps this node's LcKeyword, so null cannot be used to
			// clear that child through Copy. Current and LOCALE are always shared with the source
			// node.
			Db2CurrentLocaleLcKeyword newNode = Db2Emit.Instance.@CreateCurrentLocaleLcKeyword(Current, LOCALE, lcKeyword == null ? LcKeyword : lcKeyword);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
		/// <summary>
		/// Copy implementation.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.@CreateCurrentLocaleLcKeyword(ctx.@Apply(Current), ctx.@Apply(LOCALE), ctx.@Apply(LcKeyword));
		}
		
		/// <summary>
		/// Gets the language services implementation.
		/// </summary>
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
		


		private readonly static Nil InitToken;
		
		static Db2CurrentLocaleLcKeyword() {
			InitToken = Db2LanguageServices.InitToken;
		}
		
		/// <summary>
		/// Stores the child node Current.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Current;
		/// <summary>
		/// Stores the child node LOCALE.
		/// </summary>
		public readonly Db2Keyword LOCALE;
		/// <summary>
		/// Stores the child node LcKeyword.
		/// </summary>
		public readonly Db2LcKeyword LcKeyword;
		
		#region NodeFactory
		/// <summary>
		/// Creates error nodes and builders for Db2CurrentLocaleLcKeyword.
		/// </summary>
		private class NodeFactory : Factory<Db2CurrentLocaleLcKeyword, Db2CurrentLocaleLcKeyword.Builder>
		{
			protected override Db2CurrentLocaleLcKeyword CreateErrorNode(ref LocationInfo location) {
				return new Db2CurrentLocaleLcKeyword(ref location);
			}
			
			protected override Db2CurrentLocaleLcKeyword CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2CurrentLocaleLcKeyword(text);
			}
			
			/// <summary>
			/// Creates a builder object for a certain node.
			/// </summary>
			/// <param name="node">The node to spawn</param>
			public override Db2CurrentLocaleLcKeyword.Builder CreateBuilder(Db2CurrentLocaleLcKeyword node){
				return new Db2CurrentLocaleLcKeyword.Builder(node);
			}
		}
		#endregion Factory
		
		#region Serialization
		/// <summary>
		/// Serializator for node Db2CurrentLocaleLcKeyword
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<Db2CurrentLocaleLcKeyword>
		{
			public override long Key 
			{
				get { return uniqueKey; }
			}
			
			/// <summary>
			/// Serialization for the children of Db2CurrentLocaleLcKeyword node
			/// using the declaration order
			/// </summary>
			protected override void WriteChildren(Db2CurrentLocaleLcKeyword node, SerializerContext ctx) {
				// The order must stay in step with CreateObject and with the slot indices 0..2.
				ctx.@Write(node.Current);
				ctx.@Write(node.LOCALE);
				ctx.@Write(node.LcKeyword);
			}
			
			/// <summary>
			/// Deserialization for the children of Db2CurrentLocaleLcKeyword node
			/// using the declaration order
			/// </summary>
			protected override Db2CurrentLocaleLcKeyword CreateObject(SerializerContext ctx) {
				// Reads in the written order, Current, LOCALE, then LcKeyword. The trailing 0
				// takes the constructor that skips null checks.
				return new Db2CurrentLocaleLcKeyword((Miberia.AnsiSql.AST.SqlKeyword) ctx.@Read(), (Db2Keyword) ctx.@Read(), (Db2LcKeyword) ctx.@Read(), 0);
			}
		}
		#endregion Serialization		
		#region BuilderPart 1
		/// <summary>
		/// Basic builder class used to create nodes or deserialize nodes
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2CurrentLocaleLcKeyword>
		{
		private Db2LcKeyword lcKeyword;
						/// <summary>Initializes a new instance of the Db2CurrentLocaleLcKeyword.Builder.</summary>
			public Builder(Db2CurrentLocaleLcKeyword origin = null): base(origin) {
				// Seeds the editable field from the origin so that the getter shows the current
				// value before any set.
				if(origin != null) {
					lcKeyword = origin.@LcKeyword;
				}
			}
						public override int TypeId {
				get { return Db2Constants.CurrentLocaleLcKeyword; }
			}
			#pragma warning restore 0162
						/// <summary>
			/// LcKeyword property.
			/// </summary>
			public Db2LcKeyword LcKeyword {
				get { return lcKeyword; }
				set {
					// Null is refused only when there is no origin. With an origin, null is
					// accepted and means "keep the origin's LcKeyword" when Copy runs.
					if(Origin == null && value == null) throw new System.ArgumentNullException("value", "LcKeyword value can't be null.");
					this.lcKeyword = value;
					SetModified();
				}
			}
			#pragma warning restore 0162
				/// <summary>
		/// Handles the creation of a Db2CurrentLocaleLcKeyword node
		/// </summary>
		protected override Db2CurrentLocaleLcKeyword BuildImpl(){
			// Checks whether we build from another node
			if(Origin != null) return Origin.Copy(lcKeyword, CopyTrackerToken);
			// Call the emit helper method for Db2CurrentLocaleLcKeyword
			try {
				// Only LcKeyword is handed to the emitter. The other two children are not settable
				// on this builder.
				return Db2Emit.Instance.@CurrentLocaleLcKeyword(lcKeyword, Comments);
			} catch (System.ArgumentNullException exception) {
				throw GetMissingMemberException(exception);
			}
		}
		}
		#endregion Builder
		#pragma warning restore	
	}
}
