/*
 * Models a dot punctuator followed by a name, as an immutable compound node in which both children
 * are required. Its construction, slot access, serialization and replacement follow the same
 * pattern as the other node classes. Only Name can be edited: Copy and the Builder always carry
 * the existing Dot over unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#pragma warning disable 1591, 0168

namespace Miberia.Python.AST
{
	public partial class PyDotName : PyCompound
	{
		public readonly PyPunctuator Dot;
		public readonly PyName Name;

		public const string NodeName = "DotName";

		static NodeFactory factory;

		const long uniqueKey = 637818994579681048L;

		/// <summary>
		/// MemberValidation is evaluated before the base constructor, so a null child throws before
		/// the node is built.
		/// </summary>
		internal PyDotName(PyPunctuator dot, PyName name) :
			this(MemberValidation(dot, name) ? dot : null, name, 0)
		{ }

		/// <summary>
		/// Dot is checked before Name, so when both are null the exception names "Dot".
		/// </summary>
		static bool MemberValidation(PyPunctuator dot, PyName name)
		{
			{
				string mName = null;
				if (dot == null)
					mName = "Dot";
				else if (name == null)
					mName = "Name";
				if (mName != null)
					throw new System.ArgumentNullException(mName, "PyDotName must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// This overload runs no validation and is the one the serializer calls; the int only tells
		/// it apart from the other overloads.
		/// </summary>
		protected PyDotName(PyPunctuator dot, PyName name, int __filler) : base(0)
		{
			Dot = dot;
			Name = name;
		}

		internal PyDotName(PyPunctuator dot, PyName name, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(dot, name) ? dot : null, name)
		{ }


		protected PyDotName(ref LocationInfo locationInfo, PyPunctuator dot, PyName name) :
			base(ref locationInfo, false)
		{
			Dot = dot;
			Name = name;
		}

		protected PyDotName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		protected internal PyDotName(Sequence<PlainAtom> text) : base(text)
		{
		}

		protected internal PyDotName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected PyDotName(PlainAtom node) : base(node)
		{
		}

		protected override int AstType => PyConstants.DotName;

		/// <summary>
		/// Index 0 is Dot and index 1 is Name, which matches SlotCount of 2. Any other index
		/// throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Dot);
			else
				if (index == 1)
					return slot.Fill(Name);
				else
					throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 2;


		public static Factory<PyDotName, Builder> Factory =>
			factory == null ? factory = new NodeFactory() : factory;

		/// <summary>
		/// There is no parameter for the dot, so the copy always reuses this node's Dot. A null
		/// name keeps the current Name.
		/// </summary>
		public PyDotName Copy(PyName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
            var __outNode852 = PyEmit.Instance.CreateDotName(Dot, (name != null) ? name : this.Name);
			this.TrackCopy(__outNode852, trackerTokenSource);
			return __outNode852;
		}

		protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateDotName(ctx.Apply(Dot), ctx.Apply(Name));

		class NodeFactory : Factory<PyDotName, Builder>
		{
			protected override PyDotName CreateErrorNode(ref LocationInfo location) =>
				new PyDotName(ref location);

			protected override PyDotName CreateErrorNode(Sequence<PlainAtom> text) =>
				new PyDotName(text);

			public override Builder CreateBuilder(PyDotName node) => new Builder(node);
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : PyCompound.CompoundSerializer<PyDotName>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(PyDotName node, SerializerContext ctx)
			{
				// The write order, Dot then Name, matches the order of the two casted reads in
				// CreateObject.
				ctx.Write(node.Dot);
				ctx.Write(node.Name);
			}

			protected override PyDotName CreateObject(SerializerContext ctx)
			{
				var ret = new PyDotName((PyPunctuator)ctx.Read(), (PyName)ctx.Read(), 0);
				return ret;
			}
		}

		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDotName>
		{
			PyName name;

			public Builder(PyDotName origin = null) : base(origin)
			{
				if (origin != null)
				{
					name = origin.Name;
				}
			}

			public override int TypeId => PyConstants.DotName;

			public PyName Name
			{
				get => name;

				set
				{
					// Null is refused only when there is no origin. With an origin, a null name
					// goes to Copy, which keeps the origin's Name.
					if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Name value can't be null.");
					name = value;
					SetModified();
				}
			}

			protected override PyDotName BuildImpl()
			{

				if (Origin != null)
					return Origin.Copy(name, CopyTrackerToken);
				else
				{
					try
					{
						// Without an origin, only the name and the builder's Comments are passed
						// to PyEmit.DotName. A null name there is rethrown through
						// GetMissingMemberException.
						return PyEmit.Instance.DotName(name, Comments);
					} catch (System.ArgumentNullException e) {
						throw this.GetMissingMemberException(e);
					}
				}

			}
		}
	}
}
