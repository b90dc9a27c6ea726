/*
 * Models a Fast Load INMOD assignment as an immutable node derived from TdsFLDefineAssign. It has
 * three children: an INMOD keyword, an equals operator and a name identifier. The internal
 * constructors null-check all three before handing them to protected constructors that assign
 * them, while the other constructors create error or missing nodes. GetSlot, Copy, Replace and the
 * nested Serializer all treat the children in the same order. The Builder edits only the name, and
 * either copies an origin node with that name or asks TdsEmit for a new node.
 */
namespace Miberia.T12Data.Script.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
	using Miberia.T12Data.Sql.Ast;
	using System;
    using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using System.Collections.Immutable;
		using Miberia.Assessment.AssessmentMode.Attributes;
		
	/// <summary>
	/// TdsFLINMODAssign <see cref="Zenletia.Common.AST.Tree"/>.
	/// </summary>
	/// <seealso cref="TdsFLDefineAssign" />
	/// <seealso cref="IFLoadAst" />
	
	public class TdsFLINMODAssign : TdsFLDefineAssign, IFLoadAst
	{
		/// <summary>
		/// The Inmod <see cref="TdsKeyword"/> of this <see cref="TdsFLINMODAssign"/>.
		/// </summary>
		public readonly TdsKeyword Inmod;
		/// <summary>
		/// The Equals <see cref="TdsOperator"/> of this <see cref="TdsFLINMODAssign"/>.
		/// </summary>
		public readonly TdsOperator Equals;
		/// <summary>
		/// The Name <see cref="TdsIdent"/> of this <see cref="TdsFLINMODAssign"/>.
		/// </summary>
		public readonly TdsIdent Name;
		/// <summary>
		/// Node name associated to this kind of <see cref="Compound"/>.
		/// </summary>
		public const string NodeName = "FLINMODAssign";

		/// <summary>
		/// MemberValidation either throws or returns true, so inmod always passes through. The call
		/// sits in the initializer because nothing else can run before chaining.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsFLINMODAssign(TdsKeyword inmod, TdsOperator equals, TdsIdent name)
			: this(MemberValidation(inmod, equals, name) ? inmod : null, equals, name, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword inmod, TdsOperator equals, TdsIdent name)
		{
			// Checks the children in declaration order and reports only the first null one. For
			// example, with equals and name both null, the exception names Equals.
			string nullMember =
				(inmod == null) ? "Inmod" :
				(equals == null) ? "Equals" :
				(name == null) ? "Name" :
				null;
			if (nullMember != null)
			{
				throw new ArgumentNullException(nullMember, "TdsFLINMODAssign must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int tells this assigning overload apart from the validating one. It skips the
		/// null check and is the overload the Serializer uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLINMODAssign(TdsKeyword inmod, TdsOperator equals, TdsIdent name, int __filler) : base(0)
		{
			this.Inmod = inmod;
			this.Equals = equals;
			this.Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal TdsFLINMODAssign(TdsKeyword inmod, TdsOperator equals, TdsIdent name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(inmod, equals, name) ? inmod : null, equals, name)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLINMODAssign(ref LocationInfo locationInfo, TdsKeyword inmod, TdsOperator equals, TdsIdent name)
			: base(ref locationInfo, false)
		{
			this.Inmod = inmod;
			this.Equals = equals;
			this.Name = name;
		}

		/// <summary>
		/// Lets derived types set the error flag directly without assigning any child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLINMODAssign(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsFLINMODAssign(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		// Needed for missing nodes
		[ExcludeFromCodeCoverage]
		protected internal TdsFLINMODAssign(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLINMODAssign(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.FLINMODAssign; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Inmod, 1 is Equals and 2 is Name, matching a SlotCount of 3. Any other
			// index throws.
			switch (index)
			{
				case 0: return slot.Fill(this.Inmod);
				case 1: return slot.Fill(this.Equals);
				case 2: return slot.Fill(this.Name);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		private static NodeFactory factory;
		/// <summary>
		/// Gets the factory to create nodes of type <see cref="TdsFLINMODAssign"/>.
		/// </summary>
		/// <value>
		/// The factory.
		/// </value>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsFLINMODAssign, Builder> Factory
		{
			get
			{
				// Built on first access, then reused.
				return factory ?? (factory = new NodeFactory());
			}
		}

		
/// <summary>
/// Clones this instance.
/// </summary>
[ExcludeFromCodeCoverage]
public TdsFLINMODAssign Copy(TdsIdent name = null, ICopyTrackerTokenSource trackerTokenSource = null) {
	// Passing null keeps this.Name, so Copy() is a plain duplicate, and Inmod and Equals are
	// always carried over unchanged. Equals here is the field, not the object method.
	var node = TdsEmit.Instance.CreateFLINMODAssign(Inmod,Equals,name!=null?name:this.Name);
	TrackCopy(node, trackerTokenSource);
	return node;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx) {
	// Each child goes through the context before emitting, so the result reflects replacements
	// made in any of them.
	return TdsEmit.Instance.
	CreateFLINMODAssign(ctx.Apply(Inmod),ctx.Apply(Equals),ctx.Apply(Name));
}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsFLINMODAssign, Builder>
		{
			protected override TdsFLINMODAssign CreateErrorNode(ref LocationInfo location)
			{
				return new TdsFLINMODAssign(ref location);
			}
			protected override TdsFLINMODAssign CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsFLINMODAssign(text);
			}
			public override Builder CreateBuilder(TdsFLINMODAssign node)
			{
				return new Builder(node);
			}
		}

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsFLINMODAssign>
		{
			public override long Key
			{
				get { return TdsFLINMODAssign.uniqueKey; }
			}

			protected override void WriteChildren(TdsFLINMODAssign node, SerializerContext ctx)
			{
			// Must stay in step with CreateObject, which reads Inmod, Equals and Name in that
			// order.
			ctx.Write(node.Inmod);
			ctx.Write(node.Equals);
			ctx.Write(node.Name);
			}

			protected override TdsFLINMODAssign CreateObject(SerializerContext ctx)
			{
			// Goes through the filler overload, so the values read are assigned without
			// MemberValidation.
			return new TdsFLINMODAssign((TdsKeyword)ctx.Read(),(TdsOperator)ctx.Read(),(TdsIdent)ctx.Read(), 0);
			}
		}

		#endregion

		// To ensure serializer key unicity.
		private const long uniqueKey = 639276723738936774L;

		/// <summary>
		/// The associated <see cref="Builder"/> to create instances of <see cref="TdsFLINMODAssign"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLINMODAssign>
		{
			
			/// <summary>
			/// Only the name is editable; the keyword and the operator are not kept in the builder.
			/// </summary>
			private TdsIdent name;

			/// <summary>
			/// Initializes a new instance of the <see cref="Builder"/> class.
			/// </summary>
			public Builder(TdsFLINMODAssign origin = null): base(origin)
			{
if (origin != null) {
	// Seeding from the origin means an unchanged builder rebuilds with the same name.
	this.name = origin.Name;
}
			}

			public override int TypeId
			{
				get { return TdsConstants.FLINMODAssign; }
			}
			
			/// <summary>
			/// Gets or sets the 'Name'
			/// </summary>
			public TdsIdent Name
			{
				get
				{
					return this.name;
				}
				set
				{
					// Null is refused only when there is no origin. With an origin, null is
					// accepted, and BuildImpl then passes it to Copy, which keeps the origin's
					// Name.
					if (this.Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Name value can't be null.");
					this.name = value;
					// Marks the builder as changed after every assignment.
					SetModified();
				}
			}
			
			
			
			/// <summary>
			/// Builds from an origin go through Copy with the builder's name and copy tracker
			/// token. Otherwise TdsEmit creates the node from the name and comments alone, and any
			/// null argument it reports surfaces as a missing-member exception.
			/// </summary>
			protected override TdsFLINMODAssign BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(name ,CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.FLINMODAssign(
					name,
					this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
