/*
 * Represents a clause made of a single keyword as an immutable syntax node. The internal
 * constructors validate the keyword through MemberValidation, then chain to protected constructors
 * that only assign it. The text and location constructors create error nodes for the nested
 * factory. The Serializer writes and reads just the keyword. The Builder has no members of its
 * own, so it either copies its origin or asks OrasEmit for a fresh clause carrying the builder's
 * comments.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Script.Ast
{
	public class OrasClearClause : OrasCompound
	{
		public readonly OrasKeyword Clear;

		#region Constructors
    /// <summary>
    /// The conditional always yields clear, because MemberValidation either throws or returns true;
    /// calling it inside the chain runs the check before the unchecked constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OrasClearClause(OrasKeyword clear)
			: this(MemberValidation(clear)? clear : null, 0)
		{
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword clear)
    {
    	// Only one member can fail, and it is reported under the field name "Clear".
    	string failingAttributeName = (clear == null) ? "Clear" :
    		 null;
    	if (failingAttributeName != null) {
    		throw new ArgumentNullException(failingAttributeName, "OrasClearClause must not contain null members.");
    	}
    	return true;
    }

    /// <summary>
    /// The int parameter only makes this signature differ from the validating internal constructor;
    /// the serializer calls it to skip the null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasClearClause(OrasKeyword clear, int __filler)
			: base(0)
		{
			this.Clear = clear;
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OrasClearClause(OrasKeyword clear, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(clear)? clear : null)
		{
		}

    /// <summary>
    /// Passes false as isError, while the constructor taking only locationInfo passes true and
    /// leaves Clear null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasClearClause(ref LocationInfo locationInfo, OrasKeyword clear)
			: base(ref locationInfo, false)
		{
			this.Clear = clear;
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasClearClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		#endregion
		#region Foundation
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OrasClearClause(Sequence< PlainAtom> text) : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OrasClearClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasClearClause(PlainAtom node) : base(node) { }

		public const string NodeName = "ClearClause";

		private const long uniqueKey = 639276724018010379L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OrasConstants.ClearClause; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(this.Clear);
			throw new ArgumentException("Index out of bounds");
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		private static Factory<OrasClearClause, Builder> factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OrasClearClause, Builder> Factory
		{
			// Created on first access, then reused from the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OrasClearClause Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = OrasEmit.Instance.CreateClearClause(this.Clear);
			TrackCopy(replacement, trackerTokenSource);
			return replacement;
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return OrasEmit.Instance.CreateClearClause(ctx.Apply(this.Clear));
		}
		#endregion Foundation

		#region NodeFactory
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasClearClause, Builder>
		{
      /// <summary>
      /// Both error-node overloads use constructors that leave the keyword unset.
      /// </summary>
      protected override OrasClearClause CreateErrorNode(ref LocationInfo location)
      {
        return new OrasClearClause(ref location);
      }
      protected override OrasClearClause CreateErrorNode(Sequence<PlainAtom> text) 
      {
        return new OrasClearClause(text);
      }
			public override Builder CreateBuilder(OrasClearClause node) { return new Builder(node); }
		}
		#endregion NodeFactory

		#region Serializer
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasClearClause>
		{
      public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes only the keyword; CreateObject reads one value back and casts it to
			/// OrasKeyword.
			/// </summary>
			protected override void WriteChildren(OrasClearClause node, SerializerContext ctx) 
			{
				ctx.Write(node.Clear);
			}

			protected override OrasClearClause CreateObject(SerializerContext ctx) 
			{
				return new OrasClearClause((OrasKeyword)ctx.Read(), 0);
			}
		}
		#endregion Serializer
		#region Builder
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder< OrasClearClause>
		{
      public Builder(OrasClearClause origin = null) : base(origin)
      {
      }
			public override int TypeId 
			{
				get { return OrasConstants.ClearClause; }
			}
			/// <summary>
			/// With an origin, the node is copied unchanged apart from tracking. Otherwise OrasEmit
			/// builds the clause from Comments alone, and an ArgumentNullException becomes the
			/// builder's missing-member exception.
			/// </summary>
			protected override OrasClearClause BuildImpl() 
			{
        if (this.Origin != null) 
        {
          return this.Origin.Copy(this.CopyTrackerToken);
        }
				try {
					return OrasEmit.Instance.ClearClause(this.Comments);
				} catch(ArgumentNullException ane) {throw this.GetMissingMemberException(ane);}
			}
		}
		#endregion Builder
	}
}
