/*
 * Defines the syntax-tree node for the BTEQ ENCRYPTION statement. The node holds an optional point
 * operator, an optional SET keyword, the required ENCRYPTION keyword and an optional ON/OFF
 * keyword. Only the ENCRYPTION keyword is declared here; the other three come from
 * TdsStatWithOnOrOFF and its bases. Slot access, serialization, Copy and Replace all keep the
 * order Point, Set, Encryption, OnOrOff. Nodes are rebuilt through TdsEmit.Instance, either from a
 * Builder's flags or by copying an existing node.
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
	/// The class adds one member to TdsStatWithOnOrOFF, and it overrides the copy hooks of all
	/// three base levels so that any of them returns a TdsEncryption.
	/// </summary>
	[CategoryAttribute("BTEQ", true, false)]
	[GrammarElement("ENCRYPTION", true, false)]
	public class TdsEncryption: TdsStatWithOnOrOFF
	{
		/// <summary>
		/// Readonly and required. Copy always reuses it, and only Replace can swap it.
		/// </summary>
		[After("Set")]public readonly TdsKeyword Encryption;
		public new const string NodeName = "Encryption";
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword encryption)
		{
			// Only a null keyword yields a name, and then the throw reports it. Otherwise true
			// lets the constructor chain carry on.
			string n = encryption == null ? "Encryption" : null;
			if(n != null)
				throw new System.ArgumentNullException(n, "TdsEncryption must not contain null members.");
			return true;
		}//method

		#region Constructors

		
		/// <summary>
		/// This constructor must not be used directly, instead
		/// use TdsEmit.CreateEncryption();
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsEncryption(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword encryption, Option<TdsKeyword> onOrOff) : this(MemberValidation(encryption) ? point : default, set, encryption, onOrOff, 0) { }

		/// <summary>
		/// Like the location-free internal constructor, it validates inside the argument list,
		/// since an initializer cannot run statements first. On success, point passes through
		/// untouched.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsEncryption(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword encryption, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(encryption) ? point : default, set, encryption, onOrOff) { }

		/// <summary>
		/// The unused int keeps this signature apart from the internal constructor. onOrOff is
		/// stored by the base, and MemberValidation does not run here; the deserializer uses this
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsEncryption(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword encryption, Option<TdsKeyword> onOrOff, int __filler):
			base(point, set, onOrOff, 0)
		{
			Encryption = encryption;
		}//constructor

		/// <summary>
		/// This constructor must not be used directly, instead
		/// use TdsEmit.CreateEncryption();
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected TdsEncryption(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword encryption, Option<TdsKeyword> onOrOff):
			base(ref locationInfo, point, set, onOrOff)
		{
			Encryption = encryption;
		}//constructor

		/// <summary>
		/// This constructor is used when this node is used to represent 
		/// not parseable text. For internal use only
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsEncryption(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}//constructor

		/// <summary>
		/// Create an node of type TdsEncryption with unparseable text
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected internal TdsEncryption(Sequence<PlainAtom> text) : base(text)
		{
		}//constructor

		/// <summary>
		/// Create this node as an error node with the specified location.
		/// </summary>
		[ExcludeFromCodeCoverage]
        		protected internal TdsEncryption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
        		protected TdsEncryption(PlainAtom node) : base(node)
		{
		}
		#endregion Constructors

		[ExcludeFromCodeCoverage]
        		protected override int AstType
		{
			// Matches the Builder's TypeId.
			get { return TdsConstants.Encryption; }
		}

		[ExcludeFromCodeCoverage]
        		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots in source order: 0 Point, 1 Set, 2 Encryption, 3 OnOrOff. Only slot 2 is
			// required and filled directly.
			switch(index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return Set.Fill(ref slot);
				case 2: return slot.Fill(Encryption);
				case 3: return OnOrOff.Fill(ref slot);
			}//switch
			// Indexes above 3 or below 0 land here.
			throw new System.ArgumentException("Index out of bounds");
		}//method

		[ExcludeFromCodeCoverage]
        		protected override int SlotCount
		{
			// Four, matching the cases in GetSlot.
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
        		public new static Factory<TdsEncryption, TdsEncryption.Builder> Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Error nodes come either from a location or from unparsable atoms, and builders start
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TdsEncryption, TdsEncryption.Builder>
		{
			protected override TdsEncryption CreateErrorNode(ref LocationInfo location)
			{
				return new TdsEncryption(ref location);
			}

			protected override TdsEncryption CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new TdsEncryption(text);
			}
			
			public override Builder CreateBuilder(TdsEncryption node)
			{
				return new Builder(node);
			}
		}
		
		#region Serialization

		// Singleton instance of the serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        		internal class Serializer: CompoundSerializer<TdsEncryption>
		{
			// Unique key identifying TdsEncryption
			public override long Key
			{
				get { return TdsEncryption.uniqueKey; }
			}

			// Recursive serialization method
			protected override void WriteChildren(TdsEncryption node, SerializerContext ctx)
			{
				// The write order must mirror the read order in CreateObject; swapping two lines
				// would scramble deserialized nodes.
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.Encryption);
				node.OnOrOff.Serialize(ctx);
			}//method

			// Recursive deserializer method
			protected override TdsEncryption CreateObject(SerializerContext ctx)
			{
				// The third item read is cast to TdsKeyword, which throws if the stream holds
				// something else. The filler constructor bypasses MemberValidation.
				return new TdsEncryption(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
			}//method
		}//Serializer class

		// Unique key that identifies this type of nodes
		private const long uniqueKey = 639276723738519687L;

		#endregion Serialization

		/// <summary>
		/// Only the three optional members are exposed as flags; the ENCRYPTION keyword is not
		/// configurable.
		/// </summary>
		[ExcludeFromCodeCoverage]
        		public new class Builder: CompoundBuilder<TdsEncryption>
		{
			/// <summary>
			/// For each flag, null leaves the member alone, true inserts the standard token, and
			/// false drops it.
			/// </summary>
			private bool? point;
			private bool? set;
			private bool? onOrOff;

			public Builder(TdsEncryption origin = null): base(origin)
			{
				if(origin != null)
				{
					// Where the origin has a member, the flag becomes true; where it does not, the
					// flag stays null.
					if(origin.Point.HasValue) point = origin.Point.HasValue;if(origin.Set.HasValue) set = origin.Set.HasValue;if(origin.OnOrOff.HasValue) onOrOff = origin.OnOrOff.HasValue;
				}//if
			}//constructor

			public override int TypeId
			{
				get { return TdsConstants.Encryption; }
			}
			public bool? Point
			{
				get { return point; }
				set
				{
					point = value;
					// Each setter stores the value and then flags the builder as modified.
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
			public bool? OnOrOff
			{
				get { return onOrOff; }
				set
				{
					onOrOff = value;
					SetModified();
				}
			}

			protected override TdsEncryption BuildImpl()
			{
				// With an origin, building is a Copy driven by the flags, and Comments are not
				// used.
				if(Origin != null)
					return Origin.Copy(point, set, onOrOff, CopyTrackerToken);
				try
				{
					// Without an origin, TdsEmit creates the node from the flags plus the
					// builder's Comments.
					return TdsEmit.Instance.Encryption(point, set, onOrOff, Comments);
				}
				catch(System.ArgumentNullException e)
				{
					// A null-argument failure during creation is converted into the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}//builder class

		#region Copy

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
		{
			// OnOrOff is known at this base level, so all three flags pass straight through.
			return Copy(point, set, onOrOff, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Callers at the Set level cannot name OnOrOff, so passing null keeps it.
			return Copy(point, set, null, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Callers at the Point level keep both Set and OnOrOff.
			return Copy(point, null, null, trackerTokenSource);
		}
		/// <summary>
		/// Creates a new node of the same kind as this one with some members possibly replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsEncryption Copy(bool? point = null, bool? set = null, bool? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For example, Copy(onOrOff: true) on a node without ON/OFF inserts Keyword.OnOrOff
			// while Point and Set stay as they are. The Encryption keyword is always reused.
			TdsEncryption copy = TdsEmit.Instance.CreateEncryption(point.HasValue ? (point.Value ? Operator.Point : Option.Empty) : Point, set.HasValue ? (set.Value ? Keyword.Set : Option.Empty) : Set, Encryption, onOrOff.HasValue ? (onOrOff.Value ? Keyword.OnOrOff : Option.Empty) : OnOrOff);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}//method
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including the required keyword, passes through the context before a new
			// node is built.
			return TdsEmit.Instance.CreateEncryption(ctx.Apply(Point), ctx.Apply(Set), ctx.Apply(Encryption), ctx.Apply(OnOrOff));
		}
		#endregion Copy
	}//class TdsEncryption
}//namespace
