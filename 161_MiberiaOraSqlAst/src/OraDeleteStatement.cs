/*
 * Defines an immutable syntax-tree node for an Oracle DELETE statement. It extends the ANSI SQL
 * delete node with two optional trailing members: a returning clause and an error-logging clause.
 * The internal constructors check that the delete keyword is non-null and then chain to protected
 * constructors, which pass the shared members to the base and store the two extra fields; the
 * error and deserialization constructors skip that check. Children are exposed as six indexed
 * slots in a fixed order, and the serializer writes and reads them in that same order. Copy,
 * Replace and the nested Builder never mutate a node; each produces a new one through OraEmit, and
 * the Builder either copies from an origin node or emits a fresh node.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


namespace Miberia.Ora.Sql.Ast
{
    public partial class OraDeleteStatement : SqlDeleteStatement
    {
        public const string NodeName = "DeleteStatement";
        /// <summary>
        /// Names Using as the preceding member, which matches GetSlot, where Using is slot 3 and
        /// ReturningClause is slot 4.
        /// </summary>
        [AfterAttribute("Using")]
			public readonly Option<OraReturningClause> ReturningClause;
		/// <summary>
		/// Names ReturningClause as the preceding member, matching ErrorLogging's place as slot 5,
		/// the last slot.
		/// </summary>
		[AfterAttribute("ReturningClause")]
			public readonly Option<OraErrorLoggingClause> ErrorLogging;

        /// <summary>
        /// Assigned once in the static constructor from OraLanguageServices.InitToken, and read
        /// into an unused local by every instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned by Serializer.Key as the key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723780012755L;

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null delete throws before the base
        /// constructor runs. The trailing 0 picks the protected overload that stores the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<OraReturningClause> returningClause, Option<OraErrorLoggingClause> errorLogging) :
			this ( MemberValidation ( delete ) ? delete : null, fromClause, where, @using, returningClause, errorLogging, 0 )
		{
        }

		/// <summary>
		/// Either returns true or throws, so the ": null" branch of the callers' conditional is
		/// never reached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword delete)
		{
			string name;
			// The name "Delete" becomes the ArgumentNullException parameter name, so a null
			// keyword reports as the Delete member.
			if( delete == null ) name = "Delete";
			else name = null;

			if( name != null )
				throw new System.ArgumentNullException ( name, "OraDeleteStatement must not contain null members." );
			return true;
		}

		/// <summary>
		/// The unused __filler argument only separates this signature from the internal one.
		/// Serializer.CreateObject calls it directly, so a deserialized keyword is not run through
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<OraReturningClause> returningClause, Option<OraErrorLoggingClause> errorLogging, int __filler) :
			base (delete, fromClause, where, @using, 0)
		{
            var __dummy = InitToken;
			ReturningClause = returningClause;
			ErrorLogging = errorLogging;
		}
		
		/// <summary>
		/// Same null check as the first internal constructor, but it also carries a location. It
		/// passes that location first so the protected overload below is chosen.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<OraReturningClause> returningClause, Option<OraErrorLoggingClause> errorLogging, ref LocationInfo locationInfo) :
			this ( ref locationInfo, MemberValidation ( delete ) ? delete : null, fromClause, where, @using, returningClause, errorLogging )
		{
        }

		/// <summary>
		/// The leading ref location parameter is what makes this overload different from the
		/// internal constructor with the same member list.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDeleteStatement(ref LocationInfo locationInfo, SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<OraReturningClause> returningClause, Option<OraErrorLoggingClause> errorLogging) :
			base (ref locationInfo, delete, fromClause, where, @using)
		{
            var __dummy = InitToken;
			ReturningClause = returningClause;
			ErrorLogging = errorLogging;
		}

		/// <summary>
		/// Creates an error node with the supplied location info.
		/// The resulting node will have <see cref="SyntaxNodeType.Error"/> as its type.
		/// </summary>
		/// <param name="locationInfo">The location info that describes the text being marked as an error node.</param>
		[ExcludeFromCodeCoverage]
		protected OraDeleteStatement(ref LocationInfo locationInfo, bool isError) :
			base (ref locationInfo, isError)
		{
            // ReturningClause and ErrorLogging keep their default Option values on this path, and
            // the same holds for the other error and atom constructors below.
            var __dummy = InitToken;
		}

		/// <summary>
		/// Creates a new compound node. This constructor is meant for use in deserialization.
		/// </summary>
		/// <param name="text">The text of the error node.</param>
		[ExcludeFromCodeCoverage]
		protected internal OraDeleteStatement(Sequence<PlainAtom> text) :
			base (text)
		{
            var __dummy = InitToken;
		}

		/// <summary>
		/// Creates an error node with the supplied location info and no text.
		/// The resulting node will have <see cref="SyntaxNodeType.Error"/> as its type. This constructor is meant for use in deserialization.
		/// </summary>
		/// <param name="locationInfo">The location info that describes the text being marked as an error node.</param>
		[ExcludeFromCodeCoverage]
		protected internal OraDeleteStatement(ref LocationInfo locationInfo) :
			base (ref locationInfo, isError: true)
		{
            var __dummy = InitToken;
		}

		/// <summary>
		/// Passes the atom to the base unchanged; the two Oracle-specific fields stay at their
		/// defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDeleteStatement(PlainAtom node) :
			base (node)
		{
            var __dummy = InitToken;
		}

        /// <summary>
        /// Returns the same type id as Builder.TypeId, so a node and its builder report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
				return OraConstants.DeleteStatement;
			}
		}


		/// <summary>
		/// Slot order is 0 Delete, 1 FromClause, 2 Where, 3 Using, 4 ReturningClause, 5
		/// ErrorLogging. SlotCount, WriteChildren, CreateObject and Replace all follow this order,
		/// so a new member must be added to every one of them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch ( index )
			{
			case 0:
				// Delete is not optional, so it is cast to Atom and filled directly, while the
				// other slots let their Option fill the slot.
				return slot.Fill((Atom) Delete);
			case 1:
			{
                Option<SqlFromClause> fromClause = FromClause;
				return fromClause.Fill(ref slot);
			}
			case 2:
			{
                Option<SqlWhereClause> where = Where;
				return where.Fill(ref slot);
			}
			case 3:
			{
                Option<SqlUsing> @using = Using;
				return @using.Fill(ref slot);
			}
	        case 4:
			{
				return ReturningClause.Fill(ref slot);
			}
			case 5:
			{
				return ErrorLogging.Fill(ref slot);
			}
			// Any index outside 0 to 5, such as 6 or -1, throws ArgumentException.
			default:
				throw new ArgumentException ( "Index out of bounds" );
			}
		}

        /// <summary>
        /// Must equal the number of cases GetSlot handles, one for each index 0 to 5.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}

        /// <summary>
        /// Created on first access through the Factory property and then reused.
        /// </summary>
        private static Factory<OraDeleteStatement, OraDeleteStatement.Builder> factory;

		/// <summary>
		/// The factory used to create node instances and builders of the OraDeleteStatement node type.
		/// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDeleteStatement, OraDeleteStatement.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory ());
			}
		}

		/// <summary>
		/// A factory that creates delete statements.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDeleteStatement, OraDeleteStatement.Builder>
		{
			/// <summary>
			/// Error nodes built here use the protected internal constructors, so they have no
			/// members set.
			/// </summary>
			protected override OraDeleteStatement CreateErrorNode(ref LocationInfo location)
			{
				return new OraDeleteStatement ( ref location );
			}

			protected override OraDeleteStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDeleteStatement ( text );
			}

			/// <summary>
			/// The builder starts from an existing node, which BuildImpl later sees as Origin.
			/// </summary>
			public override OraDeleteStatement.Builder CreateBuilder(OraDeleteStatement node)
			{
				return new OraDeleteStatement.Builder ( node );
			}
		}
		
        /// <summary>
        /// Exported as an ISerializerDelegate through MEF composition, so it is discovered by type
        /// rather than referenced by name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDeleteStatement>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraDeleteStatement node, SerializerContext ctx)
			{
				// Written in slot order, the order CreateObject reads them back.
				ctx.Write<SqlKeyword>(node.Delete);
				// The optional members serialize themselves, after the mandatory keyword.
				node.FromClause.Serialize(ctx);
				node.Where.Serialize(ctx);
				node.Using.Serialize(ctx);
				node.ReturningClause.Serialize(ctx);
				node.ErrorLogging.Serialize(ctx);
			}

			protected override OraDeleteStatement CreateObject(SerializerContext ctx)
			{
				// Reads the values in the order WriteChildren wrote them, keyword first and error
				// logging last.
				return new OraDeleteStatement ( (SqlKeyword) ctx.Read(), Option<SqlFromClause>.Read ( ctx ), Option<SqlWhereClause>.Read ( ctx ), Option<SqlUsing>.Read ( ctx ), Option<OraReturningClause>.Read ( ctx ), Option<OraErrorLoggingClause>.Read ( ctx ), 0 );
			}
		}

        /// <summary>
        /// Overrides the base copy hook, which only knows Where and Using. Every other member is
        /// passed as a null nullable, which Copy treats as "keep". For example, CopyDelete(null,
        /// newUsing, src) keeps FromClause, Where, ReturningClause and ErrorLogging and replaces
        /// only Using.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlDelete CopyDelete (Option<SqlWhereClause>? where, Option<SqlUsing>? @using, ICopyTrackerTokenSource trackerTokenSource)
		{
            Option<SqlWhereClause>? whereValue = where;
            Option<SqlUsing>? usingValue = @using;
            ICopyTrackerTokenSource tokenSource = trackerTokenSource;
            return Copy(default(Option<SqlFromClause>?),whereValue,usingValue,default(Option<OraReturningClause>?),default(Option<OraErrorLoggingClause>?),tokenSource);
		}
        /// <summary>
        /// Each null nullable argument keeps the current member. A supplied value, even an Option
        /// with nothing in it, replaces that member. Delete is always carried over from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDeleteStatement Copy(Option<SqlFromClause>? fromClause = default,Option<SqlWhereClause>? where = default,Option<SqlUsing>? @using = default,Option<OraReturningClause>? returningClause = default,Option<OraErrorLoggingClause>? errorLogging = default,ICopyTrackerTokenSource trackerTokenSource = null)
		{
			
            OraDeleteStatement result = OraEmit.Instance.CreateDeleteStatement(Delete,fromClause.HasValue ? fromClause.Value : FromClause,where.HasValue ? where.Value : Where,@using.HasValue ? @using.Value : Using,returningClause.HasValue ? returningClause.Value : ReturningClause,errorLogging.HasValue ? errorLogging.Value : ErrorLogging);
            // Links the new node to this one through the token source, which may be null when the
            // caller passes none.
            TrackCopy(result,trackerTokenSource);
            return result;
			
		}
        /// <summary>
        /// Applies the replacer to all six members in slot order and emits a new node from the
        /// results. Unlike Copy, the keyword can change here too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDeleteStatement(ctx.Apply( Delete),
				ctx.Apply( FromClause),
				ctx.Apply( Where),
				ctx.Apply( Using),
				ctx.Apply( ReturningClause),
				ctx.Apply( ErrorLogging));
        }

  
		public override Zenletia.Common.AST.LanguageServices Services
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return OraLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Runs before any instance is created, so InitToken is set by the time a constructor reads
		/// it.
		/// </summary>
		static OraDeleteStatement()
        {
			InitToken = OraLanguageServices.InitToken;
        }
        #region Builder
        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<OraDeleteStatement>
		{
			/// <summary>
			/// Each member holds either a plain value or a child builder. BuildImpl takes the built
			/// child first and falls back to the value.
			/// </summary>
			private BaseBuilder.Member<SqlFromClause> fromClause;
			private BaseBuilder.Member<SqlWhereClause> where;
			private BaseBuilder.Member<SqlUsing> @using;
			private BaseBuilder.Member<OraReturningClause> returningClause;
			private BaseBuilder.Member<OraErrorLoggingClause> errorLogging;
			
			public override int TypeId
			{
				get
				{
					return OraConstants.DeleteStatement;
				}
			}
            [ExcludeFromCodeCoverage]
			public SqlFromClause FromClause
			{
				get
				{
					return fromClause.Value;
				}
				set
				{
					fromClause.SetValue(value, this);
				}
			}
		
			/// <summary>
			/// Ties a child builder made by the given factory to the fromClause member.
			/// </summary>
			public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFromClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlFromClause, TNode, TBuilder>(factory, ref fromClause);
			}

            /// <summary>
            /// Uses SqlFromClause.Factory, so the child builder is of the base from-clause type.
            /// </summary>
            public SqlFromClause.Builder GetFromClauseBuilder()
			{
				return GetFromClauseBuilder <SqlFromClause, SqlFromClause.Builder>(SqlFromClause.Factory);
			}

			/// <summary>
			/// The cast stores the typed builder in a member of the base clause type.
			/// </summary>
			public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause
			{
				fromClause.SetBuilder((IAstBuilder<SqlFromClause>) builder, this);
			}

			/// <summary>
			/// The ref-returning lambda lets the proxy read and write the builder's field itself
			/// rather than a copy of it.
			/// </summary>
			public MemberProxy<SqlFromClause> GetFromClauseSlot()
			{
                return CreateMemberProxy<OraDeleteStatement.Builder, SqlFromClause>(this, builder => ref builder.fromClause);
			}
            [ExcludeFromCodeCoverage]
			public SqlWhereClause Where
			{
				get
				{
					return where.Value;
				}
				set
				{
					where.SetValue(value, this);
				}
			}
		
			public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlWhereClause, TNode, TBuilder>(factory, ref where);
			}


			public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
			{
				where.SetBuilder((IAstBuilder<SqlWhereClause>) builder, this);
			}

			/// <summary>
			/// Gives a proxy for the where member, as the other slot getters do for theirs.
			/// </summary>
			public MemberProxy<SqlWhereClause> GetWhereSlot()
			{
                return CreateMemberProxy<OraDeleteStatement.Builder, SqlWhereClause>(this, builder => ref builder.where);
			}
            [ExcludeFromCodeCoverage]
			public SqlUsing Using
			{
				get
				{
					return @using.Value;
				}
				set
				{
					@using.SetValue(value, this);
				}
			}
		
			public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref @using);
			}

            /// <summary>
            /// Uses SqlUsing.Factory to create a base-type child builder for Using.
            /// </summary>
            public SqlUsing.Builder GetUsingBuilder()
			{
				return GetUsingBuilder <SqlUsing, SqlUsing.Builder>(SqlUsing.Factory);
			}

			public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
			{
				@using.SetBuilder((IAstBuilder<SqlUsing>) builder, this);
			}

			public MemberProxy<SqlUsing> GetUsingSlot()
			{
                return CreateMemberProxy<OraDeleteStatement.Builder, SqlUsing>(this, builder => ref builder.@using);
			}
            [ExcludeFromCodeCoverage]
			public OraReturningClause ReturningClause
			{
				get
				{
					return returningClause.Value;
				}
				set
				{
					returningClause.SetValue(value, this);
				}
			}
		
			public TBuilder GetReturningClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraReturningClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<OraReturningClause, TNode, TBuilder>(factory, ref returningClause);
			}

            /// <summary>
            /// Uses OraReturningClause.Factory to create the child builder.
            /// </summary>
            public OraReturningClause.Builder GetReturningClauseBuilder()
			{
				return GetReturningClauseBuilder <OraReturningClause, OraReturningClause.Builder>(OraReturningClause.Factory);
			}

			public void SetReturningClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReturningClause
			{
				returningClause.SetBuilder((IAstBuilder<OraReturningClause>) builder, this);
			}

			public MemberProxy<OraReturningClause> GetReturningClauseSlot()
			{
                return CreateMemberProxy<OraDeleteStatement.Builder, OraReturningClause>(this, builder => ref builder.returningClause);
			}
            [ExcludeFromCodeCoverage]
			public OraErrorLoggingClause ErrorLogging
			{
				get
				{
					return errorLogging.Value;
				}
				set
				{
					errorLogging.SetValue(value, this);
				}
			}
		
			public TBuilder GetErrorLoggingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraErrorLoggingClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<OraErrorLoggingClause, TNode, TBuilder>(factory, ref errorLogging);
			}


			public void SetErrorLoggingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraErrorLoggingClause
			{
				errorLogging.SetBuilder((IAstBuilder<OraErrorLoggingClause>) builder, this);
			}

			public MemberProxy<OraErrorLoggingClause> GetErrorLoggingSlot()
			{
                return CreateMemberProxy<OraDeleteStatement.Builder, OraErrorLoggingClause>(this, builder => ref builder.errorLogging);
			}

			/// <summary>
			/// With an Origin, every member is wrapped in Option.New, so each nullable argument has
			/// a value and Copy takes all five from the builder, never from the origin. The
			/// origin's Delete keyword is still kept. Without an Origin, the emitter gets no
			/// keyword argument, only the five members and Comments.
			/// </summary>
			protected override OraDeleteStatement BuildImpl()
			{
				if ( Origin != null )
				{
					return Origin.Copy(Option.New(fromClause.Builder?.Build() ?? fromClause.Value),
						Option.New(where.Builder?.Build() ?? where.Value),
						Option.New(@using.Builder?.Build() ?? @using.Value),
						Option.New(returningClause.Builder?.Build() ?? returningClause.Value),
						Option.New(errorLogging.Builder?.Build() ?? errorLogging.Value),
						CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.DeleteStatement(fromClause.Builder?.Build() ?? fromClause.Value,
						where.Builder?.Build() ?? where.Value,
						@using.Builder?.Build() ?? @using.Value,
						returningClause.Builder?.Build() ?? returningClause.Value,
						errorLogging.Builder?.Build() ?? errorLogging.Value,
						Comments);
				}
				catch ( ArgumentNullException ex )
				{
					// An ArgumentNullException from the emitter is turned into the builder's
					// missing-member exception instead of escaping as is.
					throw GetMissingMemberException(ex);
				}
			}

        }
		#endregion
    }
}
