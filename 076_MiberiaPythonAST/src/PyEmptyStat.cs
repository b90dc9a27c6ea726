/*
 * Represents a Python statement node whose only child is a keyword token stored in Empty, with the
 * code to create, copy, rebuild, serialize and build it. The internal constructors reject a null
 * keyword and then hand off to protected constructors that store it. The serializer's CreateObject
 * uses the unchecked filler constructor. Copy and Replace go through
 * PyEmit.Instance.CreateEmptyStat. The nested Builder either copies its origin or asks PyEmit for
 * a new node with its comments, and NodeFactory, created on first use, supplies error nodes and
 * builders.
 */
using System;
using Diagnostics = global::System.Diagnostics;
using Composition = global::System.ComponentModel.Composition;

namespace Miberia.Python.AST
{
	public class PyEmptyStat : Miberia.Python.AST.PySmallStat
	{
		/// <summary>
		/// Keyword token held in slot 0 and written by the serializer.
		/// </summary>
		readonly public Miberia.Python.AST.PyKeyword Empty;


		public const string NodeName = "EmptyStat";

		/// <summary>
		/// Built on the first read of Factory and returned by every later read.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 636625024530509245L;


		#region Constructors
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyEmptyStat(Miberia.Python.AST.PyKeyword empty) : this(MemberValidation(empty) ? empty : null, 0) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(Miberia.Python.AST.PyKeyword empty)
		{
			// Names "Empty" as the parameter in the exception.
			string paramName = empty == null ? "Empty" : null;
			if (paramName != null) throw new global::System.ArgumentNullException(paramName, "PyEmptyStat must not contain null members.");

			return true;
		}


		/// <summary>
		/// Stores the keyword unchecked. The int only tells this overload apart from the validating
		/// one, and CreateObject relies on it.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyEmptyStat(Miberia.Python.AST.PyKeyword empty, int __filler) : base(0)
		{
			Empty = empty;
		}


		/// <summary>
		/// Same check as the location-free constructor, with locationInfo recorded and the error
		/// flag passed as false.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyEmptyStat(Miberia.Python.AST.PyKeyword empty, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(empty) ? empty : null) { }
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyEmptyStat(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Python.AST.PyKeyword empty) : base(ref locationInfo, false)
		{

			Empty = empty;
		}


		/// <summary>
		/// For subclasses that choose the error flag themselves; Empty stays null.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyEmptyStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}


		/// <summary>
		/// Error node from raw text, made by NodeFactory.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyEmptyStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}


		/// <summary>
		/// Error node at a location, with the error flag set to true and no keyword.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyEmptyStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyEmptyStat(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}


		#endregion Constructors


		#region Properties

		/// <summary>
		/// Must match Builder.TypeId.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Miberia.Python.AST.PyConstants.EmptyStat; }
		}

		#endregion Properties


		#region Methods


		/// <summary>
		/// Index 0 is the only slot, in line with SlotCount of 1; every other index throws.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0) return slot.Fill(Empty);
			else throw new global::System.ArgumentException("Index out of bounds");
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}


		#endregion Methods

		#region Factory

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyEmptyStat, Builder> Factory
		{
			get
			{
				if (factory == null) factory = new NodeFactory();
				return factory;
			}
		}
		#endregion
		#region Copiers

		/// <summary>
		/// Rebuilds from this node's keyword through PyEmit, then passes the new node to TrackCopy
		/// along with the tracker source.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PyEmptyStat Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Miberia.Python.AST.PyEmit.Instance.CreateEmptyStat(this.Empty);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Runs the keyword through the replacer context and builds a new node around the result.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => Miberia.Python.AST.PyEmit.Instance.CreateEmptyStat(ctx.Apply<Miberia.Python.AST.PyKeyword>(this.Empty));


		#endregion Copiers

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PyEmptyStat, Builder>
		{
			#region Protected Methods

			protected override PyEmptyStat CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyEmptyStat(ref location) ;
			}

			#endregion Protected Methods

			#region Internal Methods

			protected override PyEmptyStat CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyEmptyStat(text);
			}


			public override Builder CreateBuilder(PyEmptyStat node)
			{
				return node == null ? new Builder() : new Builder(node);
			}

			#endregion Internal Methods
		}

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Python.AST.PyEmptyStat>
		{

			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The single write here must line up with the single Read in CreateObject.
			/// </summary>
			protected override void WriteChildren(Miberia.Python.AST.PyEmptyStat node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Empty);
			}


			protected override Miberia.Python.AST.PyEmptyStat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The keyword is read back through the filler constructor, so no null check is
				// applied to it.
				var node = new Miberia.Python.AST.PyEmptyStat((Miberia.Python.AST.PyKeyword)ctx.Read(), 0);
				return node;
			}
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.Python.AST.PyEmptyStat>
		{
			public Builder(PyEmptyStat origin = null) : base(origin)
			{
				if (origin != null)
				{
				}
			}
			public override int TypeId { get { return Miberia.Python.AST.PyConstants.EmptyStat; } }

			protected override PyEmptyStat BuildImpl()
			{
				// With an origin, building returns a tracked copy of it.
				if (Origin != null) return Origin.Copy(this.CopyTrackerToken);

				try
				{
					// Without an origin, only the comments go to PyEmit, because this builder has
					// no keyword member.
					return Miberia.Python.AST.PyEmit.Instance.EmptyStat(this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Converts a null-argument failure from PyEmit into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}


		}
	}
}
