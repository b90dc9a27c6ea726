/*
 * Defines an AST node that holds one OrasClearClause child, with the factory, serializer and
 * builder that create, store and rebuild it. The internal constructors reject a null child through
 * MemberValidation. The error constructors leave the child null and mark the node from a location
 * or from raw text. The serializer writes the single child and reads it back through the
 * constructor that does no check. Copy, Replace and Builder.BuildImpl all produce new nodes
 * through OrasEmit.Instance rather than changing an existing one.
 */
namespace Miberia.Ora.Script.Ast
{
	using Zenletia.Common.Serialization;
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;

	/// <summary>
	/// Represents a OrasAttributeClearOption AST Compound Node.
	/// </summary>
	public class OrasAttributeClearOption : OrasAttributeOption
	{
			/// <summary> The node's Clear member value.</summary>
		public readonly OrasClearClause Clear;
		
	
		/// <summary>
		/// The name of this node type.
		/// </summary>
		public const string NodeName = "AttributeClearOption";
		/// <summary>
		/// Singleton instance of OrasAttributeClearOption.NodeFactory
		/// </summary>
		private static OrasAttributeClearOption.NodeFactory factory;
		/// <summary>
		/// Unique key of this node, value = 639276724017951917L.
		/// </summary>
		private const long uniqueKey = 639276724017951917L;

		/// <summary>
		/// MemberValidation is folded into the initializer expression because a constructor
		/// initializer cannot hold statements. It throws for a null clear and otherwise returns
		/// true, so clear itself reaches the unchecked constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasAttributeClearOption(OrasClearClause clear)			: this(MemberValidation(clear) ? clear : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation
		(
			OrasClearClause clear
		)
		{
			// paramName stays null when clear is set, and a non-null value names the missing
			// member in the exception.
			string paramName =
				clear == null ? "Clear" : null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "OrasAttributeClearOption must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The int parameter is never read; it only tells this overload apart from the validating
		/// one. Nothing is checked here, and Serializer.CreateObject calls it directly, so a child
		/// read from the stream skips MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasAttributeClearOption(OrasClearClause clear, int __filler)			: base(0)
		{
			this.Clear = clear;
		}

		/// <summary>
		/// Gives the same null check as the one-argument constructor, but also keeps the source
		/// location by chaining to the location-aware protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasAttributeClearOption
		(
			OrasClearClause clear,
			ref LocationInfo locationInfo
		)			: this(ref locationInfo, MemberValidation(clear) ? clear : null)
		{
		}

		
		/// <summary>
		/// Passing false for isError makes this a regular node placed at locationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasAttributeClearOption
		(
			ref LocationInfo locationInfo,
			OrasClearClause clear
		)			: base(ref locationInfo, false)
		{
			this.Clear = clear;
		}
		
		/// <summary>
		/// Lets derived types choose the error flag themselves; Clear is left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasAttributeClearOption
		(
			ref LocationInfo locationInfo,
			bool isError
		)			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text, and Clear stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasAttributeClearOption
		(
			Sequence<PlainAtom> text
		)			: base(text)
		{
		}

		/// <summary>
		/// Always passes isError true and leaves Clear null; NodeFactory uses it for location-based
		/// error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasAttributeClearOption
		(
			ref LocationInfo locationInfo
		)			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OrasAttributeClearOption
		(
			PlainAtom node
		)			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OrasConstants.AttributeClearOption; }
		}

		/// <summary>
		/// Only index 0 exists, which matches SlotCount of 1, so index 1 or -1 throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Clear);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		/// <summary>
		/// The factory is created on the first read and cached in the static field, so later reads
		/// return that same instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OrasAttributeClearOption, OrasAttributeClearOption.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OrasAttributeClearOption Copy
		(
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// The child is copied first with the same tracker source, and then TrackCopy records
			// the new node against that source.
			OrasAttributeClearOption result = OrasEmit.Instance.CreateAttributeClearOption(Clear.Copy(trackerTokenSource));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context maps the one child, and a new node is built from the result instead of
			// changing this one.
			return OrasEmit.Instance.CreateAttributeClearOption(ctx.Apply(Clear));
		}

		/// <summary>
		/// Node factory class that allows to create new OrasAttributeClearOption nodes, or its builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasAttributeClearOption, OrasAttributeClearOption.Builder>
		{
			/// <summary>
			/// Both error overloads return nodes whose Clear is null.
			/// </summary>
			protected override OrasAttributeClearOption CreateErrorNode(ref LocationInfo location)
			{
				return new OrasAttributeClearOption(ref location);
			}

			protected override OrasAttributeClearOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OrasAttributeClearOption(text);
			}

			public override Builder CreateBuilder(OrasAttributeClearOption node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Serializer delegate used to write/read OrasAttributeClearOption nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasAttributeClearOption>
		{
			/// <summary>
			/// Returns the fixed uniqueKey constant that belongs to this node type.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OrasAttributeClearOption node, SerializerContext ctx)
			{
				// Only one child is written, and CreateObject must read it back in the same
				// position.
				ctx.Write(node.Clear);
			}

			protected override OrasAttributeClearOption CreateObject(SerializerContext ctx)
			{
				// The cast means a stream object of any other type throws InvalidCastException.
				return new OrasAttributeClearOption((OrasClearClause)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Represents a builder of AST OrasAttributeClearOption Compound Nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OrasAttributeClearOption>
		{
			/// <summary>
			/// Holds the Clear member either as a finished value or as an attached child builder.
			/// </summary>
			Member<OrasClearClause> clear;
			

			public Builder(OrasAttributeClearOption origin = null)
				: base(origin)
			{
				// With an origin, its Clear is copied in so the builder starts from that node;
				// with null, the member starts empty.
				if (origin != null)
				{
					this.clear.Value = origin.Clear;
				}
			}
			
			public override int TypeId
			{
				get { return OrasConstants.AttributeClearOption; }
			}

			public OrasClearClause Clear
			{
				get { return this.clear.Value; }
				// A null value is rejected here before SetValue gets it along with this builder.
				set { this.clear.SetValue((value ?? throw new ArgumentNullException(nameof(value), "Clear value can't be null.")), this); }
			}
			public TBuilder GetClearBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OrasClearClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Works on the clear field by reference so that the builder made through the
				// factory can be stored in the member itself.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasClearClause, TNode, TBuilder>(factory, ref this.clear);
			}

			public void SetClearBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasClearClause
			{
				this.clear.SetBuilder(builder, this);
			}
			
			public MemberProxy<OrasClearClause> GetClearSlot()
			{
				// The ref-returning lambda gives the proxy the field itself rather than a copy.
				return CreateMemberProxy(this, b => ref b.clear);
			}

			protected override OrasAttributeClearOption BuildImpl()
			{
				try
				{
					// An attached child builder takes priority: its Build result is used, and the
					// stored Value is used only when no builder is set.
					return OrasEmit.Instance.AttributeClearOption(this.clear.Builder?.Build() ?? this.clear.Value);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException raised while building is rethrown as the exception
					// that GetMissingMemberException produces.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
