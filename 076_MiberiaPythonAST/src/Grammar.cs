/*
 * Defines the syntax-tree node for an `as` keyword followed by a star target, and the abstract
 * base class for with statements. The internal constructors check both members for null before any
 * field is set, and the protected constructors only assign. Copy, Replace and the Builder all
 * create new nodes through PyEmit.Instance. The Serializer writes the two children in slot order
 * and rebuilds a node with the filler constructor, which skips the null checks. The NodeFactory
 * makes error nodes from a location or from raw text, and it makes builders from existing nodes.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Immutable node with exactly two children, As and StarTarget. GetSlot, the Serializer and
	/// Replace all use that order.
	/// </summary>
	public class PyAsStarTarget : PyCompound
	{
		public readonly PyKeyword As;
		public readonly PyStarTarget StarTarget;
		
		public const string NodeName = "AsStarTarget";
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal PyAsStarTarget(
			PyKeyword @as,
			PyStarTarget starTarget) : 
				this(MemberValidation(@as, starTarget) ? @as : default,starTarget, 0)
		{
		}
		
		/// <summary>
		/// Returns the name of the first null member, checking As before StarTarget. If both are
		/// null, the exception names only "As".
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage][global::System.Diagnostics.CodeAnalysis.SuppressMessage("Simplification", "RCS1083", Justification = "Explicitly throw ArgumentNullException instead of calling to ThrowIfNull to include member name in the exception.")]
		private static bool MemberValidation(
			PyKeyword @as,
			PyStarTarget starTarget)
		{
			var member = @as is null
				? "As" : starTarget is null
				? "StarTarget" : default;

			if (member != null )
				throw new ArgumentNullException(member ?? "", "PyAsStarTarget must not contain null members.");
			return true;
		}
		
		
/// <summary>
/// The unused int parameter keeps this assign-only constructor apart from the validating internal
/// one with the same members. The Serializer calls it.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyAsStarTarget(
			PyKeyword @as,
			PyStarTarget starTarget,
			int __filler) : base(0)
		{
			As = @as;
			StarTarget = starTarget;
		}
		
/// <summary>
/// Validates members in the same way as the first internal constructor and also records source
/// location, then forwards to the protected location constructor with isError false.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal PyAsStarTarget(
			PyKeyword @as,
			PyStarTarget starTarget,
			ref LocationInfo locationInfo) : 
				this(ref locationInfo, 
				MemberValidation(@as, starTarget) ? @as : default,starTarget)
		{
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyAsStarTarget(ref LocationInfo locationInfo,
			PyKeyword @as,
			PyStarTarget starTarget) : base(ref locationInfo, false)
		{
			As = @as;
			StarTarget = starTarget;
		}
		
/// <summary>
/// This constructor and the three after it leave As and StarTarget unset. They produce error nodes
/// built from a location, from raw text or from a plain atom.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyAsStarTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected internal PyAsStarTarget(Sequence<PlainAtom> text) : base(text)
		{
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected internal PyAsStarTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyAsStarTarget(PlainAtom node) : base(node)
		{
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int AstType { get { return PyConstants.AsStarTarget; } }
		
/// <summary>
/// Slot 0 is As and slot 1 is StarTarget. Any other index throws, which matches SlotCount of 2.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
		{
			if( index == 0 )
				return slot.Fill(As);
			else if( index == 1 )
				return slot.Fill(StarTarget);
			else throw new ArgumentException("Index out of bounds");
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int SlotCount { get { return 2; } }
		
		private static NodeFactory factory;
/// <summary>
/// The factory is created on first access and kept in the static field for later calls.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public static Factory<PyAsStarTarget, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] private class NodeFactory: Factory<PyAsStarTarget, Builder>
		{
			protected override PyAsStarTarget CreateErrorNode(ref LocationInfo location) => new PyAsStarTarget(ref location);
			protected override PyAsStarTarget CreateErrorNode(Sequence<PlainAtom> text) => new PyAsStarTarget(text);
			public override Builder CreateBuilder(PyAsStarTarget node) => new Builder(node);
		}
		
/// <summary>
/// Only StarTarget can be replaced, and As is always reused from this node. A null argument keeps
/// the current StarTarget. TrackCopy links the new node to the tracker token source.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public PyAsStarTarget Copy(
			PyStarTarget starTarget = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyAsStarTarget newNode = PyEmit.Instance.CreateAsStarTarget(
					As,
					starTarget ?? StarTarget);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
/// <summary>
/// Runs the replacer context over each child and rebuilds the node from the results through PyEmit.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Simplification", "RCS1083", Justification = "As checks for null")]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateAsStarTarget(
			ctx.Apply(As),
			ctx.Apply(StarTarget));
		
		
/// <summary>
/// Mutable counterpart of the node. It holds only StarTarget, and it copies that value from the
/// origin when one is given.
/// </summary>
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "RCS1158:Static member in generic type should use a type parameter", Justification = "Concrete Builder required by GenLL expectations")]
		public class Builder : CompoundBuilder<PyAsStarTarget>
		{
			private BaseBuilder.Member<PyStarTarget> starTarget;

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Signature determined by Builder convention")]
			public Builder(PyAsStarTarget origin = default):base(origin)
			{
				if ( origin != null )
				{
					this.starTarget.Value = origin.StarTarget;
				}
			}
			
			public override int TypeId { get { return PyConstants.AsStarTarget; } }
			
			
			
			public PyStarTarget StarTarget
			{
				get => this.starTarget.Value;
				set => this.starTarget.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarTarget value can't be null."), this);
			}
			public TBuilder GetStarTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyStarTarget
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.starTarget);

			public void SetStarTargetBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyStarTarget => this.starTarget.SetBuilder(builder, this);
			public MemberProxy<PyStarTarget> GetStarTargetSlot() => CreateMemberProxy(this, x => ref x.starTarget);
			
			/// <summary>
			/// With an origin, the builder copies the origin and swaps in its own StarTarget.
			/// Without one, it emits a fresh node with the collected comments.
			/// </summary>
			protected override PyAsStarTarget BuildImpl()
			{
				if ( Origin != null )
					return Origin.Copy(this.starTarget.GetValue(), this.CopyTrackerToken);
				else
				{
					// An ArgumentNullException from emission means a required member was never
					// set. It is turned into the builder's missing-member exception.
					try { return PyEmit.Instance.AsStarTarget(starTarget.GetValue(), Comments); }
					catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
				}
			}
		}
		

		/// <summary>
		/// Serialization key that the Serializer reports through Key.
		/// </summary>
		private const long uniqueKey = 637826147582891995;
		
		/// <summary>
		/// Exported as ISerializerDelegate so that MEF composition can find this serializer.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] new internal class Serializer : CompoundSerializer<PyAsStarTarget>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(PyAsStarTarget node, SerializerContext ctx)
			{
				
				ctx.Write(node.As);
				ctx.Write(node.StarTarget);
				
			}

			/// <summary>
			/// Reads As and then StarTarget, which must match the order in WriteChildren. The casts
			/// throw if the stream holds other node types.
			/// </summary>
			protected override PyAsStarTarget CreateObject(SerializerContext ctx)
			{
				PyAsStarTarget ast = new PyAsStarTarget((PyKeyword) ctx.Read(), (PyStarTarget) ctx.Read(), 0);
				return ast;
			}
		}
	}

	/// <summary>
	/// Abstract base for with-statement nodes. It adds no members and only forwards each
	/// constructor form to PyCompoundStat.
	/// </summary>
	public abstract class PyWith : PyCompoundStat
	{
		public const string NodeName = "With";
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyWith(int __filler) : base(0)
		{
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyWith(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyWith(Sequence<PlainAtom> text) : base(text)
		{
		}
		
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyWith(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected PyWith(PlainAtom node) : base(node)
		{
		}
		
	}
}
