using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SC = System.Collections;

namespace Miberia.Python.AST
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CompoundNodesGenerator", "")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PyTailGenExp
		: PyTail
	{
#region Children Metadata
		/// <summary>Slot for member GenExp.</summary>
		public readonly PyGenExp GenExp;
#endregion
		public const string NodeName = "TailGenExp";
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyTailGenExp(PyGenExp genExp): this(MemberValidation(genExp) ? genExp : null, 0)
		{
		}
		private static bool MemberValidation(PyGenExp genExp)
		{
			string errArg1 = (genExp == null) ? "GenExp" : null;
			if (errArg1 != null)
				throw new ArgumentNullException(errArg1, "PyTailGenExp must not contain null members.");
			return true;
		}
		protected PyTailGenExp(PyGenExp genExp, int __filler)
			: base(0)
		{
			GenExp = genExp;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyTailGenExp(PyGenExp genExp, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(genExp) ? genExp : null)
		{
		}
		protected PyTailGenExp(ref LocationInfo locationInfo, PyGenExp genExp)
			: base(ref locationInfo, false)
		{
			GenExp = genExp;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyTailGenExp(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		protected internal PyTailGenExp(Sequence<PlainAtom> text) : base(text)
		{ }

		protected internal PyTailGenExp(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ }
		protected PyTailGenExp(PlainAtom node) : base(node)
		{ }
#region Serialization
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTailGenExp>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(PyTailGenExp node, SerializerContext ctx)
			{
				ctx.Write(node.GenExp);
			}
			protected override PyTailGenExp CreateObject(SerializerContext ctx)
			{
				PyTailGenExp result = new PyTailGenExp((PyGenExp)ctx.Read(), 0);
				return result;
			}
		}
#endregion Serialization
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.TailGenExp; }
		}
		const long uniqueKey = 637814018105752434L;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(GenExp);
			else
				throw new System.ArgumentException("Index out of bounds");
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get {  return 1; }
		}
		private static NodeFactory factory;
		///	<summary>Singleton object for creating nodes of type PyTailGenExp.</summary>
		public static Factory<PyTailGenExp, PyTailGenExp.Builder> Factory
		{
			get { return factory ?? (factory = new PyTailGenExp.NodeFactory()); }
		}

		private class NodeFactory : Factory<PyTailGenExp, PyTailGenExp.Builder>
		{
			protected override PyTailGenExp CreateErrorNode(ref LocationInfo location)
			{
				return new PyTailGenExp(ref location);
			}
			protected override PyTailGenExp CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyTailGenExp(text);
			}
			public override PyTailGenExp.Builder CreateBuilder(PyTailGenExp node)
			{
				return new PyTailGenExp.Builder(node);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		public class Builder : CompoundBuilder<PyTailGenExp>
		{
			private BaseBuilder.Member<PyGenExp> genExp = default;
			public Builder(PyTailGenExp origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.genExp.Value = origin.GenExp;
				}
			}
			public override int TypeId
			{
				get { return PyConstants.TailGenExp; }
			}
			public PyGenExp GenExp
			{
				get { return genExp.Value; }
				set { genExp.SetValue(value ?? throw new ArgumentNullException(nameof(value), "GenExp value can't be null."), this);  }
			}

			public TBuilder GetGenExpBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyGenExp where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.genExp);
			}
			public PyGenExp.Builder GetGenExpBuilder()
			{
				return this.GetGenExpBuilder(PyGenExp.Factory); 
			}
			public void SetGenExpBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyGenExp
			{
				this.genExp.SetBuilder(builder, this);
			}
			public MemberProxy<PyGenExp> GetGenExpSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.genExp);
			}
			protected override PyTailGenExp BuildImpl()
			{
				try
				{
					return PyEmit.Instance.TailGenExp(genExp.GetValue());
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}

		public PyTailGenExp Copy(PyNamedExpr namedExpr = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateTailGenExp(GenExp.Copy(namedExpr, forIfClauses, trackerTokenSource));
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateTailGenExp(ctx.Apply(GenExp));
		}
	}
}
