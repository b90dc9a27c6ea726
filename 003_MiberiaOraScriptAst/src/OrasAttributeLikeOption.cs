/*
 * Defines an AST node that holds one OrasLikeClause child, together with a cached factory, a
 * MEF-exported serializer and a builder. Constructing a regular node checks the child for null
 * through MemberValidation. Error nodes keep the child null and take a location or raw text. The
 * serializer writes the single child and rebuilds the node through the constructor that does no
 * check. Copy, Replace and BuildImpl return new nodes from OrasEmit.Instance, and Copy hands an
 * optional literal expression to the child's Copy.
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
	/// Represents a OrasAttributeLikeOption AST Compound Node.
	/// </summary>
	public class OrasAttributeLikeOption : OrasAttributeOption
	{
			/// <summary> The node's Like member value.</summary>
		public readonly OrasLikeClause Like;
		
	
		/// <summary>
		/// The name of this node type.
		/// </summary>
		public const string NodeName = "AttributeLikeOption";
		/// <summary>
		/// Singleton instance of OrasAttributeLikeOption.NodeFactory
		/// </summary>
		private static OrasAttributeLikeOption.NodeFactory factory;
		/// <summary>
		/// Unique key of this node, value = 639276724017954062L.
		/// </summary>
		private const long uniqueKey = 639276724017954062L;

		/// <summary>
		/// An initializer accepts only expressions, so MemberValidation is evaluated inline. It
		/// throws on null and otherwise returns true, which means like is always what is passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasAttributeLikeOption(OrasLikeClause like)			: this(MemberValidation(like) ? like : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation
		(
			OrasLikeClause like
		)
		{
			// paramName is "Like" only when like is null, and that value becomes the exception's
			// parameter name.
			string paramName =
				like == null ? "Like" : null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "OrasAttributeLikeOption must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The unused int only distinguishes this overload from the validating one.
		/// Serializer.CreateObject calls it directly, so nothing is checked on that path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasAttributeLikeOption(OrasLikeClause like, int __filler)			: base(0)
		{
			this.Like = like;
		}

		/// <summary>
		/// Gives the same null check as the one-argument constructor and also keeps locationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasAttributeLikeOption
		(
			OrasLikeClause like,
			ref LocationInfo locationInfo
		)			: this(ref locationInfo, MemberValidation(like) ? like : null)
		{
		}

		
		/// <summary>
		/// isError false marks a regular node at the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasAttributeLikeOption
		(
			ref LocationInfo locationInfo,
			OrasLikeClause like
		)			: base(ref locationInfo, false)
		{
			this.Like = like;
		}
		
		/// <summary>
		/// Like stays null, and the caller sets the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasAttributeLikeOption
		(
			ref LocationInfo locationInfo,
			bool isError
		)			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text with Like null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasAttributeLikeOption
		(
			Sequence<PlainAtom> text
		)			: base(text)
		{
		}

		/// <summary>
		/// Always flags the node as an error, with no Like child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasAttributeLikeOption
		(
			ref LocationInfo locationInfo
		)			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OrasAttributeLikeOption
		(
			PlainAtom node
		)			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OrasConstants.AttributeLikeOption; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only slot 0 holds Like, so index 1 throws ArgumentException, consistent with
			// SlotCount 1.
			if (index == 0) return slot.Fill(Like);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OrasAttributeLikeOption, OrasAttributeLikeOption.Builder> Factory
		{
			// The NodeFactory is built on first access and then served from the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OrasAttributeLikeOption Copy
		(
			OrasLiteralExpr text = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// Like.Copy receives both text and the tracker source, and TrackCopy then ties the
			// result to that source.
			OrasAttributeLikeOption result = OrasEmit.Instance.CreateAttributeLikeOption(Like.Copy(text, trackerTokenSource));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context maps the child, and a new node wraps the result.
			return OrasEmit.Instance.CreateAttributeLikeOption(ctx.Apply(Like));
		}

		/// <summary>
		/// Node factory class that allows to create new OrasAttributeLikeOption nodes, or its builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasAttributeLikeOption, OrasAttributeLikeOption.Builder>
		{
			/// <summary>
			/// Both error overloads return nodes whose Like is null.
			/// </summary>
			protected override OrasAttributeLikeOption CreateErrorNode(ref LocationInfo location)
			{
				return new OrasAttributeLikeOption(ref location);
			}

			protected override OrasAttributeLikeOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OrasAttributeLikeOption(text);
			}

			public override Builder CreateBuilder(OrasAttributeLikeOption node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Serializer delegate used to write/read OrasAttributeLikeOption nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasAttributeLikeOption>
		{
			public override long Key
			{
				// Returns the fixed uniqueKey constant assigned to this node type.
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OrasAttributeLikeOption node, SerializerContext ctx)
			{
				// The single child written here is the one CreateObject reads back.
				ctx.Write(node.Like);
			}

			protected override OrasAttributeLikeOption CreateObject(SerializerContext ctx)
			{
				// If the stream holds another type at this point, the cast throws
				// InvalidCastException.
				return new OrasAttributeLikeOption((OrasLikeClause)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Represents a builder of AST OrasAttributeLikeOption Compound Nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OrasAttributeLikeOption>
		{
			/// <summary>
			/// Holds either a finished Like value or an attached builder for it.
			/// </summary>
			Member<OrasLikeClause> like;
			

			public Builder(OrasAttributeLikeOption origin = null)
				: base(origin)
			{
				// An origin's Like is copied in, and with no origin the member starts empty.
				if (origin != null)
				{
					this.like.Value = origin.Like;
				}
			}
			
			public override int TypeId
			{
				get { return OrasConstants.AttributeLikeOption; }
			}

			public OrasLikeClause Like
			{
				get { return this.like.Value; }
				// Null is rejected before SetValue records the value against this builder.
				set { this.like.SetValue((value ?? throw new ArgumentNullException(nameof(value), "Like value can't be null.")), this); }
			}
			public TBuilder GetLikeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OrasLikeClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The like field is passed by reference so that the factory-made builder is kept
				// in the member.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasLikeClause, TNode, TBuilder>(factory, ref this.like);
			}

			public void SetLikeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasLikeClause
			{
				this.like.SetBuilder(builder, this);
			}
			
			public MemberProxy<OrasLikeClause> GetLikeSlot()
			{
				// The ref lambda gives the proxy direct access to the like field.
				return CreateMemberProxy(this, b => ref b.like);
			}

			protected override OrasAttributeLikeOption BuildImpl()
			{
				try
				{
					// The value from GetValue is handed to OrasEmit.Instance to create the node.
					return OrasEmit.Instance.AttributeLikeOption(this.like.GetValue());
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException raised during building is rethrown in the form
					// given by GetMissingMemberException.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
