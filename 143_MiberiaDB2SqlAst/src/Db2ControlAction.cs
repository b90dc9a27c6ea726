/*
 * Models a node in the DB2 SQL tree that holds exactly one keyword child, together with the
 * support types the tree framework needs around it. Instances come from validating internal
 * constructors, from error constructors reached through the nested NodeFactory, or from the
 * Serializer, which rebuilds the node from the single keyword it reads. GetSlot and SlotCount
 * expose that child to generic tree code. Copy and Replace produce new nodes through Db2Emit. The
 * Builder either copies an origin node or asks Db2Emit for a fresh one.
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
	public class Db2ControlAction: Db2Compound, ISqlAction
	{
		/// <summary>
		/// The only child. The validating constructors guarantee it is non-null. The error, text
		/// and plain-atom constructors leave it null.
		/// </summary>
		public readonly Db2Keyword CONTROL;
		public const string NodeName = "ControlAction";
	
		/// <summary>
		/// Validation runs inside the constructor initializer because only an expression may appear
		/// there. MemberValidation either throws or returns true, so the ternary always passes
		/// cONTROL through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ControlAction(Db2Keyword cONTROL):
			this(MemberValidation(cONTROL) ? cONTROL : default(Db2Keyword), 0)
		{
		}
		
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2Keyword cONTROL)
		{
			// A null keyword produces the member name, for example null gives "CONTROL". That name
			// becomes the parameter name of the ArgumentNullException.
			string paramName = cONTROL == null ? "CONTROL" : null;
			
			if (paramName!=null) throw new ArgumentNullException(paramName, "Db2ControlAction must not contain null members.");
			
			return true;
		}
		
		/// <summary>
		/// The int argument is ignored and only keeps this overload apart from the internal
		/// one-argument constructor. It performs no null check, so the Serializer can rebuild a
		/// node from whatever it reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ControlAction(Db2Keyword cONTROL, int __filler):
			base(0)
		{
			
			this.CONTROL = cONTROL;
		}
		
		
		[ExcludeFromCodeCoverage]
		internal Db2ControlAction(Db2Keyword cONTROL, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(cONTROL) ? cONTROL : default(Db2Keyword))
		{
		}
		
		
		
		/// <summary>
		/// Unchecked location-aware constructor. Passing false to the base marks the node as not
		/// being an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ControlAction(ref LocationInfo locationInfo, Db2Keyword cONTROL):
			base(ref locationInfo, false)
		{
			
			
			this.CONTROL = cONTROL;
		}
		
		
		[ExcludeFromCodeCoverage]
		protected Db2ControlAction(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
			
		}
		
		
		[ExcludeFromCodeCoverage]
		protected internal Db2ControlAction(Sequence<PlainAtom> text):
			base(text)
		{
			
		}
		
		
		/// <summary>
		/// Error node for a source location. It passes true as the error flag and leaves CONTROL
		/// null. NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ControlAction(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{
			
		}
		
		
		[ExcludeFromCodeCoverage]
		protected Db2ControlAction(PlainAtom node)
			: base(node)
		{
			
		}
		
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get
			{
				return Db2Constants.ControlAction;
			}
		}
		
		// Notice that slots for already constructed trees must be filled in order.
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// Index 0 is the only valid slot, matching SlotCount of 1. Any other index throws
			// ArgumentException.
			if ( index == 0 )
				return slot.Fill(CONTROL);
			
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			get { return 1; }
		}

		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2ControlAction, Builder> Factory
		{
			// The NodeFactory is created on the first access and the same instance is returned
			// afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Copies this tree.
		/// The original tree is unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new Db2ControlAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Creates a copy of the node
			Db2ControlAction result = Db2Emit.Instance.CreateControlAction(CONTROL);
			// Keeps the copy track record
			TrackCopy(result, trackerTokenSource);
			
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// The single child goes through ctx.Apply and a node is built from the result via
			// Db2Emit. This node itself is left as it is, since CONTROL is readonly.
			return Db2Emit.Instance.CreateControlAction(ctx.Apply(this.CONTROL));
		}
		

		
		
		
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<Db2ControlAction, Builder>
		{
			protected override Db2ControlAction CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ControlAction(ref location);
			}
			
			protected override Db2ControlAction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ControlAction(text);
			}
			
			public override Builder CreateBuilder(Db2ControlAction node)
			{
				return new Db2ControlAction.Builder(node);
			}
		}
		
		
		private static NodeFactory factory;
		
		
		private const Int64 uniqueKey = 639276723740644629L;
		
		
		/// <summary>
		/// The Export attribute lets a MEF composition container discover this class as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<Db2ControlAction>
		{
			public override Int64 Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren(Db2ControlAction node, SerializerContext ctx)
			{
				// Exactly one child is written. CreateObject must read it back in the same
				// position.
				ctx.Write(node.CONTROL);
			}
			
			protected override Db2ControlAction CreateObject(SerializerContext ctx)
			{
				// The value read is cast to Db2Keyword, so an object of another type throws
				// InvalidCastException. A null read yields a node whose CONTROL is null, because
				// this constructor skips validation.
				return new Db2ControlAction((Db2Keyword)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<Db2ControlAction>
		{
			public Builder(Db2ControlAction origin = default(Db2ControlAction)):
				base(origin)
			{
			}
			
			public override Int32 TypeId { get { return Db2Constants.ControlAction; } }
			
			protected override Db2ControlAction BuildImpl()
			{
				// When an origin is set, the builder's own state is not used. The result is a copy
				// of the origin, tracked with this builder's token.
				if (Origin != null )
				{
					return Origin.Copy(this.CopyTrackerToken);
				}
				
				try
				{
					// Without an origin, Db2Emit creates the node from the builder's comments
					// only.
					Db2ControlAction result = Db2Emit.Instance.ControlAction(this.Comments);
					return result;
				}
				catch (ArgumentNullException exc)
				{
					// An ArgumentNullException from node creation is not passed on as is. The
					// exception produced from it by GetMissingMemberException is thrown instead.
					throw GetMissingMemberException(exc);
				}
			}
		}

	}
}
