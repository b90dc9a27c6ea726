using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <remarks>
	/// This is a compound node (<see cref="SfCompound" />).<br />
	/// Clients should not derive from SfRetryLastClause. Doing so may result in undefined behavior.
	/// </remarks>
	public class SfRetryLastClause : SfCompound
	{
		#region Members

		/// <summary>
		/// The Retry slot can contain a node of type SfKeyword.
		/// </summary>
		public readonly SfKeyword Retry;
		/// <summary>
		/// The Last slot can contain a node of type SqlKeyword.
		/// </summary>
		public readonly SqlKeyword Last;
		/// <summary>
		/// The name of the class implementing this node.
		/// </summary>
		public new const string NodeName = "RetryLastClause";

		/// <summary>
		/// Created lazily by the Factory getter on first use. Two threads reading Factory at the
		/// same moment may each build a NodeFactory, and the last write wins.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Serialization key returned by Serializer.Key. Stored data is matched to this class
		/// through it, so it must stay unchanged and must not clash with another node's key.
		/// </summary>
		private const long uniqueKey = 639276724022652862L;

		#endregion

		#region Constructors

		/// <remarks>
		/// Reserved for node construction in an <see cref="Factory" />.
		/// </remarks>
		/// <exception cref="ArgumentNullException">Any of the non-optional children is null.</exception>
		[ExcludeFromCodeCoverage]
		internal SfRetryLastClause(SfKeyword retry, SqlKeyword last)
			: this(MemberValidation(retry,last) ? retry : null,last, 0)
		{			
		}

		/// <summary>
		/// A private helper method to validate constructor parameters.
		/// </summary>
		/// <returns>
		/// It always returns true.
		/// </returns>
		/// <exception cref="ArgumentNullException">Any member parameter is null, except for optional ones.</exception>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfKeyword retry, SqlKeyword last)
		{
			// Checks Retry first, so when both are null the exception names "Retry" only.
			string paramName = retry == null ? "Retry" : last == null ? "Last" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SfRetryLastClause must not contain null members.");
			// The constructor chains call this inside a conditional expression, because a chained
			// constructor call cannot run statements before it. That is why the method returns a
			// bool.
			return true;
		}

		/// <remarks>
		/// Reserved for node construction used by designated constructors.
		/// Some validation is removed.
		/// Use this one (or maybe <see cref="SfRetryLastClause(SfKeyword,SqlKeyword)" />) for completely unvalidated construction.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfRetryLastClause(SfKeyword retry, SqlKeyword last, int __filler)
			: base(0)
		{
			// Nulls are not rejected here. The serializer and the validating constructor both
			// reach this point, and only the validating constructor has checked its arguments.
			Retry = retry;
			Last = last;
		}

		/// <remarks>
		/// Reserved for node construction in an <see cref="Factory" />.<br />
		/// Identical to <see cref="SfRetryLastClause(SfKeyword,SqlKeyword)" /> except for additional position information.
		/// </remarks>
		/// <exception cref="ArgumentNullException">Any of the non-optional children is null.</exception>
		[ExcludeFromCodeCoverage]
		internal SfRetryLastClause(SfKeyword retry, SqlKeyword last, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(retry,last) ? retry : null, last)
		{}

		/// <remarks>
		/// Reserved for node construction used by designated constructors.
		/// Some validation is removed.<br />
		/// Identical to <see cref="SfRetryLastClause(SfKeyword,SqlKeyword)" /> except for additional position information.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfRetryLastClause(ref LocationInfo locationInfo, SfKeyword retry, SqlKeyword last)
			: base(ref locationInfo,false)
		{
			Retry = retry;
			Last = last;
		}

		/// <remarks>
		/// Reserved for error node construction in an <see cref="Factory" />.
		/// It only has the added version which implicitly marks the node as erroneous.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected SfRetryLastClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo,isError)
		{}

		/// <exception cref="ArgumentNullException"><paramref name="text" /> is <c>null</c>.</exception>
		/// <exception cref="OverflowException">The sum of the lengths of plain atoms in <paramref name="text" /> is too large.</exception>
		[ExcludeFromCodeCoverage]
		protected internal SfRetryLastClause(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <remarks>
		/// Reserved for error node construction in an <see cref="Factory" />.
		/// It is distinguishable from the version with a Sequence parameter because of the added bool argument.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected internal SfRetryLastClause(ref LocationInfo locationInfo)
			: base(ref locationInfo,true)
		{}

		/// <summary>
		/// Passes a single atom to the base class. No children are set, so Retry and Last stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfRetryLastClause(PlainAtom node)
			: base(node)
		{}

		#endregion

		#region Implementation of Ast

		/// <include file='Documentation/CommonDocs.xml' path='CommonComments/ComplicatedPart/AstType/*' />
		/// <include file='Documentation/CommonDocs.xml' path='CommonComments/AvailabilityOfKeyForEachClass/*' />
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must match Builder.TypeId so that the node and its builder report the same type.
			get { return SfConstants.RetryLastClause; }
		}

		#endregion

		#region Implementation of Compound

		/// <summary>
		/// Slot order is Retry and then Last. It must agree with SlotCount and with the order used
		/// by WriteChildren and CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Retry);
				case 1:
					return slot.Fill(Last);
				default:
					// Any index other than 0 or 1 is rejected. Callers must keep index below
					// SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must be raised together with GetSlot whenever a child is added.
			get { return 2; }
		}

		#endregion

		#region Copy methods

		/// <summary>
		/// Hides the base NodeFactory. Error nodes come from the location-only or text-only
		/// constructors and have no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		new private class NodeFactory : Factory<SfRetryLastClause, Builder>
		{
			protected override SfRetryLastClause CreateErrorNode(ref LocationInfo location)
			{
				return new SfRetryLastClause(ref location);
			}

			protected override SfRetryLastClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfRetryLastClause(text);
			}
			public override Builder CreateBuilder(SfRetryLastClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		///  The factory instance for creating SnowFlake SfRetryLastClause nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfRetryLastClause, Builder> Factory
		{
			// This is a plain null-coalescing assignment without a lock.
			get { return factory ?? (factory = new SfRetryLastClause.NodeFactory());}
		}

		/// <summary>
		/// Tries to create a copy of this node by replacing some of the children.
		/// </summary>
		/// <returns>
		/// A node equivalent to this instance, except for the given modifications. If the child values aren't changed, then this instance can be returned.
		/// </returns>
		/// <remarks>
		/// This is the right way to make an immutable change on an immutable data structure.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		public SfRetryLastClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// There are no replaceable children, so the copy always reuses the same Retry and
			// Last.
			var copy = SfEmit.Instance.CreateRetryLastClause(Retry,Last);
			// Records the link from this node to its copy, using the caller's token source when
			// one is given.
			TrackCopy(copy,trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Creates a copy of the node by replacing all children.
		/// </summary>
		/// <param name="ctx">
		/// The replacer instance which called this method. (<see cref="ReplacerContext.Apply{TNode}(TNode)" />).
		/// </param>
		/// <remarks>
		/// Clients should not override this method. Doing so may result in undefined behavior.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child goes through the replacer before the node is rebuilt.
			return SfEmit.Instance.CreateRetryLastClause(ctx.Apply(Retry),ctx.Apply(Last));
		}

		#endregion
		#region Serialization

		/// <include file='Documentation/CommonDocs.xml' path='CommonComments/Serialization/*' />
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules","SA1600:ElementsMustBeDocumented",Justification = "Standard inner class for serialization")]
		internal class Serializer : CompoundSerializer<SfRetryLastClause>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SfRetryLastClause node, SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject: Retry and then
				// Last.
				ctx.Write(node.Retry);
				ctx.Write(node.Last);
			}

			protected override SfRetryLastClause CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so a stream that yields nulls produces a node
				// with null children instead of throwing. A wrong type in the stream fails at the
				// cast.
				return new SfRetryLastClause((SfKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),0);
			}

		}

		#endregion

		#region Builder

		/// <summary>
		/// A node builder class for SfRetryLastClause. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfRetryLastClause>
		{
			/// <param name="origin">
			/// The node to be changed by the builder. <br />
			/// It is not modified by the builder. <br />
			/// When <c>null</c>,  then all attributes are initialized to their default values.
			/// </param>
			public Builder(SfRetryLastClause origin = null)
				: base(origin)
			{
			}

			/// <include file='Documentation/CommonDocs.xml' path='CommonComments/ComplicatedPart/TypeId/*' />
			/// <include file='Documentation/CommonDocs.xml' path='CommonComments/AvailabilityOfKeyForEachClass/*' />
			public override int TypeId
			{
				get { return SfConstants.RetryLastClause; }
			}

			/// <summary>
			/// Constructs a node from the attributes of the builder.
			/// </summary>
			/// <exception cref="InvalidOperationException">One of the attributes wasn't set.</exception>
			/// <remarks>Clients should not override this method. Doing so may result in undefined behavior.</remarks>
			protected override SfRetryLastClause BuildImpl()
			{
				// When an origin exists, the builder has no settable members, so building is
				// simply a copy of that origin.
				if (Origin != null)
					return Origin.Copy(trackerTokenSource: CopyTrackerToken);
				try
				{
					// Without an origin, the node is emitted with only the comments, and SfEmit
					// provides both keywords.
					return SfEmit.Instance.RetryLastClause(Comments);
				}
				catch (ArgumentNullException e)
				{
					// Turns a missing child into the builder's missing-member error.
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion

	}
}
