/*
 * An immutable syntax-tree column-option node holding one keyword child, WrappedOrTruncated.
 * Values flow in through validated internal constructors, through deserialization (which uses the
 * unchecked constructor), or through the nested Builder. GetSlot, WriteChildren and CreateObject
 * each deal with that one child at position 0. The Builder copies an origin node when it has one;
 * otherwise it creates a new node through OrasEmit.Instance.WrappedTruncatedClause. The error-node
 * constructors, which NodeFactory uses, carry no keyword.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Script.Ast
{
	public class OrasWrappedTruncatedClause : OrasColumnOption
	{
		public readonly OrasWrappedTruncatedKeyword WrappedOrTruncated;
		/// <summary>
		/// Name of Abstract Syntax Tree node OrasWrappedTruncatedClause
		/// </summary>
		public new const string NodeName = "WrappedTruncatedClause";
		/// <summary>
		/// Built on the first read of Factory and shared after that.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// This value is returned by Serializer.Key so serialized data can be matched back to this
		/// node type.
		/// </summary>
		const long uniqueKey = 639276724017978544L;
		/// <summary>
		/// MemberValidation is called inside the this(...) arguments, so a null keyword throws with
		/// the name "WrappedOrTruncated" before the protected constructor assigns anything.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasWrappedTruncatedClause(OrasWrappedTruncatedKeyword wrappedOrTruncated) : this(MemberValidation(wrappedOrTruncated) ? wrappedOrTruncated : null, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OrasWrappedTruncatedKeyword wrappedOrTruncated)
		{
    		var errorMember = wrappedOrTruncated == null ? "WrappedOrTruncated" : null;
    		if (errorMember != null) {
    			throw new ArgumentNullException(errorMember, "OrasWrappedTruncatedClause must not contain null members.");
    		}
    		return true;
		}
		/// <summary>
		/// This constructor assigns without checking for null; the int parameter exists only to
		/// tell it apart from the validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasWrappedTruncatedClause(OrasWrappedTruncatedKeyword wrappedOrTruncated, int __filler) : base(0)
		{
			WrappedOrTruncated = wrappedOrTruncated;
		}
		/// <summary>
		/// This is the same null check as above, but the node also keeps source location
		/// information and is marked as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasWrappedTruncatedClause(OrasWrappedTruncatedKeyword wrappedOrTruncated, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(wrappedOrTruncated) ? wrappedOrTruncated : null)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OrasWrappedTruncatedClause(ref LocationInfo locationInfo, OrasWrappedTruncatedKeyword wrappedOrTruncated) : base(ref locationInfo, false)
		{
			WrappedOrTruncated = wrappedOrTruncated;
		}
		[ExcludeFromCodeCoverage]
		protected OrasWrappedTruncatedClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
		}
		[ExcludeFromCodeCoverage]
		protected internal OrasWrappedTruncatedClause(Sequence<PlainAtom> text) : base(text)
        {
		}
		/// <summary>
		/// This constructor creates an error node from location only, with WrappedOrTruncated left
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasWrappedTruncatedClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
		}
		[ExcludeFromCodeCoverage]
		protected OrasWrappedTruncatedClause(PlainAtom node) : base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OrasConstants.WrappedTruncatedClause; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid slot, which agrees with SlotCount returning 1.
			switch (index) {
				case 0: return slot.Fill(WrappedOrTruncated);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		/// <summary>
		/// Provides access to the Factory for node OrasWrappedTruncatedClause
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OrasWrappedTruncatedClause, Builder> Factory
		{
    		get {
    			return factory ?? (factory = new NodeFactory());
    		}
		}
		[ExcludeFromCodeCoverage]
		public OrasWrappedTruncatedClause Copy(OrasWrappedTruncatedKeyword wrappedOrTruncated = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null, the default, keeps the existing keyword, so a no-argument Copy
			// reproduces this node through OrasEmit and then registers it with TrackCopy.
			var copy = OrasEmit.Instance.CreateWrappedTruncatedClause(wrappedOrTruncated == null ? WrappedOrTruncated : wrappedOrTruncated);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer context is applied to the keyword, and a new node is built from the
			// result.
			return OrasEmit.Instance.CreateWrappedTruncatedClause(ctx.Apply(WrappedOrTruncated));
		}
		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<OrasWrappedTruncatedClause, Builder>
		{
			protected override OrasWrappedTruncatedClause CreateErrorNode(ref LocationInfo location)
			{
				return new OrasWrappedTruncatedClause(ref location);
			}
			protected override OrasWrappedTruncatedClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OrasWrappedTruncatedClause(text);
			}
			public override Builder CreateBuilder(OrasWrappedTruncatedClause node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<OrasWrappedTruncatedClause>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OrasWrappedTruncatedClause node, SerializerContext ctx)
			{
				ctx.Write(node.WrappedOrTruncated);
			}
			protected override OrasWrappedTruncatedClause CreateObject(SerializerContext ctx)
			{
				// The value read back is cast to OrasWrappedTruncatedKeyword and goes through the
				// unchecked constructor.
				return new OrasWrappedTruncatedClause((OrasWrappedTruncatedKeyword) ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OrasWrappedTruncatedClause>
		{
			OrasWrappedTruncatedKeyword wrappedOrTruncated;
			/// <summary>
			/// Building from an existing node seeds the field with that node's keyword, and the
			/// origin is kept for BuildImpl.
			/// </summary>
			public Builder(OrasWrappedTruncatedClause origin = null) : base(origin)
            {
            	if (origin != null) {
					wrappedOrTruncated = origin.WrappedOrTruncated;
            	}
			}
			public override int TypeId
			{
				get {
					return OrasConstants.WrappedTruncatedClause;
				}
			}
			public OrasWrappedTruncatedKeyword WrappedOrTruncated
			{
	    		get {
	    			return wrappedOrTruncated;
	    		}
	    		set {
	    			// A builder with no origin must have a non-null keyword. With an origin, null
	    			// is allowed and later means "use the origin's keyword" when Copy runs.
	    			if (Origin == null && value == null) {
	    				throw new ArgumentNullException("value", "WrappedOrTruncated value can't be null.");
	    			}
	    			wrappedOrTruncated = value;
	    			SetModified();
	    		}
			}
			protected override OrasWrappedTruncatedClause BuildImpl()
			{
				// The origin path always goes through Copy, so the origin's location-independent
				// children are reused and the copy is tracked with CopyTrackerToken.
				if (Origin != null) {
					return Origin.Copy(wrappedOrTruncated, CopyTrackerToken);
				}
	    		try {
	    			// An ArgumentNullException raised while creating the node is rethrown as the
	    			// builder's missing-member exception.
	    			return OrasEmit.Instance.WrappedTruncatedClause(wrappedOrTruncated);
	    		} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
