/*
 * Represents a two-member syntax node, a keep-or-drop keyword followed by an index keyword. It
 * provides null-checking construction, two positional slots, serialization through the unvalidated
 * constructor, a builder and copy/replace. The builder tracks only KeepOrDrop, as a plain field,
 * and marks itself modified on each set. Building either copies the origin with that value while
 * keeping its Index, or asks OraEmit to create a node from the value and the builder's comments.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0618
#pragma warning disable 1574
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
	public class OraKeepDropIndex: OraCompound
	{
		public readonly OraKeepDropKeyword KeepOrDrop;
		public readonly SqlKeyword Index;
		
		public const string NodeName = "KeepDropIndex";
		/// <summary>
		/// MemberValidation runs inside the chained call, so a null member throws before any field
		/// is set; the 0 selects the assigning constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraKeepDropIndex (OraKeepDropKeyword keepOrDrop, SqlKeyword index)
			: this(MemberValidation(keepOrDrop, index) ? keepOrDrop : null, index, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeepDropKeyword keepOrDrop, SqlKeyword index)
		{
			// KeepOrDrop is checked first, so if both members are null the exception names
			// "KeepOrDrop".
			string paramName = (keepOrDrop == null) ? "KeepOrDrop" : (index == null) ? "Index" : null;

			if (paramName != null) 
				throw new ArgumentNullException(paramName, "OraKeepDropIndex must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter only distinguishes this signature from the validating one; the
		/// serializer's CreateObject uses it, so deserialized nodes are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraKeepDropIndex (OraKeepDropKeyword keepOrDrop, SqlKeyword index, int __filler)
			: base(0)
		{
			this.KeepOrDrop = keepOrDrop;
			this.Index = index;
		}

		/// <summary>
		/// Validates like the two-argument constructor and also records the source location,
		/// passing false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraKeepDropIndex (OraKeepDropKeyword keepOrDrop, SqlKeyword index, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keepOrDrop, index) ? keepOrDrop : null, index)
		{
		}
			
		[ExcludeFromCodeCoverage]
		protected OraKeepDropIndex(ref LocationInfo locationInfo, OraKeepDropKeyword keepOrDrop, SqlKeyword index)
			: base(ref locationInfo, false)
		{
			this.KeepOrDrop = keepOrDrop;
			this.Index = index;
		}

		/// <summary>
		/// This and the following constructors assign neither KeepOrDrop nor Index, so both fields
		/// stay null on nodes made this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraKeepDropIndex (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraKeepDropIndex (Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraKeepDropIndex (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraKeepDropIndex (PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.KeepDropIndex; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			// Slot 0 is KeepOrDrop and slot 1 is Index, matching SlotCount of 2; other indices
			// throw.
			switch (index) 
			{
				case 0: return slot.Fill(KeepOrDrop);
				case 1: return slot.Fill(Index);
				default: throw new ArgumentException("Index out of bounds");
			}
			
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraKeepDropIndex, Builder>
		{
			override protected OraKeepDropIndex CreateErrorNode (ref LocationInfo location) {return new OraKeepDropIndex(ref location);}
			override protected OraKeepDropIndex CreateErrorNode (Sequence<PlainAtom> text) {return new OraKeepDropIndex(text);}

			override public Builder CreateBuilder(OraKeepDropIndex node)
			{
				return new Builder(node);
			}
		}
		
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraKeepDropIndex, Builder> Factory
		{
			// Created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		private const long uniqueKey = 639276723778233400L;
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<OraKeepDropIndex>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Children are written in slot order, and CreateObject reads them back in that order
			/// with matching casts.
			/// </summary>
			protected override void WriteChildren (OraKeepDropIndex node, SerializerContext ctx)
			{
				ctx.Write(node.KeepOrDrop);
				ctx.Write(node.Index);
			}

			protected override OraKeepDropIndex CreateObject (SerializerContext ctx)
			{
				return new OraKeepDropIndex((OraKeepDropKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraKeepDropIndex>
		{
			/// <summary>
			/// Unlike the PeriodDefinition member in the drop period clause builder, this is a
			/// plain field with no sub-builder, and Index is not held at all.
			/// </summary>
			OraKeepDropKeyword keepOrDrop;

			#region Constructors

			public Builder(OraKeepDropIndex origin = null) : base(origin)
			{
			    if (origin != null)
			    {
					keepOrDrop = origin.KeepOrDrop;
			    }
			}

			#endregion Constructors

			#region Properties

			public override int TypeId { get { return OraConstants.KeepDropIndex; } }

			public OraKeepDropKeyword KeepOrDrop
			{
				get { return keepOrDrop; }
				set 
				{
					// Null is refused only for a builder without an origin; with an origin, null
					// is accepted and the Copy call in BuildImpl falls back to the origin's
					// KeepOrDrop.
					if (Origin == null && value == null) throw new ArgumentNullException("value", "KeepOrDrop value can't be null.");

					keepOrDrop = value; 
					// SetModified is called on every assignment, even when the new value equals
					// the old one.
					SetModified(); 
				}
			}

			#endregion Properties
			#region Build

			/// <summary>
			/// For example, a builder made from a node with keyword k1 and then set to k2 builds
			/// Origin.Copy(k2, token), a new node with k2 and the same Index object. Without an
			/// origin, an ArgumentNullException from OraEmit is turned into a missing-member error
			/// by GetMissingMemberException.
			/// </summary>
			protected override OraKeepDropIndex BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(keepOrDrop, CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.KeepDropIndex(keepOrDrop, Comments);
					}
					catch (ArgumentNullException paramEx)
					{
						throw GetMissingMemberException(paramEx);
					}
				}
			}

			#endregion Build
		}

	    #region Copy and Replace

	    [ExcludeFromCodeCoverage]
	    public OraKeepDropIndex Copy(OraKeepDropKeyword keepOrDrop = null, ICopyTrackerTokenSource trackerTokenSource = null)
	    {
	        // A null keepOrDrop keeps this node's keyword; Index is always reused from this node.
	        var newObj = OraEmit.Instance.CreateKeepDropIndex(keepOrDrop ?? KeepOrDrop, Index);
	        TrackCopy(newObj, trackerTokenSource);
	        return newObj;
	    }
	
	    /// <summary>
	    /// Both children go through ctx.Apply before a new node is created from the results.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateKeepDropIndex(ctx.Apply(KeepOrDrop), ctx.Apply(Index));
	
	    #endregion Copy and Replace
	}
}
#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 0618
#pragma warning restore 1574
