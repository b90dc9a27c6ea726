/*
 * Defines an AST node that holds one OrasFormatClause child, with its lazily created factory,
 * MEF-exported serializer and builder. The internal constructors check the child for null through
 * MemberValidation. The error constructors leave it null and flag the node from a location or from
 * raw text. Serialization writes the single child and reads it back through the constructor that
 * does no check. Copy passes an optional literal expression down to the child's own Copy, and
 * Copy, Replace and BuildImpl all build their result through OrasEmit.Instance.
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
	/// Represents a OrasAttributeFormatOption AST Compound Node.
	/// </summary>
	public class OrasAttributeFormatOption : OrasAttributeOption
	{
			/// <summary> The node's Format member value.</summary>
		public readonly OrasFormatClause Format;
		
	
		/// <summary>
		/// The name of this node type.
		/// </summary>
		public const string NodeName = "AttributeFormatOption";
		/// <summary>
		/// Singleton instance of OrasAttributeFormatOption.NodeFactory
		/// </summary>
		private static OrasAttributeFormatOption.NodeFactory factory;
		/// <summary>
		/// Unique key of this node, value = 639276724017952977L.
		/// </summary>
		private const long uniqueKey = 639276724017952977L;

		/// <summary>
		/// Validation sits inside the initializer argument because an initializer cannot hold
		/// statements. MemberValidation either throws or returns true, so format is always the
		/// value passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasAttributeFormatOption(OrasFormatClause format)			: this(MemberValidation(format) ? format : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation
		(
			OrasFormatClause format
		)
		{
			// A null format sets paramName to "Format", which becomes the parameter name of the
			// thrown exception.
			string paramName =
				format == null ? "Format" : null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "OrasAttributeFormatOption must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The int parameter is never read; it only separates this overload from the validating
		/// constructor. Serializer.CreateObject calls it directly, so deserialized children bypass
		/// the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasAttributeFormatOption(OrasFormatClause format, int __filler)			: base(0)
		{
			this.Format = format;
		}

		/// <summary>
		/// Adds location tracking to the same null check by chaining to the protected location
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasAttributeFormatOption
		(
			OrasFormatClause format,
			ref LocationInfo locationInfo
		)			: this(ref locationInfo, MemberValidation(format) ? format : null)
		{
		}

		
		/// <summary>
		/// isError false marks a regular node at the given location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasAttributeFormatOption
		(
			ref LocationInfo locationInfo,
			OrasFormatClause format
		)			: base(ref locationInfo, false)
		{
			this.Format = format;
		}
		
		/// <summary>
		/// Leaves Format null and lets the caller choose the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasAttributeFormatOption
		(
			ref LocationInfo locationInfo,
			bool isError
		)			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text; Format stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasAttributeFormatOption
		(
			Sequence<PlainAtom> text
		)			: base(text)
		{
		}

		/// <summary>
		/// Always an error node with no Format; NodeFactory.CreateErrorNode(ref location) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasAttributeFormatOption
		(
			ref LocationInfo locationInfo
		)			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OrasAttributeFormatOption
		(
			PlainAtom node
		)			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OrasConstants.AttributeFormatOption; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Format, and any other index, for example 1, throws ArgumentException, in
			// line with SlotCount 1.
			if (index == 0) return slot.Fill(Format);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OrasAttributeFormatOption, OrasAttributeFormatOption.Builder> Factory
		{
			// The NodeFactory is created once on first access and then reused from the static
			// field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OrasAttributeFormatOption Copy
		(
			OrasLiteralExpr text = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// text and the tracker source are handed to Format.Copy, so the child decides how they
			// are used; TrackCopy then links the new node to the tracker source.
			OrasAttributeFormatOption result = OrasEmit.Instance.CreateAttributeFormatOption(Format.Copy(text, trackerTokenSource));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context maps the one child, and a new node is built from the result, leaving
			// this node unchanged.
			return OrasEmit.Instance.CreateAttributeFormatOption(ctx.Apply(Format));
		}

		/// <summary>
		/// Node factory class that allows to create new OrasAttributeFormatOption nodes, or its builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasAttributeFormatOption, OrasAttributeFormatOption.Builder>
		{
			/// <summary>
			/// Both error overloads yield nodes without a Format child.
			/// </summary>
			protected override OrasAttributeFormatOption CreateErrorNode(ref LocationInfo location)
			{
				return new OrasAttributeFormatOption(ref location);
			}

			protected override OrasAttributeFormatOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OrasAttributeFormatOption(text);
			}

			public override Builder CreateBuilder(OrasAttributeFormatOption node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Serializer delegate used to write/read OrasAttributeFormatOption nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasAttributeFormatOption>
		{
			public override long Key
			{
				// Returns the fixed uniqueKey constant of this node type.
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OrasAttributeFormatOption node, SerializerContext ctx)
			{
				// One child is written, and CreateObject reads exactly one back.
				ctx.Write(node.Format);
			}

			protected override OrasAttributeFormatOption CreateObject(SerializerContext ctx)
			{
				// The cast throws InvalidCastException if the stream holds some other node type at
				// this position.
				return new OrasAttributeFormatOption((OrasFormatClause)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Represents a builder of AST OrasAttributeFormatOption Compound Nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OrasAttributeFormatOption>
		{
			/// <summary>
			/// Holds the Format member either as a value or as a nested builder.
			/// </summary>
			Member<OrasFormatClause> format;
			

			public Builder(OrasAttributeFormatOption origin = null)
				: base(origin)
			{
				// An origin's Format is copied in so that editing starts from that node, while a
				// null origin leaves the member empty.
				if (origin != null)
				{
					this.format.Value = origin.Format;
				}
			}
			
			public override int TypeId
			{
				get { return OrasConstants.AttributeFormatOption; }
			}

			public OrasFormatClause Format
			{
				get { return this.format.Value; }
				// Null is refused with ArgumentNullException before SetValue runs with this
				// builder.
				set { this.format.SetValue((value ?? throw new ArgumentNullException(nameof(value), "Format value can't be null.")), this); }
			}
			public TBuilder GetFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OrasFormatClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the format field by reference so that the factory-made builder is stored
				// in the member.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasFormatClause, TNode, TBuilder>(factory, ref this.format);
			}

			public void SetFormatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasFormatClause
			{
				this.format.SetBuilder(builder, this);
			}
			
			public MemberProxy<OrasFormatClause> GetFormatSlot()
			{
				// The ref lambda lets the proxy read and write the format field directly.
				return CreateMemberProxy(this, b => ref b.format);
			}

			protected override OrasAttributeFormatOption BuildImpl()
			{
				try
				{
					// The member's GetValue supplies the child, which goes to OrasEmit.Instance to
					// make the node.
					return OrasEmit.Instance.AttributeFormatOption(this.format.GetValue());
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException from building is turned into the exception returned
					// by GetMissingMemberException.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
