/*
 * Models a `new` expression that carries a class template, extending the keyword-only node with a
 * second child in slot 1. The internal constructors check both children for null, then chain to
 * protected constructors that pass the keyword up to the base and store the template here. Copy,
 * Replace and the Builder create new nodes through SclEmit.Instance. The CopySingleExprNew
 * override sends copies made through the base type to this class's Copy. The Builder keeps the
 * template in a Member that can be given a node or a nested builder, and BuildImpl reads it when
 * the node is built.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
	/// <summary>Class representing productions of type SclSingleExprNewClassTemplate.</summary>
	public class SclSingleExprNewClassTemplate : SclSingleExprNew
	{
		/// <summary>
		/// Template child exposed as slot 1; readonly like New, so any change goes through Copy or
		/// Replace.
		/// </summary>
		public readonly SclClassTemplate ClassTemplate;
		/// <summary>
		/// `new` hides the base constant, so each node type carries its own name.
		/// </summary>
		public new const string NodeName = "SingleExprNewClassTemplate";
		private static Factory176 factory;
		private const long uniqueKey = 637673034142467626L;
		
		/// <summary>Initializes a new instance of SclSingleExprNewClassTemplate.</summary>
		[ExcludeFromCodeCoverage()]
		internal SclSingleExprNewClassTemplate(
			SclKeyword @new,
			SclClassTemplate classTemplate)
			: this(
			MemberValidation(@new, classTemplate) ? @new : default,
			classTemplate,
			default)
		{ }
		
		/// <summary>
		/// Checks the keyword before the template, so the exception names the first null member;
		/// for example, a present keyword with a null template names ClassTemplate.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(
			SclKeyword @new,
			SclClassTemplate classTemplate)
		{
			var memberName =
				@new is null ? nameof(New) :
				classTemplate is null ? nameof(ClassTemplate) :
				null
			;
			if ((memberName is not null))
			{
				throw new ArgumentNullException(memberName, "SclSingleExprNewClassTemplate must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Passes default as the base filler, reaching the base constructor that stores New without
		/// validation; the Serializer uses this overload, so reads skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SclSingleExprNewClassTemplate(
			SclKeyword @new,
			SclClassTemplate classTemplate,
			int __filler)
			: base(@new, default)
		{
			this.ClassTemplate = classTemplate;
		}
		
		[ExcludeFromCodeCoverage()]
		internal SclSingleExprNewClassTemplate(
			SclKeyword @new,
			SclClassTemplate classTemplate,
			ref LocationInfo locationInfo)
			: this(
			ref locationInfo,
			MemberValidation(@new, classTemplate) ? @new : default,
			classTemplate)
		{ }
		
		/// <summary>
		/// Location-aware path: the keyword goes to the base constructor that marks the node as not
		/// an error, and the template is stored here.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SclSingleExprNewClassTemplate(
			ref LocationInfo locationInfo,
			SclKeyword @new,
			SclClassTemplate classTemplate)
			: base(ref locationInfo, @new)
		{
			this.ClassTemplate = classTemplate;
		}
		
		[ExcludeFromCodeCoverage()]
		protected SclSingleExprNewClassTemplate(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected internal SclSingleExprNewClassTemplate(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected internal SclSingleExprNewClassTemplate(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected SclSingleExprNewClassTemplate(PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType => SclConstants.SingleExprNewClassTemplate;
		
		/// <summary>
		/// Slots follow declaration order, keyword at 0 and template at 1; SlotCount below must
		/// stay in step with these cases.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.New);
			case 1: return slot.Fill(this.ClassTemplate);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int SlotCount => 2;
		
		[ExcludeFromCodeCoverage()]
		public static new Factory<SclSingleExprNewClassTemplate, Builder> Factory => factory ?? (factory = new Factory176());
		
		/// <summary>
		/// Makes Copy called on a SclSingleExprNew reference return a class-template copy with both
		/// children kept.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override SclSingleExprNew CopySingleExprNew(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(trackerTokenSource: trackerTokenSource);
		}
		
		/// <summary>Gets a copy of this node. Additional members can be initialized if provided as optional arguments.</summary>
		[ExcludeFromCodeCoverage()]
		public SclSingleExprNewClassTemplate Copy(SclClassTemplate classTemplate = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// A null template argument keeps the current template, so Copy() duplicates the node
			// and Copy(t) swaps only the template; the keyword always comes from this node.
			var copy = SclEmit.Instance.CreateSingleExprNewClassTemplate(this.New, classTemplate ?? this.ClassTemplate);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the context to both children and builds a new node from the results.
			return SclEmit.Instance.CreateSingleExprNewClassTemplate(ctx.Apply(this.New), ctx.Apply(this.ClassTemplate));
		}
		
		/// <summary>Provides a factory for instances of SclSingleExprNewClassTemplate.</summary>
		[ExcludeFromCodeCoverage()]
		private class Factory176 : Factory<SclSingleExprNewClassTemplate, Builder>
		{
			protected override SclSingleExprNewClassTemplate CreateErrorNode(ref LocationInfo location)
			{
				return new SclSingleExprNewClassTemplate(ref location);
			}
			
			protected override SclSingleExprNewClassTemplate CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclSingleExprNewClassTemplate(text);
			}
			
			public override Builder CreateBuilder(SclSingleExprNewClassTemplate node)
			{
				return new Builder(node);
			}
			
		}
		
		[ExcludeFromCodeCoverage()][Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<SclSingleExprNewClassTemplate>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(SclSingleExprNewClassTemplate node, SerializerContext ctx)
			{
				// Writes the keyword, then the template; CreateObject reads them back in the same
				// order, so the two methods must change together.
				ctx.Write(node.New);
				ctx.Write(node.ClassTemplate);
			}
			
			protected override SclSingleExprNewClassTemplate CreateObject(SerializerContext ctx)
			{
				return new SclSingleExprNewClassTemplate((SclKeyword)ctx.Read(), (SclClassTemplate)ctx.Read(), 0);
			}
			
		}
		
		/// <summary>Provides a builder for instances of SclSingleExprNewClassTemplate.</summary>
		[ExcludeFromCodeCoverage()]
		public new class Builder : CompoundBuilder<SclSingleExprNewClassTemplate>
		{
			/// <summary>
			/// Holds the template as a node or a nested builder; the constructor fills it from the
			/// origin so that edits start from the existing value.
			/// </summary>
			private Member<SclClassTemplate> classTemplate;
			
			public Builder(SclSingleExprNewClassTemplate origin = default)
				: base(origin)
			{
				if ((origin is not null))
				{
					this.classTemplate.Value = origin.ClassTemplate;
				}
			}
			
			public override int TypeId => SclConstants.SingleExprNewClassTemplate;
			
			public SclClassTemplate ClassTemplate
			{
				get { return this.classTemplate.Value; }
				// Null is refused at assignment time; the value is stored through SetValue with
				// this builder passed along.
				set { this.classTemplate.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ClassTemplate value can't be null."), this); }
			}
			
			public TBuilder GetClassTemplateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SclClassTemplate
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Delegates to the shared builder logic, which works on the field by ref, so a
				// nested builder obtained here lives in this builder's own storage.
				return ((IBaseBuilder)this).GetBuilder<SclClassTemplate, TNode, TBuilder>(factory, ref this.classTemplate);
			}
			
			public SclClassTemplate.Builder GetClassTemplateBuilder()
			{
				// Convenience overload that uses SclClassTemplate's own factory.
				return GetClassTemplateBuilder(SclClassTemplate.Factory);
			}
			
			public void SetClassTemplateBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SclClassTemplate
			{
				this.classTemplate.SetBuilder(builder, this);
			}
			
			public MemberProxy<SclClassTemplate> GetClassTemplateSlot()
			{
				// The static lambda captures nothing and returns a ref to the field, so the proxy
				// reads and writes the builder's own storage.
				return CreateMemberProxy(this, static (builder) => ref builder.classTemplate);
			}
			
			/// <summary>
			/// With an origin, a null GetValue result makes Copy keep the origin's template.
			/// Without an origin, the emitter gets the template and the comments, and a
			/// null-argument failure becomes the missing-member exception.
			/// </summary>
			protected override SclSingleExprNewClassTemplate BuildImpl()
			{
				if ((Origin is not null))
				{
					return Origin.Copy(this.classTemplate.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.SingleExprNewClassTemplate(this.classTemplate.GetValue(), comments: Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
