using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
#pragma warning disable 108
namespace Snowflake.SnowConvert.Scala.AST {
// <ast> group="SclExpressions" children="SclBindings:Bindings, SclOperator:RightArrow, SclBlock:Block" export-factory="yes" export-serializer="yes"
public class SclResultExprBlockBindings: SclResultExprBlock {
	/* 637666250970191438L */
	[First]
	public readonly SclBindings Bindings; // node-type=SclNode
	public const string NodeName = "ResultExprBlockBindings";
	private const long uniqueKey = 637666250970191438L;

	/* instance constructor */
	// <constructor>
	[ExcludeFromCodeCoverage]
	internal SclResultExprBlockBindings(SclBindings bindings, SclOperator rightArrow, SclBlock block)
		: this(
			MemberValidation(bindings,rightArrow,block) ? 
			bindings : 
			null , rightArrow, block, 0
		) { }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SclBindings bindings,SclOperator rightArrow,SclBlock block) {
		var property = 
		bindings == null ? "Bindings" :
		rightArrow == null ? "RightArrow" :
		block == null ? "Block" :
		null;
		if (property != null) {
			throw new System.ArgumentNullException(property, "SclResultExprBlockBindings must not contain null members.");
		}
		return true;
	}

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockBindings(SclBindings bindings, SclOperator rightArrow, SclBlock block, int __filler)
		: base(
			rightArrow, block, 0
		) {
		Bindings = bindings;
	}

	[ExcludeFromCodeCoverage]
	internal SclResultExprBlockBindings(SclBindings bindings, SclOperator rightArrow, SclBlock block, ref LocationInfo locationInfo)
		: this(ref locationInfo, 
			MemberValidation(bindings,rightArrow,block) ? 
			bindings : 
			null , rightArrow, block) { }

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockBindings(ref LocationInfo locationInfo, SclBindings bindings, SclOperator rightArrow, SclBlock block)
		: base(
			ref locationInfo, rightArrow, block
		) {
		Bindings = bindings;
	}

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockBindings(ref LocationInfo locationInfo, bool isError)
		: base(
			ref locationInfo, isError
		) { }

	[ExcludeFromCodeCoverage]
	protected internal SclResultExprBlockBindings(Sequence<PlainAtom> text)
		: base(
			text
		) { }

