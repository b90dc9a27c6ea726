/*
 * Represents a drop-behavior clause as an immutable syntax-tree node that adds a second required
 * keyword, Constraints, to the inherited Cascade keyword. Internal constructors reject null
 * members, then hand off to protected constructors that do no checks; the serializer also calls
 * those unchecked constructors directly when it reads a node back. GetSlot and SlotCount expose
 * the two children in a fixed order, Cascade then Constraints, and the serializer writes and reads
 * them in that same order. Copy, Replace and the Builder all make new nodes through
 * OraEmit.Instance and never change an existing one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using ICompound = Zenletia.Common.AST.ICompound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Nil = Zenletia.Common.Nil;

namespace Miberia.Ora.Sql.Ast
{
	public class OraDropBehavior: SqlCascadeDropBehavior
	{
		#region Constants

		public const string NodeName = "DropBehavior";

		#endregion

		#region Read-only Node Members

		/// <summary>
		/// The attribute places this member after the inherited Cascade member; it is slot 1 and is
		/// the second child written during serialization.
		/// </summary>
		[Compound.After( "Cascade" )]
		public readonly OraKeyword Constraints;

		#endregion

		private static readonly Nil InitToken;

		/// <summary>
		/// Reading OraLanguageServices.InitToken here makes OraLanguageServices initialize before
		/// the first instance of this class is built.
		/// </summary>
		static OraDropBehavior()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		#region Node Factory, Constructors, and GetSlot

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes cascade
		/// through; the call is there only to run the null check before chaining. The trailing 0
		/// selects the unchecked overload.
		/// </summary>
		internal OraDropBehavior(SqlKeyword cascade, OraKeyword constraints)
			: this( MemberValidation(cascade, constraints) ? cascade : default,
				constraints,
				 0 )
		{}

		/// <summary>
		/// Checks the members in declaration order and names only the first null one, so with both
		/// null the exception reports Cascade.
		/// </summary>
		private static bool MemberValidation(SqlKeyword cascade, OraKeyword constraints)
		{
			string message =
				(cascade == null ? "Cascade" : 
				constraints == null ? "Constraints" : 
				null); 
			if (message != null)
				throw new ArgumentNullException(message, "OraDropBehavior must not contain null members.");
			
			return true;
		}

		/// <summary>
		/// Assigns without any check; the int parameter only tells this overload apart from the
		/// internal one with the same first two parameters.
		/// </summary>
		protected OraDropBehavior(SqlKeyword cascade, OraKeyword constraints, int __filler)
			: base(cascade, 0)
		{
			Nil init = InitToken;
		
			Constraints = constraints;
		}

		/// <summary>
		/// Runs the same null check as the constructor above and keeps the source location passed
		/// by reference.
		/// </summary>
		internal OraDropBehavior(SqlKeyword cascade, OraKeyword constraints, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(cascade, constraints) ? cascade : default,
				constraints) {}

		protected OraDropBehavior(ref LocationInfo locationInfo, SqlKeyword cascade, OraKeyword constraints)
			: base(ref locationInfo, cascade)
		{
			Nil init = InitToken;
		
			Constraints = constraints;
		}

		/// <summary>
		/// Error-node constructor: Constraints is never assigned here, so it stays null.
		/// </summary>
		protected OraDropBehavior(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			Nil init = InitToken;
		}

		// For parser error-management only.
		// Keep it visible only inside the Ast assembly!
		protected internal OraDropBehavior(Sequence<PlainAtom> text) : base(text)
		{
			Nil init = InitToken;
		}
		
		protected internal OraDropBehavior(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			Nil init = InitToken;
		}

		protected OraDropBehavior(PlainAtom node) : base(node)
		{
			Nil init = InitToken;
		}

		protected override int AstType { get { return OraConstants.DropBehavior; } }
		
		/// <summary>
		/// Slot indices must stay in step with SlotCount and with the serializer's write order; any
		/// index other than 0 or 1 throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Cascade);
			if (index == 1) return slot.Fill(Constraints);
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount { get { return 2; } }

		#endregion

		#region Factory

		private class NodeFactory : Factory<OraDropBehavior, Builder>
		{
			protected override OraDropBehavior CreateErrorNode(ref LocationInfo location)
			{
				return new OraDropBehavior(ref location);
			}

			protected override OraDropBehavior CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDropBehavior(text);
			}

			public override Builder CreateBuilder(OraDropBehavior node)
			{
				return new Builder(node);
			}
	
			
		}

		private static NodeFactory factory;

		/// <summary>
		/// Creates the NodeFactory on first access and returns that same instance afterwards.
		/// </summary>
		public static Factory<OraDropBehavior, Builder> Factory
		{
			get
			{
				if(factory == null) factory = new NodeFactory();

				return factory;
			}
		}

		#endregion

		#region Clonable<Ast> Members

		/// <summary>
		/// Builds a new node from the same child objects through OraEmit, then TrackCopy links it
		/// to this node using the optional token source.
		/// </summary>
		public OraDropBehavior Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraDropBehavior copy = OraEmit.Instance.CreateDropBehavior(Cascade, Constraints);
			TrackCopy( copy, trackerTokenSource );
			return copy;
		}

		/// <summary>
		/// Passes each child through the replacer context and builds a fresh node from the results,
		/// so this node is left unchanged.
		/// </summary>
		protected override Compound Replace( ReplacerContext ctx )
		{
			return OraEmit.Instance.CreateDropBehavior( ctx.Apply( Cascade ), ctx.Apply( Constraints ) );
		}
		#endregion

		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

		#region Serialization

		/// <summary>
		/// Exported to MEF as an ISerializerDelegate; its Key ties serialized data to this node
		/// type.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropBehavior>
		{
			public override long Key
			{
				get { return OraDropBehavior.uniqueKey; }
			}

			protected override void WriteChildren(OraDropBehavior node, SerializerContext ctx)
			{
				ctx.Write(node.Cascade);
				ctx.Write(node.Constraints);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them and uses the unchecked
			/// constructor, so no null check runs here.
			/// </summary>
			protected override OraDropBehavior CreateObject(SerializerContext ctx)
			{
				return new OraDropBehavior((SqlKeyword)ctx.Read(),
				 (OraKeyword)ctx.Read(),
			 0 );
			}
		}

		/// <summary>
		/// Identifier returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723779707917L;

		#endregion

		public class Builder: CompoundBuilder<OraDropBehavior>
		{

			public Builder(OraDropBehavior origin = null)
				: base(origin)
			{}

			public override int TypeId { get { return OraConstants.DropBehavior; } }

			/// <summary>
			/// When there is an origin node, the result is a tracked copy of it. Otherwise OraEmit
			/// builds a default node that carries only the builder's comments, and any
			/// ArgumentNullException from that call is rethrown as the exception
			/// GetMissingMemberException returns.
			/// </summary>
			protected override OraDropBehavior BuildImpl()
			{
				if( this.Origin != null )
					return Origin.Copy( CopyTrackerToken );

				try
				{
					return OraEmit.Instance.DropBehavior( Comments );
				}
				catch( ArgumentNullException ex )
				{
					throw GetMissingMemberException( ex );
				}
			}
			}
	}
}
