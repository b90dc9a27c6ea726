/*
 * An immutable tree node holding a function-name literal, a DsqInstName literal and two ordered
 * sequences of parameter nodes, along with the code to build, copy, serialize and round-trip it
 * through XML. The internal constructors run MemberValidation first, so a null member is rejected
 * before any field is set. The error constructors leave every member unset. ReadFrom turns a
 * SAPFUNCTIONINSTANCE element into a node through InfPcEmit, and WriteTo writes that element shape
 * back. The nested Builder gathers members, optionally starting from an existing node, and
 * BuildImpl either copies that origin or creates a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcSapFunctionInstance : InfPcCompound
	{
		/// <summary>
		/// All four members are readonly, so Copy, Replace and Builder change a node by producing a
		/// new instance rather than editing this one.
		/// </summary>
		public readonly InfPcLiteral FunctionName;
		public readonly InfPcLiteral DsqInstName;
		public readonly Sequence<InfPcSapFuncInstanceParam> SapFuncInstanceParams;
		public readonly Sequence<InfPcSapTableInstanceParam> SapTableInstanceParams;
		public const string NodeName = "SapFunctionInstance";
		/// <summary>
		/// The unused int parameter only separates this overload from the validating one with the
		/// same four members. Serializer.CreateObject calls this one, so deserialized values skip
		/// MemberValidation.
		/// </summary>
		protected InfPcSapFunctionInstance(InfPcLiteral functionName, InfPcLiteral dsqInstName, Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams, Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams, int __filler) : base(0)
		{
			FunctionName = functionName;
			DsqInstName = dsqInstName;
			SapFuncInstanceParams = sapFuncInstanceParams;
			SapTableInstanceParams = sapTableInstanceParams;
		}
		/// <summary>
		/// MemberValidation runs inside the constructor-initializer arguments, before the base
		/// constructor, so a null member throws before any state exists. It only returns true, so
		/// the ternary always passes functionName through unchanged.
		/// </summary>
		internal InfPcSapFunctionInstance(InfPcLiteral functionName, InfPcLiteral dsqInstName, Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams, Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams) : this(MemberValidation(functionName, dsqInstName, sapFuncInstanceParams, sapTableInstanceParams) ? functionName : null, dsqInstName, sapFuncInstanceParams, sapTableInstanceParams, 0)
		{
		}
		private static bool MemberValidation(InfPcLiteral functionName, InfPcLiteral dsqInstName, Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams, Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams)
		{
			// The members are checked in declaration order and only the first null is reported.
			// For example, if dsqInstName and sapFuncInstanceParams are both null, ParamName is
			// "DsqInstName".
			string __member = (functionName == null ? "FunctionName" : (dsqInstName == null ? "DsqInstName" : (sapFuncInstanceParams == null ? "SapFuncInstanceParams" : (sapTableInstanceParams == null ? "SapTableInstanceParams" : null))));
			if (__member != null)
				throw new ArgumentNullException(__member, "InfPcSapFunctionInstance must not contain null members.");
			return true;
		}
		/// <summary>
		/// This is the same validation as the location-free overload, but the source location is
		/// passed on and the base is told the node is not an error.
		/// </summary>
		internal InfPcSapFunctionInstance(InfPcLiteral functionName, InfPcLiteral dsqInstName, Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams, Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(functionName, dsqInstName, sapFuncInstanceParams, sapTableInstanceParams) ? functionName : null, dsqInstName, sapFuncInstanceParams, sapTableInstanceParams)
		{
		}
		protected InfPcSapFunctionInstance(ref LocationInfo locationInfo, InfPcLiteral functionName, InfPcLiteral dsqInstName, Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams, Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams) : base(ref locationInfo, false)
		{
			FunctionName = functionName;
			DsqInstName = dsqInstName;
			SapFuncInstanceParams = sapFuncInstanceParams;
			SapTableInstanceParams = sapTableInstanceParams;
		}
		/// <summary>
		/// The error-node constructors assign no members, so FunctionName and the sequences stay
		/// null on these instances.
		/// </summary>
		protected InfPcSapFunctionInstance(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		protected internal InfPcSapFunctionInstance(Sequence<PlainAtom> text) : base(text)
		{
		}
		protected internal InfPcSapFunctionInstance(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		protected InfPcSapFunctionInstance(PlainAtom node) : base(node)
		{
		}
		protected override int AstType => InfPcConstants.SapFunctionInstance;
		/// <summary>
		/// Indexes 0 to 3 map to the four members in declaration order, which matches SlotCount.
		/// The sequence members fill the slot themselves, and any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(FunctionName);
				case 1: return slot.Fill(DsqInstName);
				case 2: return SapFuncInstanceParams.Fill(ref slot);
				case 3: return SapTableInstanceParams.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		protected override int SlotCount => 4;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcSapFunctionInstance, Builder>
		{
			protected override InfPcSapFunctionInstance CreateErrorNode(ref LocationInfo location) => new InfPcSapFunctionInstance(ref location);

			protected override InfPcSapFunctionInstance CreateErrorNode(Sequence<PlainAtom> text) => new InfPcSapFunctionInstance(text);

			public override Builder CreateBuilder(InfPcSapFunctionInstance node) => new Builder(node);
		}
		private static NodeFactory factory;
		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		public static Factory<InfPcSapFunctionInstance, Builder> Factory => factory ?? (factory = new NodeFactory());
#pragma warning disable
		private const long uniqueKey = 639276723730957101;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage, System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfPcSapFunctionInstance>
		{
			public override long Key => InfPcSapFunctionInstance.uniqueKey;

			/// <summary>
			/// The write order (two literals, then function params, then table params) must match
			/// the read order in CreateObject. Reordering either side would misread the stream.
			/// </summary>
			protected override void WriteChildren(InfPcSapFunctionInstance node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.FunctionName);
				ctx.Write(node.DsqInstName);
				node.SapFuncInstanceParams.Serialize(ctx);
				node.SapTableInstanceParams.Serialize(ctx);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the four reads happen in the same order as
			/// the writes in WriteChildren.
			/// </summary>
			protected override InfPcSapFunctionInstance CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new InfPcSapFunctionInstance((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Sequence<InfPcSapFuncInstanceParam>.Read(ctx), Sequence<InfPcSapTableInstanceParam>.Read(ctx), 0);
		}
		/// <summary>
		/// A null argument means "keep this node's value", so Copy cannot set a member to null. The
		/// new node is built through InfPcEmit, and TrackCopy then links it to this node using the
		/// optional token source.
		/// </summary>
		public InfPcSapFunctionInstance Copy(InfPcLiteral functionName = null, InfPcLiteral dsqInstName = null, Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams = null, Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			InfPcSapFunctionInstance instance = InfPcEmit.Instance.CreateSapFunctionInstance(functionName ?? FunctionName, dsqInstName ?? DsqInstName, sapFuncInstanceParams ?? SapFuncInstanceParams, sapTableInstanceParams ?? SapTableInstanceParams);
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}

		/// <summary>
		/// Each member is passed through ctx.Apply, and the results are rebuilt into a new node.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) => InfPcEmit.Instance.CreateSapFunctionInstance(ctx.Apply(FunctionName), ctx.Apply(DsqInstName), ctx.Apply(SapFuncInstanceParams), ctx.Apply(SapTableInstanceParams));
		/// <summary>
		/// The reader must be positioned on the SAPFUNCTIONINSTANCE start element. On return it has
		/// moved past that element's end.
		/// </summary>
		public static InfPcSapFunctionInstance ReadFrom(System.Xml.XmlReader reader)
		{
			InfPcLiteral functionName = null;
			InfPcLiteral dsqInstName = null;
			for (int i = 0; i < reader.AttributeCount; i++)
			{
				reader.MoveToAttribute(i);
				// Each attribute value is converted to a literal before its name is checked. A
				// missing attribute leaves its local null.
				InfPcLiteral __read = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
					case "FUNCTIONNAME":
						functionName = __read;
						break;
					case "DSQINSTNAME":
						dsqInstName = __read;
						break;
					// Any attribute other than FUNCTIONNAME or DSQINSTNAME aborts parsing.
					default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			reader.MoveToElement();
			// For a self-closing element, the reader steps past it and both sequences are passed
			// as null instead of empty.
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return InfPcEmit.Instance.SapFunctionInstance(functionName, dsqInstName, null, null);
			}

			reader.Read();
			List<InfPcSapFuncInstanceParam> sapFuncInstanceParams_list = new List<InfPcSapFuncInstanceParam>();
			List<InfPcSapTableInstanceParam> sapTableInstanceParams_list = new List<InfPcSapTableInstanceParam>();
			// Text, whitespace and other non-element nodes are skipped. Each child ReadFrom must
			// leave the reader after its own element, so the loop continues without calling Read.
			// The two child kinds may be interleaved, and each list keeps its own document order.
			while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
			{
				if (reader.NodeType != System.Xml.XmlNodeType.Element)
				{
					reader.Read();
					continue;
				}

				switch (reader.Name)
				{
					case "SAPFUNCINSTANCEPARAM":
						sapFuncInstanceParams_list.Add(InfPcSapFuncInstanceParam.ReadFrom(reader));
						continue;
					case "SAPTABLEINSTANCEPARAM":
						sapTableInstanceParams_list.Add(InfPcSapTableInstanceParam.ReadFrom(reader));
						continue;
					default: throw new InvalidOperationException("Unexpected element " + reader.Name);
				}
			}

			Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams = sapFuncInstanceParams_list.ToArray();
			Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams = sapTableInstanceParams_list.ToArray();
			// This consumes the parent's end tag so the caller resumes after this element.
			reader.Read();
			return InfPcEmit.Instance.SapFunctionInstance(functionName, dsqInstName, sapFuncInstanceParams, sapTableInstanceParams);
		}
		/// <summary>
		/// All function params are written before all table params. Input that interleaved the two
		/// kinds therefore comes back grouped by kind.
		/// </summary>
		public override void WriteTo(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("SAPFUNCTIONINSTANCE");
			writer.WriteAttributeString("FUNCTIONNAME", this.FunctionName.Value.AsString());
			writer.WriteAttributeString("DSQINSTNAME", this.DsqInstName.Value.AsString());
			foreach (InfPcSapFuncInstanceParam element in this.SapFuncInstanceParams)
			{
				element.WriteTo(writer);
			}

			foreach (InfPcSapTableInstanceParam element in this.SapTableInstanceParams)
			{
				element.WriteTo(writer);
			}

			writer.WriteEndElement();
		}

#pragma warning restore

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcSapFunctionInstance>
		{
			/// <summary>
			/// Each Member wrapper holds either a value or a nested builder. GetValue in BuildImpl
			/// resolves whichever is set.
			/// </summary>
			private Member<InfPcLiteral> functionName;
			private Member<InfPcLiteral> dsqInstName;
			private Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams;
			private SequenceBuilder<InfPcSapFuncInstanceParam> sapFuncInstanceParamsBuilder;
			private Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams;
			private SequenceBuilder<InfPcSapTableInstanceParam> sapTableInstanceParamsBuilder;

			/// <summary>
			/// Without an origin every member starts unset, and BuildImpl reports whichever one is
			/// still missing.
			/// </summary>
			public Builder(InfPcSapFunctionInstance origin = null) : base(origin)
			{
				if (origin is null)
					return;
				functionName.Value = origin.FunctionName;
				dsqInstName.Value = origin.DsqInstName;
				sapFuncInstanceParams = origin.SapFuncInstanceParams;
				sapTableInstanceParams = origin.SapTableInstanceParams;
			}

			public override int TypeId => InfPcConstants.SapFunctionInstance;
			public InfPcLiteral FunctionName
			{
				get { return functionName.Value; }
				set
				{
					// A null value is rejected here rather than surfacing later as a missing
					// member at build time.
					functionName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FunctionName value can't be null."), this);
				}
			}

			public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
										where TNode : InfPcLiteral
										where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref functionName);
			}

			public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				functionName.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetFunctionNameSlot()
			{
				// The lambda returns the field by reference, so edits through the proxy land in
				// this builder's own slot.
				return CreateMemberProxy(this, x => ref x.functionName);
			}

			public InfPcLiteral DsqInstName
			{
				get { return dsqInstName.Value; }
				set
				{
					dsqInstName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DsqInstName value can't be null."), this);
				}
			}

			public TBuilder GetDsqInstNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
										where TNode : InfPcLiteral
										where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dsqInstName);
			}

			public void SetDsqInstNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				dsqInstName.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetDsqInstNameSlot()
			{
				return CreateMemberProxy(this, x => ref x.dsqInstName);
			}

			/// <summary>
			/// The sequence builder is created lazily from the current sequence. BuildImpl prefers
			/// its output over the plain field.
			/// </summary>
			public SequenceBuilder<InfPcSapFuncInstanceParam> SapFuncInstanceParamsBuilder => sapFuncInstanceParamsBuilder ?? (sapFuncInstanceParamsBuilder = CreateSequenceBuilder(sapFuncInstanceParams));
			public Sequence<InfPcSapFuncInstanceParam> SapFuncInstanceParams
			{
				get { return sapFuncInstanceParams; }
				set
				{
					sapFuncInstanceParams = value;
					SetModified();
					// Clearing the cached builder keeps edits made against the old sequence from
					// overriding the newly assigned one.
					sapFuncInstanceParamsBuilder = null;
				}
			}

			public SequenceBuilder<InfPcSapTableInstanceParam> SapTableInstanceParamsBuilder => sapTableInstanceParamsBuilder ?? (sapTableInstanceParamsBuilder = CreateSequenceBuilder(sapTableInstanceParams));
			public Sequence<InfPcSapTableInstanceParam> SapTableInstanceParams
			{
				get { return sapTableInstanceParams; }
				set
				{
					sapTableInstanceParams = value;
					SetModified();
					sapTableInstanceParamsBuilder = null;
				}
			}

			protected override InfPcSapFunctionInstance BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, Copy falls back to the origin's value for any member that is
					// still null.
					return Origin.Copy(functionName.GetValue(), dsqInstName.GetValue(), sapFuncInstanceParamsBuilder?.Build() ?? sapFuncInstanceParams, sapTableInstanceParamsBuilder?.Build() ?? sapTableInstanceParams, CopyTrackerToken);
				}
				try
				{
					return InfPcEmit.Instance.SapFunctionInstance(functionName.GetValue(), dsqInstName.GetValue(), sapFuncInstanceParamsBuilder?.Build() ?? sapFuncInstanceParams, sapTableInstanceParamsBuilder?.Build() ?? sapTableInstanceParams);
				}
				catch (ArgumentNullException e)
				{
					// Without an origin, a null member surfaces as ArgumentNullException from node
					// creation and is turned into the builder's missing-member error.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
