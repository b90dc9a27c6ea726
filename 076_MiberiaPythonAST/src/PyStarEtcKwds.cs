/*
 * Represents the StarEtcKwds AST node, whose only child is a required PyKwds, and provides its
 * construction, serialization, slot access, copying and a mutable builder. The public constructors
 * validate the child inside their constructor initializer and then hand off to protected overloads
 * that only assign fields. The Serializer and the error-node paths reach those overloads without
 * validation. The Builder keeps the child in a BaseBuilder.Member, which can hold either a value
 * or a nested builder, and turns a failed build into the framework's missing-member exception.
 */
using Zenletia.Common.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
#nullable enable

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	/// <summary>
	/// <code>
	/// <b>StarEtcKwds</b>(PyKwds kwds) : StarEtc {
	///   <i><b>Kwds</b></i> kwds ;
	/// }
	/// </code>
	/// </summary>
	public class PyStarEtcKwds : PyStarEtc
	{
		public readonly PyKwds Kwds;
		public const string NodeName = "StarEtcKwds";
		/// <summary>
		/// Null until the Factory property is first read; that read creates it, and every later
		/// read returns the same instance.
		/// </summary>
		private static PyStarEtcKwds.NodeFactory factory = null;
		/// <summary>
		/// Returned by Serializer.Key, so every serializer instance for this type reports the same
		/// key.
		/// </summary>
		private const long uniqueKey = 637_830_161_250_939_713L;

		#region Constructors

		/// <summary>
		/// MemberValidation runs in the constructor initializer, so a null kwds throws
		/// ArgumentNullException before the base constructor executes. Because it either returns
		/// true or throws, the conditional always forwards kwds itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyStarEtcKwds(PyKwds kwds)
			: this(MemberValidation(kwds) ? kwds : null, 0)
		{
		}

		/// <summary>
		/// Whenever it returns, it returns true, which lets callers place it inside a conditional
		/// expression in a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKwds kwds)
		{
			string missingMember = null;
			missingMember = kwds == null ? "Kwds" : null;
			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "PyStarEtcKwds must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only gives this overload a signature distinct from the internal
		/// validating one. It assigns kwds without any check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyStarEtcKwds(PyKwds kwds, int __filler)
			: base(0)
		{
			this.Kwds = kwds;
		}

		/// <summary>
		/// Same validation as the parameterless-location constructor, routed to the overload that
		/// also records the location and passes false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyStarEtcKwds(PyKwds kwds, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(kwds) ? kwds : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarEtcKwds(ref LocationInfo locationInfo, PyKwds kwds)
			: base(ref locationInfo, false)
		{
			this.Kwds = kwds;
		}

		/// <summary>
		/// Kwds is left null here, and isError is passed through to the base unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyStarEtcKwds(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyStarEtcKwds(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode. It always passes true as the error flag and leaves
		/// Kwds null, so code reading Kwds on an error node must expect null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyStarEtcKwds(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarEtcKwds(PlainAtom node) : base(node)
		{
		}

		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyStarEtcKwds>
		{
			public override long Key
			{
				get
				{
					return PyStarEtcKwds.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the single child; CreateObject reads it back from the same position.
			/// </summary>
			protected override void WriteChildren(PyStarEtcKwds node, SerializerContext ctx)
			{
				ctx.Write<PyKwds>(node.Kwds);
			}

			protected override PyStarEtcKwds CreateObject(SerializerContext ctx)
			{
				// Goes through the filler overload, so deserialized nodes skip MemberValidation.
				PyStarEtcKwds result = new PyStarEtcKwds((PyKwds)ctx.Read(), 0);
				return result;
			}
		}

		#endregion

		#region AST

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PyConstants.StarEtcKwds;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
			// ArgumentException.
			switch (index)
			{
				case 0:
					return slot.Fill(Kwds);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<PyStarEtcKwds, PyStarEtcKwds.Builder> Factory
		{
			get
			{
				if (factory == null) factory = new PyStarEtcKwds.NodeFactory();
				return factory;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyStarEtcKwds, PyStarEtcKwds.Builder>
		{
			protected override PyStarEtcKwds CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyStarEtcKwds(ref location);
			}

			protected override PyStarEtcKwds CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyStarEtcKwds(text);
			}

			public override PyStarEtcKwds.Builder CreateBuilder(PyStarEtcKwds node)
			{
				return new PyStarEtcKwds.Builder(node);
			}
		}

		#region Copy methods

		/// <summary>
		/// Forwards both arguments to Kwds.Copy and wraps the copied child with
		/// PyEmit.Instance.CreateStarEtcKwds. It then passes the new node to TrackCopy with the
		/// same token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyStarEtcKwds Copy(PyParamNoDefault paramNoDefault = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyStarEtcKwds result = PyEmit.Instance.CreateStarEtcKwds(
				Kwds.Copy(paramNoDefault, trackerTokenSource));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			PyEmit.Instance.CreateStarEtcKwds(
				ctx.Apply<PyKwds>(Kwds));

		#endregion

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyStarEtcKwds>
		{
			/// <summary>
			/// Holds either a PyKwds value or a nested builder for one.
			/// </summary>
			private BaseBuilder.Member<PyKwds> kwds;

			/// <summary>
			/// A null origin starts the builder with no Kwds set.
			/// </summary>
			public Builder(PyStarEtcKwds origin = null) : base(origin)
			{
				if (origin != null)
				{
					kwds.Value = origin.Kwds;
				}
			}

			public override int TypeId
			{
				get
				{
					return PyConstants.StarEtcKwds;
				}
			}

			public PyKwds Kwds
			{
				get { return kwds.Value; }
				// Null is rejected at assignment, before any build is attempted.
				set { kwds.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Kwds value can't be null."), this); }
			}

			public TBuilder GetKwdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyKwds
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyKwds, TNode, TBuilder>(factory, ref kwds);
			}

			public void SetKwdsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwds
			{
				kwds.SetBuilder((IAstBuilder<PyKwds>)builder, this);
			}

			public MemberProxy<PyKwds> GetKwdsSlot()
			{
				return BaseBuilder.CreateMemberProxy<PyStarEtcKwds.Builder, PyKwds>(this, builder => ref builder.kwds);
			}

			protected override PyStarEtcKwds BuildImpl()
			{
				try
				{
					// Any ArgumentNullException raised while building is rethrown through
					// GetMissingMemberException instead of escaping as is.
					return PyEmit.Instance.StarEtcKwds(kwds.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion
	}
}
