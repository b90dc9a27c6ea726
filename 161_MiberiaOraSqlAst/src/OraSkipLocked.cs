/*
 * Represents a syntax-tree node made of two keyword children, Skip then Locked, exposed to tree
 * walkers as two numbered slots. The internal constructors throw ArgumentNullException naming the
 * first null keyword, while the protected ones assign fields directly for the serializer and the
 * factory's error paths. Copies and replacements go through OraEmit.Instance.CreateSkipLocked, and
 * the nested Serializer writes and reads both keywords in the same fixed order. The Builder either
 * copies an origin node or asks OraEmit for a new one.
 */
#pragma warning disable 1591
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Node that represents SkipLocked.
    /// </summary>
    public class OraSkipLocked : OraCompound
    {
        public readonly OraKeyword Skip;
        public readonly OraKeyword Locked;
        public const string NodeName = "SkipLocked";
        
		/// <summary>
		/// Created on the first read of Factory and reused by later reads.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Unique Key
		/// </summary>
		const long uniqueKey = 639276723780835128L;
		
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes skip
		/// through unchanged; this lets the check run before the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSkipLocked(OraKeyword skip, OraKeyword locked)
			: this(MemberValidation(skip, locked) ? skip : null, locked, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword skip, OraKeyword locked)
		{
			// Skip is checked before Locked, so when both are null the exception names Skip.
			string missingMemberName = skip == null ? "Skip" : locked == null ? "Locked" : null;
			
			if(missingMemberName != null)
			{
				throw new ArgumentNullException(missingMemberName, "OraSkipLocked must not contain null members.");
			}
			
			return true;
		}
		
		/// <summary>
		/// The int argument only separates this overload from the validating one; it assigns
		/// without null checks and is the one the Serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSkipLocked(OraKeyword skip, OraKeyword locked, int __filler)
			: base(0)
		{
			Skip = skip;
			Locked = locked;
		}
		
		/// <summary>
		/// Same validation as the two-argument constructor, but it also records the source location
		/// and passes false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSkipLocked(OraKeyword skip, OraKeyword locked, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(skip, locked) ? skip : null, locked)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraSkipLocked(ref LocationInfo locationInfo, OraKeyword skip, OraKeyword locked)
			: base(ref locationInfo, false)
		{
			Skip = skip;
			Locked = locked;
		}
		
		/// <summary>
		/// Lets a subclass set the error flag; this and the constructors below leave both keywords
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSkipLocked(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraSkipLocked(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraSkipLocked(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraSkipLocked(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get { return OraConstants.SkipLocked; }
		}

		/// <summary>
		/// Slot 0 is Skip and slot 1 is Locked, matching SlotCount of 2; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Atom)Skip );
				case 1: return slot.Fill((Atom)Locked );
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraSkipLocked, OraSkipLocked.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Reuses the same keyword instances for the new node, then records the copy against the
		/// optional tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraSkipLocked Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var instance = OraEmit.Instance.CreateSkipLocked(Skip, Locked );
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}

		/// <summary>
		/// Each child passes through ctx.Apply, Skip first, and the results feed a new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateSkipLocked(ctx.Apply(Skip), ctx.Apply(Locked) );
		}

		/// <summary>
		/// Node Factory class
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraSkipLocked, OraSkipLocked.Builder>
		{
			protected override OraSkipLocked CreateErrorNode(ref LocationInfo location)
			{
				return new OraSkipLocked(ref location);
			}
			
			protected override OraSkipLocked CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSkipLocked(text);
			}
			
			public override OraSkipLocked.Builder CreateBuilder(OraSkipLocked node)
			{
				return new OraSkipLocked.Builder(node);
			}
		}

		/// <summary>
		/// Serializer class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSkipLocked>
		{
			/// <summary>
			/// Gets the key.
			/// </summary>
			/// <value>The key.</value>
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraSkipLocked node, SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.Skip );
				ctx.Write<OraKeyword>(node.Locked );
			}
			
			protected override OraSkipLocked CreateObject(SerializerContext ctx)
			{
				// The first Read becomes Skip and the second Locked, matching WriteChildren, since
				// C# evaluates arguments left to right.
				return new OraSkipLocked((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Node Builder class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraSkipLocked>
		{
			public Builder (OraSkipLocked origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{ 
				get { return OraConstants.SkipLocked; }
			}

			/// <summary>
			/// With an origin the builder returns a copy of it; otherwise
			/// OraEmit.Instance.SkipLocked gets only the collected comments, and a missing-member
			/// ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override OraSkipLocked BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				
				try
				{
					return OraEmit.Instance.SkipLocked(Comments );
				}
				catch(ArgumentNullException missingMember)
				{
					throw GetMissingMemberException(missingMember);
				}
			}
		}
	}
}
#pragma warning restore 1591
