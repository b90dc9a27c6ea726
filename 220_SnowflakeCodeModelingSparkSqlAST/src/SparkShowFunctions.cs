/*
 * Models a Spark SQL SHOW FUNCTIONS statement as an immutable syntax-tree node with two required
 * keyword members and three optional parts. The constructors check the required members and assign
 * all five fields. GetSlot, Replace and the serializer each visit the children in the same fixed
 * order, so that order must stay aligned across them. Copy and Replace build new nodes through
 * SparkEmit rather than calling constructors directly. The nested Builder holds editable optional
 * parts and turns them back into a node, either by copying its origin or by emitting a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Snowflake.CodeModeling.Spark.Sql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
#region CompoundNode
	/// <summary>
	/// Statement node whose required children are the SHOW and FUNCTIONS keywords; function kind,
	/// schema source and name filter may be absent.
	/// </summary>
	[CategoryAttribute("Statement")]
	[GrammarElement("SHOW")]
	public class SparkShowFunctions: SqlStat, ISparkAst
	{
		public const string NodeName = "ShowFunctions";
        /// <summary>
        /// Reading this in every constructor makes sure static initialization of this type, and of
        /// SparkLanguageServices, has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;
		public readonly SqlKeyword Show;
		public readonly Option<SparkFunctionKindKeyword> FunctionKind;
		public readonly SparkKeyword Functions;
		public readonly Option<SparkFromInSchema> FromInSchema;
		public readonly Option<SparkLikeSqlNameOrRegex> SqlNameOrRegex;

#region constructors
        /// <summary>
        /// The ternary exists only so MemberValidation runs before chaining; it either throws or
        /// yields show unchanged, and optional members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal SparkShowFunctions(SqlKeyword show, Option<SparkFunctionKindKeyword> functionKind, SparkKeyword functions, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex):
		    this(MemberValidation(show, functions) ? show : null, functionKind, functions, fromInSchema, sqlNameOrRegex, 0)
        {
        }

        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword show, SparkKeyword functions)
		{
		    // Reports only the first null, in the order Show then Functions; if both are null the
		    // exception names "Show".
		    var memberName =
		        show == null ? "Show" :
		        functions == null ? "Functions" :
		        null;
		    if(memberName != null) throw new ArgumentNullException(memberName, "SparkShowFunctions must not contain null members.");
		    return true;
		}

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one; nothing
        /// here checks for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SparkShowFunctions(SqlKeyword show, Option<SparkFunctionKindKeyword> functionKind, SparkKeyword functions, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex, int __filler): base(0)
        {
            Nil _ = InitToken;
			Show = show;
			FunctionKind = functionKind;
			Functions = functions;
			FromInSchema = fromInSchema;
			SqlNameOrRegex = sqlNameOrRegex;
		}

        /// <summary>
        /// Same validation as the first constructor, but also records source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal SparkShowFunctions(SqlKeyword show, Option<SparkFunctionKindKeyword> functionKind, SparkKeyword functions, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(show, functions) ? show : null, functionKind, functions, fromInSchema, sqlNameOrRegex)
        { }

        [ExcludeFromCodeCoverage]
		protected SparkShowFunctions(ref LocationInfo locationInfo, SqlKeyword show, Option<SparkFunctionKindKeyword> functionKind, SparkKeyword functions, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex)
            :base(ref locationInfo, false)
        {
            Nil _ = InitToken;
            Show = show;
			FunctionKind = functionKind;
			Functions = functions;
			FromInSchema = fromInSchema;
			SqlNameOrRegex = sqlNameOrRegex;
		}

        /// <summary>
        /// Base node for error recovery; isError is passed straight to the base class and no
        /// members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SparkShowFunctions(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
            Nil _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		protected internal SparkShowFunctions(Sequence<PlainAtom> text): base(text)
		{
			Nil _ = InitToken;
		}

        /// <summary>
        /// Location-only form always marks the node as an error and leaves all members unset; the
        /// factory uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal SparkShowFunctions(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
            Nil _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		protected SparkShowFunctions(PlainAtom node): base(node)
		{
            Nil _ = InitToken;
        }
#endregion //constructors

        [ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.ShowFunctions;

        /// <summary>
        /// Slot order is 0 Show, 1 FunctionKind, 2 Functions, 3 FromInSchema, 4 SqlNameOrRegex;
        /// optional members fill through their Option so an absent part still occupies its index.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
				{
					return slot.Fill(Show);
				}

				case 1:
				{
					return FunctionKind.Fill(ref slot);
				}

				case 2:
				{
					return slot.Fill(Functions);
				}

				case 3:
				{
					return FromInSchema.Fill(ref slot);
				}

				case 4:
				{
					return SqlNameOrRegex.Fill(ref slot);
				}

				// Any index outside 0 to 4 throws, matching SlotCount of 5.
				default: throw new ArgumentException("Index out of bounds");
			}
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

        /// <summary>
        /// Supplies error nodes and builders to generic tree code that works without knowing this
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
		private class Factory1143 : Factory<SparkShowFunctions, Builder>
		{
			protected override SparkShowFunctions CreateErrorNode(ref LocationInfo location)
			{
				return new SparkShowFunctions(ref location);
			}

			protected override SparkShowFunctions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkShowFunctions(text);
			}

			public override Builder CreateBuilder(SparkShowFunctions node)
			{
				return new Builder(node);
			}
		}

		private static Factory<SparkShowFunctions, Builder> factory;
        [ExcludeFromCodeCoverage]
		public static Factory<SparkShowFunctions, Builder> Factory => factory ?? (factory = new Factory1143());

#region copy method
        /// <summary>
        /// A null argument keeps the current part, while passing an Option with no value clears it;
        /// Show and Functions are always reused as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public SparkShowFunctions Copy(Option<SparkFunctionKindKeyword>? functionKind = null, Option<SparkFromInSchema>? fromInSchema = null, Option<SparkLikeSqlNameOrRegex>? sqlNameOrRegex = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SparkEmit.Instance.CreateShowFunctions(Show, functionKind.HasValue ? functionKind.Value : FunctionKind, Functions, fromInSchema.HasValue ? fromInSchema.Value : FromInSchema, sqlNameOrRegex.HasValue ? sqlNameOrRegex.Value : SqlNameOrRegex);
			// Links the new node to this one through the optional tracker token source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

        /// <summary>
        /// Applies the replacer to every child in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateShowFunctions(ctx.Apply(Show), ctx.Apply(FunctionKind), ctx.Apply(Functions), ctx.Apply(FromInSchema), ctx.Apply(SqlNameOrRegex));
		}
#endregion

        [ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;

        /// <summary>
        /// Exported so a MEF composition can find it as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkShowFunctions>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Write order must match the read order in CreateObject: Show, FunctionKind,
			/// Functions, FromInSchema, SqlNameOrRegex.
			/// </summary>
			protected override void WriteChildren(SparkShowFunctions node, SerializerContext ctx)
			{
				ctx.Write(node.Show);
				node.FunctionKind.Serialize(ctx);
				ctx.Write(node.Functions);
				node.FromInSchema.Serialize(ctx);
				node.SqlNameOrRegex.Serialize(ctx);
			}

			protected override SparkShowFunctions CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized nodes skip the null check on Show
				// and Functions.
				return new SparkShowFunctions((SqlKeyword) ctx.Read(), Option<SparkFunctionKindKeyword>.Read(ctx), (SparkKeyword) ctx.Read(), Option<SparkFromInSchema>.Read(ctx), Option<SparkLikeSqlNameOrRegex>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Returned by Key to identify this serializer.
		/// </summary>
		private const long uniqueKey = 638441945075179410;

        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkShowFunctions>
		{
			/// <summary>
			/// Held as a plain field rather than a Member, so its setter has to call SetModified
			/// itself.
			/// </summary>
			private SparkFunctionKindKeyword functionKind;
			private BaseBuilder.Member<SparkFromInSchema> fromInSchema;
			private BaseBuilder.Member<SparkLikeSqlNameOrRegex> sqlNameOrRegex;

			/// <summary>
			/// With an origin, copies only the optional parts that are present; the required
			/// keywords are taken from the origin when building.
			/// </summary>
			public Builder(SparkShowFunctions origin = null):
				base(origin)
			{
				if(origin != null)
                {
					if(origin.FunctionKind.HasValue)
                    {
						functionKind = origin.FunctionKind.Value;
					}
					if(origin.FromInSchema.HasValue)
                    {
						fromInSchema.Value = origin.FromInSchema.Value;
					}
					if(origin.SqlNameOrRegex.HasValue)
                    {
						sqlNameOrRegex.Value = origin.SqlNameOrRegex.Value;
					}
				}
			}

			public override int TypeId => SparkConstants.ShowFunctions;

			public SparkFunctionKindKeyword FunctionKind
			{
				get => functionKind;
				set
				{
					functionKind = value;
					SetModified();
				}
			}

			public SparkFromInSchema FromInSchema
			{
				get => fromInSchema.Value;
				set => fromInSchema.SetValue(value, this);
			}

			/// <summary>
			/// Returns a child builder for FromInSchema made through the given factory and keeps it
			/// in the member slot.
			/// </summary>
			public TBuilder GetFromInSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SparkFromInSchema
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref fromInSchema);
			}

			public void SetFromInSchemaBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SparkFromInSchema
			{
				fromInSchema.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gives by-reference access to the FromInSchema member slot through a proxy.
			/// </summary>
			public MemberProxy<SparkFromInSchema> GetFromInSchemaSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.fromInSchema);
			}
			public SparkLikeSqlNameOrRegex SqlNameOrRegex
			{
				get => sqlNameOrRegex.Value;
				set => sqlNameOrRegex.SetValue(value, this);
			}

			public TBuilder GetSqlNameOrRegexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SparkLikeSqlNameOrRegex
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref sqlNameOrRegex);
			}
			/// <summary>
			/// Convenience overload that uses SparkLikeSqlNameOrRegex's own factory.
			/// </summary>
			public SparkLikeSqlNameOrRegex.Builder GetSqlNameOrRegexBuilder()
			{
				return GetSqlNameOrRegexBuilder(SparkLikeSqlNameOrRegex.Factory);
			}

			public void SetSqlNameOrRegexBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SparkLikeSqlNameOrRegex
			{
				sqlNameOrRegex.SetBuilder(builder, this);
			}
			public MemberProxy<SparkLikeSqlNameOrRegex> GetSqlNameOrRegexSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.sqlNameOrRegex);
			}

			/// <summary>
			/// Builders with an origin rebuild through Copy, which reuses the origin's Show and
			/// Functions keywords.
			/// </summary>
			protected override SparkShowFunctions BuildImpl()
			{
				if(Origin != null) return Origin.Copy(functionKind, fromInSchema.GetValue(), sqlNameOrRegex.GetValue(), CopyTrackerToken);
            	try
				{
					// Without an origin the keywords come from SparkEmit, and the builder's
					// comments are attached to the new node.
					var node = SparkEmit.Instance.ShowFunctions(functionKind, fromInSchema.GetValue(), sqlNameOrRegex.GetValue(), Comments);
					return node;
				}
            	catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}

#endregion //CompoundNode

	} //class

} //namespace
