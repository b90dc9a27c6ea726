/*
 * Holds one severity parameter node whose single child, ErrorCode, is a choice among a literal, a
 * TdsErroNoParameters node and a keyword. New nodes come from TdsEmit, reached directly, through
 * Copy and Replace, or through the nested Builder, which edits the child and then either copies an
 * origin node or emits a fresh one. The nested Serializer writes the one child under this type's
 * key and reads it back through the filler constructor. NodeFactory gives the framework error
 * nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Node with the definition of the Beteq grammar element SeverityParameter.
	/// </summary>
	/// <remarks>No documentation about this element on the official Beteq manuals.</remarks>
	public class TdsSeverityParameter : TdsCompound, IBteqAst
	{
		/// <summary>
		/// Public child: errorCode. Check the definition of <see cref="TdsSeverityParameter"/> for details.
		/// </summary>
		public readonly Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> ErrorCode;

		/// <summary>
		/// Name of this element on text.
		/// </summary>
		public const string NodeName = "SeverityParameter";

		/// <summary>
		/// Created on the first read of Factory and cached here for later reads.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized records to this node type.
		/// </summary>
		private const long uniqueKey = 639276723738771938;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode)
		{
			string errorMsg = (errorCode.Value == null) ? "ErrorCode" : null;
			if (errorMsg != null)
			{
				throw new ArgumentNullException(errorMsg, "TdsSeverityParameter must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TdsSeverityParameter(Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode) : this(errorCode, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsSeverityParameter(Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode, ref LocationInfo locationInfo) : this(ref locationInfo, errorCode) { }

		/// <summary>
		/// The int parameter only tells this overload apart and is not used. base(0) takes no
		/// LocationInfo, and the Serializer uses this overload when reading.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsSeverityParameter(Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode, int __filler)
			: base(0)
		{
			ErrorCode = errorCode;
		}

		/// <summary>
		/// Stores the location through the base and marks the node as not an error, with isError
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsSeverityParameter(ref LocationInfo locationInfo, Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode)
			: base(ref locationInfo, false)
		{
			ErrorCode = errorCode;
		}

		[ExcludeFromCodeCoverage]
		protected TdsSeverityParameter(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsSeverityParameter(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node at the given location with isError true, leaving ErrorCode unset.
		/// NodeFactory uses this overload and the text overload to make error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsSeverityParameter(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsSeverityParameter(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.SeverityParameter;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// SlotCount is 1, so only index 0, the ErrorCode choice, is valid. Any other index
			// throws.
			if (index == 0)
			{
				return ErrorCode.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsSeverityParameter, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdsSeverityParameter Copy(Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode = default(Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A passed choice whose Kind is 0 means no replacement, so the current ErrorCode is
			// reused. Any other choice replaces it. In both cases a new node is emitted and this
			// one is left unchanged.
			TdsSeverityParameter result = TdsEmit.Instance.CreateSeverityParameter((errorCode.Kind == 0) ? ErrorCode : errorCode);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ErrorCode is readonly, so a replacement inside the child always yields a new node
			// built from the replacer's result.
			return TdsEmit.Instance.CreateSeverityParameter(ctx.Apply<TdsLiteral, TdsErroNoParameters, TdsKeyword>(ErrorCode));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsSeverityParameter, Builder>
		{
			protected override TdsSeverityParameter CreateErrorNode(ref LocationInfo location)
			{
				return new TdsSeverityParameter(ref location);
			}

			protected override TdsSeverityParameter CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsSeverityParameter(text);
			}

			public override Builder CreateBuilder(TdsSeverityParameter node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsSeverityParameter>
		{
			public override long Key => TdsSeverityParameter.uniqueKey;

			protected override void WriteChildren(TdsSeverityParameter node, SerializerContext ctx)
			{
				// The one child is written here and read back in CreateObject in the same order.
				node.ErrorCode.Serialize(ctx);
			}

			protected override TdsSeverityParameter CreateObject(SerializerContext ctx)
			{
				// The filler constructor performs no MemberValidation check on the value read.
				return new TdsSeverityParameter(Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsSeverityParameter>
		{
			private Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode;

			/// <summary>
			/// Created only when ErrorCodeBuilder is read. While it exists, BuildImpl prefers its
			/// result to errorCode.
			/// </summary>
			private ChoiceBuilder<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCodeBuilder;

			public Builder(TdsSeverityParameter origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					errorCode = origin.ErrorCode;
				}
			}

			public override int TypeId => TdsConstants.SeverityParameter;

			public ChoiceBuilder<TdsLiteral, TdsErroNoParameters, TdsKeyword> ErrorCodeBuilder => errorCodeBuilder ?? (errorCodeBuilder = CreateChoiceBuilder(errorCode));

			public Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> ErrorCode
			{
				get
				{
					return errorCode;
				}
				set
				{
					// Null is rejected only when no origin exists. With an origin, the value goes
					// to Copy unchecked.
					if (base.Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "ErrorCode value can't be null.");
					}
					errorCode = value;
					SetModified();
					// Drops any child builder, so BuildImpl uses this value and not a builder made
					// from the older one.
					errorCodeBuilder = null;
				}
			}

			protected override TdsSeverityParameter BuildImpl()
			{
				if (base.Origin != null)
				{
					TdsSeverityParameter origin = base.Origin;
					Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> choice;
					if (errorCodeBuilder != null)
					{
						// Saves the built choice back into errorCode, so a later read of ErrorCode
						// shows what was built.
						choice = (errorCode = errorCodeBuilder.Build());
					}
					else
					{
						choice = errorCode;
					}
					return origin.Copy(choice, base.CopyTrackerToken);
				}
				try
				{
					TdsEmit instance = TdsEmit.Instance;
					Choice<TdsLiteral, TdsErroNoParameters, TdsKeyword> errorCode;
					if (errorCodeBuilder != null)
					{
						errorCode = (this.errorCode = errorCodeBuilder.Build());
					}
					else
					{
						errorCode = this.errorCode;
					}
					return instance.SeverityParameter(errorCode);
				}
				catch (ArgumentNullException innerException)
				{
					// An ArgumentNullException from emitting a node with a missing child is
					// rethrown as the builder's missing-member exception.
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}
}
