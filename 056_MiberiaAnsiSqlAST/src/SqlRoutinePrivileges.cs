/*
 * Models a routine-privileges node in the SQL syntax tree. The node holds one required child, the
 * routine designator, and exposes it to the shared tree machinery through a single slot. The
 * internal constructors reject a null routine. The protected overloads store it unchecked, for use
 * by the serializer and by error nodes built from a location or raw text. A lazily created factory
 * makes error nodes and builders, and the builder, Copy and Replace all produce new nodes through
 * SqlEmit after setting or transforming the child.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlRoutinePrivileges : SqlCompound, ISqlObjectNamePrivileges
    {
        /// <summary>
        /// Required child. It stays null only on nodes built by the error, text or PlainAtom
        /// constructors, none of which assign it.
        /// </summary>
        public readonly SqlRoutineDesignator Routine;

        public const string NodeName = "RoutinePrivileges";

        /// <summary>
        /// Cache behind the Factory property, filled on its first read.
        /// </summary>
        private static NodeFactory factory;
        
        #region SqlRoutinePrivileges Constructor

        ///<summary>
        ///Initializes a new instance of the SqlRoutinePrivileges class.
        ///</summary>
        ///<exception cref="ArgumentNullException">
        ///Any of the parameters is null.
        ///</exception>
        [ExcludeFromCodeCoverage]
        internal SqlRoutinePrivileges (
            SqlRoutineDesignator routine
        ) : this(MemberValidation(routine) ? routine : null, 0) { }
        
        /// <summary>
        /// Throws ArgumentNullException naming the "Routine" member when routine is null, and
        /// otherwise returns true, so the null branch of the callers' conditional is never reached.
        /// Because the call sits inside the constructor initializer, the check runs before the
        /// chained and base constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation (
            SqlRoutineDesignator routine
        ) {
            var argumentNullExceptionMemberName =
                (routine == null) ? "Routine" :
                null;

            if (!(argumentNullExceptionMemberName is null)) {
                throw new ArgumentNullException(argumentNullExceptionMemberName, "SqlRoutinePrivileges must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores routine without checking it. The int parameter is ignored and only gives this
        /// overload a signature distinct from the validating one; the serializer calls it with
        /// __filler: 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        SqlRoutinePrivileges (
            SqlRoutineDesignator routine,
            int __filler
        ) : base(0)
        {
            Routine = routine;
        }
        #endregion
        #region SqlRoutinePrivileges Constructor Location

        ///<summary>
        ///Initializes a new instance of the SqlRoutinePrivileges class.
        ///</summary>
        ///<exception cref="ArgumentNullException">
        ///Any of the parameters is null.
        ///</exception>
        [ExcludeFromCodeCoverage]
        internal SqlRoutinePrivileges (
            SqlRoutineDesignator routine,
            ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(routine) ? routine : null) { }

        /// <summary>
        /// The location comes first so this signature differs from the internal location overload.
        /// Like the other protected overload it assigns routine unchecked, and it passes false as
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        SqlRoutinePrivileges (
            ref LocationInfo locationInfo,
            SqlRoutineDesignator routine
        ) : base(ref locationInfo, false)
        {
            Routine = routine;
        }
        #endregion

        /// <summary>
        /// Passes the given error flag to the base and leaves Routine null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        SqlRoutinePrivileges (
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        #region SqlRoutinePrivileges Constructor Text

        /// <summary>
        /// Builds the node from a text sequence with Routine left null; the factory's text-based
        /// CreateErrorNode calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        SqlRoutinePrivileges (
            Sequence<PlainAtom> text
        ) : base(text) { }

        #endregion
        
        #region SqlRoutinePrivileges Constructor Error without members

        /// <summary>
        /// Error node at a location with no members: passes true as the error flag, and the
        /// factory's location-based CreateErrorNode calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        SqlRoutinePrivileges (
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }
        #endregion

        #region SqlRoutinePrivileges Constructor PlainAtom

        [ExcludeFromCodeCoverage]
        protected
        SqlRoutinePrivileges (
            PlainAtom node
        ) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SqlConstants.RoutinePrivileges; }
        }

        /// <summary>
        /// Exposes the routine as the only child. Index 0 fills the slot with Routine, and any
        /// other index, negative ones included, throws ArgumentException, in line with a SlotCount
        /// of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(Routine);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        
        /// <summary>
        /// Supplies error nodes for a location or a text sequence, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRoutinePrivileges, Builder>
        {                 
            protected override SqlRoutinePrivileges CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRoutinePrivileges(ref location);
            }

            protected override SqlRoutinePrivileges CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRoutinePrivileges(text);
            }

            public override Builder CreateBuilder(SqlRoutinePrivileges node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The instance is created on first access by the null-coalescing assignment, and later
        /// reads return the same object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRoutinePrivileges, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Copy with modifications
        /// <summary>
        /// Returned as the serializer's Key below; each of the three node types here uses a
        /// different value.
        /// </summary>
        private const long uniqueKey = 639276723485548394L;

        /// <summary>
        /// Every parameter is handed unchanged to Routine.Copy, so these describe parts of the
        /// designator, not of this node. The copied designator is wrapped in a new node from
        /// SqlEmit, and the same trackerTokenSource goes both to the inner copy and to TrackCopy
        /// for the outer result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRoutinePrivileges Copy(bool? specific = null, SqlRoutineType routineType = null, SqlName name = null, Option<SqlParameterList>? parameterList = null, bool? @for = null, Option<SqlName>? forName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateRoutinePrivileges(Routine.Copy(specific: specific, routineType: routineType, name: name, parameterList: parameterList, @for: @for, forName: forName, trackerTokenSource: trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace

        /// <summary>
        /// Rebuilds the node from what the context returns for its single child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateRoutinePrivileges(ctx.Apply(Routine));
        }

        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute publishes this class to MEF as an ISerializerDelegate.
        /// WriteChildren and CreateObject must stay in step: one child is written, and one object
        /// is read back and cast to SqlRoutineDesignator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlRoutinePrivileges>
        {
            public override long Key {
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(SqlRoutinePrivileges node, SerializerContext ctx)
            {
                ctx.Write(node.Routine);
            }

            protected override SqlRoutinePrivileges CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so MemberValidation is not run on the
                // value read back.
                return new SqlRoutinePrivileges((SqlRoutineDesignator) ctx.Read(), __filler: 0);
            }
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRoutinePrivileges> {

            /// <summary>
            /// With an origin, the routine member starts out holding the origin's Routine. Without
            /// one, it stays unset until the Routine setter, SetRoutineBuilder or the slot proxy
            /// supplies it.
            /// </summary>
            public Builder(SqlRoutinePrivileges origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    routine.Value = origin.Routine;
                }
            }

            public override int TypeId { 
                get { return SqlConstants.RoutinePrivileges; }
            }

            Member<SqlRoutineDesignator> routine;
            public SqlRoutineDesignator Routine
            {                
                get { return routine.Value; }
                // Null is rejected here, so a missing routine can only appear at build time when
                // the member was never set at all.
                set { routine.SetValue(value ?? throw new ArgumentNullException("value", "Routine value can't be null."), this); }
            }
            
            /// <summary>
            /// Returns a child builder for the routine member from the given factory; the base
            /// GetBuilder receives the member by reference.
            /// </summary>
            public TBuilder GetRoutineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineDesignator
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref routine);
            }

            public void SetRoutineBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlRoutineDesignator
            {
                routine.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's routine member in place.
            /// </summary>
            public MemberProxy<SqlRoutineDesignator> GetRoutineSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.routine);
            }
        
            /// <summary>
            /// Always creates a new node through SqlEmit from routine.GetValue(), even when the
            /// builder has an origin. An ArgumentNullException raised along the way is rethrown as
            /// the exception built by GetMissingMemberException.
            /// </summary>
            protected override SqlRoutinePrivileges BuildImpl()
            {
                try
                {            
                    return SqlEmit.Instance.RoutinePrivileges(routine.GetValue());
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
        #endregion
    } // SqlRoutinePrivileges
} // Miberia.AnsiSql.AST
