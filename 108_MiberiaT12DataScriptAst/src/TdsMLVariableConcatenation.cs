using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// .
	/// </summary>
	public class TdsMLVariableConcatenation : TdsCompound
	{
		// <summary>
		/// This is the constant value for the unique key. 
		/// </summary>
		private const long uniqueKey = 639276723739069872;

		/// <summary>
		/// This is the constant value for Node name.
		/// </summary>
		public const string NodeName = "MLVariableConcatenation";

		/// <summary>
		/// raw node.
		/// </summary>
		public readonly TdsOperator Point;
		/// <summary>
		/// raw node.
		/// </summary>
		public readonly Option<TdsOperator> Point2;
		/// <summary>
		/// raw node.
		/// </summary>
		public readonly TdsIdent Variable;

		// GetConcatenatedVariableName.
		public string GetConcatenatedVariableName()
		{
			// Point2 adds a second dot only when present, so "." plus ".x" gives "..x" and an
			// empty Point2 gives ".x".
			string stringPoint2 = Point2.HasValue ? "." : string.Empty;
			// The leading dot is written as a literal, not read from Point, so the text of the
			// Point token never changes the result.
			return $"{"."}{stringPoint2}{Variable.Text}";
		}
		#region Factory methods and entities.

		/// <summary>
		/// Protected constructor, initilizes all the members but those ones assigned to Empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLVariableConcatenation(TdsOperator point, Option<TdsOperator> point2, TdsIdent variable)
			: this(MemberValidation(point, variable) ? point : null, point2, variable, 0)
		{
		}

		/// <summary>
		/// Throws on a null Point or Variable instead of returning false, so a chained constructor
		/// that uses it never receives null for either member; Point2 is an Option and is not
		/// checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsOperator point, TdsIdent variable)
		{
			if(point == null)
			{
				throw new System.ArgumentNullException("Point", "TdsMLVariableConcatenation must not contain null members.");
			}
			else if(variable == null)
			{
				throw new System.ArgumentNullException("Variable", "TdsMLVariableConcatenation must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Protected constructor, that includes an extra parameter to differenciate the signature of previous one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLVariableConcatenation(TdsOperator point, Option<TdsOperator> point2, TdsIdent variable, int __filler): base(0)
		{
			// This overload skips MemberValidation, so the serializer's CreateObject can pass
			// whatever ctx.Read returns, null included.
			this.Point = point;
			this.Point2 = point2;
			this.Variable = variable; // initial value;
		}

		/// <summary>
		/// Protected constructor, initilizes all the members but those ones assigned to Empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLVariableConcatenation(TdsOperator point, Option<TdsOperator> point2, TdsIdent variable, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(point, variable) ? point : null, point2, variable)
		{
		}

		/// <summary>
		/// Protected constructor, that includes an extra parameter to differenciate the signature of previous one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLVariableConcatenation(ref LocationInfo locationInfo, TdsOperator point, Option<TdsOperator> point2, TdsIdent variable): base(ref locationInfo, false)
		{
			this.Point = point;
			this.Point2 = point2;
			this.Variable = variable;
		}

		/// <summary>
		/// Protected constructor for Error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLVariableConcatenation(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{

		}

		/// <summary>
		/// Protected constructor for Error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLVariableConcatenation(Sequence<PlainAtom> text): base(text)
		{

		}

		/// <summary>
		/// Protected constructor for Error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLVariableConcatenation(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{

		}

		/// <summary>
		/// Protected constructor for Virtual nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLVariableConcatenation(PlainAtom node) :base(node)
		{
		}


		/// <summary>
		/// Node type Id.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.MLVariableConcatenation;
			}
		}

		/// <summary>
		/// Returns a slot by index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					// Slot order is Point, Point2, Variable, and it must stay the same as the
					// order used in WriteChildren and CreateObject.
					return slot.Fill(this.Point );

				case 1:
					return this.Point2.Fill(ref slot);

				case 2:
					return slot.Fill(this.Variable );
			}
			// Valid indexes are 0 to 2, matching SlotCount; anything else throws.
			throw new System.ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Returns the number of slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get{ return 3;}
		}

		/// <summary>
		/// Lazily created with no lock, so two threads asking at once may each build a NodeFactory;
		/// either instance works the same way.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Gets a Factory for TdsMLVariableConcatenation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLVariableConcatenation, TdsMLVariableConcatenation.Builder> Factory
		{
			get
			{
				if (factory == null)
					factory = new NodeFactory();

				return factory;
			}
		}

		/// <summary>
		/// A factory for TdsMLVariableConcatenation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory :
			Factory<TdsMLVariableConcatenation, TdsMLVariableConcatenation.Builder>
		{
			protected override TdsMLVariableConcatenation CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLVariableConcatenation(ref location);
			}

			protected override TdsMLVariableConcatenation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLVariableConcatenation(text);
			}

			public override TdsMLVariableConcatenation.Builder CreateBuilder(TdsMLVariableConcatenation node)
			{
				return new TdsMLVariableConcatenation.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TdsMLVariableConcatenation>
		{
			/// <summary>
			/// Unique key used to serialize instances of this type.
			/// </summary>
			public override long Key
			{
				// This key tags stored instances of this type, so changing it makes earlier binary
				// data unreadable.
				get { return TdsMLVariableConcatenation.uniqueKey; }
			}

			protected override void WriteChildren(TdsMLVariableConcatenation node, SerializerContext ctx)
			{
				// Write order is Point, Point2, Variable, and CreateObject reads in that same
				// order; reordering either side breaks stored data.
				ctx.Write(node.Point);
				node.Point2.Serialize(ctx);
				ctx.Write(node.Variable);
			}

			protected override TdsMLVariableConcatenation CreateObject(SerializerContext ctx)
			{
				return new TdsMLVariableConcatenation((TdsOperator)ctx.Read(), Zenletia.Common.AST.Option<TdsOperator>.Read(ctx), (TdsIdent)ctx.Read(), 0);
			}
		}
		#endregion

		/// <summary>
		/// Copies the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsMLVariableConcatenation Copy(bool? point2 = null, TdsIdent variable = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The point2 flag picks the second dot: null keeps the current Point2, true uses
			// Operator.Point and false clears it. Point is always carried over unchanged.
			TdsMLVariableConcatenation copy = TdsEmit.Instance.CreateMLVariableConcatenation(this.Point, point2.HasValue ? (point2.Value ? (Operator.Point) : Option.Empty) : this.Point2 , (variable == null) ? this.Variable : variable);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateMLVariableConcatenation(ctx.Apply<TdsOperator>(this.Point), ctx.Apply<TdsOperator>(this.Point2), ctx.Apply<TdsIdent>(this.Variable));
		}

		/// <summary>
		/// A builder to modify the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLVariableConcatenation>
		{
			bool? point2;
			TdsIdent variable;

			public Builder(TdsMLVariableConcatenation origin = null) : base(origin)
			{
				if(origin != null)
				{
					// point2 is set only when the origin has a second dot, so a missing dot stays
					// null here and Copy then keeps the origin's Point2.
					if(origin.Point2.HasValue)
						this.point2 = origin.Point2.HasValue;
					this.variable = origin.Variable;
				}

			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.MLVariableConcatenation;
				}
			}

			/// <summary>
			/// The raw member.
			/// </summary>
			public bool? Point2
			{
				get { return this.point2; }
				set
				{
					this.point2 = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// The raw member.
			/// </summary>
			public TdsIdent Variable
			{
				get { return this.variable; }
				set
				{
					// Null is refused only for a builder with no origin; with an origin, a null
					// Variable makes Copy keep the origin's Variable.
					if((this.Origin == null) && (value == null))
					{
						throw new System.ArgumentNullException("value", "Variable value can't be null.");
					}
					this.variable = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// .
			/// </summary>
			protected override TdsMLVariableConcatenation BuildImpl()
			{
				if (this.Origin != null)
				{
					// Unset builder fields are null, and Copy reads null as "keep the original".
					return this.Origin.Copy(point2: this.point2, variable: this.variable, trackerTokenSource: CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.MLVariableConcatenation(variable: this.variable, point2: this.point2, comments: this.Comments);
				}
				catch(System.ArgumentNullException ex)
				{
					// An ArgumentNullException from the emitter means a required member was never
					// set; it is rethrown as the builder's missing-member error.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
