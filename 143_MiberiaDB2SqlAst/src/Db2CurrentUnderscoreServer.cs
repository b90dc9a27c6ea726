/*
 * Models a DB2 SQL expression node that wraps exactly one keyword and reports a fixed precedence
 * and the DB2 language services. Every constructor reads a static field bound to
 * Db2LanguageServices.InitToken, so DB2 language setup is triggered before any instance exists.
 * The internal constructors validate the keyword, the error constructors are reached through
 * NodeFactory, and the Serializer rebuilds the node from one stored keyword. GetSlot and SlotCount
 * expose the child to generic tree code. Copy and Replace build new nodes through Db2Emit. The
 * Builder copies an origin or asks Db2Emit for a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2CurrentUnderscoreServer : SqlExpr, IDb2Ast 
	{
		/// <summary>
		/// The only child. The validating constructors ensure it is non-null. The error, text and
		/// plain-atom constructors leave it null.
		/// </summary>
		public readonly Db2Keyword CURRENT_SERVER;
		public const string NodeName = "CurrentUnderscoreServer";
		/// Initializing static references in language definitions
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		
		protected override Precedence Precedence
		{
			get
			{
				// The same precedence is returned for every instance, whatever the child holds.
				return (Precedence)9;
			}
		}
		
		/// <summary>
		/// MemberValidation is called within the initializer expression because a constructor
		/// initializer accepts only expressions. It throws on null or returns true, so the argument
		/// is forwarded unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentUnderscoreServer(Db2Keyword cURRENT_SERVER):
			this(MemberValidation(cURRENT_SERVER) ? cURRENT_SERVER : default(Db2Keyword), 0)
		{
		}
		
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2Keyword cURRENT_SERVER)
		{
			// For a null keyword, paramName becomes "CURRENT_SERVER" and is reported as the
			// ArgumentNullException parameter name.
			string paramName = cURRENT_SERVER == null ? "CURRENT_SERVER" : null;
			
			if (paramName!=null) throw new ArgumentNullException(paramName, "Db2CurrentUnderscoreServer must not contain null members.");
			
			return true;
		}
		
		/// <summary>
		/// The ignored int separates this overload from the internal single-argument one. It does
		/// no null check, which is what the Serializer relies on when it rebuilds a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentUnderscoreServer(Db2Keyword cURRENT_SERVER, int __filler):
			base(0)
		{
			// Reading the static field forces its initializer, and with it the read of
			// Db2LanguageServices.InitToken. Without a static constructor, the runtime may
			// otherwise postpone that initializer. Every constructor repeats this read.
			_ = InitToken;
			this.CURRENT_SERVER = cURRENT_SERVER;
		}
		
		
		[ExcludeFromCodeCoverage]
		internal Db2CurrentUnderscoreServer(Db2Keyword cURRENT_SERVER, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(cURRENT_SERVER) ? cURRENT_SERVER : default(Db2Keyword))
		{
		}
		
		
		
		/// <summary>
		/// Location-aware unchecked constructor. Passing false marks the node as valid rather than
		/// an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentUnderscoreServer(ref LocationInfo locationInfo, Db2Keyword cURRENT_SERVER):
			base(ref locationInfo, false)
		{
			_ = InitToken;
			
			this.CURRENT_SERVER = cURRENT_SERVER;
		}
		
		
		[ExcludeFromCodeCoverage]
		protected Db2CurrentUnderscoreServer(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentUnderscoreServer(Sequence<PlainAtom> text):
			base(text)
		{
			_ = InitToken;
		}
		
		
		/// <summary>
		/// Error node for a location. The error flag is true and CURRENT_SERVER stays null.
		/// NodeFactory.CreateErrorNode calls this.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentUnderscoreServer(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		
		[ExcludeFromCodeCoverage]
		protected Db2CurrentUnderscoreServer(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get
			{
				return Db2Constants.CurrentUnderscoreServer;
			}
		}
		
		// Notice that slots for already constructed trees must be filled in order.
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// Slot 0 is the single child, in line with SlotCount returning 1. Any other index
			// throws ArgumentException.
			if ( index == 0 )
				return slot.Fill(CURRENT_SERVER);
			
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			get { return 1; }
		}

		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2CurrentUnderscoreServer, Builder> Factory
		{
			// The NodeFactory is created lazily on the first read and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Copies this tree.
		/// The original tree is unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new Db2CurrentUnderscoreServer Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Creates a copy of the node
			Db2CurrentUnderscoreServer result = Db2Emit.Instance.CreateCurrentUnderscoreServer(CURRENT_SERVER);
			// Keeps the copy track record
			TrackCopy(result, trackerTokenSource);
			
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// The child is passed through ctx.Apply and a node is built from the result via
			// Db2Emit. This node is not altered, since its field is readonly.
			return Db2Emit.Instance.CreateCurrentUnderscoreServer(ctx.Apply(this.CURRENT_SERVER));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				// Every instance reports the shared DB2 language services instance.
				return Db2LanguageServices.Instance;
			}
		}

		
		
		
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<Db2CurrentUnderscoreServer, Builder>
		{
			protected override Db2CurrentUnderscoreServer CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CurrentUnderscoreServer(ref location);
			}
			
			protected override Db2CurrentUnderscoreServer CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CurrentUnderscoreServer(text);
			}
			
			public override Builder CreateBuilder(Db2CurrentUnderscoreServer node)
			{
				return new Db2CurrentUnderscoreServer.Builder(node);
			}
		}
		
		
		private static NodeFactory factory;
		
		
		private const Int64 uniqueKey = 639276723740640960L;
		
		
		/// <summary>
		/// The Export attribute makes this serializer discoverable by a MEF container as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<Db2CurrentUnderscoreServer>
		{
			public override Int64 Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren(Db2CurrentUnderscoreServer node, SerializerContext ctx)
			{
				// Writes the one child. CreateObject reads it back in the same order.
				ctx.Write(node.CURRENT_SERVER);
			}
			
			protected override Db2CurrentUnderscoreServer CreateObject(SerializerContext ctx)
			{
				// The value read is cast to Db2Keyword; an object of another type throws
				// InvalidCastException. A null value produces a node with a null CURRENT_SERVER,
				// since this constructor does not validate.
				return new Db2CurrentUnderscoreServer((Db2Keyword)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<Db2CurrentUnderscoreServer>
		{
			public Builder(Db2CurrentUnderscoreServer origin = default(Db2CurrentUnderscoreServer)):
				base(origin)
			{
			}
			
			public override Int32 TypeId { get { return Db2Constants.CurrentUnderscoreServer; } }
			
			protected override Db2CurrentUnderscoreServer BuildImpl()
			{
				// With an origin, the builder returns a tracked copy of it and ignores its own
				// comments.
				if (Origin != null )
				{
					return Origin.Copy(this.CopyTrackerToken);
				}
				
				try
				{
					// With no origin, Db2Emit builds the node from the builder's comments alone.
					Db2CurrentUnderscoreServer result = Db2Emit.Instance.CurrentUnderscoreServer(this.Comments);
					return result;
				}
				catch (ArgumentNullException exc)
				{
					// An ArgumentNullException raised while creating the node is replaced by the
					// exception GetMissingMemberException builds from it.
					throw GetMissingMemberException(exc);
				}
			}
		}

	}
}
