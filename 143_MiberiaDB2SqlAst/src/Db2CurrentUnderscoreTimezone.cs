/*
 * Models a DB2 SQL expression node that holds exactly one keyword, with a fixed precedence and the
 * DB2 language services attached. Each constructor touches a static field initialized from
 * Db2LanguageServices.InitToken, so DB2 language setup happens before any node is created. The
 * internal constructors check the keyword for null, the error constructors serve the nested
 * NodeFactory, and the Serializer restores the node from one stored keyword. GetSlot and SlotCount
 * let generic tree code reach the child. Copy and Replace create new nodes through Db2Emit. The
 * Builder returns either a copy of its origin or a node from Db2Emit.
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
	public class Db2CurrentUnderscoreTimezone : SqlExpr, IDb2Ast 
	{
		/// <summary>
		/// The single child. It is non-null after the validating constructors and null after the
		/// error, text and plain-atom constructors.
		/// </summary>
		public readonly Db2Keyword CURRENT_TIMEZONE;
		public const string NodeName = "CurrentUnderscoreTimezone";
		/// Initializing static references in language definitions
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		
		protected override Precedence Precedence
		{
			get
			{
				// A constant precedence, identical for every instance and independent of the
				// child.
				return (Precedence)9;
			}
		}
		
		/// <summary>
		/// The validation call sits in the initializer expression, the only place code can run
		/// before delegating to another constructor. It throws on null or returns true, so the
		/// keyword is passed on as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentUnderscoreTimezone(Db2Keyword cURRENT_TIMEZONE):
			this(MemberValidation(cURRENT_TIMEZONE) ? cURRENT_TIMEZONE : default(Db2Keyword), 0)
		{
		}
		
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2Keyword cURRENT_TIMEZONE)
		{
			// A null keyword sets paramName to "CURRENT_TIMEZONE", which then names the parameter
			// in the ArgumentNullException.
			string paramName = cURRENT_TIMEZONE == null ? "CURRENT_TIMEZONE" : null;
			
			if (paramName!=null) throw new ArgumentNullException(paramName, "Db2CurrentUnderscoreTimezone must not contain null members.");
			
			return true;
		}
		
		/// <summary>
		/// The int argument is unused; it only distinguishes this overload from the internal
		/// one-argument constructor. It skips the null check, so the Serializer can rebuild a node
		/// from any value it reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentUnderscoreTimezone(Db2Keyword cURRENT_TIMEZONE, int __filler):
			base(0)
		{
			// Touching the static field ensures its initializer, which reads
			// Db2LanguageServices.InitToken, has run. A class without a static constructor may
			// otherwise have field initialization deferred. All constructors do this.
			_ = InitToken;
			this.CURRENT_TIMEZONE = cURRENT_TIMEZONE;
		}
		
		
		[ExcludeFromCodeCoverage]
		internal Db2CurrentUnderscoreTimezone(Db2Keyword cURRENT_TIMEZONE, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(cURRENT_TIMEZONE) ? cURRENT_TIMEZONE : default(Db2Keyword))
		{
		}
		
		
		
		/// <summary>
		/// Location-aware unchecked constructor. Passing false to the base marks the node as not
		/// being an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentUnderscoreTimezone(ref LocationInfo locationInfo, Db2Keyword cURRENT_TIMEZONE):
			base(ref locationInfo, false)
		{
			_ = InitToken;
			
			this.CURRENT_TIMEZONE = cURRENT_TIMEZONE;
		}
		
		
		[ExcludeFromCodeCoverage]
		protected Db2CurrentUnderscoreTimezone(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentUnderscoreTimezone(Sequence<PlainAtom> text):
			base(text)
		{
			_ = InitToken;
		}
		
		
		/// <summary>
		/// Error node for a source location. The error flag is true and CURRENT_TIMEZONE is left
		/// null. NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentUnderscoreTimezone(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		
		[ExcludeFromCodeCoverage]
		protected Db2CurrentUnderscoreTimezone(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get
			{
				return Db2Constants.CurrentUnderscoreTimezone;
			}
		}
		
		// Notice that slots for already constructed trees must be filled in order.
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// Only index 0 exists, agreeing with SlotCount of 1. Any other index throws
			// ArgumentException.
			if ( index == 0 )
				return slot.Fill(CURRENT_TIMEZONE);
			
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			get { return 1; }
		}

		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2CurrentUnderscoreTimezone, Builder> Factory
		{
			// The NodeFactory is created on first use and the same instance is returned from then
			// on.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Copies this tree.
		/// The original tree is unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new Db2CurrentUnderscoreTimezone Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Creates a copy of the node
			Db2CurrentUnderscoreTimezone result = Db2Emit.Instance.CreateCurrentUnderscoreTimezone(CURRENT_TIMEZONE);
			// Keeps the copy track record
			TrackCopy(result, trackerTokenSource);
			
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Sends the child through ctx.Apply and builds a node from the result via Db2Emit. The
			// current node stays as it is, because its field is readonly.
			return Db2Emit.Instance.CreateCurrentUnderscoreTimezone(ctx.Apply(this.CURRENT_TIMEZONE));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				// All instances report the shared DB2 language services instance.
				return Db2LanguageServices.Instance;
			}
		}

		
		
		
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<Db2CurrentUnderscoreTimezone, Builder>
		{
			protected override Db2CurrentUnderscoreTimezone CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CurrentUnderscoreTimezone(ref location);
			}
			
			protected override Db2CurrentUnderscoreTimezone CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CurrentUnderscoreTimezone(text);
			}
			
			public override Builder CreateBuilder(Db2CurrentUnderscoreTimezone node)
			{
				return new Db2CurrentUnderscoreTimezone.Builder(node);
			}
		}
		
		
		private static NodeFactory factory;
		
		
		private const Int64 uniqueKey = 639276723740642829L;
		
		
		/// <summary>
		/// The Export attribute lets a MEF composition container find this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<Db2CurrentUnderscoreTimezone>
		{
			public override Int64 Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren(Db2CurrentUnderscoreTimezone node, SerializerContext ctx)
			{
				// The one child is written here. CreateObject must read it back at the same
				// position.
				ctx.Write(node.CURRENT_TIMEZONE);
			}
			
			protected override Db2CurrentUnderscoreTimezone CreateObject(SerializerContext ctx)
			{
				// The cast to Db2Keyword throws InvalidCastException for an object of another
				// type. A null value yields a node with a null CURRENT_TIMEZONE, since this
				// constructor performs no validation.
				return new Db2CurrentUnderscoreTimezone((Db2Keyword)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<Db2CurrentUnderscoreTimezone>
		{
			public Builder(Db2CurrentUnderscoreTimezone origin = default(Db2CurrentUnderscoreTimezone)):
				base(origin)
			{
			}
			
			public override Int32 TypeId { get { return Db2Constants.CurrentUnderscoreTimezone; } }
			
			protected override Db2CurrentUnderscoreTimezone BuildImpl()
			{
				// When an origin is present, the result is a copy of it tracked with this
				// builder's token, and the builder's comments are not used.
				if (Origin != null )
				{
					return Origin.Copy(this.CopyTrackerToken);
				}
				
				try
				{
					// When there is no origin, Db2Emit creates the node from the builder's
					// comments only.
					Db2CurrentUnderscoreTimezone result = Db2Emit.Instance.CurrentUnderscoreTimezone(this.Comments);
					return result;
				}
				catch (ArgumentNullException exc)
				{
					// An ArgumentNullException from node creation is rethrown as the exception
					// GetMissingMemberException derives from it.
					throw GetMissingMemberException(exc);
				}
			}
		}

	}
}
