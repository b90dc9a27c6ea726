/*
 * Represents a syntax node made of a window name, a keyword and a window specification, all three
 * readonly. Internal constructors check the members for null in declaration order and then
 * delegate to protected constructors that only store them. The Serializer also uses the storing
 * constructor, and NodeFactory creates error nodes with all members unset. GetSlot and SlotCount
 * expose the three children in a fixed order that the serializer repeats. Replace and Copy build
 * new nodes through SqlEmit. The Builder edits only the name and the specification and always
 * takes the keyword from an origin or leaves it to SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.AnsiSql.AST
{
	public class SqlWindownDefinition : SqlCompound
	{
		#region Members
		/// <summary>
		/// Child nodes in source order: name, keyword, specification; the same order is used by
		/// GetSlot and the serializer.
		/// </summary>
		public readonly SqlName WindowName;
		public readonly SqlKeyword Aas;
		public readonly SqlWindowSpecification Specification;
		#endregion
		public const string NodeName = "WindownDefinition";
		private static NodeFactory factory = null;
		/// <summary>
		/// Key under which the Serializer is registered; serialized nodes of this type are matched
		/// to it through this value.
		/// </summary>
		private const long uniqueKey = 637323040855630036L;
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlName windowName,
			SqlKeyword aas,
			SqlWindowSpecification specification)
		{
			// Only the first null member in declaration order is named: with all three null the
			// exception reports WindowName, and with only the specification null it reports
			// Specification.
			var memberName =
				windowName == null ? "WindowName" : 
				aas == null ? "Aas" : 
				specification == null ? "Specification" : 
				null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "SqlWindownDefinition must not contain null members.");
			}
			// Returns true so the check can be written inside a constructor initializer.
			return true;
		}
		
		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always passes windowName
		/// on, and the checks finish before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlWindownDefinition(
			SqlName windowName,
			SqlKeyword aas,
			SqlWindowSpecification specification)
				: this(
					MemberValidation(
						windowName,
						aas,
						specification) ? windowName : null,
					aas,
					specification, 0)
		{
		}
		
		/// <summary>
		/// Stores the three members unchecked; the dummy int parameter keeps this signature apart
		/// from the validating overload, and the Serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlWindownDefinition(
			SqlName windowName,
			SqlKeyword aas,
			SqlWindowSpecification specification, int __filler)
				: base(0)
		{
			this.WindowName = windowName;
			this.Aas = aas;
			this.Specification = specification;
		}
		
		/// <summary>
		/// Validates the same way, then hands the source location to the location-aware storing
		/// constructor, which passes false as the base error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlWindownDefinition(
			SqlName windowName,
			SqlKeyword aas,
			SqlWindowSpecification specification, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(
						windowName,
						aas,
						specification) ? windowName : null, aas, specification)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlWindownDefinition(
			ref LocationInfo locationInfo,
			SqlName windowName,
			SqlKeyword aas,
			SqlWindowSpecification specification)
				: base(ref locationInfo, false)
		{
			this.WindowName = windowName;
			this.Aas = aas;
			this.Specification = specification;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlWindownDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Error node built from raw text, also created by NodeFactory; its members remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlWindownDefinition(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error-node constructor called by NodeFactory: the base error flag is true and all three
		/// members remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlWindownDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlWindownDefinition(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.WindownDefinition;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0, 1 and 2 map to name, keyword and specification, matching SlotCount of 3;
			// anything else throws.
			switch (index)
			{
				case 0: return slot.Fill(WindowName);
				case 1: return slot.Fill(Aas);
				case 2: return slot.Fill(Specification);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		
		/// <summary>
		/// Created on first access and cached in a static field shared by every instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		public static new Zenletia.Common.AST.Factory<SqlWindownDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		[ExcludeFromCodeCoverage]
		public SqlWindownDefinition Copy(SqlName windowName = null, SqlWindowSpecification specification = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The keyword always comes from this node; a null name or specification means keep the
			// current one, so neither can be cleared through Copy.
			SqlWindownDefinition ret = SqlEmit.Instance.CreateWindownDefinition(windowName ?? this.WindowName,  this.Aas,  specification ?? this.Specification);
			// The new node is registered with TrackCopy, with the optional token source, before it
			// is returned.
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All three children, the keyword included, pass through the replacer before the node
			// is rebuilt.
			return SqlEmit.Instance.CreateWindownDefinition(ctx.Apply(WindowName), ctx.Apply(Aas),  ctx.Apply(Specification));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SqlWindownDefinition, Builder>
		{
			protected override SqlWindownDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new SqlWindownDefinition(ref location);
			}
			protected override SqlWindownDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlWindownDefinition(text);
			}
			public override Builder CreateBuilder(SqlWindownDefinition node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlWindownDefinition>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(SqlWindownDefinition node, SerializerContext ctx)
			{
				// The order name, keyword, specification must stay identical to the Read calls in
				// CreateObject.
				ctx.Write(node.WindowName);
				ctx.Write(node.Aas);
				ctx.Write(node.Specification);
			}
			
			protected override SqlWindownDefinition CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so the cast results are not null-checked.
				return new SqlWindownDefinition(
					(SqlName)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlWindowSpecification)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		
		public new class Builder : CompoundBuilder<SqlWindownDefinition>
		{
			
			/// <summary>
			/// With an origin, the name and specification are seeded from it; the keyword has no
			/// builder member at all.
			/// </summary>
			public Builder(SqlWindownDefinition origin = null) : base(origin)
			{
				if (origin != null)
				{
					windowName.Value = origin.WindowName;
					specification.Value = origin.Specification;
				}
			}
			public override int TypeId => SqlConstants.WindownDefinition;
			private Member<SqlName> windowName;
			public SqlName WindowName
			{ 
				get { return windowName.Value; }
				// Null is rejected at assignment time, so the stored name cannot be cleared
				// through this property.
				set { windowName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "WindowName value can't be null."), this); } 
			}
			public TBuilder GetWindowNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Lets the base builder supply a nested builder for the window name, bound to this
				// member.
				return ((IBaseBuilder)this).GetBuilder(factory, ref windowName);
			}
			
			public void SetWindowNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				windowName.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlName> GetWindowNameSlot()
			{
				// The proxy reaches the member field by reference instead of taking a copy of its
				// value.
				return CreateMemberProxy(this, (builder) => ref builder.windowName);
			}
			
			private Member<SqlWindowSpecification> specification;
			public SqlWindowSpecification Specification
			{ 
				get { return specification.Value; }
				// Null is rejected at assignment, like WindowName.
				set { specification.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Specification value can't be null."), this); } 
			}
			public TBuilder GetSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlWindowSpecification
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder for the specification; BuildImpl prefers its result
				// over the stored value.
				return ((IBaseBuilder)this).GetBuilder(factory, ref specification);
			}
			
			public void SetSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlWindowSpecification
			{
				// Attaches an existing builder to the specification member, so the build takes its
				// output.
				specification.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlWindowSpecification> GetSpecificationSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.specification);
			}
			
			protected override SqlWindownDefinition BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the copy keeps the origin's keyword; the window name is read
					// through GetValue, while the specification takes a nested builder's result
					// before the stored value.
					return Origin.Copy( windowName.GetValue(), specification.Builder?.Build() ?? specification.Value, this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, SqlEmit creates the node with the builder's comments, and
					// an ArgumentNullException for a missing member is rethrown as a
					// missing-member exception.
					return SqlEmit.Instance.WindownDefinition( windowName.GetValue(), specification.Builder?.Build() ?? specification.Value, this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
