/*
 * Defines a column-option syntax node whose only child is the NewLine keyword, together with its
 * constructors, slot access, serialization, copying and a builder. The internal constructors
 * reject a null keyword and then chain to protected constructors that only store it. Error-node
 * constructors leave the keyword unset. GetSlot and SlotCount expose the keyword as the single
 * child, and the Serializer writes and reads it in that same position. Copy and Replace build new
 * nodes through OrasEmit.Instance. The Builder either copies an origin node or asks
 * OrasEmit.Instance for a new clause, passing only its comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Script.Ast
{
	public class OrasNewLineClause : OrasColumnOption
	{
		/// <summary>
		/// The name of the node type of OrasNewLineClause.
		/// </summary>
		public const string NodeName = "NewLineClause";

		/// <summary>
		/// Cached factory instance, created on the first read of Factory and reused after that.
		/// </summary>
		private static OrasNewLineClause.NodeFactory factory;
		public readonly OrasKeyword NewLine;

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null keyword throws
		/// ArgumentNullException before any base constructor runs; because it returns true
		/// otherwise, the conditional passes newLine through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasNewLineClause(OrasKeyword newLine)
			: this(MemberValidation(newLine) ? newLine : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OrasKeyword newLine)
		{
			// Holds the name of the member found null, or null when the keyword is present; that
			// name becomes the exception's parameter name.
			string noNullAllowedStaticErrorMessageArg;
			if(newLine == null) noNullAllowedStaticErrorMessageArg = "NewLine";
			else noNullAllowedStaticErrorMessageArg = null;
			if (noNullAllowedStaticErrorMessageArg != null) throw new ArgumentNullException(noNullAllowedStaticErrorMessageArg, "OrasNewLineClause must not contain null members.");
			return true;
		}
		#endregion
		#region Constructors for abstract base classes

		/// <summary>
		/// The unused int parameter only separates this storing constructor from the validating
		/// one, which has the same keyword argument; it performs no null check, and the Serializer
		/// calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasNewLineClause(OrasKeyword newLine, int __filler)
			: base(0)
		{
			NewLine = newLine;
		}

		#endregion
		#region Constructors with LocationInfo

		[ExcludeFromCodeCoverage]
		internal OrasNewLineClause(OrasKeyword newLine, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(newLine) ? newLine : null)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OrasNewLineClause(ref LocationInfo locationInfo, OrasKeyword newLine)
			: base(ref locationInfo, false)
		{
			NewLine = newLine;
		}

		#endregion
		#region Constructors for error nodes

		/// <summary>
		/// The constructors in this region build error nodes and never assign NewLine, so it stays
		/// null on them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasNewLineClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasNewLineClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasNewLineClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		#endregion
		#region Constructors w/PlainAtom

		[ExcludeFromCodeCoverage]
		protected OrasNewLineClause(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => OrasConstants.NewLineClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid slot, matching a SlotCount of 1; any other index throws
			// ArgumentException.
			if (index == 0) return slot.Fill(NewLine);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<OrasNewLineClause, OrasNewLineClause.Builder> Factory
			=> factory ?? (factory = new OrasNewLineClause.NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasNewLineClause, OrasNewLineClause.Builder>
		{
			protected override OrasNewLineClause CreateErrorNode(ref LocationInfo location)
				=> new OrasNewLineClause(ref location);
			protected override OrasNewLineClause CreateErrorNode(Sequence<PlainAtom> text)
				=> new OrasNewLineClause(text);
			
			public override Builder CreateBuilder(OrasNewLineClause node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OrasNewLineClause>
		{
			/// <summary>
			/// Returns the per-class constant; the three node classes here each use a different
			/// value.
			/// </summary>
			public override long Key => uniqueKey;
			protected override void WriteChildren(OrasNewLineClause node, SerializerContext ctx)
			{
				ctx.Write(node.NewLine);
			}

			protected override OrasNewLineClause CreateObject(SerializerContext ctx)
			{
				// Reads the keyword back from the single position WriteChildren wrote it to, using
				// the non-validating constructor.
				return new OrasNewLineClause((OrasKeyword)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276724017970352L;

		[ExcludeFromCodeCoverage]
		public OrasNewLineClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The new node reuses this node's keyword, and TrackCopy then links it to the optional
			// tracker token source.
			OrasNewLineClause result = OrasEmit.Instance.CreateNewLineClause(NewLine);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from whatever ctx.Apply returns for the keyword, because this
			// node's readonly field can't be reassigned.
			return OrasEmit.Instance.CreateNewLineClause(ctx.Apply(NewLine));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OrasNewLineClause>
		{
			public Builder(OrasNewLineClause origin = null) : base(origin) { }

			public override int TypeId => OrasConstants.NewLineClause;

			protected override OrasNewLineClause BuildImpl()
			{
				// A builder created from an existing node returns a copy of that node, and this
				// path doesn't pass Comments on.
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}

				try
				{
					// Only the comments are passed, since this builder holds no keyword member; an
					// ArgumentNullException from emitting is rethrown as the builder's
					// missing-member exception.
					return OrasEmit.Instance.NewLineClause(
						Comments
					);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
