/*
 * Models one result binding of an SQL task in a DTSX tree: a required result-name literal plus an
 * optional variable-name literal. ReadFrom turns the two namespaced XML attributes into literals
 * and builds the node through DtsxEmit, and WriteTo writes them back out as one element. Copy,
 * Replace and the Builder also create new nodes through DtsxEmit instead of changing one, since
 * both fields are readonly. The nested Serializer writes and reads the same two children in a
 * fixed order, and GetSlot exposes them to tree traversal by index.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.Dtsx.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Dtsx.AST
{

    public class DtsxResultBinding : DtsxCompound
    {
		public readonly DtsxLiteral ResultName;
		public readonly Option<DtsxLiteral> DtsVariableName;

		public const string NodeName = "ResultBinding";

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which identifies this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723910362803L;

		public override void WriteTo(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement(NodeName);
			writer.WriteAttributeString("ResultName", Utils.SqlTask.NamespaceName, ResultName.Value.AsString());
			// IfSome runs the write only when the option holds a value, so an absent variable name
			// leaves the attribute out.
			this.DtsVariableName.IfSome(v => writer.WriteAttributeString("DtsVariableName", Utils.SqlTask.NamespaceName, v.Value.AsString()));
			writer.WriteEndElement();
		}

		public static DtsxResultBinding ReadFrom(XElement element)
		{
			// The null-conditional leaves the value null when the attribute is missing, and Let
			// turns a present attribute's text into a string literal.
			var resultName = element.Attribute(Utils.SqlTask + "ResultName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
			var dtsVariableName = element.Attribute(Utils.SqlTask + "DtsVariableName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
			return DtsxEmit.Instance.ResultBinding(resultName, dtsVariableName);
		}

		[ExcludeFromCodeCoverage]
		internal DtsxResultBinding(DtsxLiteral resultName, Option<DtsxLiteral> dtsVariableName)
			: this(MemberValidation(resultName) ? resultName : null, dtsVariableName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(DtsxLiteral resultName)
		{
			if (resultName is null)
			{
				throw new ArgumentNullException("ResultName", "DtsxResultBinding must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected DtsxResultBinding(DtsxLiteral resultName, Option<DtsxLiteral> dtsVariableName, int __filler)
			: base(0)
		{
			ResultName = resultName;
			DtsVariableName = dtsVariableName;
		}

		[ExcludeFromCodeCoverage]
		internal DtsxResultBinding(DtsxLiteral resultName, Option<DtsxLiteral> dtsVariableName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(resultName) ? resultName : null, dtsVariableName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DtsxResultBinding(ref LocationInfo locationInfo, DtsxLiteral resultName, Option<DtsxLiteral> dtsVariableName)
			: base(ref locationInfo, false)
		{
			ResultName = resultName;
			DtsVariableName = dtsVariableName;
		}

		[ExcludeFromCodeCoverage]
		protected DtsxResultBinding(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal DtsxResultBinding(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal DtsxResultBinding(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DtsxResultBinding(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => DtsxConstants.ResultBinding;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The indices must match SlotCount: 0 is the result name and 1 the optional variable
			// name, and any other index throws.
			if (index == 0)
			{
				return slot.Fill((ICompound)ResultName);
			}
			if (index == 1)
			{
				return DtsVariableName.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<DtsxResultBinding, Builder> Factory
		{
			// The factory is created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public DtsxResultBinding Copy(DtsxLiteral resultName = null, Option<DtsxLiteral>? dtsVariableName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current value; the nullable Option lets a caller pass an
			// empty option to drop the variable name, which is different from omitting the
			// argument.
			var copy = DtsxEmit.Instance.CreateResultBinding(resultName ?? ResultName, dtsVariableName.HasValue ? dtsVariableName.Value : DtsVariableName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child goes through the replacer context, and the results form a new node.
			return DtsxEmit.Instance.CreateResultBinding(ctx.Apply<DtsxLiteral>(ResultName), ctx.Apply<DtsxLiteral>(DtsVariableName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DtsxResultBinding, Builder>
		{
			protected override DtsxResultBinding CreateErrorNode(ref LocationInfo location)
			{
				return new DtsxResultBinding(ref location);
			}

			protected override DtsxResultBinding CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DtsxResultBinding(text);
			}

			public override Builder CreateBuilder(DtsxResultBinding node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<DtsxResultBinding>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(DtsxResultBinding node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The result name is written first and the option second; CreateObject must read
				// them back in the same order.
				ctx.Write<DtsxLiteral>(node.ResultName);
				node.DtsVariableName.Serialize(ctx);
			}

			protected override DtsxResultBinding CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new DtsxResultBinding((DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DtsxResultBinding>
		{
			private BaseBuilder.Member<DtsxLiteral> resultName;
			private BaseBuilder.Member<DtsxLiteral> dtsVariableName;

			public Builder(DtsxResultBinding origin = null)
				: base(origin)
			{
				// A builder made from an existing node starts with that node's values, and it
				// copies the variable name only when the option has one.
				if (origin is object)
				{
					resultName.Value = origin.ResultName;
					if (origin.DtsVariableName.HasValue)
					{
						dtsVariableName.Value = origin.DtsVariableName.Value;
					}
				}
			}

			public override int TypeId => DtsxConstants.ResultBinding;

			public DtsxLiteral ResultName
			{
				get { return resultName.Value; }
				// The result name is required, so null is rejected here instead of at build time.
				set { resultName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ResultName value can't be null."), this); }
			}

			public TBuilder GetResultNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref resultName);
			}

			public void SetResultNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				resultName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
			}

			public MemberProxy<DtsxLiteral> GetResultNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.resultName);
			}

			public DtsxLiteral DtsVariableName
			{
				get { return dtsVariableName.Value; }
				set { dtsVariableName.SetValue(value, this); }
			}

			public TBuilder GetDtsVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DtsxLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dtsVariableName);
			}

			public void SetDtsVariableNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : DtsxLiteral
			{
				dtsVariableName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
			}

			public MemberProxy<DtsxLiteral> GetDtsVariableNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.dtsVariableName);
			}

			protected override DtsxResultBinding BuildImpl()
			{
				// A child builder, if one was set, takes precedence over the stored value.
				var builtDtsVariableName = ((IBuilder<DtsxLiteral>)dtsVariableName.Builder)?.Build() ?? dtsVariableName.Value;
				if (Origin is object)
				{
					// With an origin, the result is a copy of that node that carries the builder's
					// values and its copy tracker token.
					return Origin.Copy(resultName.GetValue(), Option.New<DtsxLiteral>(builtDtsVariableName), CopyTrackerToken);
				}
				try
				{
					return DtsxEmit.Instance.ResultBinding(resultName.GetValue(), builtDtsVariableName);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException here, such as when no result name was set, becomes
					// the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}

    }
}
