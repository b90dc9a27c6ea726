using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SC = System.Collections;

namespace Miberia.Python.AST
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CompoundNodesGenerator", "")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PyTestArguments
		: PyCompound
	{
#region Children Metadata
		/// <summary>Slot for member Arguments.</summary>
		public readonly PyArguments Arguments;
		/// <summary>Slot for member Rpar.</summary>
		public readonly PyPunctuator Rpar;
#endregion
		public const string NodeName = "TestArguments";
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyTestArguments(PyArguments arguments, PyPunctuator rpar): this(MemberValidation(arguments, rpar) ? arguments : null, rpar, 0)
		{
		}
		private static bool MemberValidation(PyArguments arguments, PyPunctuator rpar)
		{
			string errArg1 = (arguments == null) ? "Arguments" : (rpar == null) ? "Rpar" : null;
			if (errArg1 != null)
				throw new ArgumentNullException(errArg1, "PyTestArguments must not contain null members.");
			return true;
		}
		protected PyTestArguments(PyArguments arguments, PyPunctuator rpar, int __filler)
			: base(0)
		{
			Arguments = arguments;
			Rpar = rpar;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyTestArguments(PyArguments arguments, PyPunctuator rpar, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(arguments, rpar) ? arguments : null, rpar)
		{
		}
		protected PyTestArguments(ref LocationInfo locationInfo, PyArguments arguments, PyPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Arguments = arguments;
			Rpar = rpar;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyTestArguments(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		protected internal PyTestArguments(Sequence<PlainAtom> text) : base(text)
		{ }

		protected internal PyTestArguments(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ }
		protected PyTestArguments(PlainAtom node) : base(node)
		{ }
#region Serialization
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTestArguments>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(PyTestArguments node, SerializerContext ctx)
			{
				ctx.Write(node.Arguments);
				ctx.Write(node.Rpar);
			}
			protected override PyTestArguments CreateObject(SerializerContext ctx)
			{
				PyTestArguments result = new PyTestArguments((PyArguments)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
				return result;
			}
		}
#endregion Serialization
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.TestArguments; }
		}
		const long uniqueKey = 637837989935704033L;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Arguments);
			else if (index == 1)
				return slot.Fill(Rpar);
			else
				throw new System.ArgumentException("Index out of bounds");
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get {  return 2; }
		}
		private static NodeFactory factory;
		///	<summary>Singleton object for creating nodes of type PyTestArguments.</summary>
		public static Factory<PyTestArguments, PyTestArguments.Builder> Factory
		{
			get { return factory ?? (factory = new PyTestArguments.NodeFactory()); }
		}

		private class NodeFactory : Factory<PyTestArguments, PyTestArguments.Builder>
		{
			protected override PyTestArguments CreateErrorNode(ref LocationInfo location)
			{
				return new PyTestArguments(ref location);
			}
			protected override PyTestArguments CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyTestArguments(text);
			}
			public override PyTestArguments.Builder CreateBuilder(PyTestArguments node)
			{
				return new PyTestArguments.Builder(node);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		public class Builder : CompoundBuilder<PyTestArguments>
		{
			private BaseBuilder.Member<PyArguments> arguments = default;
			public Builder(PyTestArguments origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.arguments.Value = origin.Arguments;
				}
			}
			public override int TypeId
			{
				get { return PyConstants.TestArguments; }
			}
			public PyArguments Arguments
			{
				get { return arguments.Value; }
				set { arguments.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Arguments value can't be null."), this);  }
			}

			public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyArguments where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.arguments);
			}
			public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyArguments
			{
				this.arguments.SetBuilder(builder, this);
			}
			public MemberProxy<PyArguments> GetArgumentsSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.arguments);
			}
			protected override PyTestArguments BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(arguments.GetValue(), CopyTrackerToken);
				else
				{
					try
					{
						return PyEmit.Instance.TestArguments(arguments.GetValue(), this.Comments);
					}
					catch (ArgumentNullException e)
					{
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}

		public PyTestArguments Copy(PyArguments arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateTestArguments(arguments ?? Arguments, Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateTestArguments(ctx.Apply(Arguments), ctx.Apply(Rpar));
		}
	}
}
