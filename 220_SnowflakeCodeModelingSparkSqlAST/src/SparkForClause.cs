/*
 * Immutable syntax node for a FOR [ALL] COLUMNS [names] clause, holding two required keywords and
 * two Option members. Internal constructors reject a null For or Columns, then chain to protected
 * constructors that only assign fields. The Serializer uses the unvalidated __filler overload.
 * GetSlot and the Serializer visit the four children in the same order: For, All, Columns,
 * ColumnNames. New nodes are produced through SparkEmit.Instance by Copy, Replace and
 * Builder.BuildImpl. The Builder tracks only All, as a nullable bool, and ColumnNames, because For
 * and Columns are always carried over or supplied by SparkEmit.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	using System;
	using System.Collections.Immutable;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Design;
	using System.Linq;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	
	using System.ComponentModel.Composition.Hosting;
	using System;
	using Snowflake.CodeModeling.Spark.Sql.AST;
	using Miberia.Assessment.AssessmentMode.Model;
	using Miberia.Assessment.AssessmentMode.Attributes;
	/// <summary>
	/// Represents reserved compound spark for clause in a spark statement. SyntaxRule:
	///     FOR 
	///     { ALL [ COLUMNS ]
	///     | COLUMNS [ &lt;c1&gt; [ ..., &lt;cn&gt; ] ]
	/// }
	/// </summary>
    [Category("DDL Content", true, false)]
    public class SparkForClause
        : SparkCompound, IDynamicGrammarElement
    {
        
        /// <summary>
        /// For and Columns must be non-null. All and ColumnNames are Option wrappers whose HasValue
        /// can be false.
        /// </summary>
        public readonly SqlKeyword For;
        public readonly Option<SqlKeyword> All;
        public readonly SqlKeyword Columns;
        public readonly Option<SqlNameList> ColumnNames;
        
        public const string NodeName = "ForClause";

        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type.
        /// </summary>
        private const long uniqueKey = 638332107443614201L;

        /// <summary>
        /// The text depends only on whether All is present; column names never appear. For example,
        /// FOR COLUMNS a, b yields "FOR COLUMNS", and FOR ALL COLUMNS yields "FOR ALL COLUMNS".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            if(!this.All.HasValue)
            { 
                return @"FOR COLUMNS";
            }
            return @"FOR ALL COLUMNS";
        }


        [ExcludeFromCodeCoverage]
        internal SparkForClause (SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword @columns, Option<SqlNameList> @columnNames)
            :this(MemberValidation(@for, @columns) ? @for : null, all, @columns, @columnNames, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (SqlKeyword @for, SqlKeyword @columns)		
        {
        	// For is checked first, so when both For and Columns are null the exception names
        	// "For".
        	string memberName = @for == null ? "For" : @columns == null ? "Columns" : null;
        	if (memberName != null)
        	{
                throw new System.ArgumentNullException(memberName, "SparkForClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler only separates this overload from the internal one with the same four members.
        /// It performs no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkForClause (SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword @columns, Option<SqlNameList> @columnNames, int __filler)
            :base(0)
        {
            this.For = @for;
            this.All = all;
            this.Columns = @columns;
            this.ColumnNames = @columnNames;
        }

        /// <summary>
        /// Validates the same way as the overload above, but keeps the location by moving the ref
        /// LocationInfo to the front when calling the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkForClause (SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword @columns, Option<SqlNameList> @columnNames, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(@for, @columns) ? @for : null, all, @columns, @columnNames)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkForClause (ref LocationInfo locationInfo, SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword @columns, Option<SqlNameList> @columnNames)
            :base(ref locationInfo, false)
        {
            this.For = @for;
            this.All = all;
            this.Columns = @columns;
            this.ColumnNames = @columnNames;
        }

        [ExcludeFromCodeCoverage]
        protected SparkForClause (ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkForClause (Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the base's error flag; Factory1118 uses this constructor to create error
        /// nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkForClause (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkForClause (PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.ForClause;
            }
        }


        /// <summary>
        /// Indices 0 to 3 follow the clause's syntax order, and any other index throws. Option
        /// members fill the slot through their own Fill method. SlotCount must stay equal to the
        /// number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.For);
                case 1: return this.All.Fill(ref slot);
                case 2: return slot.Fill(this.Columns);
                case 3: return this.ColumnNames.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }


        #region Factory
        /// <summary>
        /// Created on first access of Factory and then reused.
        /// </summary>
        private static Factory<SparkForClause, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SparkForClause, Builder> Factory
        {
            get { return factory ?? (factory = new Factory1118()); }
        }

        /// <summary>
        /// For and Columns always come from this node. A null all keeps the current All, true
        /// inserts the ALL keyword converted from Keyword.All, and false empties it. A null
        /// columnNames keeps the current names. For example, Copy(all: false) on FOR ALL COLUMNS
        /// produces FOR COLUMNS.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkForClause Copy(Nullable<bool> @all = null, Nullable<Option<SqlNameList>> @columnNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SparkEmit.Instance.CreateForClause(this.For, all.HasValue ? all.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.All : (Option<SqlKeyword>)Option.Empty : this.All, this.Columns, columnNames.HasValue ? columnNames.Value : this.ColumnNames);
            // Links the new node to this one through the given tracker token source before
            // returning it.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply in slot order, and the clause is rebuilt from
            // the results.
            return SparkEmit.Instance.CreateForClause(ctx.Apply(this.For), ctx.Apply(this.All), ctx.Apply(this.Columns), ctx.Apply(this.ColumnNames));
        }

        [ExcludeFromCodeCoverage]
        class Factory1118 : Factory<SparkForClause, Builder>
        {
            protected override SparkForClause CreateErrorNode(ref LocationInfo location)
            {
                return new SparkForClause(ref location);
            }

            protected override SparkForClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkForClause(text);
            }

            public override Builder CreateBuilder(SparkForClause node)
            {
                return new Builder(node);
            }
        } // class Factory
        #endregion Factory
        
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkForClause>
        {
            public override long Key
            {
                get
                {
                    return SparkForClause.uniqueKey;
                }
            }

            protected override void WriteChildren(SparkForClause node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: For, All, Columns,
                // ColumnNames.
                ctx.Write(node.For);
                node.All.Serialize(ctx);
                ctx.Write(node.Columns);
                node.ColumnNames.Serialize(ctx);
            }

            protected override SparkForClause CreateObject(SerializerContext ctx)
            {
                // Uses the __filler overload, so deserialized members are assigned without the
                // null checks.
                return new SparkForClause((SqlKeyword) ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword) ctx.Read(), Option<SqlNameList>.Read(ctx), 0);
            }
        } // class Serializer
        #endregion Serializer

        #region Builder
        [ExcludeFromCodeCoverage]
        public new class Builder
            : Zenletia.Common.AST.CompoundBuilder<SparkForClause>
        {

            /// <summary>
            /// When seeded from an origin, all becomes true only if the origin has ALL; otherwise
            /// it stays null, meaning keep. Existing column names are copied into the member value.
            /// </summary>
            public Builder(SparkForClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.All.HasValue)
                    {
                        this.all = origin.All.HasValue;
                    }
                    if (origin.ColumnNames.HasValue)
                    {
                        this.columnNames.Value = origin.ColumnNames.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return SparkConstants.ForClause;
                }
            }

            #region All
            /// <summary>
            /// null leaves All to the origin, or to SparkEmit when there is no origin; true or
            /// false sets or clears ALL.
            /// </summary>
            private Nullable<bool> all;

            public Nullable<bool> All
            {
    			get
                {
                    return this.all;
                }
                set
                {
                    this.all = value;
                    this.SetModified();
                }
            }
            #endregion All

            #region ColumnNames

            /// <summary>
            /// Holds either a plain value or a nested builder; BuildImpl builds from the nested
            /// builder when one exists and ignores the value.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlNameList> columnNames;
            
            
            public SqlNameList ColumnNames
            {
                get
                {
                    return this.columnNames.Value;
                }
                set
                {
                    this.columnNames.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates a nested builder from the given factory, stored in columnNames, so
            /// later builds use that builder's result.
            /// </summary>
            public TBuilder GetColumnNamesBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlNameList
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref this.columnNames);
            }

            public new SqlNameList.Builder GetColumnNamesBuilder()
            {
                return this.GetColumnNamesBuilder(SqlNameList.Factory);
            }

            public void SetColumnNamesBuilder<TNode> (IAstBuilder<TNode> builder)
                where TNode: SqlNameList
            {
                this.columnNames.SetBuilder((IAstBuilder<SqlNameList>)builder, this);
            }

            /// <summary>
            /// The proxy reaches the columnNames field by reference, so changes go straight to this
            /// builder's member.
            /// </summary>
            public MemberProxy<SqlNameList> GetColumnNamesSlot()
            {
                return CreateMemberProxy(this, x => ref x.columnNames);
            }
            #endregion ColumnNames

            /// <summary>
            /// With an origin, Copy keeps For and Columns and applies the tracked all and
            /// columnNames. Without one, SparkEmit.Instance.ForClause creates the node with this
            /// builder's comments.
            /// </summary>
            protected override SparkForClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(@all: this.all, @columnNames: this.columnNames.Builder == null ? this.columnNames.Value : this.columnNames.Builder.Build(), trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.ForClause (@all: this.all, @columnNames: this.columnNames.Builder == null ? this.columnNames.Value : this.columnNames.Builder.Build(), comments: this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from construction is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    } // SparkForClause
} // Snowflake.CodeModeling.Spark.Sql.AST
