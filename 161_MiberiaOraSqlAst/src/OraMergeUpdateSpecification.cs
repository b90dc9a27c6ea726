/*
 * Builds and carries the update branch of an Oracle MERGE statement as a syntax-tree node: the
 * UPDATE and SET keywords, a comma-separated SET list, an optional WHERE clause, and an optional
 * DELETE keyword with its own WHERE clause. The internal constructors check that the three
 * required members are not null, then chain to protected constructors, which hand the required
 * members to the base class and store the three optional ones. The same six children appear in one
 * fixed order in GetSlot, Replace and the Serializer, so the slot indexes and the stored stream
 * stay in step. Copy and the nested Builder produce changed nodes through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;


namespace Miberia.Ora.Sql.Ast
{
	public class OraMergeUpdateSpecification
		: SqlMergeUpdateSpecification,
		  IOraAst
	{
		/// <summary>
		/// Redeclared with new, so it hides the inherited constant of the same name.
		/// </summary>
		public new const string NodeName = "MergeUpdateSpecification";
		/// <summary>
		/// Filled once by the static constructor; each instance constructor reads it, so the Ora
		/// language services value is read before any node of this type is created.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// The three Option fields hold the parts of the clause that may be left out; when one is
		/// empty, that part is absent from the node.
		/// </summary>
		public readonly Option<SqlWhereClause> WhereClause;
		public readonly Option<SqlKeyword> Delete;
		public readonly Option<SqlWhereClause> DeleteWhereClause;

		static OraMergeUpdateSpecification()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// The validation call sits inside the constructor initializer so it runs before the base
		/// constructor. MemberValidation either throws or returns true, so the ternary always
		/// passes update through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMergeUpdateSpecification(
			SqlKeyword update,
			SqlKeyword set,
			Sequence<SqlExpr, SqlComma> setClauseList,
			Option<SqlWhereClause> whereClause,
			Option<SqlKeyword> delete,
			Option<SqlWhereClause> deleteWhereClause
		)
			:this(
			(MemberValidation(update, set, setClauseList))? update: null,
			 set,
			 setClauseList,
			 whereClause,
			 delete,
			 deleteWhereClause,
			 0)
		{
		}
		/// <summary>
		/// Checks update, then set, then setClauseList, and reports only the first null it finds.
		/// For example, a non-null update with a null set throws ArgumentNullException with
		/// parameter name "Set".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword update,
			SqlKeyword set,
			Sequence<SqlExpr, SqlComma> setClauseList
		)
		{
			string memberName =
			(update == null)? "Update":
			(set == null)? "Set":
			(setClauseList == null)? "SetClauseList":
				null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "OraMergeUpdateSpecification must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter gives this constructor a different signature from the
		/// validating internal one, which has the same six member parameters. The Serializer calls
		/// it to build a node without the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMergeUpdateSpecification(
			SqlKeyword update,
			SqlKeyword set,
			Sequence<SqlExpr, SqlComma> setClauseList,
			Option<SqlWhereClause> whereClause,
			Option<SqlKeyword> delete,
			Option<SqlWhereClause> deleteWhereClause,
			int __filler
		)
			:base(
			update,
			set,
			setClauseList,
			0
		)
		{
			_ = InitToken;
			WhereClause = whereClause;
			Delete = delete;
			DeleteWhereClause = deleteWhereClause;
		}

		/// <summary>
		/// Same as the validating constructor above, but also passes the source location on to the
		/// base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMergeUpdateSpecification(
			SqlKeyword update,
			SqlKeyword set,
			Sequence<SqlExpr, SqlComma> setClauseList,
			Option<SqlWhereClause> whereClause,
			Option<SqlKeyword> delete,
			Option<SqlWhereClause> deleteWhereClause,
			ref LocationInfo locationInfo
		)
			:this(
			ref locationInfo,
			(MemberValidation(update, set, setClauseList))? update: null,
			 set,
			 setClauseList,
			 whereClause,
			 delete,
			 deleteWhereClause)
		{
		}

		/// <summary>
		/// Putting locationInfo first separates this overload from the internal one, which takes
		/// the same types in a different order. This one does no validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMergeUpdateSpecification(
			ref LocationInfo locationInfo,
			SqlKeyword update,
			SqlKeyword set,
			Sequence<SqlExpr, SqlComma> setClauseList,
			Option<SqlWhereClause> whereClause,
			Option<SqlKeyword> delete,
			Option<SqlWhereClause> deleteWhereClause
		)
			:base(
			ref locationInfo,
			update,
			set,
			setClauseList)
		{
			_ = InitToken;
			WhereClause = whereClause;
			Delete = delete;
			DeleteWhereClause = deleteWhereClause;
		}

		/// <summary>
		/// Builds a node for a parse error. The three optional fields are left at their default
		/// values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMergeUpdateSpecification(
			ref LocationInfo locationInfo,
			bool isError
		)
			:base(
			ref locationInfo,
			isError
		)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds an error node that holds only the raw text atoms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraMergeUpdateSpecification(Sequence<PlainAtom> text)
			:base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Builds an error node that has only a location; isError is always true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraMergeUpdateSpecification(ref LocationInfo locationInfo)
			:base(ref locationInfo, isError:true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraMergeUpdateSpecification(PlainAtom node)
			:base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.MergeUpdateSpecification;

		/// <summary>
		/// The slot order must match SlotCount and the order used by Replace and the Serializer.
		/// Any index outside 0 to 5, negative ones included, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Update);
				case 1: return slot.Fill(Set);
				case 2: return SetClauseList.Fill(ref slot);
				case 3: return WhereClause.Fill(ref slot);
				case 4: return Delete.Fill(ref slot);
				case 5: return DeleteWhereClause.Fill(ref slot);

				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		/// <summary>
		/// Supplies error nodes, from a location or from raw text, and builders for nodes of this
		/// type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraMergeUpdateSpecification, Builder>
		{
			protected override OraMergeUpdateSpecification CreateErrorNode(ref LocationInfo location)
			{
				return new OraMergeUpdateSpecification(ref location);
			}

			protected override OraMergeUpdateSpecification CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraMergeUpdateSpecification(text);
			}

			public override Builder CreateBuilder(OraMergeUpdateSpecification node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraMergeUpdateSpecification, Builder> Factory
		{
			// The factory is created on first access and reused after that.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current value. The where-clause parameters are nullable
		/// Options, so a caller can pass Option.Empty to remove a clause. For delete, true adds the
		/// DELETE keyword, false removes it, and null keeps it as it is. Update and Set are always
		/// taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraMergeUpdateSpecification Copy(
			Sequence<SqlExpr, SqlComma> setClauseList = null,
			Option<SqlWhereClause>? whereClause = null,
			bool? delete = null,
			Option<SqlWhereClause>? deleteWhereClause = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var copy = OraEmit.Instance.CreateMergeUpdateSpecification(
				Update,
				Set,
				setClauseList		?? this.SetClauseList,
				whereClause.HasValue			? whereClause.Value																: this.WhereClause,
				delete.HasValue					? delete.Value					? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Delete : Option.Empty : this.Delete,
				deleteWhereClause.HasValue		? deleteWhereClause.Value														: this.DeleteWhereClause
			);
			// Links the new node to this one, using the given tracker token source.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes every child through the replacer context, in slot order, and builds a new
			// node from the results.
			return OraEmit.Instance.CreateMergeUpdateSpecification(
				ctx.Apply(Update),
				ctx.Apply(Set),
				ctx.Apply(SetClauseList),
				ctx.Apply(WhereClause),
				ctx.Apply(Delete),
				ctx.Apply(DeleteWhereClause)
			);
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

		/// <summary>
		/// Exported as an ISerializerDelegate so the serialization infrastructure can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraMergeUpdateSpecification>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			/// <summary>
			/// Write order must match the read order in CreateObject, since the children are stored
			/// without names.
			/// </summary>
			protected override void WriteChildren(OraMergeUpdateSpecification node, SerializerContext ctx)
			{
				ctx.Write(node.Update);
				ctx.Write(node.Set);
				node.SetClauseList.Serialize(ctx);
				node.WhereClause.Serialize(ctx);
				node.Delete.Serialize(ctx);
				node.DeleteWhereClause.Serialize(ctx);
			}

			protected override OraMergeUpdateSpecification CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them. The trailing 0 selects
				// the constructor that does not check for null members.
				return new OraMergeUpdateSpecification(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Sequence<SqlExpr, SqlComma>.Read(ctx),
					Option<SqlWhereClause>.Read(ctx),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlWhereClause>.Read(ctx),
					0
				);
			}
		}

		/// <summary>
		/// Fixed key returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723780219183L;

		/// <summary>
		/// Holds mutable copies of the members that can be edited. Update and Set are not stored
		/// here; BuildImpl keeps them from the origin through Copy, or leaves them to OraEmit when
		/// there is no origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraMergeUpdateSpecification>
		{
			private Sequence<SqlExpr, SqlComma> setClauseList;
			private SequenceBuilder<SqlExpr, SqlComma> setClauseListBuilder;
			private Member<SqlWhereClause> whereClause;
			private bool? delete;
			private Member<SqlWhereClause> deleteWhereClause;

			public Builder(OraMergeUpdateSpecification origin = null)
				:base(origin)
			{
				if (origin != null)
				{
					this.setClauseList = origin.SetClauseList;
					if (origin.WhereClause.HasValue) this.whereClause.Value = origin.WhereClause.Value;
					// Only sets delete to true when the origin has a DELETE keyword; otherwise it
					// stays null.
					if (origin.Delete.HasValue) this.delete = origin.Delete.HasValue;
					if (origin.DeleteWhereClause.HasValue) this.deleteWhereClause.Value = origin.DeleteWhereClause.Value;
				}
			}

			public override int TypeId { get { return OraConstants.MergeUpdateSpecification; } }
			public SequenceBuilder<SqlExpr, SqlComma> SetClauseListBuilder
			{
				// The sequence builder is created lazily from the current list. When a sub-builder
				// exists, BuildImpl uses its result instead of setClauseList.
				get { return setClauseListBuilder ?? (setClauseListBuilder = CreateSequenceBuilder(setClauseList)); }
			}
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			public Sequence<SqlExpr, SqlComma> SetClauseList
			{
				get { return this.setClauseList; }
				// Assigning a whole list throws away any pending sequence builder, so the new list
				// is not overridden at build time.
				set { this.setClauseList = value; SetModified(); this.setClauseListBuilder = null; }
			}
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			public SqlWhereClause WhereClause
			{
				get { return this.whereClause.Value; }
				set { this.whereClause.SetValue(value, this); }
			}
			public TBuilder GetWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlWhereClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlWhereClause, TNode, TBuilder>(factory, ref this.whereClause);
			}
			public void SetWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlWhereClause
			{
				this.whereClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlWhereClause> GetWhereClauseSlot()
			{
				// The accessor returns a reference to the builder's field, so the proxy can read
				// and write the member in place.
				return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlWhereClause, OraMergeUpdateSpecification.Builder>(
					(OraMergeUpdateSpecification.Builder builder) => ref builder.whereClause
				));
			}
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			public bool? Delete
			{
				get { return this.delete; }
				// null leaves the DELETE keyword unset. On an origin-based build, it keeps the
				// origin's value.
				set { this.delete = value; SetModified(); }
			}
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			public SqlWhereClause DeleteWhereClause
			{
				get { return this.deleteWhereClause.Value; }
				set { this.deleteWhereClause.SetValue(value, this); }
			}
			public TBuilder GetDeleteWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlWhereClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlWhereClause, TNode, TBuilder>(factory, ref this.deleteWhereClause);
			}
			public void SetDeleteWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlWhereClause
			{
				this.deleteWhereClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlWhereClause> GetDeleteWhereClauseSlot()
			{
				return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlWhereClause, OraMergeUpdateSpecification.Builder>(
					(OraMergeUpdateSpecification.Builder builder) => ref builder.deleteWhereClause
				));
			}

			protected override OraMergeUpdateSpecification BuildImpl()
			{
				// With an origin, both where clauses are always passed wrapped in Option.New, so
				// Copy takes them from the builder and not from the origin. A sub-builder's result
				// wins over a value set directly.
				if (Origin != null)
					return Origin.Copy(
					setClauseListBuilder?.Build() ?? setClauseList,
					whereClause: Option.New(whereClause.Builder?.Build() ?? whereClause.Value),
					delete: delete,
					deleteWhereClause: Option.New(deleteWhereClause.Builder?.Build() ?? deleteWhereClause.Value),
					trackerTokenSource: CopyTrackerToken
					);
				else
					try
					{
						// Without an origin, the node is built from the builder's members plus its
						// Comments. A missing required member causes ArgumentNullException, which
						// is turned into the builder's missing-member exception.
						return OraEmit.Instance.MergeUpdateSpecification(
						setClauseListBuilder?.Build() ?? setClauseList,
						whereClause.Builder?.Build() ?? whereClause.Value,
						delete,
						deleteWhereClause.Builder?.Build() ?? deleteWhereClause.Value,
						Comments
						);
					}
					catch (ArgumentNullException missingParam)
					{
						throw GetMissingMemberException(missingParam);
					}
			}
		}
	}
}
