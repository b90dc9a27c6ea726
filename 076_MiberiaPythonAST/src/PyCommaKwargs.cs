/*
 * Holds a node made of a comma followed by a Kwargs child, with both children required and fixed
 * once the node is built. The internal constructors reject a null Comma or Kwargs, while the
 * filler overload used by the Serializer does not. GetSlot, WriteChildren and CreateObject all
 * take Comma before Kwargs. Copy and the nested Builder can only change Kwargs; the comma is
 * carried over from the existing node or left to PyEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Python.AST
{
	public class PyCommaKwargs : PyCompound
	{
		public const string NodeName = "CommaKwargs";
		/// <summary>
		/// The Serializer returns this as its Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 637822463398197783;
		
		public readonly PyComma Comma;
		public readonly PyKwargs Kwargs;
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.CommaKwargs;


		/// <summary>
		/// Validation runs in the constructor initializer, so a null member throws before any field
		/// is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyCommaKwargs(PyComma comma, PyKwargs kwargs) :
				this(MemberValidation(comma, kwargs) ? comma : null,
				kwargs,
				0)
		{
		}

		/// <summary>
		/// Comma is checked before Kwargs, so when both are null the exception names only Comma.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyComma comma, PyKwargs kwargs)
		{
			var paramName = null as string;
			if (comma == null) paramName = "Comma";
			else if (kwargs == null) paramName = "Kwargs";
			if (paramName != null) throw new ArgumentNullException(paramName, "PyCommaKwargs must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int only sets this overload apart from the validating one. Fields are assigned
		/// without checks, which CreateObject relies on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyCommaKwargs(PyComma comma, PyKwargs kwargs, int __filler) : base(0)
		{
			Comma = comma;
			Kwargs = kwargs;
		}
		

		/// <summary>
		/// Same checks as the two-argument constructor, plus a source location; the base is told
		/// this is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyCommaKwargs(PyComma comma, PyKwargs kwargs, ref LocationInfo locationInfo) :
				this(ref locationInfo, MemberValidation(comma, kwargs) ? comma : null, kwargs)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyCommaKwargs(ref LocationInfo locationInfo, PyComma comma, PyKwargs kwargs) :
				base(ref locationInfo, false)
		{
			Comma = comma;
			Kwargs = kwargs;
		}
		

		[ExcludeFromCodeCoverage]
		protected PyCommaKwargs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		

		/// <summary>
		/// Error node from raw text atoms, created by NodeFactory; Comma and Kwargs stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyCommaKwargs(Sequence<PlainAtom> text) : base(text)
		{
		}
		

		/// <summary>
		/// Error node at a location; the base receives isError true and both children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyCommaKwargs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		

		[ExcludeFromCodeCoverage]
		protected PyCommaKwargs(PlainAtom node) : base(node)
		{
		}
		
		
		/// <summary>
		/// Slot 0 is Comma and slot 1 is Kwargs, matching SlotCount; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Comma);
			else if (index == 1) return slot.Fill(Kwargs);
			else throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyCommaKwargs, Builder>
		{
			protected override PyCommaKwargs CreateErrorNode(ref LocationInfo location)
			{
				return new PyCommaKwargs(ref location);
			}

			protected override PyCommaKwargs CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyCommaKwargs(text);
			}

			public override Builder CreateBuilder(PyCommaKwargs node = null)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<PyCommaKwargs, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyCommaKwargs>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// The write order must match the read order in CreateObject: Comma first, then Kwargs.
			/// </summary>
			protected override void WriteChildren(PyCommaKwargs node, SerializerContext ctx)
			{
				ctx.Write(node.Comma);
				ctx.Write(node.Kwargs);
			}
			
			protected override PyCommaKwargs CreateObject(SerializerContext ctx)
			{
				var result = new PyCommaKwargs(
						(PyComma)ctx.Read(),
						(PyKwargs)ctx.Read(),
						0);
				return result;
			}
		}

		/// <summary>
		/// The existing Comma is always reused; only Kwargs can be swapped. A null kwargs keeps the
		/// current one, so Copy() with no arguments gives an equal new node that is still tracked
		/// as a copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyCommaKwargs Copy(PyKwargs kwargs = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateCommaKwargs(
					Comma,
					kwargs ?? Kwargs);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, Replace passes Comma through the context as well, so both children can be
		/// substituted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateCommaKwargs(
				ctx.Apply(Comma),
				ctx.Apply(Kwargs));

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyCommaKwargs>
		{
			/// <summary>
			/// The builder keeps only Kwargs; it has no member for the comma.
			/// </summary>
			private Member<PyKwargs> kwargs;

			public Builder(PyCommaKwargs origin = null) : base(origin)
			{
				if (origin != null)
				{
					kwargs.Value = origin.Kwargs;
				}
			}

			public override int TypeId => PyConstants.CommaKwargs;
			public PyKwargs Kwargs
			{
				get
				{
					return kwargs.Value;
				}
				set
				{
					// Null is rejected with ArgumentNullException before SetValue runs.
					this.kwargs.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Kwargs value can't be null."), this);
				}
			}
			public TBuilder GetKwargsBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKwargs where  TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref kwargs);
			}

			public void SetKwargsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwargs
			{
				kwargs.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda gives the proxy the kwargs field itself rather than a copy
			/// of it.
			/// </summary>
			public MemberProxy<PyKwargs> GetKwargsSlot () => CreateMemberProxy(this, (x) => ref x.kwargs);

			/// <summary>
			/// With an origin, Copy keeps the origin's comma. Without one, no comma is passed to
			/// PyEmit.CommaKwargs, and an ArgumentNullException from it becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override PyCommaKwargs BuildImpl()
			{
				if (Origin != null) return Origin.Copy(kwargs.GetValue(), CopyTrackerToken);
				try
				{
					return PyEmit.Instance.CommaKwargs(kwargs.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
