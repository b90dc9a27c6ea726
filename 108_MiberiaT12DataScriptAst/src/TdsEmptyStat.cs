using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Empty statement node: an optional leading point followed by the semicolon, which is
	/// required.
	/// </summary>
	public class TdsEmptyStat: TdsStatWithPoint, IBteqAst
	{
		public readonly TdsPunctuator Semicolon;
		public new const string NodeName = "EmptyStat";
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsPunctuator semicolon)
		{
			// The semicolon is the only required member; a null value is rejected.
			string n = semicolon == null ? "Semicolon" : null;
			if(n != null)
				throw new System.ArgumentNullException(n, "TdsEmptyStat must not contain null members.");
			return true;
		}//method

		#region Constructors

		
		/// <summary>
		/// This constructor must not be used directly, instead
		/// use TdsEmit.CreateEmptyStat();
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsEmptyStat(Option<TdsOperator> point, TdsPunctuator semicolon) : this(MemberValidation(semicolon) ? point : default, semicolon, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsEmptyStat(Option<TdsOperator> point, TdsPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(semicolon) ? point : default, semicolon) { }

		[ExcludeFromCodeCoverage]
		protected TdsEmptyStat(Option<TdsOperator> point, TdsPunctuator semicolon, int __filler):
			base(point, 0)
		{
			// The filler argument only tells this overload apart from the others.
			Semicolon = semicolon;
		}//constructor

		/// <summary>
		/// This constructor must not be used directly, instead
		/// use TdsEmit.CreateEmptyStat();
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected TdsEmptyStat(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsPunctuator semicolon):
			base(ref locationInfo, point)
		{
			Semicolon = semicolon;
		}//constructor

		/// <summary>
		/// This constructor is used when this node is used to represent 
		/// not parseable text. For internal use only
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsEmptyStat(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}//constructor

		/// <summary>
		/// Create an node of type TdsEmptyStat with unparseable text
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected internal TdsEmptyStat(Sequence<PlainAtom> text) : base(text)
		{
		}//constructor

		/// <summary>
		/// Create this node as an error node with the specified location.
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected internal TdsEmptyStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
        		protected TdsEmptyStat(PlainAtom node) : base(node)
		{
		}
		#endregion Constructors

		[ExcludeFromCodeCoverage]
        		protected override int AstType
		{
			get { return TdsConstants.EmptyStat; }
		}

		[ExcludeFromCodeCoverage]
        		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the optional point and slot 1 is the semicolon. This order must agree with
			// SlotCount and with the serializer.
			switch(index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return slot.Fill(Semicolon);
			}//switch
			// Any index other than 0 or 1 is a caller error.
			throw new System.ArgumentException("Index out of bounds");
		}//method

		[ExcludeFromCodeCoverage]
        		protected override int SlotCount
		{
			// Must equal the number of cases in GetSlot.
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
        		public new static Factory<TdsEmptyStat, Builder> Factory
		{
			// The factory is created on first use and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsEmptyStat, Builder>
		{
			protected override TdsEmptyStat CreateErrorNode(ref LocationInfo location)
			{
				return new TdsEmptyStat(ref location);
			}

			protected override TdsEmptyStat CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new TdsEmptyStat(text);
			}
			
			public override Builder CreateBuilder(TdsEmptyStat node)
			{
				return new Builder(node);
			}
		}
		
		#region Serialization

		// Singleton instance of the serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        		internal class Serializer: CompoundSerializer<TdsEmptyStat>
		{
			// Unique key identifying TdsEmptyStat
			public override long Key
			{
				// The key tags serialized data as an empty statement. Changing it means data
				// written earlier can no longer be matched to this type.
				get { return TdsEmptyStat.uniqueKey; }
			}

			// Recursive serialization method
			protected override void WriteChildren(TdsEmptyStat node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject: point first, then the
				// semicolon.
				node.Point.Serialize(ctx);
				ctx.Write(node.Semicolon);
			}//method

			// Recursive deserializer method
			protected override TdsEmptyStat CreateObject(SerializerContext ctx)
			{
				// Reads the parts back in the same order WriteChildren wrote them.
				return new TdsEmptyStat(Option<TdsOperator>.Read(ctx), (TdsPunctuator)ctx.Read(), 0);
			}//method
		}//Serializer class

		// Unique key that identifies this type of nodes
		private const long uniqueKey = 639276723738515910L;

		#endregion Serialization

		[ExcludeFromCodeCoverage]
        		public new class Builder: CompoundBuilder<TdsEmptyStat>
		{
			/// <summary>
			/// Null keeps the origin's point, true adds a new point, and false removes it.
			/// </summary>
			private bool? point;

			public Builder(TdsEmptyStat origin = null): base(origin)
			{
				if(origin != null)
				{
					// A point present in the origin is recorded as true; an absent point leaves
					// the flag null.
					if(origin.Point.HasValue) point = origin.Point.HasValue;
				}//if
			}//constructor

			public override int TypeId
			{
				get { return TdsConstants.EmptyStat; }
			}
			public bool? Point
			{
				get { return point; }
				set
				{
					point = value;
					SetModified();
				}
			}

			protected override TdsEmptyStat BuildImpl()
			{
				// With an origin, the node is built as a copy that keeps the origin's semicolon.
				if(Origin != null)
					return Origin.Copy(point, CopyTrackerToken);
				try
				{
					return TdsEmit.Instance.EmptyStat(point, Comments);
				}
				catch(System.ArgumentNullException e)
				{
					// A missing required member is reported as the builder's own exception.
					throw GetMissingMemberException(e);
				}
			}
		}//builder class

		#region Copy

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Point is the only optional part, so the base-class copy maps directly onto this
			// node's Copy.
			return Copy(point, trackerTokenSource);
		}
		/// <summary>
		/// Creates a new node of the same kind as this one with some members possibly replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsEmptyStat Copy(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The semicolon is always carried over; only the point can be added, removed or kept.
			TdsEmptyStat copy = TdsEmit.Instance.CreateEmptyStat(point.HasValue ? (point.Value ? Operator.Point : Option.Empty) : Point, Semicolon);
			// Registers the copy with the tracker so it stays linked to this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}//method
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacement context to both parts, in slot order.
			return TdsEmit.Instance.CreateEmptyStat(ctx.Apply(Point), ctx.Apply(Semicolon));
		}
		#endregion Copy
	}//class TdsEmptyStat
}//namespace
