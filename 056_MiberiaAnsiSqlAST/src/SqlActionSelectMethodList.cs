/*
 * Defines an AST node for a SELECT action with a parenthesized, comma-separated list of routine
 * designators, stored as four children: the SELECT keyword, the left parenthesis, the method list
 * and the right parenthesis. GetSlot exposes them as slots 0 to 3, and the nested Serializer
 * writes and reads them in that same order. Copy and the nested Builder vary only the method list
 * and take the keyword and parentheses from the existing node, while Replace passes every child
 * through the replacer context. The Builder keeps either a plain sequence or a lazily created
 * sequence builder and prefers the builder when building.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using AstTypes = Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.AnsiSql.AST
{
    public class SqlActionSelectMethodList : SqlCompound, ISqlAction
    {
        public const string NodeName = "ActionSelectMethodList";
        /// <summary>
        /// The keyword and both parentheses are stored as children of their own, alongside the
        /// method list.
        /// </summary>
        public readonly SqlKeyword Select;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlRoutineDesignator, SqlComma> MethodList;
        public readonly SqlPunctuator Rpar;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485498657L;

        #region Constructors

        /// <summary>
        /// MemberValidation checks the four members in parameter order and throws for the first
        /// null one; for example, with select present and lpar null it throws naming Lpar without
        /// looking at methodList. Otherwise it returns true, so select is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlActionSelectMethodList
        (
            SqlKeyword select,
            SqlPunctuator lpar,
            Sequence<SqlRoutineDesignator, SqlComma> methodList,
            SqlPunctuator rpar
        ) : this
        (
            MemberValidation(select, lpar, methodList, rpar) ? select : null,
            lpar,
            methodList,
            rpar,
            0
        )
        {
        }

        [ExcludeFromCodeCoverage()]
        static bool MemberValidation
        (
            SqlKeyword select,
            SqlPunctuator lpar,
            Sequence<SqlRoutineDesignator, SqlComma> methodList,
            SqlPunctuator rpar
        )
        {
            if (select == null) throw new ArgumentNullException("Select", "SqlActionSelectMethodList must not contain null members.");
            if (lpar == null) throw new ArgumentNullException("Lpar", "SqlActionSelectMethodList must not contain null members.");
            if (methodList == null) throw new ArgumentNullException("MethodList", "SqlActionSelectMethodList must not contain null members.");
            if (rpar == null) throw new ArgumentNullException("Rpar", "SqlActionSelectMethodList must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating constructor, used by the validated one and by Serializer.CreateObject;
        /// __filler only makes its signature distinct.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlActionSelectMethodList
        (
            SqlKeyword select,
            SqlPunctuator lpar,
            Sequence<SqlRoutineDesignator, SqlComma> methodList,
            SqlPunctuator rpar,
            int __filler
        )
            : base( 0)
        {
            Select = select;
            Lpar = lpar;
            MethodList = methodList;
            Rpar = rpar;
            // SlotCount, GetSlot and the serializer must change together if a child is added.
            System.Diagnostics.Debug.Assert( this.SlotCount == 4);
        }

        /// <summary>
        /// Same validation as the first constructor, with the source location handed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlActionSelectMethodList
        (
            SqlKeyword select,
            SqlPunctuator lpar,
            Sequence<SqlRoutineDesignator, SqlComma> methodList,
            SqlPunctuator rpar,
            ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
            MemberValidation(select, lpar, methodList, rpar) ? select : null,
            lpar,
            methodList,
            rpar
        )
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlActionSelectMethodList
        (
            ref LocationInfo locationInfo,
            SqlKeyword select,
            SqlPunctuator lpar,
            Sequence<SqlRoutineDesignator, SqlComma> methodList,
            SqlPunctuator rpar
        ) : base( ref locationInfo, false)
        {
            Select = select;
            Lpar = lpar;
            MethodList = methodList;
            Rpar = rpar;
            System.Diagnostics.Debug.Assert( this.SlotCount == 4);
        }

        /// <summary>
        /// Error path: all four fields remain null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlActionSelectMethodList
        (
            ref LocationInfo locationInfo,
            bool isError
        ) : base( ref locationInfo, isError)
        {
            System.Diagnostics.Debug.Assert( this.SlotCount == 4);
        }

        /// <summary>
        /// Error-node constructors used by NodeFactory; like the one above, they assign no fields.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlActionSelectMethodList( Sequence<PlainAtom> text) : base( text) { }
        [ExcludeFromCodeCoverage()]
        protected internal SqlActionSelectMethodList( ref LocationInfo locationInfo) : base( ref locationInfo, true) { }
        [ExcludeFromCodeCoverage()]
        protected SqlActionSelectMethodList( PlainAtom node) : base( node) { System.Diagnostics.Debug.Assert( this.SlotCount == 4);}

        #endregion

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return AstTypes.ActionSelectMethodList; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot( int index, ref Slot slot)
        {
            // Slot indexes follow the field order Select, Lpar, MethodList, Rpar, and any other
            // index throws.
            switch (index)
            {
                case 0: return slot.Fill( Select);
                case 1: return slot.Fill( Lpar);
                case 2: return MethodList.Fill( ref slot);
                case 3: return slot.Fill( Rpar);
                default: throw new ArgumentException( "Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage()]
        public static Factory<SqlActionSelectMethodList, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage()]
        public SqlActionSelectMethodList Copy
        (
            Sequence<SqlRoutineDesignator, SqlComma> methodList = default(Sequence<SqlRoutineDesignator, SqlComma>),
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Only the method list can be replaced. Select, Lpar and Rpar always come from this
            // node, and a null methodList keeps the current list.
            SqlActionSelectMethodList node = SqlEmit.Instance.CreateActionSelectMethodList(Select, Lpar, methodList ?? MethodList, Rpar);
            TrackCopy( node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace( ReplacerContext ctx)
        {
			// Unlike Copy, every child, including the keyword and the parentheses, passes through
			// the context.
			return SqlEmit.Instance.CreateActionSelectMethodList(
            ctx.Apply( Select),
            ctx.Apply( Lpar),
            ctx.Apply<SqlRoutineDesignator, SqlComma>( MethodList),
            ctx.Apply( Rpar)
);
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlActionSelectMethodList, Builder>
        {
            protected override SqlActionSelectMethodList CreateErrorNode( ref LocationInfo location)
            {
                return new SqlActionSelectMethodList( ref location);
            }

            protected override SqlActionSelectMethodList CreateErrorNode( Sequence<PlainAtom> text)
            {
                return new SqlActionSelectMethodList( text);
            }

            public override Builder CreateBuilder( SqlActionSelectMethodList node)
            {
                return new Builder( node);
            }
        }

        [ExcludeFromCodeCoverage()]
        [Export( typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlActionSelectMethodList>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order Select, Lpar, MethodList, Rpar must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren( SqlActionSelectMethodList node, SerializerContext ctx)
            {
                ctx.Write( node.Select);
                ctx.Write( node.Lpar);
                node.MethodList.Serialize( ctx);
                ctx.Write( node.Rpar);
            }

            protected override SqlActionSelectMethodList CreateObject( SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three ctx.Read calls and
                // Sequence.Read run in the order the children were written.
                return new SqlActionSelectMethodList( (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlRoutineDesignator, SqlComma>.Read( ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlActionSelectMethodList>
        { 
            /// <summary>
            /// Only the method list can be edited through this builder; it holds no keyword or
            /// parenthesis tokens.
            /// </summary>
            Sequence<SqlRoutineDesignator, SqlComma> methodList;
            /// <summary>
            /// Created on demand from methodList; while non-null, BuildImpl uses its result instead
            /// of methodList.
            /// </summary>
            SequenceBuilder<SqlRoutineDesignator, SqlComma> methodListBuilder;


            public Builder( SqlActionSelectMethodList origin = null) : base( origin)
            {
                if (origin != null)
                {
                    methodList = origin.MethodList;
                }
            }

            public override int TypeId { get { return AstTypes.ActionSelectMethodList; } }

            /// <summary>
            /// The first access wraps the current methodList, and later edits go to this builder
            /// rather than to the field.
            /// </summary>
            public SequenceBuilder<SqlRoutineDesignator, SqlComma> MethodListBuilder => methodListBuilder ?? (methodListBuilder = CreateSequenceBuilder( methodList));
            
            public  Sequence<SqlRoutineDesignator, SqlComma> MethodList
            {
                get { return methodList; }
                set
                {
                    methodList = value;

                    SetModified();
                    // Dropping the builder makes the newly assigned list the one BuildImpl uses;
                    // otherwise a builder made from the old list would override it.
                    methodListBuilder = null;
                }
            }

            protected override SqlActionSelectMethodList BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, Copy places the new list between the origin's keyword and
                    // parentheses.
                    return Origin.Copy(methodListBuilder?.Build() ?? methodList, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the list and the builder's Comments are passed,
                    // because the builder holds no keyword or parenthesis tokens.
                    return SqlEmit.Instance.ActionSelectMethodList(methodListBuilder?.Build() ?? methodList,  Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while emitting is reported through
                    // GetMissingMemberException.
                    throw GetMissingMemberException( ex);
                }
            }
        }

    }
}
