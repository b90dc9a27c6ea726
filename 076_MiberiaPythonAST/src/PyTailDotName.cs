using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SC = System.Collections;

namespace Miberia.Python.AST
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CompoundNodesGenerator", "")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PyTailDotName
		: PyTail
	{
#region Children Metadata
		/// <summary>Slot for member BackSlash.</summary>
		public readonly Option<PyPunctuator> BackSlash;
		/// <summary>Slot for member DotName.</summary>
		public readonly PyDotName DotName;
#endregion
		public const string NodeName = "TailDotName";
		private static bool MemberValidation(PyDotName dotName)
		{
			string errArg1 = (dotName == null) ? "DotName" : null;
			if (errArg1 != null)
				throw new ArgumentNullException(errArg1, "PyTailDotName must not contain null members.");
			return true;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyTailDotName(Option<PyPunctuator> backSlash, PyDotName dotName) : this(MemberValidation(dotName) ? backSlash : default, dotName, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyTailDotName(Option<PyPunctuator> backSlash, PyDotName dotName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dotName) ? backSlash : default, dotName) { }

		protected PyTailDotName(Option<PyPunctuator> backSlash, PyDotName dotName, int __filler)
			: base(0)
		{
			BackSlash = backSlash;
			DotName = dotName;
		}
		protected PyTailDotName(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash, PyDotName dotName)
			: base(ref locationInfo, false)
		{
			BackSlash = backSlash;
			DotName = dotName;
		}
		protected PyTailDotName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		protected internal PyTailDotName(Sequence<PlainAtom> text) : base(text)
		{ }

		protected internal PyTailDotName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ }
		protected PyTailDotName(PlainAtom node) : base(node)
		{ }
#region Serialization
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTailDotName>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(PyTailDotName node, SerializerContext ctx)
			{
				node.BackSlash.Serialize(ctx);
				ctx.Write(node.DotName);
			}
			protected override PyTailDotName CreateObject(SerializerContext ctx)
			{
				PyTailDotName result = new PyTailDotName(Option<PyPunctuator>.Read(ctx), (PyDotName)ctx.Read(), 0);
				return result;
			}
		}
#endregion Serialization
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.TailDotName; }
		}
		const long uniqueKey = 637792168731124489L;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return BackSlash.Fill(ref slot);
			else if (index == 1)
				return slot.Fill(DotName);
			else
				throw new System.ArgumentException("Index out of bounds");
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get {  return 2; }
		}
		private static NodeFactory factory;
		///	<summary>Singleton object for creating nodes of type PyTailDotName.</summary>
		public static Factory<PyTailDotName, PyTailDotName.Builder> Factory
		{
			get { return factory ?? (factory = new PyTailDotName.NodeFactory()); }
		}

		private class NodeFactory : Factory<PyTailDotName, PyTailDotName.Builder>
		{
			protected override PyTailDotName CreateErrorNode(ref LocationInfo location)
			{
				return new PyTailDotName(ref location);
			}
			protected override PyTailDotName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyTailDotName(text);
			}
			public override PyTailDotName.Builder CreateBuilder(PyTailDotName node)
			{
				return new PyTailDotName.Builder(node);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		public class Builder : CompoundBuilder<PyTailDotName>
		{
			private bool? backSlash;
			private BaseBuilder.Member<PyDotName> dotName = default;
			public Builder(PyTailDotName origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.BackSlash.HasValue)
						backSlash = origin.BackSlash.HasValue;
					this.dotName.Value = origin.DotName;
				}
			}
			public override int TypeId
			{
				get { return PyConstants.TailDotName; }
			}
			public bool? BackSlash
			{
				get { return backSlash; }
				set { backSlash = value; this.SetModified(); }
			}
			public PyDotName DotName
			{
				get { return dotName.Value; }
				set { dotName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DotName value can't be null."), this);  }
			}

			public TBuilder GetDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDotName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.dotName);
			}
			public void SetDotNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDotName
			{
				this.dotName.SetBuilder(builder, this);
			}
			public MemberProxy<PyDotName> GetDotNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.dotName);
			}
			protected override PyTailDotName BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(backSlash, dotName.GetValue(), CopyTrackerToken);
				else
				{
					try
					{
						return PyEmit.Instance.TailDotName(dotName.GetValue(), backSlash, this.Comments);
					}
					catch (ArgumentNullException e)
					{
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}

		public PyTailDotName Copy(bool? backSlash = null, PyDotName dotName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateTailDotName(backSlash.HasValue ? (backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : BackSlash, dotName ?? DotName);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateTailDotName(ctx.Apply(BackSlash), ctx.Apply(DotName));
		}
	}
}
