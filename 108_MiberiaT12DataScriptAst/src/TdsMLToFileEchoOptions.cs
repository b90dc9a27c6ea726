/*
 * Defines the node that wraps a required TdsMLToFile child with an optional TdsMLEchoOptions
 * child, along with its factory, serializer and builder. Only the ToFile child is checked for
 * null, through validating internal constructors; protected constructors skip that check. Copy and
 * Replace emit new nodes through TdsEmit. The Builder stores each child in a Member field that can
 * hold either a finished node or a nested builder, and offers getters, setters and slot proxies
 * for both children before assembling the result in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsMLToFileEchoOptions : TdsCompound
		, IMLoadAst
	{
		public readonly TdsMLToFile ToFile;

		/// <summary>
		/// Optional; its absence is valid and is not passed to MemberValidation.
		/// </summary>
		public readonly Option<TdsMLEchoOptions> EchoOptions;

		public const string NodeName = "MLToFileEchoOptions";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723739067775L;

		[ExcludeFromCodeCoverage]
		internal TdsMLToFileEchoOptions(TdsMLToFile toFile, Option<TdsMLEchoOptions> echoOptions)
			: this(MemberValidation(toFile) ? toFile : null, echoOptions, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsMLToFile toFile)
		{
			// ToFile is the single required member, so it is the only name this can report.
			string text = ((toFile == null) ? "ToFile" : null);
			if (text != null)
			{
				throw new ArgumentNullException(text, "TdsMLToFileEchoOptions must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Used by the serializer and skips validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLToFileEchoOptions(TdsMLToFile toFile, Option<TdsMLEchoOptions> echoOptions, int __filler)
			: base(0)
		{
			ToFile = toFile;
			EchoOptions = echoOptions;
		}

		[ExcludeFromCodeCoverage]
		internal TdsMLToFileEchoOptions(TdsMLToFile toFile, Option<TdsMLEchoOptions> echoOptions, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(toFile) ? toFile : null, echoOptions)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLToFileEchoOptions(ref LocationInfo locationInfo, TdsMLToFile toFile, Option<TdsMLEchoOptions> echoOptions)
			: base(ref locationInfo, false)
		{
			ToFile = toFile;
			EchoOptions = echoOptions;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLToFileEchoOptions(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLToFileEchoOptions(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLToFileEchoOptions(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLToFileEchoOptions(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.MLToFileEchoOptions;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the required child and slot 1 the optional one, matching SlotCount 2.
			return index switch
			{
				0 => slot.Fill(ToFile),
				1 => EchoOptions.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLToFileEchoOptions, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdsMLToFileEchoOptions Copy(TdsMLToFile toFile = null, Option<TdsMLEchoOptions>? echoOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null toFile keeps ToFile, and a null nullable Option keeps EchoOptions; an Option
			// that is present but empty replaces it, which is how a caller clears the echo
			// options.
			TdsMLToFileEchoOptions tdsMLToFileEchoOptions = TdsEmit.Instance.CreateMLToFileEchoOptions(toFile ?? ToFile, echoOptions ?? EchoOptions);
			TrackCopy(tdsMLToFileEchoOptions, trackerTokenSource);
			return tdsMLToFileEchoOptions;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, then a new node is emitted from the
			// results.
			return TdsEmit.Instance.CreateMLToFileEchoOptions(ctx.Apply(ToFile), ctx.Apply(EchoOptions));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLToFileEchoOptions, Builder>
		{
			protected override TdsMLToFileEchoOptions CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLToFileEchoOptions(ref location);
			}

			protected override TdsMLToFileEchoOptions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLToFileEchoOptions(text);
			}

			public override Builder CreateBuilder(TdsMLToFileEchoOptions node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMLToFileEchoOptions>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsMLToFileEchoOptions node, SerializerContext ctx)
			{
				// Child order here fixes the read order in CreateObject: the node first, then the
				// self-serializing Option.
				ctx.Write(node.ToFile);
				node.EchoOptions.Serialize(ctx);
			}

			protected override TdsMLToFileEchoOptions CreateObject(SerializerContext ctx)
			{
				return new TdsMLToFileEchoOptions((TdsMLToFile)ctx.Read(), Option<TdsMLEchoOptions>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLToFileEchoOptions>
		{
			/// <summary>
			/// Member fields can hold either a node value or a nested builder, both set through
			/// this builder so modification is tracked.
			/// </summary>
			private Member<TdsMLToFile> toFile;

			private Member<TdsMLEchoOptions> echoOptions;

			public Builder(TdsMLToFileEchoOptions origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// ToFile is always loaded from the origin, while echo options are loaded only
					// when present, leaving the field at its default otherwise.
					toFile.Value = origin.ToFile;
					if (origin.EchoOptions.HasValue)
					{
						echoOptions.Value = origin.EchoOptions.Value;
					}
				}
			}

			public override int TypeId => TdsConstants.MLToFileEchoOptions;

			public TdsMLToFile ToFile
			{
				get
				{
					return toFile.Value;
				}
				set
				{
					// Unlike the other builders in this namespace, null is refused here even when
					// an origin exists.
					toFile.SetValue(value ?? throw new ArgumentNullException("value", "ToFile value can't be null."), this);
				}
			}

			public TBuilder GetToFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsMLToFile where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets or makes a nested builder from the supplied factory, stored in the toFile
				// member through the ref.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsMLToFile, TNode, TBuilder>(factory, ref toFile);
			}

			public TdsMLToFile.Builder GetToFileBuilder()
			{
				// Convenience overload that uses TdsMLToFile's own factory, returning its Builder
				// type.
				return GetToFileBuilder(TdsMLToFile.Factory);
			}

			public void SetToFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLToFile
			{
				toFile.SetBuilder((IAstBuilder<TdsMLToFile>)builder, this);
			}

			public MemberProxy<TdsMLToFile> GetToFileSlot()
			{
				// The accessor returns the builder's toFile field by reference, so the proxy reads
				// and writes that field on this builder.
				return BaseBuilder.CreateMemberProxy(this, new BaseBuilder.MemberAccessor<TdsMLToFile, TdsMLToFileEchoOptions.Builder>(builder => ref builder.toFile));
			}

			public TdsMLEchoOptions EchoOptions
			{
				get
				{
					return echoOptions.Value;
				}
				set
				{
					// Accepts null, since the echo options child is optional.
					echoOptions.SetValue(value, this);
				}
			}

			public TBuilder GetEchoOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsMLEchoOptions where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsMLEchoOptions, TNode, TBuilder>(factory, ref echoOptions);
			}

			public TdsMLEchoOptions.Builder GetEchoOptionsBuilder()
			{
				return GetEchoOptionsBuilder(TdsMLEchoOptions.Factory);
			}

			public void SetEchoOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsMLEchoOptions
			{
				echoOptions.SetBuilder((IAstBuilder<TdsMLEchoOptions>)builder, this);
			}

			public MemberProxy<TdsMLEchoOptions> GetEchoOptionsSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, new BaseBuilder.MemberAccessor<TdsMLEchoOptions, TdsMLToFileEchoOptions.Builder>(builder => ref builder.echoOptions));
			}

			protected override TdsMLToFileEchoOptions BuildImpl()
			{
				if (base.Origin != null)
				{
					// A nested echo-options builder, if set, is built first; otherwise the stored
					// value is used, and either is wrapped with Option.New before copying.
					return base.Origin.Copy(toFile.GetValue(), Option.New(((IBuilder<TdsMLEchoOptions>)echoOptions.Builder)?.Build() ?? echoOptions.Value), CopyTrackerToken);
				}
				try
				{
					// Same selection for the echo options, without the Option wrapper; a missing
					// ToFile shows up as the ArgumentNullException caught below.
					return TdsEmit.Instance.MLToFileEchoOptions(toFile.GetValue(), ((IBuilder<TdsMLEchoOptions>)echoOptions.Builder)?.Build() ?? echoOptions.Value);
				}
				catch (ArgumentNullException ex)
				{
					// Converts the null-argument error into the base builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
