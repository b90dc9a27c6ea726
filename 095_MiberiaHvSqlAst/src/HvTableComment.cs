/*
 * Defines the table-comment option of a Hive CREATE TABLE statement, an SQL compound node with one
 * required HvComment child. Constructors validate or bypass null checks, GetSlot and SlotCount
 * expose the child, and Copy and Replace rebuild through HvEmit. The Serializer writes and reads
 * the child, and the Builder holds the child as a value or a nested builder and always emits a
 * fresh node. The static constructor reads HvLanguageServices.InitToken, so that type is
 * initialized before any instance exists.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	///   <code>table_comment</code> AST node.
	/// </summary>
	public class HvTableComment : SqlCompound, ISqlCreateTableOption
	{
		public readonly HvComment TableComment;
		public const string NodeName = "TableComment";
		private static readonly Nil InitToken;

		static HvTableComment()
		{
			InitToken = HvLanguageServices.InitToken;
		}

		internal HvTableComment(
			HvComment tableComment) :
			this(
				MemberValidation(tableComment) ? tableComment : null,
				0)
		{
		}

		/// <summary>
		/// Throws when the comment is null and otherwise returns true, letting the constructor
		/// initializer validate and pass the argument through; NodeName is used as the parameter
		/// name.
		/// </summary>
		private static bool MemberValidation(
			HvComment tableComment)
		{
			if(tableComment == null)
			{
				throw new ArgumentNullException(
					NodeName,
					$"{nameof(HvTableComment)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only selects this unvalidated overload, which the Serializer uses.
		/// </summary>
		protected HvTableComment(
			HvComment tableComment,
			int __filler) :
			base(
				0)
		{
			_ = InitToken;

			TableComment = tableComment;
		}


		internal HvTableComment(
			HvComment tableComment,
			ref LocationInfo locationInfo) :
			this(
				ref locationInfo,
				MemberValidation(tableComment) ? tableComment : null)
		{
		}

		protected HvTableComment(
			ref LocationInfo locationInfo,
			HvComment tableComment) :
			base(
				ref locationInfo,
				false)
		{
			_ = InitToken;

			TableComment = tableComment;
		}

		protected HvTableComment(
			ref LocationInfo locationInfo,
			bool isError) :
			base(
				ref locationInfo,
				isError)
		{
			_ = InitToken;
		}

		protected internal HvTableComment(
			Sequence<PlainAtom> text) :
			base(
				text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Passes true for isError; NodeFactory uses this to build error nodes without a comment.
		/// </summary>
		protected internal HvTableComment(
			ref LocationInfo locationInfo) :
			base(
				ref locationInfo,
				true)
		{
			_ = InitToken;
		}

		protected HvTableComment(
			PlainAtom node) :
			base(
				node)
		{
			_ = InitToken;
		}


		protected override int AstType
		{
			get
			{
				return HvConstants.TableComment;
			}
		}

		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1.
		/// </summary>
		protected override int GetSlot(
			int index,
			ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(TableComment);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		public static Factory<HvTableComment, HvTableComment.Builder> Factory
		{
			get
			{
				return
					factory ??
					(
						factory = new NodeFactory()
					);
			}
		}
		static NodeFactory factory;

		/// <summary>
		/// The child is always copied through HvComment.Copy, which receives the literal and
		/// tracker token source. The same source then tracks the outer copy, so an unchanged
		/// literal still produces a new comment node.
		/// </summary>
		public HvTableComment Copy(
			SqlLiteralExpr literal = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			HvTableComment result =
				HvEmit
					.Instance
						.CreateTableComment(
							TableComment.Copy(literal, trackerTokenSource: trackerTokenSource));

			TrackCopy(result, trackerTokenSource);

			return result;
		}

		protected override Compound Replace(
			ReplacerContext ctx)
		{
			return
				HvEmit
					.Instance
						.CreateTableComment(ctx.Apply(TableComment));
		}

		/// <summary>
		/// Ties this node to the Hive language services rather than the generic SQL ones.
		/// </summary>
		public override LanguageServices Services => HvLanguageServices.Instance;

		private class NodeFactory : Factory<HvTableComment, HvTableComment.Builder>
		{
			protected override HvTableComment CreateErrorNode(
				ref LocationInfo location)
			{
				return new HvTableComment(ref location);
			}

			protected override HvTableComment CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return
					new HvTableComment(
						text);
			}

			public override Builder CreateBuilder(
				HvTableComment node)
			{
				return new Builder(node);
			}
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer :
			Compound.CompoundSerializer<HvTableComment>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes only the comment child; CreateObject casts the first read value back to
			/// HvComment.
			/// </summary>
			protected override void WriteChildren(
				HvTableComment node,
				SerializerContext ctx)
			{
				ctx.Write(node.TableComment);
			}

			protected override HvTableComment CreateObject(
				SerializerContext ctx)
			{
				return
					new HvTableComment(
						(HvComment)ctx.Read(),
						0);
			}
		}
		private const long uniqueKey = 639276723729408064L;

		/// <summary>
		/// Unlike the storage builders, this one has no Origin branch, so building from an existing
		/// node still emits a new node through HvEmit.
		/// </summary>
		public class Builder : 
			CompoundBuilder<HvTableComment>
		{
			private BaseBuilder.Member<HvComment> tableComment;

			public Builder(
				HvTableComment origin = null) :
				base(origin)
			{
				if(origin != null)
				{
					tableComment.Value = origin.TableComment;
				}
			}


			public override int TypeId
			{
				get
				{
					return HvConstants.TableComment;
				}
			}

			public HvComment TableComment
			{
				get
				{
					return tableComment.Value;
				}

				// Null is rejected even when the builder has an Origin.
				set
				{
					tableComment.SetValue(
						value ??
							throw new ArgumentNullException(
								"value",
								$"{nameof(TableComment)} value can't be null."),
						this);
				}
			}

			/// <summary>
			/// Returns a nested builder for the comment from the given factory, operating on the
			/// member field by reference.
			/// </summary>
			public TBuilder GetTableCommentBuilder
				<TNode, TBuilder>(
				IBuilderFactory
					<TNode, TBuilder> factory)
				where TNode :
					HvComment
				where TBuilder : 
					BaseBuilder, IAstBuilder<TNode>
			{
				return
					((BaseBuilder.IBaseBuilder)this).GetBuilder(
						factory,
						ref tableComment);
			}

			public void SetTableCommentBuilder
				<TNode>(
				IAstBuilder<TNode> builder)
				where TNode:
					HvComment
			{
				tableComment.SetBuilder(
					builder,
					this);
			}

			public MemberProxy<HvComment> GetTableCommentSlot( )
			{
				return CreateMemberProxy(
					this,
					_ => ref _.tableComment);
			}

			/// <summary>
			/// Builds through HvEmit from the member's current value and turns an
			/// ArgumentNullException for an unset comment into the builder's missing-member
			/// exception.
			/// </summary>
			protected override HvTableComment BuildImpl()
			{
				try
				{
					return
						HvEmit
							.Instance
								.TableComment(tableComment.GetValue( ));
				}
				catch (ArgumentNullException e)
				{
					throw
						GetMissingMemberException(e);
				}
			}
		}
	}
}
