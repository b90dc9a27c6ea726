/*
 * Defines the syntax-tree node for a BTEQ ECHOREQ statement. The node holds four members in source
 * order: an optional point operator, an optional SET keyword, the required ECHOREQ keyword and an
 * optional parameters keyword. GetSlot, the serializer's write and read, Copy and Replace all walk
 * the members in that same order, so a change to one of them has to be made in all of them. The
 * nested Builder keeps on/off flags for the optional members. It yields a node either by copying
 * its origin node or through TdsEmit.Instance.Echoreq.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// The class extends TdsStatWithSet, so Point and Set live in the base classes and only the two
	/// ECHOREQ members are declared here.
	/// </summary>
	[CategoryAttribute("BTEQ", true, false)]
	[GrammarElement("ECHOREQ", true, false)]
	public class TdsEchoreq: TdsStatWithSet, IBteqAst
	{
		/// <summary>
		/// Required keyword. The validating constructors throw if it is null, and Copy always
		/// carries it over unchanged.
		/// </summary>
		public TdsKeyword Echoreq;
		/// <summary>
		/// Optional keyword that follows ECHOREQ; an empty Option means it is absent.
		/// </summary>
		public Option<TdsKeyword> EchoreqParameters;
		public new const string NodeName = "Echoreq";
		/// <summary>
		/// Cache behind the Factory property, filled on first read.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword echoreq)
		{
			// A name is produced only for a null keyword, and it becomes the exception's parameter
			// name. Otherwise the method returns true, which lets it sit inside a constructor
			// initializer's argument list.
			string n = echoreq == null ? "Echoreq" : null;
			if(n != null)
				throw new System.ArgumentNullException(n, "TdsEchoreq must not contain null members.");
			return true;
		}//method

		#region Constructors

		
		/// <summary>
		/// This constructor must not be used directly, instead
		/// use TdsEmit.CreateEchoreq();
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsEchoreq(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword echoreq, Option<TdsKeyword> echoreqParameters) : this(MemberValidation(echoreq) ? point : default, set, echoreq, echoreqParameters, 0) { }

		/// <summary>
		/// Validation is folded into a ternary in the argument list because a constructor
		/// initializer cannot run a statement first. MemberValidation either throws or returns
		/// true, so point is always passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsEchoreq(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword echoreq, Option<TdsKeyword> echoreqParameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(echoreq) ? point : default, set, echoreq, echoreqParameters) { }

		/// <summary>
		/// The unused int only keeps this signature apart from the internal constructor with the
		/// same members. This path runs no MemberValidation, and the deserializer calls it
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsEchoreq(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword echoreq, Option<TdsKeyword> echoreqParameters, int __filler):
			base(point, set, 0)
		{
			Echoreq = echoreq; EchoreqParameters = echoreqParameters;
		}//constructor

		/// <summary>
		/// This constructor must not be used directly, instead
		/// use TdsEmit.CreateEchoreq();
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected TdsEchoreq(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword echoreq, Option<TdsKeyword> echoreqParameters):
			base(ref locationInfo, point, set)
		{
			Echoreq = echoreq; EchoreqParameters = echoreqParameters;
		}//constructor

		/// <summary>
		/// This constructor is used when this node is used to represent 
		/// not parseable text. For internal use only
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsEchoreq(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}//constructor

		/// <summary>
		/// Create an node of type TdsEchoreq with unparseable text
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected internal TdsEchoreq(Sequence<PlainAtom> text) : base(text)
		{
		}//constructor

		/// <summary>
		/// Create this node as an error node with the specified location.
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected internal TdsEchoreq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Hands the atom to the base and sets neither ECHOREQ member.
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected TdsEchoreq(PlainAtom node) : base(node)
		{
		}
		#endregion Constructors

		[ExcludeFromCodeCoverage]
        		protected override int AstType
		{
			// Same identifier the Builder reports as TypeId.
			get { return TdsConstants.Echoreq; }
		}

		[ExcludeFromCodeCoverage]
        		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots follow source order: 0 Point, 1 Set, 2 Echoreq, 3 EchoreqParameters. Optional
			// members fill through their Option, and the required keyword fills directly.
			switch(index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return Set.Fill(ref slot);
				case 2: return slot.Fill(Echoreq);
				case 3: return EchoreqParameters.Fill(ref slot);
			}//switch
			// Any index outside 0 to 3, negative ones included, ends here.
			throw new System.ArgumentException("Index out of bounds");
		}//method

		[ExcludeFromCodeCoverage]
        		protected override int SlotCount
		{
			// Must equal the number of cases handled in GetSlot.
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
        		public new static Factory<TdsEchoreq, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Builds error nodes for unparsable input, either from a location or from raw atoms, and
		/// creates builders seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsEchoreq, Builder>
		{
			protected override TdsEchoreq CreateErrorNode(ref LocationInfo location)
			{
				return new TdsEchoreq(ref location);
			}

			protected override TdsEchoreq CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new TdsEchoreq(text);
			}
			
			public override Builder CreateBuilder(TdsEchoreq node)
			{
				return new Builder(node);
			}
		}
		
		#region Serialization

		// Singleton instance of the serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        		internal class Serializer: CompoundSerializer<TdsEchoreq>
		{
			// Unique key identifying TdsEchoreq
			public override long Key
			{
				get { return TdsEchoreq.uniqueKey; }
			}

			// Recursive serialization method
			protected override void WriteChildren(TdsEchoreq node, SerializerContext ctx)
			{
				// Children are written in slot order. CreateObject reads them back in exactly this
				// sequence, so the two methods must change together.
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.Echoreq);
				node.EchoreqParameters.Serialize(ctx);
			}//method

			// Recursive deserializer method
			protected override TdsEchoreq CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so a deserialized node skips
				// MemberValidation. The cast throws if the third item read is not a TdsKeyword.
				return new TdsEchoreq(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
			}//method
		}//Serializer class

		// Unique key that identifies this type of nodes
		private const long uniqueKey = 639276723738511006L;

		#endregion Serialization

		/// <summary>
		/// Only the optional members can be switched here; the ECHOREQ keyword cannot be set
		/// through the builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
        		public new class Builder: CompoundBuilder<TdsEchoreq>
		{
			/// <summary>
			/// Each flag means the following: null keeps the member as it is, true puts in the
			/// standard token, and false removes the member.
			/// </summary>
			private bool? point;
			private bool? set;
			private bool? echoreqParameters;

			public Builder(TdsEchoreq origin = null): base(origin)
			{
				if(origin != null)
				{
					// A flag is set to true only where the origin has that member. Absent members
					// leave the flag null rather than false.
					if(origin.Point.HasValue) point = origin.Point.HasValue;if(origin.Set.HasValue) set = origin.Set.HasValue;if(origin.EchoreqParameters.HasValue) echoreqParameters = origin.EchoreqParameters.HasValue;
				}//if
			}//constructor

			public override int TypeId
			{
				get { return TdsConstants.Echoreq; }
			}
			public bool? Point
			{
				get { return point; }
				set
				{
					point = value;
					// Every setter marks the builder as modified after storing the flag.
					SetModified();
				}
			}
			public bool? Set
			{
				get { return set; }
				set
				{
					set = value;
					SetModified();
				}
			}
			public bool? EchoreqParameters
			{
				get { return echoreqParameters; }
				set
				{
					echoreqParameters = value;
					SetModified();
				}
			}

			protected override TdsEchoreq BuildImpl()
			{
				// With an origin, the flags go to Copy, so null flags keep the origin's members;
				// Comments are not passed on this path.
				if(Origin != null)
					return Origin.Copy(point, set, echoreqParameters, CopyTrackerToken);
				try
				{
					return TdsEmit.Instance.Echoreq(point, set, echoreqParameters, Comments);
				}
				catch(System.ArgumentNullException e)
				{
					// An ArgumentNullException raised while the node is created is rethrown as the
					// builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}//builder class

		#region Copy

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
		{
			// The base level cannot name EchoreqParameters, so null is passed and the member is
			// kept.
			return Copy(point, set, null, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			// One level further up, both Set and EchoreqParameters are kept by passing null.
			return Copy(point, null, null, trackerTokenSource);
		}
		/// <summary>
		/// Creates a new node of the same kind as this one with some members possibly replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsEchoreq Copy(bool? point = null, bool? set = null, bool? echoreqParameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each optional member is resolved from its flag: null keeps it, true swaps in the
			// standard token, and false empties it. For example, Copy(set: false) on a statement
			// that has SET returns one without SET but with the same Point, Echoreq and
			// parameters.
			TdsEchoreq copy = TdsEmit.Instance.CreateEchoreq(point.HasValue ? (point.Value ? Operator.Point : Option.Empty) : Point, set.HasValue ? (set.Value ? Keyword.Set : Option.Empty) : Set, Echoreq, echoreqParameters.HasValue ? (echoreqParameters.Value ? Keyword.EchoreqParameters : Option.Empty) : EchoreqParameters);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}//method
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the ECHOREQ keyword also goes through the context here, so it can be
			// replaced.
			return TdsEmit.Instance.CreateEchoreq(ctx.Apply(Point), ctx.Apply(Set), ctx.Apply(Echoreq), ctx.Apply(EchoreqParameters));
		}
		#endregion Copy
	}//class TdsEchoreq
}//namespace
