/*
 * AST node for the ON … OVERLAPS OR MEETS form. It adds the Overlaps and Or keywords and a Meets
 * operator to the On keyword that TdOnOverlapsValues holds. The internal constructors reject a
 * null child and then chain to protected constructors that only store fields; the error
 * constructors leave the children null. GetSlot, Copy, Replace and the nested Serializer all use
 * the order On, Overlaps, Or, Meets, so Meets comes last here. Builder and NodeFactory create
 * nodes through TdEmit or the error constructors.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// `ON (CURRENT_DATE, CURRENT_TIMESTAMP) OVERLAPS OR MEETS DATE '2020-01-01'`
/// 
///```bnf
/// OnOverlapsOrMeets
///   Kind: Non Ast Option ⇒ 
///     #1
///     Options:
///       - Reservedkeyword: `ON`
///```
/// </summary>
    //Kind: Concrete non abstract, non token
    public class TdOnOverlapsOrMeets : TdOnOverlapsValues
    {
        #region Members

        public readonly SqlKeyword Overlaps;
        public readonly SqlKeyword Or;
        public readonly TdOperator Meets;

        public const string NodeName = "OnOverlapsOrMeets";
        #endregion

        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key; each of the three node types in this document uses a
        /// different value.
        /// </summary>
        private const long uniqueKey = 639_276_723_624_159_786L;

        /// <summary>
        /// The null check runs inside the chained argument, before any base constructor; since it
        /// returns true or throws, on is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOnOverlapsOrMeets(SqlKeyword on, SqlKeyword overlaps, SqlKeyword or, TdOperator meets)
         : this(MemberValidation(on, overlaps, or, meets)? on: null, overlaps, or, meets, 0)
        {
        }
        /// <summary>
        /// Names the first null child in the order On, Overlaps, Or, Meets. For example, if only or
        /// and meets are null, the exception names "Or".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword on, SqlKeyword overlaps, SqlKeyword or, TdOperator meets)
        {
            var name = on == null? "On":
                         overlaps == null? "Overlaps":
                         or == null? "Or":
                         meets == null? "Meets":null;


            if (name != null)
            {
                 throw new ArgumentNullException(name, "TdOnOverlapsOrMeets must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores the children without checking them; the int argument only gives the overload its
        /// own signature, and the Serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOnOverlapsOrMeets(SqlKeyword on, SqlKeyword overlaps, SqlKeyword or, TdOperator meets, int __filler)
		: base(on, 0)
	{
		Overlaps = overlaps;
		Or = or;
		Meets = meets;
	}

        /// <summary>
        /// Applies the same null check, then records the location; the base passes false as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
	internal TdOnOverlapsOrMeets(SqlKeyword on, SqlKeyword overlaps, SqlKeyword or, TdOperator meets, ref LocationInfo locationInfo)
	: this(ref locationInfo,
               MemberValidation(on, overlaps, or, meets)? on: null,
               overlaps,
               or,
               meets)
	{
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlapsOrMeets(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword overlaps, SqlKeyword or, TdOperator meets)
		: base(ref locationInfo, on)
	{
		Overlaps = overlaps;
		Or = or;
		Meets = meets;
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlapsOrMeets(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		
	}

        [ExcludeFromCodeCoverage]
	protected internal TdOnOverlapsOrMeets(Sequence<PlainAtom> text)
		: base(text)
	{
		
	}

        /// <summary>
        /// Error node: passes true as the error flag and leaves On, Overlaps, Or and Meets null.
        /// </summary>
        [ExcludeFromCodeCoverage]
	protected internal TdOnOverlapsOrMeets(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlapsOrMeets(PlainAtom node)
		: base(node)
	{
		
	}

        [ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.OnOverlapsOrMeets; } }

        [ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Indexes 0 to 3 follow the child order, matching a SlotCount of 4; any other index
		// throws.
		if(index == 0) return slot.Fill(On);
		if(index == 1) return slot.Fill(Overlaps);
		if(index == 2) return slot.Fill(Or);
		if(index == 3) return slot.Fill(Meets);
		throw new ArgumentException("Index out of bounds");
	}

        [ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
	public static new Factory<TdOnOverlapsOrMeets, Builder> Factory
	{
		get{
			return factory != null? factory : 
				 (factory = new NodeFactory());
		}
	}

        /// <summary>
        /// Lets the base Copy, which is typed as TdOnOverlapsValues, return this subtype's copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
	protected override TdOnOverlapsValues CopyOnOverlapsValues(ICopyTrackerTokenSource trackerTokenSource)
	{
	    return Copy(trackerTokenSource);
	}

        [ExcludeFromCodeCoverage]
	new public TdOnOverlapsOrMeets Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
	    // Builds a new node from the same child references through TdEmit, then TrackCopy links it
	    // to trackerTokenSource.
	    var result = TdEmit.Instance. CreateOnOverlapsOrMeets(On, Overlaps, Or, Meets);
	    TrackCopy(result, trackerTokenSource);
	    return result;
	}

        [ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
	{
	    // Passes each child through ctx.Apply in slot order and builds a new node from the
	    // results; this node stays as it is.
	    return TdEmit.Instance. CreateOnOverlapsOrMeets(ctx.Apply(On),
	                                   ctx.Apply(Overlaps),
	                                   ctx.Apply(Or),
	                                   ctx.Apply(Meets));
	}

        [ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdOnOverlapsOrMeets, Builder>
	{
		protected override TdOnOverlapsOrMeets CreateErrorNode(ref LocationInfo location)
		{
			return new TdOnOverlapsOrMeets(ref location);
		}

		protected override TdOnOverlapsOrMeets CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdOnOverlapsOrMeets(text);
		}

		public override Builder CreateBuilder(TdOnOverlapsOrMeets node)
		{
			return new Builder(node);
		}
	}

    	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdOnOverlapsOrMeets>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(TdOnOverlapsOrMeets node, SerializerContext ctx)
		{
			// The write order must match CreateObject, whose arguments are read left to right.
			// Only the fourth value is cast to TdOperator, so reordering the writes would make a
			// cast fail.
			ctx.Write(node.On);ctx.Write(node.Overlaps);ctx.Write(node.Or);ctx.Write(node.Meets);
		}

		protected override TdOnOverlapsOrMeets CreateObject(SerializerContext ctx)
		{
			// Uses the unchecked constructor, so a null child read back is kept as null.
			return new TdOnOverlapsOrMeets((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (TdOperator)ctx.Read(), 0);
		}
	}

        [ExcludeFromCodeCoverage]
	[SuppressMessage("Microsoft.Design", "CA1034", Justification = "Nested for API simplicity.")]
	public class Builder : CompoundBuilder<TdOnOverlapsOrMeets>
	{
		public Builder(TdOnOverlapsOrMeets origin = null)
			: base(origin)
		{
		}

		public override int TypeId { get { return TdConstants.OnOverlapsOrMeets; } }

		protected override TdOnOverlapsOrMeets BuildImpl()
		{
			// With an origin node, the builder returns a tracked copy of it; otherwise it builds
			// through TdEmit from the collected Comments.
			if(Origin != null)
			{
				return Origin.Copy(CopyTrackerToken);
			}
			try
			{
				return TdEmit.Instance.OnOverlapsOrMeets(Comments);
			}catch(ArgumentNullException e)
			{
				// An ArgumentNullException raised while building is rethrown as the exception that
				// GetMissingMemberException returns for it.
				throw GetMissingMemberException(e);
			}
		}
	}
    }
}
