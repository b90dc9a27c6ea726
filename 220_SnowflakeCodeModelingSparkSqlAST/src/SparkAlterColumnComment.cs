/*
 * Immutable Spark AST node for an ALTER COLUMN action that carries one comment clause. The
 * internal constructors null-check the comment before handing off to protected ones. Separate
 * error and raw-text constructors build placeholder nodes without a comment for the factory. The
 * node exposes the comment as its single traversal slot and copies or rewrites itself through
 * SparkEmit. A serializer round-trips the node by writing and reading that one child.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	public partial class SparkAlterColumnComment : SqlAlterColumnAction
	{
		/// <summary>
		/// Every constructor reads this field, which forces the static initializer, and with it
		/// SparkLanguageServices.InitToken, to run before any node exists.
		/// </summary>
		private static readonly Nil InitToken = SparkLanguageServices.InitToken;

		/// <summary>
		/// The check runs inside the constructor initializer, so it happens before the base
		/// constructor. MemberValidation either returns true or throws, so the conditional always
		/// forwards the comment itself.
		/// </summary>
		internal SparkAlterColumnComment(
			SqlCommentClause comment )
			: this(
				MemberValidation(comment )
					?  comment : null, 0
			)
		{
		}

		private static bool MemberValidation(
			SqlCommentClause comment
		)
		{
			const string
				comment_member = nameof(Comment);

			string invalid_member =

				comment == null
					?  comment_member
				: null;
              
				// Only one member is checked, so a null comment yields an ArgumentNullException
				// whose parameter name is Comment.
				if (invalid_member != null)
				{
					throw new ArgumentNullException(
						invalid_member, 
						nameof(SparkAlterColumnComment) + " must not contain null members.");
				}

			return true;
		}

		/// <summary>
		/// This is the unchecked path: the extra int only separates this overload from the
		/// validating one, and the serializer calls it directly.
		/// </summary>
		protected SparkAlterColumnComment(
			SqlCommentClause comment, 
			int __filler)
			: base(
                  0              )
		{
			var _ = InitToken;

			Comment = comment;
		}
		public readonly SqlCommentClause Comment;

		internal SparkAlterColumnComment(
		SqlCommentClause comment,
		ref LocationInfo locationInfo
		)
			: this(
				ref locationInfo,
				MemberValidation(comment ) ?  comment : null
			)
		{
		}

		protected SparkAlterColumnComment(
			ref LocationInfo locationInfo,
			SqlCommentClause comment 
			)
			: base(
                  ref locationInfo,
                  isError: false
             )
		{
			var _ = InitToken;
			Comment = comment;
		}

		/// <summary>
		/// This and the following constructors build nodes with no comment for error or raw-text
		/// cases; the factory's CreateErrorNode methods use the location-only and text overloads.
		/// </summary>
		protected SparkAlterColumnComment(
        ref LocationInfo locationInfo,
      bool isError
				)
			: base(
               ref locationInfo,
               isError
          )
		{
			var _ = InitToken;
		}

		protected internal SparkAlterColumnComment(
			Sequence<PlainAtom> text) : base(text)
		{
			var _ = InitToken;
		}

		protected internal SparkAlterColumnComment(
			ref LocationInfo locationInfo
			) :
			base(ref locationInfo, true)
		{
			var _ = InitToken;
		}

		protected SparkAlterColumnComment(
			PlainAtom node) :
			base(node)
		{
			var _ = InitToken;
		}


		public const string NodeName = "AlterColumnComment";

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SparkConstants.AlterColumnComment;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the comment and any other index throws, which matches the SlotCount of 1.
			if (index == 0)
			{
				return slot.Fill(Comment);
			}
			else throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{ return 1; }


		}

		/// <summary>
		/// The factory is created on first access and cached in the static factory field.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SparkAlterColumnComment, Builder> Factory
		{ get { return factory ?? (factory = new Factory1090()); } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class Factory1090 : Factory<SparkAlterColumnComment, Builder>
		{
		   protected override SparkAlterColumnComment CreateErrorNode(
		             ref LocationInfo location)
		   {
		       return new SparkAlterColumnComment(ref location);
		   }

		   protected override SparkAlterColumnComment CreateErrorNode(
		             Sequence<PlainAtom> text)
		   {
		       return new SparkAlterColumnComment(text);
		   }

		   public override Builder CreateBuilder(SparkAlterColumnComment node)
		   {
		       return new Builder(node);
		   }
		}


		private static Factory<SparkAlterColumnComment, Builder> factory;

		/// <summary>
		/// Rebuilds through SparkEmit with a copy of the comment, passing literal and the tracker
		/// source on to that copy, then records the result against the tracker source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SparkAlterColumnComment Copy(
SqlLiteralExpr literal = default,
		ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SparkEmit.Instance
				.CreateAlterColumnComment(
Comment.Copy(literal, trackerTokenSource));

			TrackCopy(result, trackerTokenSource);

			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateAlterColumnComment(ctx.Apply(Comment));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SparkAlterColumnComment>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			const long uniqueKey = 638521630295685350L;

			/// <summary>
			/// The comment is the only child written; CreateObject reads it back through the filler
			/// constructor, so no null check runs on read.
			/// </summary>
			protected override void WriteChildren(SparkAlterColumnComment node, SerializerContext ctx)
			{
				ctx.Write(node.Comment);
			}

			protected override SparkAlterColumnComment CreateObject(SerializerContext ctx)
			{
				return new SparkAlterColumnComment((SqlCommentClause)ctx.Read(), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return SparkLanguageServices.Instance;
			}
		}
	}
}
