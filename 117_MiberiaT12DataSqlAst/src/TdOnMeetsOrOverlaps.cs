/*
 * AST node for the ON … MEETS OR OVERLAPS form. It adds a Meets operator and the Or and Overlaps
 * keywords to the On keyword that TdOnOverlapsValues holds. The internal constructors reject any
 * null child, then chain to protected constructors that only store fields; the error constructors
 * leave the children null. GetSlot, Copy, Replace and the nested Serializer all take the children
 * in one order: On, Meets, Or, Overlaps. Builder and NodeFactory produce nodes either through
 * TdEmit or through the error constructors.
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
    /// `ON (DATE '2020-01-01', 1) MEETS OR OVERLAPS (TIMESTAMP '2020-12-05 15:34:33.34', NULL)`
/// 
///```bnf
/// OnMeetsOrOverlaps
///   Kind: Non Ast Option ⇒ 
///     #1
///     Options:
///       - Reservedkeyword: `ON`
///```
/// </summary>
    //Kind: Concrete non abstract, non token
    public class TdOnMeetsOrOverlaps : TdOnOverlapsValues
    {
        #region Members

        public readonly TdOperator Meets;
        public readonly SqlKeyword Or;
        public readonly SqlKeyword Overlaps;

        public const string NodeName = "OnMeetsOrOverlaps";
        #endregion

        /// <summary>
        /// Created on the first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key; each of the three node types in this document uses a
        /// different value.
        /// </summary>
        private const long uniqueKey = 639_276_723_624_158_678L;

        /// <summary>
        /// MemberValidation runs inside the chained argument, so a null child throws before any
        /// base constructor runs. The check either returns true or throws, so on is passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOnMeetsOrOverlaps(SqlKeyword on, TdOperator meets, SqlKeyword or, SqlKeyword overlaps)
         : this(MemberValidation(on, meets, or, overlaps)? on: null, meets, or, overlaps, 0)
        {
        }
        /// <summary>
        /// Names the first null child in the order On, Meets, Or, Overlaps. For example, with on
        /// set and both meets and or null, the exception names "Meets".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword on, TdOperator meets, SqlKeyword or, SqlKeyword overlaps)
        {
            var name = on == null? "On":
                         meets == null? "Meets":
                         or == null? "Or":
                         overlaps == null? "Overlaps":null;


            if (name != null)
            {
                 throw new ArgumentNullException(name, "TdOnMeetsOrOverlaps must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores the children without checking them. The int argument only gives this overload its
        /// own signature, and the Serializer's CreateObject uses it to rebuild nodes from read
        /// data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOnMeetsOrOverlaps(SqlKeyword on, TdOperator meets, SqlKeyword or, SqlKeyword overlaps, int __filler)
		: base(on, 0)
	{
		Meets = meets;
		Or = or;
		Overlaps = overlaps;
	}

        /// <summary>
        /// Applies the same null check as the plain constructor, then records the source location;
        /// the base passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
	internal TdOnMeetsOrOverlaps(SqlKeyword on, TdOperator meets, SqlKeyword or, SqlKeyword overlaps, ref LocationInfo locationInfo)
	: this(ref locationInfo,
               MemberValidation(on, meets, or, overlaps)? on: null,
               meets,
               or,
               overlaps)
	{
	}

        [ExcludeFromCodeCoverage]
	protected TdOnMeetsOrOverlaps(ref LocationInfo locationInfo, SqlKeyword on, TdOperator meets, SqlKeyword or, SqlKeyword overlaps)
		: base(ref locationInfo, on)
	{
		Meets = meets;
		Or = or;
		Overlaps = overlaps;
	}

        [ExcludeFromCodeCoverage]
	protected TdOnMeetsOrOverlaps(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		
	}

        [ExcludeFromCodeCoverage]
	protected internal TdOnMeetsOrOverlaps(Sequence<PlainAtom> text)
		: base(text)
	{
		
	}

        /// <summary>
        /// Error node: passes true as the error flag and leaves On, Meets, Or and Overlaps null.
        /// </summary>
        [ExcludeFromCodeCoverage]
	protected internal TdOnMeetsOrOverlaps(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		
	}

        [ExcludeFromCodeCoverage]
	protected TdOnMeetsOrOverlaps(PlainAtom node)
		: base(node)
	{
		
	}

        [ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.OnMeetsOrOverlaps; } }

        [ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Indexes 0 to 3 follow the child order, matching a SlotCount of 4; any other index
		// throws.
		if(index == 0) return slot.Fill(On);
		if(index == 1) return slot.Fill(Meets);
		if(index == 2) return slot.Fill(Or);
		if(index == 3) return slot.Fill(Overlaps);
		throw new ArgumentException("Index out of bounds");
	}

        [ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
	public static new Factory<TdOnMeetsOrOverlaps, Builder> Factory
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
	new public TdOnMeetsOrOverlaps Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
	    // Builds a new node from the same child references through TdEmit, then TrackCopy links it
	    // to trackerTokenSource.
	    var result = TdEmit.Instance. CreateOnMeetsOrOverlaps(On, Meets, Or, Overlaps);
	    TrackCopy(result, trackerTokenSource);
	    return result;
	}

        [ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
	{
	    // Passes each child through ctx.Apply in slot order and builds a new node from the
	    // results; this node stays as it is.
	    return TdEmit.Instance. CreateOnMeetsOrOverlaps(ctx.Apply(On),
	                                   ctx.Apply(Meets),
	                                   ctx.Apply(Or),
	                                   ctx.Apply(Overlaps));
	}

        [ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdOnMeetsOrOverlaps, Builder>
	{
		protected override TdOnMeetsOrOverlaps CreateErrorNode(ref LocationInfo location)
		{
			return new TdOnMeetsOrOverlaps(ref location);
		}

		protected override TdOnMeetsOrOverlaps CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdOnMeetsOrOverlaps(text);
		}

		public override Builder CreateBuilder(TdOnMeetsOrOverlaps node)
		{
			return new Builder(node);
		}
	}

    	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdOnMeetsOrOverlaps>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(TdOnMeetsOrOverlaps node, SerializerContext ctx)
		{
			// The write order must match CreateObject's read order, because C# evaluates the
			// ctx.Read() arguments left to right: the first value read becomes On and the second
			// must be a TdOperator.
			ctx.Write(node.On);ctx.Write(node.Meets);ctx.Write(node.Or);ctx.Write(node.Overlaps);
		}

		protected override TdOnMeetsOrOverlaps CreateObject(SerializerContext ctx)
		{
			// Uses the unchecked constructor, so a null child read back is kept as null.
			return new TdOnMeetsOrOverlaps((SqlKeyword)ctx.Read(), (TdOperator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
		}
	}

        [ExcludeFromCodeCoverage]
	[SuppressMessage("Microsoft.Design", "CA1034", Justification = "Nested for API simplicity.")]
	public class Builder : CompoundBuilder<TdOnMeetsOrOverlaps>
	{
		public Builder(TdOnMeetsOrOverlaps origin = null)
			: base(origin)
		{
		}

		public override int TypeId { get { return TdConstants.OnMeetsOrOverlaps; } }

		protected override TdOnMeetsOrOverlaps BuildImpl()
		{
			// With an origin node, the builder returns a tracked copy of it; otherwise it builds
			// through TdEmit from the collected Comments.
			if(Origin != null)
			{
				return Origin.Copy(CopyTrackerToken);
			}
			try
			{
				return TdEmit.Instance.OnMeetsOrOverlaps(Comments);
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
