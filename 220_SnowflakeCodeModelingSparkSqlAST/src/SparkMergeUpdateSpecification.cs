/*
 * Extends the ANSI merge UPDATE specification node with an optional pointer punctuator placed
 * after SET. The internal constructors check Update, Set and SetClauseList for null, then chain to
 * protected constructors that give those three to the base and store Pointer themselves. GetSlot
 * exposes the four children in source order, and the nested Serializer writes and reads them in
 * that same order. Builder edits Pointer as a nullable bool and edits the set list either directly
 * or through a lazily made sequence builder. BuildImpl either copies the origin node or emits a
 * new one through SparkEmit.
 */
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [GrammarElement("UPDATE POINTER", true, false)]
    [Category("DDL Content", true, false)]
    
    public class SparkMergeUpdateSpecification : SqlMergeUpdateSpecification
    {
                
        #region Public Members
        
        #region Pointers
    
        #endregion
    
        #region Units
    
        /// <summary>
        /// Empty when no pointer punctuator is present. It is not passed to the base, so only this
        /// class holds it, and MemberValidation never checks it.
        /// </summary>
        [After("Set")]
        public readonly Option<SqlPunctuator> Pointer;
    
        #endregion
    
        #endregion
    
        
        
        #region Constructors
        
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the null check happens
        /// before the base constructor runs. It either returns true or throws, so update is always
        /// passed on unchanged. pointer is not checked because absence is expressed by an empty
        /// Option.
        /// </summary>
        [SuppressMessage("Simplification", "IDE0060:Remove unused parameter")]
        
        [ExcludeFromCodeCoverage]
        internal SparkMergeUpdateSpecification(
             SqlKeyword update
            , SqlKeyword set
            , Option<SqlPunctuator> pointer
            , Sequence<SqlExpr, SqlComma> setClauseList
        ) :
            this(
                 MemberValidation(update, set, setClauseList) ? update : null
                , set
                , pointer
                , setClauseList
                , 0
            )
        {
        }
        

        /// <summary>
        /// Reports only the first null member, in the order Update, Set, SetClauseList. For
        /// example, with both set and setClauseList null, the exception names "Set".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
             SqlKeyword update
            , SqlKeyword set
            , Sequence<SqlExpr, SqlComma> setClauseList
        )
        {
            var canoveMember = update == null ? "Update" :
                set == null ? "Set" :
                setClauseList == null ? "SetClauseList" : null;

            if(canoveMember != null)
            {
                throw new ArgumentNullException(canoveMember, $"{nameof(SparkMergeUpdateSpecification)} must not contain null members.");
            }
            return true;
        }
        

        /// <summary>
        /// This is the unvalidated constructor, reached from the validating overload and from
        /// Serializer.CreateObject. The int is not read, and the base receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkMergeUpdateSpecification(
             SqlKeyword update
            , SqlKeyword set
            , Option<SqlPunctuator> pointer
            , Sequence<SqlExpr, SqlComma> setClauseList
            , int __filler
        ) :
            base(
                 update
                , set
                , setClauseList
                , 0
            )
        {
            // Reads the static field that the static constructor fills from
            // SparkLanguageServices.InitToken, tying that initialization to every instance
            // constructor; the value itself is discarded.
            _ = InitToken;
            // Assigned in the body after the base constructor returns, so any base construction
            // code sees Pointer at its default value.
            Pointer = pointer;
        }
        

        /// <summary>
        /// Same null validation as the first internal constructor, with a source location added; it
        /// delegates to the protected location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkMergeUpdateSpecification(
             SqlKeyword update
            , SqlKeyword set
            , Option<SqlPunctuator> pointer
            , Sequence<SqlExpr, SqlComma> setClauseList
            , ref LocationInfo locationInfo
        ) :
            this(
                 ref locationInfo,
                 MemberValidation(update, set, setClauseList) ? update : null
                , set
                , pointer
                , setClauseList
            )
        {
        }
        

        [ExcludeFromCodeCoverage]
        protected SparkMergeUpdateSpecification(
             ref LocationInfo locationInfo
            , SqlKeyword update
            , SqlKeyword set
            , Option<SqlPunctuator> pointer
            , Sequence<SqlExpr, SqlComma> setClauseList
        ) :
            base(
                 ref locationInfo
                , update
                , set
                , setClauseList
            )
        {
            _ = InitToken;
            Pointer = pointer;
        }
        

        /// <summary>
        /// Error-node constructors leave Pointer at its default, which is an empty option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkMergeUpdateSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        

        [ExcludeFromCodeCoverage]
        protected internal SparkMergeUpdateSpecification(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        

        /// <summary>
        /// Passes true as the error flag; the factory's CreateErrorNode(ref LocationInfo) uses this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkMergeUpdateSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        

        [ExcludeFromCodeCoverage]
        protected SparkMergeUpdateSpecification(PlainAtom node) : base(node) { _ = InitToken; }

        /// <summary>
        /// Runs once before the type is first used and copies the shared token into InitToken,
        /// which every instance constructor reads.
        /// </summary>
        static SparkMergeUpdateSpecification()
        {
            InitToken = SparkLanguageServices.InitToken;
        }
        
        #endregion
    
        #region Members
    
        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.MergeUpdateSpecification;
        
        
        /// <summary>
        /// Indexes follow source order: 0 Update, 1 Set, 2 Pointer, 3 SetClauseList. The keywords
        /// go through slot.Fill, while the option and the sequence fill the slot themselves. Any
        /// index outside 0–3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Update);
                case 1:
                    return slot.Fill(this.Set);
                case 2:
                    return this.Pointer.Fill(ref slot);
                case 3:
                    return this.SetClauseList.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        public static Factory<SparkMergeUpdateSpecification, Builder> Factory
        {
            // Created on first access and cached in the static factory field; later reads return
            // the cached instance.
            get { return factory ?? (factory = new SparkMergeUpdateSpecificationFactory()); }
        }

        /// <summary>
        /// pointer is three-way: null keeps this node's Pointer, true sets the Pointer punctuator,
        /// and false removes it. For example, Copy(false) on a node with a pointer yields one with
        /// Option.Empty and the same Update, Set and set list. Update and Set are always reused,
        /// and a null setClauseList keeps the current list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkMergeUpdateSpecification Copy(
            bool? pointer = null,
            Sequence<SqlExpr, SqlComma> setClauseList = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = SparkEmit.Instance.CreateMergeUpdateSpecification(
                Update,
                Set,
                pointer.HasValue ? (pointer.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Pointer : (Option<SqlPunctuator>)Option.Empty) : this.Pointer,
                setClauseList ?? this.SetClauseList
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to all four children, including the optional Pointer, and emits a
        /// new node rather than changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateMergeUpdateSpecification(
                ctx.Apply(this.Update),
                ctx.Apply(this.Set),
                ctx.Apply(this.Pointer),
                ctx.Apply(this.SetClauseList)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        #endregion

        #region Constants
        public new const string NodeName = "MergeUpdateSpecification";

        private static readonly Nil InitToken;

        private static SparkMergeUpdateSpecificationFactory factory;

        /// <summary>
        /// Returned as Serializer.Key; it differs from the key used by SparkIntegerDivision.
        /// </summary>
        private const long uniqueKey = 638427489299762410L;
        #endregion
        
        #region Type System
        
        #region Builder
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkMergeUpdateSpecification>
        {
            #region Units
            /// <summary>
            /// Null means unspecified. The constructor sets true only when the origin has a
            /// pointer. For an origin without one, the value stays null, and Origin.Copy keeps the
            /// origin's Pointer, which is empty, so the result matches.
            /// </summary>
            private bool? pointer;
            private Sequence<SqlExpr, SqlComma> setClauseList;
            
            #endregion
            
            public Builder(SparkMergeUpdateSpecification origin = null) : base(origin)
            {
                if(origin != null)
                {
                    if(origin.Pointer.HasValue)
                    {
                        this.pointer = true;
                    }
                    this.setClauseList = origin.SetClauseList;
                    
                }
            }
            

            #region Members

            [ExcludeFromCodeCoverage]
            public override int TypeId => SparkConstants.MergeUpdateSpecification;

            [ExcludeFromCodeCoverage]
            public bool? Pointer
            {
                get { return this.pointer; }
                // SetModified is called on every assignment, including one that assigns the same
                // value.
                set { this.pointer = value; SetModified(); }
            }
            
            /// <summary>
            /// Created on first access of SetClauseListBuilder from the current setClauseList.
            /// While it exists, BuildImpl builds the list from it instead of from the field.
            /// </summary>
            private SequenceBuilder<SqlExpr, SqlComma> setClauseListBuilder;
            [ExcludeFromCodeCoverage]
            public SequenceBuilder<SqlExpr, SqlComma> SetClauseListBuilder =>
                setClauseListBuilder ?? (setClauseListBuilder = CreateSequenceBuilder(setClauseList));
            [ExcludeFromCodeCoverage]
            public Sequence<SqlExpr, SqlComma> SetClauseList
            {
                get
                {
                    return this.setClauseList;
                }
                set
                {
                    this.setClauseList = value;
                    SetModified();
                    // Clearing the cached builder lets the assigned sequence win in BuildImpl;
                    // otherwise a builder created earlier would override this value.
                    setClauseListBuilder = null;
                }
            }
            

            /// <summary>
            /// With an origin, the node is copied from it, so Update and Set come from the origin
            /// and only the pointer and the set list can change. Without an origin, the node is
            /// emitted through SparkEmit.MergeUpdateSpecification with the builder's comments. An
            /// ArgumentNullException raised there is rethrown as the result of
            /// GetMissingMemberException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SparkMergeUpdateSpecification BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(
                        pointer
                        , setClauseListBuilder?.Build() ?? setClauseList
                        , CopyTrackerToken
                    );
                }

                try
                {
                    return SparkEmit.Instance.MergeUpdateSpecification(
                        pointer
                        , setClauseListBuilder?.Build() ?? setClauseList
                        , this.Comments
                    );
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }
        
        #endregion
        
        #region Factory
        
        /// <summary>
        /// Supplies error nodes for a location or for raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class SparkMergeUpdateSpecificationFactory : Factory<SparkMergeUpdateSpecification, Builder>
        {

            [ExcludeFromCodeCoverage]
            protected override SparkMergeUpdateSpecification CreateErrorNode(ref LocationInfo location)
            {
                return new SparkMergeUpdateSpecification(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SparkMergeUpdateSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkMergeUpdateSpecification(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SparkMergeUpdateSpecification node)
            {
                return new Builder(node);
            }
        }
        
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkMergeUpdateSpecification>
        {
            [ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in the order CreateObject reads them: Update, Set, Pointer,
            /// SetClauseList. The option and the sequence serialize themselves.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SparkMergeUpdateSpecification node, SerializerContext ctx)
            {
                ctx.Write(node.Update);
                ctx.Write(node.Set);
                node.Pointer.Serialize(ctx);
                node.SetClauseList.Serialize(ctx);
            }
            
            [ExcludeFromCodeCoverage]
            protected override SparkMergeUpdateSpecification CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which skips MemberValidation. The reads must stay
                // in the same order as the writes in WriteChildren.
                return new SparkMergeUpdateSpecification(
                      (SqlKeyword) ctx.Read()
                    , (SqlKeyword) ctx.Read()
                    , Option<SqlPunctuator>.Read(ctx)
                    , Sequence<SqlExpr, SqlComma>.Read(ctx)
                    , 0
                );
            }
        }
        #endregion

        #endregion

        #region Deprecated Members
        #endregion
    
        #region Nested Types
        #endregion

    }
}
