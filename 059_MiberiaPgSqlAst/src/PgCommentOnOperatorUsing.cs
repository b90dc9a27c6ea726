/*
 * Immutable syntax-tree node with five children: an operator keyword, a class-family keyword, an
 * object name, a USING keyword and an index method. Internal constructors check for nulls before
 * delegating to protected ones that assign the readonly fields, while other protected constructors
 * create error nodes for NodeFactory. GetSlot, WriteChildren and CreateObject all use the same
 * child order, so slot enumeration and serialization round-trip. Copy and Replace rebuild the node
 * through PgEmit instead of mutating it.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using TBuilder = Miberia.Pg.Sql.Ast.PgCommentOnOperatorUsing.Builder;

namespace Miberia.Pg.Sql.Ast
{
	public partial class PgCommentOnOperatorUsing : PgCommentOnOperator
	{
		/// <summary>
		/// These are the children besides Operator, which lives in the base class and is handed to
		/// it by the constructors.
		/// </summary>
		public readonly PgClassFamilyKeyword Keyword;
		public readonly SqlName ObjectName;
		/// <summary>
		/// Copy always keeps this node's Using, and the builder has no member for it; only Replace
		/// or a constructor gives a node a different one.
		/// </summary>
		public readonly SqlKeyword Using;
		public readonly SqlName IndexMethod;
		public const string NodeName = "CommentOnOperatorUsing";

		/// <summary>
		/// Called by code generation. Checks members for Validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCommentOnOperatorUsing(PgKeyword @operator, PgClassFamilyKeyword keyword, SqlName objectName, SqlKeyword @using, SqlName indexMethod)
			: this(MemberValidation(@operator, keyword, objectName, @using, indexMethod) ? @operator : null, keyword, objectName, @using, indexMethod, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PgKeyword @operator, PgClassFamilyKeyword keyword, SqlName objectName, SqlKeyword @using, SqlName indexMethod)
		{
			// Finds the first null argument in the order Operator, Keyword, ObjectName, Using,
			// IndexMethod. For example, with keyword and indexMethod both null the exception names
			// "Keyword".
			var nullParam = @operator == null ? "Operator" :
												keyword == null ? "Keyword" :
												objectName == null ? "ObjectName" :
												@using == null ? "Using" :
												indexMethod == null ? "IndexMethod" :
												default(string);

			if (nullParam != default(string))
			{
				throw new System.ArgumentNullException(nullParam, "PgCommentOnOperatorUsing must not contain null members.");
			}

			// Returning true lets the calling constructors run this check inside their this(...)
			// argument, before any field is assigned, while still passing @operator through
			// unchanged.
			return true;
		}

		/// <summary>
		/// Assigns fields without validation. The trailing __filler only tells this overload apart
		/// from the validating one, and Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCommentOnOperatorUsing(PgKeyword @operator, PgClassFamilyKeyword keyword, SqlName objectName, SqlKeyword @using, SqlName indexMethod, int __filler)
			: base(@operator, 0)
		{
			this.Keyword = keyword;
			this.ObjectName = objectName;
			this.Using = @using;
			this.IndexMethod = indexMethod;
		}

		/// <summary>
		/// Overload that includes location info
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCommentOnOperatorUsing(PgKeyword @operator, PgClassFamilyKeyword keyword, SqlName objectName, SqlKeyword @using, SqlName indexMethod, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@operator, keyword, objectName, @using, indexMethod) ? @operator : null, keyword, objectName, @using, indexMethod)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCommentOnOperatorUsing(ref LocationInfo locationInfo, PgKeyword @operator, PgClassFamilyKeyword keyword, SqlName objectName, SqlKeyword @using, SqlName indexMethod)
			: base(ref locationInfo, @operator)
		{
			this.Keyword = keyword;
			this.ObjectName = objectName;
			this.Using = @using;
			this.IndexMethod = indexMethod;
		}

		[ExcludeFromCodeCoverage]
		protected PgCommentOnOperatorUsing(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Construct with list of text atoms. They must correspond to a run of single characters
		/// from the source text. Make this constructor internal so other grammars can't construct it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgCommentOnOperatorUsing(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory.CreateErrorNode; it passes true as the error
		/// flag to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgCommentOnOperatorUsing(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCommentOnOperatorUsing(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PgConstants.CommentOnOperatorUsing;
			}
		}

		/// <summary>
		/// Index 0 to 4 maps to children in the same order as the constructor parameters and
		/// Serializer.WriteChildren. Any other index throws, and SlotCount must stay 5 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Operator);
				case 1:
					return slot.Fill(Keyword);
				case 2:
					return slot.Fill(ObjectName);
				case 3:
					return slot.Fill(Using);
				case 4:
					return slot.Fill(IndexMethod);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PgCommentOnOperatorUsing, Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static factory field.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		protected override PgCommentOnOperator CopyCommentOnOperator(ICopyTrackerTokenSource trackerTokenSource)
		{
			// Passing null for every member makes Copy reuse all of this node's children.
			return Copy(null, null, null, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public PgCommentOnOperatorUsing Copy(PgClassFamilyKeyword keyword = null, SqlName objectName = null, SqlName indexMethod = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each null argument falls back to this node's own child, so Copy() with no arguments
			// rebuilds the same children. Operator and Using are always taken from this node.
			var copy = PgEmit.Instance.CreateCommentOnOperatorUsing(this.Operator, keyword == null ? this.Keyword : keyword, objectName ?? this.ObjectName, this.Using, indexMethod ?? this.IndexMethod);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every child, including Operator and Using, goes through ctx.Apply.
			return PgEmit.Instance.CreateCommentOnOperatorUsing(ctx.Apply(this.Operator), ctx.Apply(this.Keyword), ctx.Apply(this.ObjectName), ctx.Apply(this.Using), ctx.Apply(this.IndexMethod));
		}

#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgCommentOnOperatorUsing, Builder>
		{
			protected override PgCommentOnOperatorUsing CreateErrorNode(ref LocationInfo location)
			{
				return new PgCommentOnOperatorUsing(ref location);
			}

			protected override PgCommentOnOperatorUsing CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCommentOnOperatorUsing(text);
			}

			public override Builder CreateBuilder(PgCommentOnOperatorUsing node)
			{
				return new Builder(node);
			}
		}
#endregion

#region Serialization
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgCommentOnOperatorUsing>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PgCommentOnOperatorUsing node, SerializerContext ctx)
			{
				ctx.Write(node.Operator);
				ctx.Write(node.Keyword);
				ctx.Write(node.ObjectName);
				ctx.Write(node.Using);
				ctx.Write(node.IndexMethod);
			}

			protected override PgCommentOnOperatorUsing CreateObject(SerializerContext ctx)
			{
				// Reads children in WriteChildren's order and uses the filler constructor, so
				// MemberValidation does not run on deserialized nodes.
				return new PgCommentOnOperatorUsing((PgKeyword)ctx.Read(), (PgClassFamilyKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
#endregion

		/// <summary>
		/// Returned as Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723731588489L;
		private static NodeFactory factory;
	}
}
