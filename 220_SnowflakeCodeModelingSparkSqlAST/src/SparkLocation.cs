/*
 * Models a Spark SQL LOCATION clause as an immutable syntax node holding a keyword and a literal
 * path, usable as a create-table option, a table-contents source and a database or schema creation
 * option. Normal construction goes through internal constructors that null-check both members,
 * while the serializer and the error paths use protected constructors that skip that check. Slot
 * access, Replace and the serializer all walk the children in the same order, keyword then path.
 * Edits go through the nested Builder, which rebuilds through Copy when it wraps an existing node
 * and through SparkEmit otherwise.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	using Miberia.Assessment.AssessmentMode.Attributes;
	/// <summary>
	/// Represents a Spark Sql Location.
	/// E.g.
	/// <c>Location 's3://'</c>
	/// </summary>
    [Category("DDL Content")]
    [GrammarElement("LOCATION")]
    public class SparkLocation: SparkCompound, ISqlCreateTableOption, ISqlTableContentsSource, ISparkCreateDbSchemaOption
    {
		public readonly SqlKeyword Location;
		public readonly SqlLiteralExpr Path;
        public const string NodeName = nameof(Location);
        private static readonly Nil InitToken;
        private static Factory1124 factory;

		#region Miscellaneous


		#region Constructors
		/// <summary>
		/// Validation runs inside the argument list, so a null member throws before the chained
		/// constructor runs; when it returns, the true branch always passes location through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkLocation(SqlKeyword location, SqlLiteralExpr path) : this(MemberValidation(location, path) ? location : null, path, 0) { }

        /// <summary>
        /// Names only the first null member, so with both null the exception reports Location, not
        /// Path. It either throws or returns true, which lets it sit inside a constructor-chain
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword location, SqlLiteralExpr path)
        {
            string paramName = location is null ? nameof(Location) : path is null ? nameof(Path) : null;
            if (paramName is not null)
                throw new ArgumentNullException(paramName, $"{nameof(SparkLocation)} must not contain null members.");
            return true;
        }
		
		/// <summary>
		/// The unused int only separates this overload from the internal one with the same two node
		/// parameters; it performs no validation, and the serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkLocation(SqlKeyword location, SqlLiteralExpr path, int __filler) : base(0)
		{
			Location = location;
			Path = path;
		}
		
		/// <summary>
		/// Same validation as the two-argument constructor, but the node also records the given
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkLocation(SqlKeyword location, SqlLiteralExpr path, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(location, path) ? location : null, path) { }
		
		[ExcludeFromCodeCoverage]
		protected SparkLocation(ref LocationInfo locationInfo, SqlKeyword location, SqlLiteralExpr path): base(ref locationInfo, false)
		{
			Location = location;
			Path = path;
		}
    #endregion
        #endregion

        [ExcludeFromCodeCoverage]
        protected SparkLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Error node made from raw text atoms, created by the factory below; Location and Path are
        /// never assigned here and stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkLocation(Sequence<PlainAtom> text) : base(text)
        { }
        /// <summary>
        /// Error node from a location alone; the true flag marks it as an error, and both children
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkLocation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected SparkLocation(PlainAtom node) : base(node)
        { }

        /// <summary>
        /// Reading SparkLanguageServices.InitToken forces that type's static initialization before
        /// this node type is first used.
        /// </summary>
        static SparkLocation()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.Location;

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the path; any other index throws, so SlotCount must
        /// change together with this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Location);
                case 1: return slot.Fill(Path);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        private class Factory1124 : Factory<SparkLocation, SparkLocation.Builder>
        {
           protected override SparkLocation CreateErrorNode(ref LocationInfo location)
           => new SparkLocation(ref location);

           protected override SparkLocation CreateErrorNode(Sequence<PlainAtom> text)
           => new SparkLocation(text);

           public override SparkLocation.Builder CreateBuilder(SparkLocation node)
           => new SparkLocation.Builder(node);
        }
        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkLocation, SparkLocation.Builder> Factory
              => factory ?? (factory = new Factory1124());

        #region Copy
		/// <summary>
		/// Only the path can be replaced; a null argument keeps the current path, and the Location
		/// keyword is always reused. E.g. Copy() yields a new node with the same keyword and path,
		/// linked to this one through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkLocation Copy(SqlLiteralExpr path = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SparkEmit.Instance.CreateLocation(Location, path ?? Path);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Each child passes through the replacer before the node is rebuilt.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		=> SparkEmit.Instance.CreateLocation(ctx.Apply(Location), ctx.Apply(Path));

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SparkLanguageServices.Instance;

        /// <summary>
        /// Identifies this node type in serialized data, so changing it stops earlier streams from
        /// being read back as this type.
        /// </summary>
        private const long uniqueKey = 638367778075596820L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SparkLocation>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Write order must match the read order in CreateObject: keyword first, then path.
            /// </summary>
            protected override void WriteChildren(SparkLocation node, SerializerContext ctx)
			{
				ctx.Write(node.Location);
				ctx.Write(node.Path);
			}

            /// <summary>
            /// Uses the unvalidated constructor, so no null check runs on the values read back.
            /// </summary>
            protected override SparkLocation CreateObject(SerializerContext ctx)
			=> new SparkLocation((SqlKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkLocation>
        {
			/// <summary>
			/// Only the path is editable; the builder holds no Location keyword.
			/// </summary>
			private Member<SqlLiteralExpr> path;

            public Builder(SparkLocation origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Seeds the path from the origin, so building without changes reproduces it.
                    this.path.Value = origin.Path;
                }
            }
            public override int TypeId => SparkConstants.Location;
            public SqlLiteralExpr Path { get => path.Value; 
                set
                    => this.path.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Path value can't be null."), this); }
            public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlLiteralExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.path);
            public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlLiteralExpr => this.path.SetBuilder(builder, this);
            public MemberProxy<SqlLiteralExpr> GetPathSlot()
            => CreateMemberProxy<Builder, SqlLiteralExpr>(this, (Builder builder) => ref builder.path);

			/// <summary>
			/// With an origin, Copy keeps the original keyword and swaps in the builder's path;
			/// otherwise SparkEmit creates a fresh node from the path and the collected comments,
			/// and an ArgumentNullException raised there is rethrown as a missing-member exception.
			/// </summary>
			protected override SparkLocation BuildImpl()
			{
				if (Origin is not null)
					return Origin.Copy(path.GetValue(), CopyTrackerToken);
				try
				{
					return SparkEmit.Instance.Location(path.GetValue(), Comments);
				}
				catch (ArgumentNullException el)
				{
					throw GetMissingMemberException(el);
				}
			}
		}

	}
}
