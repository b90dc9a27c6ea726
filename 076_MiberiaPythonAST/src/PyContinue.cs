/*
 * Represents a Python continue statement as a syntax-tree node whose only child is its keyword
 * token, along with the code to create, copy, rebuild, serialize and build such nodes. The
 * internal constructors check the keyword and then chain to protected constructors that store it.
 * The serializer rebuilds nodes through the unchecked filler constructor instead. Copy and Replace
 * both produce new nodes through PyEmit.Instance.CreateContinue. The nested Builder either copies
 * its origin or asks PyEmit for a fresh node with its comments, and the lazily created NodeFactory
 * gives the shared factory machinery its error nodes and builders.
 */
using System;
using Diagnostics = global::System.Diagnostics;
using Composition = global::System.ComponentModel.Composition;

namespace Miberia.Python.AST
{
	public class PyContinue : Miberia.Python.AST.PySmallStat
	{
		/// <summary>
		/// Keyword token of the statement; it fills slot 0 and is the only child the serializer
		/// writes.
		/// </summary>
		readonly public Miberia.Python.AST.PyKeyword Continue;


		public const string NodeName = "Continue";

		/// <summary>
		/// Created on the first read of Factory and reused by every later read.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key so that the serialization layer can match stored data to this
		/// node type.
		/// </summary>
		private const long uniqueKey = 636625024530339240L;


		#region Constructors
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyContinue(Miberia.Python.AST.PyKeyword @continue) : this(MemberValidation(@continue) ? @continue : null, 0) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(Miberia.Python.AST.PyKeyword @continue)
		{
			// Reports NodeName as the exception's parameter name when the keyword is null.
			string paramName = @continue == null ? NodeName : null;
			if (paramName != null) throw new global::System.ArgumentNullException(paramName, "PyContinue must not contain null members.");

			return true;
		}


		/// <summary>
		/// Stores the keyword without any null check. The int only tells this overload apart from
		/// the validating one, and the serializer relies on it to rebuild nodes.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyContinue(Miberia.Python.AST.PyKeyword @continue, int __filler) : base(0)
		{
			Continue = @continue;
		}


		/// <summary>
		/// Applies the same validation as the location-free constructor, then records locationInfo
		/// with the error flag passed as false.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyContinue(Miberia.Python.AST.PyKeyword @continue, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@continue) ? @continue : null) { }
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyContinue(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Python.AST.PyKeyword @continue) : base(ref locationInfo, false)
		{

			Continue = @continue;
		}


		/// <summary>
		/// Lets a subclass pick the error flag itself; Continue is left unset.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyContinue(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}


		/// <summary>
		/// Error node built from raw text; NodeFactory creates it when input cannot be read as this
		/// statement.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyContinue(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}


		/// <summary>
		/// Error node at a location: the base receives true as its error flag, and Continue stays
		/// null.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyContinue(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyContinue(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}


		#endregion Constructors


		#region Properties

		/// <summary>
		/// Must return the same constant as Builder.TypeId so that nodes and their builders report
		/// one type.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Miberia.Python.AST.PyConstants.Continue; }
		}

		#endregion Properties


		#region Methods


		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount of 1, and any other index throws.
		/// Callers should therefore keep indices below SlotCount.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0) return slot.Fill(Continue);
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
		public static Zenletia.Common.AST.Factory<PyContinue, Builder> Factory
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
		/// Creates a new node from this node's keyword through PyEmit, then registers it with the
		/// tracker source through TrackCopy.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PyContinue Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Miberia.Python.AST.PyEmit.Instance.CreateContinue(this.Continue);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Applies the replacer context to the keyword and wraps the result in a new node.
		/// </summary>
		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => Miberia.Python.AST.PyEmit.Instance.CreateContinue(ctx.Apply<Miberia.Python.AST.PyKeyword>(this.Continue));


		#endregion Copiers

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PyContinue, Builder>
		{
			#region Protected Methods

			protected override PyContinue CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyContinue(ref location) ;
			}

			#endregion Protected Methods

			#region Internal Methods

			protected override PyContinue CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyContinue(text);
			}


			public override Builder CreateBuilder(PyContinue node)
			{
				return node == null ? new Builder() : new Builder(node);
			}

			#endregion Internal Methods
		}

		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Python.AST.PyContinue>
		{

			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Must write children in the same order that CreateObject reads them.
			/// </summary>
			protected override void WriteChildren(Miberia.Python.AST.PyContinue node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Continue);
			}


			protected override Miberia.Python.AST.PyContinue CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the filler constructor, so the keyword read back here is not null-checked.
				var node = new Miberia.Python.AST.PyContinue((Miberia.Python.AST.PyKeyword)ctx.Read(), 0);
				return node;
			}
		}


		[Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.Python.AST.PyContinue>
		{
			public Builder(PyContinue origin = null) : base(origin)
			{
				if (origin != null)
				{
				}
			}
			public override int TypeId { get { return Miberia.Python.AST.PyConstants.Continue; } }

			protected override PyContinue BuildImpl()
			{
				// When the builder has an origin, the result is a tracked copy of it made through
				// Copy.
				if (Origin != null) return Origin.Copy(this.CopyTrackerToken);

				try
				{
					// Only the builder's comments go to PyEmit, because the builder holds no
					// member for the keyword.
					return Miberia.Python.AST.PyEmit.Instance.Continue(this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Turns a null-argument failure raised by PyEmit into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}


		}
	}
}