	[ExcludeFromCodeCoverage]
	protected internal SclResultExprBlockBindings(ref LocationInfo locationInfo)
		: base(
			ref locationInfo, true
		) { }

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockBindings(PlainAtom node)
		: base(
			node
		) { }
	// </constructor>

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.ResultExprBlockBindings; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		switch (index) {
		case 0: return slot.Fill((ICompound)Bindings);
		case 1: return slot.Fill((Atom)RightArrow);
		case 2: return slot.Fill((ICompound)Block);
		default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 3; } }

	static Factory153 factory;
	[ExcludeFromCodeCoverage]
	public static Factory<SclResultExprBlockBindings, Builder> Factory { get { return factory ?? (factory = new Factory153()); } }

	[ExcludeFromCodeCoverage]
	protected override SclResultExprBlock CopyResultExprBlock(SclBlock block, ICopyTrackerTokenSource trackerTokenSource) {
		return Copy(block: block, trackerTokenSource: trackerTokenSource);
	}

	[ExcludeFromCodeCoverage]
	public SclResultExprBlockBindings Copy(SclBindings bindings = null,SclBlock block = null,ICopyTrackerTokenSource trackerTokenSource = null) {
		var result = SclEmit.Instance.CreateResultExprBlockBindings(bindings != null ? bindings : Bindings, RightArrow, block != null ? block : Block);
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		return SclEmit.Instance.CreateResultExprBlockBindings(ctx.Apply<SclBindings>(Bindings), ctx.Apply<SclOperator>(RightArrow), ctx.Apply<SclBlock>(Block));
	}
	[ExcludeFromCodeCoverage]
	class Factory153: Factory<SclResultExprBlockBindings, Builder> {
		protected override SclResultExprBlockBindings CreateErrorNode(ref LocationInfo location) {
			return new SclResultExprBlockBindings(ref location);
		}

		protected override SclResultExprBlockBindings CreateErrorNode(Sequence<PlainAtom> text) {
			return new SclResultExprBlockBindings(text);
		}

		public override Builder CreateBuilder(SclResultExprBlockBindings node) {
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<SclResultExprBlockBindings> {
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(SclResultExprBlockBindings node, SerializerContext ctx) {
			ctx.Write<SclBindings>(node.Bindings);
			ctx.Write<SclOperator>(node.RightArrow);
			ctx.Write<SclBlock>(node.Block);
		}

		protected override SclResultExprBlockBindings CreateObject(SerializerContext ctx) {
			return new SclResultExprBlockBindings(
				(SclBindings)ctx.Read(), (SclOperator)ctx.Read(), (SclBlock)ctx.Read(), 0
			);
		}
	}
	// <builder>
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<SclResultExprBlockBindings> {
		BaseBuilder.Member<SclBindings> bindings;
		BaseBuilder.Member<SclBlock> block;

		public Builder(SclResultExprBlockBindings origin = null) : base(origin) {
			if (origin != null) {
				this.bindings.Value = origin.Bindings;
				this.block.Value = origin.Block;
			}
		}

		public override int TypeId {
			get { return SclConstants.ResultExprBlockBindings; }
		}

		/* user-type=SclNode, field=Bindings */
		public SclBindings Bindings {
			get { return bindings.Value; }
			set { bindings.SetValue( value ?? throw new ArgumentNullException( "value", "Bindings value can't be null." ), this); }
		}
		/* <gen kind="MemberGettersAndSetters"> */
		public TBuilder GetBindingsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode: SclBindings where TBuilder: BaseBuilder,IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclBindings, TNode, TBuilder>(factory, ref bindings); }
		public SclBindings.Builder GetBindingsBuilder() { return GetBindingsBuilder(SclBindings.Factory); }
		public void SetBindingsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SclBindings { bindings.SetBuilder(builder, this); }
		public MemberProxy<SclBindings> GetBindingsSlot() { return CreateMemberProxy<Builder, SclBindings>(this, m => ref m.bindings); }
		/* </gen> */


		/* user-type=SclNode, field=Block */
		public SclBlock Block {
			get { return block.Value; }
			set { block.SetValue( value ?? throw new ArgumentNullException( "value", "Block value can't be null." ), this); }
		}
		/* <gen kind="MemberGettersAndSetters"> */
		public TBuilder GetBlockBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode: SclBlock where TBuilder: BaseBuilder,IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclBlock, TNode, TBuilder>(factory, ref block); }
		public SclBlock.Builder GetBlockBuilder() { return GetBlockBuilder(SclBlock.Factory); }
		public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SclBlock { block.SetBuilder(builder, this); }
		public MemberProxy<SclBlock> GetBlockSlot() { return CreateMemberProxy<Builder, SclBlock>(this, m => ref m.block); }
		/* </gen> */

		protected override SclResultExprBlockBindings BuildImpl() {
			if (Origin != null) {
				return Origin.Copy(
					bindings: bindings.Builder != null ? bindings.Builder.Build() : bindings.Value,
					block: block.Builder != null ? block.Builder.Build() : block.Value,
					trackerTokenSource: CopyTrackerToken);
			} else {
				try {
					return SclEmit.Instance.ResultExprBlockBindings(
						bindings: bindings.Builder != null ? bindings.Builder.Build() : bindings.Value,
						block: block.Builder != null ? block.Builder.Build() : block.Value,
						comments: Comments);
				} catch (ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
	// </builder>
}
// <gen kind="AstTail">

// <ast> group="SclExpressions" children="SclPunctuator:Colon, SclCompoundType:CompoundType, SclOperator:RightArrow, SclBlock:Block" abstract="true"
public abstract class SclResultExprBlockCompoundType: SclResultExprBlock {
	/* 637666250970624193L */
	[First]
	public readonly SclPunctuator Colon; // node-type=SclNode
	[After("Colon")]
	public readonly SclCompoundType CompoundType; // node-type=SclNode
	public const string NodeName = "ResultExprBlockCompoundType";

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockCompoundType(SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block, int __filler)
		: base(
			rightArrow, block, 0
		) {
		Colon = colon;
		CompoundType = compoundType;
	}

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockCompoundType(ref LocationInfo locationInfo, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block)
		: base(
			ref locationInfo, rightArrow, block
		) {
		Colon = colon;
		CompoundType = compoundType;
	}

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockCompoundType(ref LocationInfo locationInfo, bool isError)
		: base(
			ref locationInfo, isError
		) { }

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockCompoundType(Sequence<PlainAtom> text)
		: base(
			text
		) { }

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockCompoundType(ref LocationInfo locationInfo)
		: base(
			ref locationInfo, true
		) { }

	[ExcludeFromCodeCoverage]
	protected SclResultExprBlockCompoundType(PlainAtom node)
		: base(
			node
		) { }

	[ExcludeFromCodeCoverage]
	protected abstract SclResultExprBlockCompoundType CopyResultExprBlockCompoundType(SclCompoundType compoundType,SclBlock block,ICopyTrackerTokenSource trackerTokenSource);

	[ExcludeFromCodeCoverage]
	public SclResultExprBlockCompoundType Copy(SclCompoundType compoundType = null,SclBlock block = null,ICopyTrackerTokenSource trackerTokenSource = null) {
		return CopyResultExprBlockCompoundType(compoundType: compoundType,block: block,trackerTokenSource: trackerTokenSource);
	}
}
// </gen>
}
#pragma warning restore 108
