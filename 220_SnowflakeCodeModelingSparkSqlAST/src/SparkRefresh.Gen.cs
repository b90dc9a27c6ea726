/*
 * Represents a REFRESH top-level statement: the REFRESH keyword, an optional TABLE keyword and a
 * name. The validating constructors check only the keyword and the name, since the TABLE part is
 * held in an Option. Traversal, serialization, Copy and Replace all handle the three children in
 * the same order. The optional keyword is exposed to callers as a nullable bool, in Copy and in
 * the builder, where null means leave the existing value.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    ///  
    ///<para>
    /// Construction Rule:
    ///<code>
    ///SparkRefresh : SparkCompound, ISqlTopLevelStatement = refresh:Keyword OPT($table:Keyword) name:SqlName
    /// </code>
    ///</para>
    /// </summary>
    [CategoryAttribute("Statement")]
    [GrammarElementAttribute("REFRESH")]
    public class SparkRefresh : SparkCompound, Miberia.AnsiSql.AST.ISqlTopLevelStatement
    {
    /// <summary>
    /// REFRESH is the required keyword child, and the validating constructors reject null for it.
    /// </summary>
    public readonly SqlKeyword Refresh;
    /// <summary>
    /// Holds the TABLE keyword only when it appears in the source.
    /// </summary>
    public readonly Option<SqlKeyword> Table;
    /// <summary>
    /// The required name, which is the only compound child; the keyword children are filled into
    /// slots as atoms.
    /// </summary>
    public readonly SqlName Name;

        #region Public APIs

        public const string NodeName = "Refresh";

        #region AstType Implementation
        
        protected override int AstType
        {
            get
            {
                return SparkConstants.Refresh;
            }
        }

        #endregion // AstType Implementation

        #region Slots

        /// <summary>
        /// Slot 1 is filled by the Option itself rather than by a direct slot.Fill, and slot 2
        /// casts Name to ICompound. Indexes outside 0 to 2 throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Refresh);
                case 1:
                    return Table.Fill(ref slot);
                case 2:
                    return slot.Fill((ICompound)Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion // Slots

        #region Constructors
        
        /// <summary>
        /// Validation covers refresh and name only. MemberValidation throws or returns true, so
        /// refresh is forwarded unchanged before the chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRefresh(SqlKeyword refresh, Option<SqlKeyword> table, SqlName name) : this( MemberValidation(refresh, name) ? refresh : null, table, name, 0) {}

        [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword refresh, SqlName name)
        {
			// If both are null, the exception names Refresh, because it is checked first.
			if(refresh == null) throw new ArgumentNullException(nameof(Refresh), "SparkRefresh must not contain null members.");
			if(name == null) throw new ArgumentNullException(nameof(Name), "SparkRefresh must not contain null members.");
			return true;
		}
        
        /// <summary>
        /// Assigns without checks. The int argument is never read; it only keeps this signature
        /// apart from the internal three-argument one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkRefresh(SqlKeyword refresh, Option<SqlKeyword> table, SqlName name, int __filler) : base( 0)
        {
            this.Refresh = refresh;
            this.Table = table;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal SparkRefresh(SqlKeyword refresh, Option<SqlKeyword> table, SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo) : this( ref locationInfo, MemberValidation(refresh, name) ? refresh : null, table, name) {}

        [ExcludeFromCodeCoverage]
        protected SparkRefresh(ref LocationInfo locationInfo, SqlKeyword refresh, Option<SqlKeyword> table, SqlName name) : base( ref locationInfo, false)
        {
            this.Refresh = refresh;
            this.Table = table;
            this.Name = name;
        }
        
        /// <summary>
        /// This constructor and the three after it set no children, so Refresh, Name and Table keep
        /// their default values. These back error and text-only nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkRefresh(ref LocationInfo locationInfo, bool isError) : base( ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkRefresh(Sequence<PlainAtom> text) : base( text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkRefresh(ref LocationInfo locationInfo) : base( ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkRefresh(PlainAtom node) : base( node)
        {
        }

        #endregion // Constructors

        #region Factory
        
        private static Factory1160 factory;
        
        /// <summary>
        /// The factory is created lazily on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkRefresh, SparkRefresh.Builder> Factory
            =>  factory ?? (factory = new Factory1160());
            
        private class Factory1160 : Factory<SparkRefresh, SparkRefresh.Builder>
        {
            protected override SparkRefresh CreateErrorNode(ref LocationInfo location)
            {
                return new SparkRefresh(ref location);
            }

            protected override SparkRefresh CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkRefresh(text);
            }

            public override SparkRefresh.Builder CreateBuilder(SparkRefresh node)
            {
                return new Builder(node);
            }
        }
        
        #endregion // Factory
        
        #region Serializer
        
        private const long uniqueKey = 618451612361232820;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal sealed class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkRefresh>
        {
            /// <summary>
            /// Unique key for this type. Used for detecting serializer revision changes.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(SparkRefresh node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Refresh);
                // The Option writes itself, and CreateObject reads it back with Option.Read at the
                // same position between Refresh and Name.
                node.Table.Serialize(ctx);
                ctx.Write(node.Name);
            }

            protected override SparkRefresh CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                SqlKeyword @refresh = (SqlKeyword)ctx.Read();
                Option<SqlKeyword> @table = Option<SqlKeyword>.Read(ctx);
                SqlName @name = (SqlName)ctx.Read();
                // The node is rebuilt through the non-validating constructor, without location
                // info.
                return new SparkRefresh( @refresh, @table, @name, 0);
            }
        }
        
        #endregion // Serializer


        #region Copy
		
		[ExcludeFromCodeCoverage]
        public SparkRefresh Copy(System.Nullable<bool> table = default, SqlName name = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SparkEmit.Instance.CreateRefresh(Refresh, table.HasValue ? (table.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(SqlKeyword)(Miberia.AnsiSql.AST.Keyword.Table) : (Option<SqlKeyword>)Option.Empty) : this.Table, name == null ? this.Name : name);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		[ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // All three children, including the Option, pass through the replacer context before
            // SparkEmit rebuilds the node.
            return SparkEmit.Instance.CreateRefresh(ctx.Apply(Refresh), ctx.Apply(Table), ctx.Apply(Name));
        }
        
        #endregion // Copy

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkRefresh>
        {
            public Builder(SparkRefresh origin = null):base(origin) {
		        if(origin != null)
		        {
		            // The value becomes true when the origin has TABLE and null when it does not,
		            // never false. Either way, an untouched builder makes Copy keep the origin's
		            // Table.
		            table = origin.Table.HasValue ? origin.Table.HasValue : null;
		            name.Value = origin.Name;
		        }
            }
	
			public override int TypeId => SparkConstants.Refresh;

            /// <summary>
            /// Uses the same three-way meaning as Copy's table argument: null keeps the existing
            /// value, true adds TABLE and false removes it.
            /// </summary>
            private System.Nullable<bool> table;
            public System.Nullable<bool> Table
			{ 
				get { return table; }
				set {
					table = value;
					SetModified();
				}
			}

			/// <summary>
			/// Holds either a direct value or a child builder, and is read through GetValue when
			/// the node is built.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
            public SqlName Name
			{ 
				get { return name.Value; }
				set {
					// Unlike the table setter, this setter throws on null whether or not there is
					// an Origin.
					name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Gets or creates a child builder for Name through the base builder, which works
				// on the name member by reference.
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
			{
				// Puts a child builder in place of a direct Name value; BuildImpl reads the result
				// through name.GetValue.
				name.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
			{
				// The lambda returns the member by reference, so the proxy works on this builder's
				// own name storage.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, b => ref b.name);
			}

            /// <summary>
            /// With an Origin, it copies that node with the builder's table and name. Otherwise it
            /// passes the name, table and Comments to SparkEmit. An ArgumentNullException raised
            /// there is replaced by the exception that GetMissingMemberException returns.
            /// </summary>
            protected override SparkRefresh BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(table, name.GetValue(), CopyTrackerToken);

                try
                {
                    return SparkEmit.Instance.Refresh(name.GetValue(), table, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }

            }
        }

        #endregion // Builder

        #endregion // Public APIs

    }
}
