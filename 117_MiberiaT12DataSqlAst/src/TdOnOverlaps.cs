/*
 * AST node for the ON … OVERLAPS form: the On keyword that TdOnOverlapsValues holds plus one
 * Overlaps keyword. The internal constructors reject a null child before chaining to protected
 * constructors that only store the field, while the error constructors leave both children null.
 * GetSlot, Copy, Replace and the nested Serializer all use the order On, Overlaps. Builder and
 * NodeFactory create nodes through TdEmit or the error constructors.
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
    /// `ON (NULL, 1) OVERLAPS (DATE '2022-02-01', 1)`
/// 
///```bnf
/// OnOverlaps
///   Kind: Non Ast Option ⇒ 
///     #1
///     Options:
///       - Reservedkeyword: `ON`
///```
/// </summary>
    //Kind: Concrete non abstract, non token
    public class TdOnOverlaps : TdOnOverlapsValues
    {
        #region Members

        public readonly SqlKeyword Overlaps;

        public const string NodeName = "OnOverlaps";
        #endregion

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key; it differs from the keys of the other two node types
        /// in this document.
        /// </summary>
        private const long uniqueKey = 639_276_723_624_157_532L;

        /// <summary>
        /// The check inside the chained argument throws before the base constructor runs; because
        /// it returns true or throws, on is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOnOverlaps(SqlKeyword on, SqlKeyword overlaps)
         : this(MemberValidation(on, overlaps)? on: null, overlaps, 0)
        {
        }
        /// <summary>
        /// Checks On first, so when both children are null the exception names "On".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword on, SqlKeyword overlaps)
        {
            var name = on == null? "On":
                         overlaps == null? "Overlaps":null;


            if (name != null)
            {
                 throw new ArgumentNullException(name, "TdOnOverlaps must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores Overlaps without checking it; the int argument only separates this overload,
        /// which the Serializer's CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOnOverlaps(SqlKeyword on, SqlKeyword overlaps, int __filler)
		: base(on, 0)
	{
		Overlaps = overlaps;
	}

        /// <summary>
        /// Applies the null check, then records the location; the base passes false as the error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
	internal TdOnOverlaps(SqlKeyword on, SqlKeyword overlaps, ref LocationInfo locationInfo)
	: this(ref locationInfo,
               MemberValidation(on, overlaps)? on: null,
               overlaps)
	{
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlaps(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword overlaps)
		: base(ref locationInfo, on)
	{
		Overlaps = overlaps;
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlaps(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		
	}

        [ExcludeFromCodeCoverage]
	protected internal TdOnOverlaps(Sequence<PlainAtom> text)
		: base(text)
	{
		
	}

        /// <summary>
        /// Error node: passes true as the error flag and leaves both On and Overlaps null.
        /// </summary>
        [ExcludeFromCodeCoverage]
	protected internal TdOnOverlaps(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlaps(PlainAtom node)
		: base(node)
	{
		
	}

        [ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.OnOverlaps; } }

        [ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 0 is On and index 1 is Overlaps, matching a SlotCount of 2; any other index
		// throws.
		if(index == 0) return slot.Fill(On);
		if(index == 1) return slot.Fill(Overlaps);
		throw new ArgumentException("Index out of bounds");
	}

        [ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
	public static new Factory<TdOnOverlaps, Builder> Factory
	{
		get{
			return factory != null? factory : 
				 (factory = new NodeFactory());
		}
	}

        /// <summary>
        /// Lets the base Copy return this subtype's copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
	protected override TdOnOverlapsValues CopyOnOverlapsValues(ICopyTrackerTokenSource trackerTokenSource)
	{
	    return Copy(trackerTokenSource);
	}

        [ExcludeFromCodeCoverage]
	new public TdOnOverlaps Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
	    // Builds a new node from the same On and Overlaps references through TdEmit, then records
	    // the copy with TrackCopy.
	    var result = TdEmit.Instance. CreateOnOverlaps(On, Overlaps);
	    TrackCopy(result, trackerTokenSource);
	    return result;
	}

        [ExcludeFromCodeCoverage]
	protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
	{
	    // Builds a new node from the results of ctx.Apply in slot order and leaves this node
	    // unchanged.
	    return TdEmit.Instance. CreateOnOverlaps(ctx.Apply(On),
	                                   ctx.Apply(Overlaps));
	}

        [ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdOnOverlaps, Builder>
	{
		protected override TdOnOverlaps CreateErrorNode(ref LocationInfo location)
		{
			return new TdOnOverlaps(ref location);
		}

		protected override TdOnOverlaps CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdOnOverlaps(text);
		}

		public override Builder CreateBuilder(TdOnOverlaps node)
		{
			return new Builder(node);
		}
	}

    	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdOnOverlaps>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(TdOnOverlaps node, SerializerContext ctx)
		{
			// Writes On then Overlaps; CreateObject's arguments are evaluated left to right, so
			// they read back in that same order.
			ctx.Write(node.On);ctx.Write(node.Overlaps);
		}

		protected override TdOnOverlaps CreateObject(SerializerContext ctx)
		{
			return new TdOnOverlaps((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
		}
	}

        [ExcludeFromCodeCoverage]
	[SuppressMessage("Microsoft.Design", "CA1034", Justification = "Nested for API simplicity.")]
	public class Builder : CompoundBuilder<TdOnOverlaps>
	{
		public Builder(TdOnOverlaps origin = null)
			: base(origin)
		{
		}

		public override int TypeId { get { return TdConstants.OnOverlaps; } }

		protected override TdOnOverlaps BuildImpl()
		{
			// Copies the origin node when there is one; otherwise it builds through TdEmit from
			// the collected Comments.
			if(Origin != null)
			{
				return Origin.Copy(CopyTrackerToken);
			}
			try
			{
				return TdEmit.Instance.OnOverlaps(Comments);
			}catch(ArgumentNullException e)
			{
				// An ArgumentNullException raised while building is rethrown as the exception that
				// GetMissingMemberException returns.
				throw GetMissingMemberException(e);
			}
		}
	}
    }
}
