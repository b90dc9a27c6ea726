/*
 * Defines an AST node for a comma-separated sequence of ISqlAction entries that serves as an
 * ISqlObjectPrivileges. The sequence is the node's only child: it is exposed as slot 0, written
 * and read by the nested Serializer, and rebuilt by Copy and Replace through SqlEmit. The nested
 * Builder holds either a plain sequence or a lazily created sequence builder. Its BuildImpl
 * prefers the sequence builder's result whenever one exists, then copies the Origin if present or
 * emits a new node otherwise.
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
    public class SqlActionPrivileges : SqlCompound, ISqlObjectPrivileges
    {
        public const string NodeName = "ActionPrivileges";
        /// <summary>
        /// Must be non-null on validated nodes; MemberValidation does not inspect the individual
        /// actions.
        /// </summary>
        public readonly Sequence<ISqlAction, SqlComma> Action;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485496416L;

        #region Constructors

        /// <summary>
        /// MemberValidation throws for a null sequence and otherwise returns true, so action passes
        /// through unchanged; the 0 picks the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlActionPrivileges
        (
            Sequence<ISqlAction, SqlComma> action
        ) : this
        (
            MemberValidation(action) ? action : null,
            0
        )
        {
        }

        [ExcludeFromCodeCoverage()]
        static bool MemberValidation
        (
            Sequence<ISqlAction, SqlComma> action
        )
        {
            if (action == null) throw new ArgumentNullException("Action", "SqlActionPrivileges must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating constructor, reached from the validated one and from
        /// Serializer.CreateObject; __filler exists only to give it a separate signature.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlActionPrivileges
        (
            Sequence<ISqlAction, SqlComma> action,
            int __filler
        )
            : base( 0)
        {
            Action = action;
            // SlotCount, GetSlot and the serializer must all change together if a child is added.
            System.Diagnostics.Debug.Assert( this.SlotCount == 1);
        }

        [ExcludeFromCodeCoverage()]
        internal SqlActionPrivileges
        (
            Sequence<ISqlAction, SqlComma> action,
            ref LocationInfo locationInfo
        ) : this
        (
            ref locationInfo,
            MemberValidation(action) ? action : null
        )
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlActionPrivileges
        (
            ref LocationInfo locationInfo,
            Sequence<ISqlAction, SqlComma> action
        ) : base( ref locationInfo, false)
        {
            Action = action;
            System.Diagnostics.Debug.Assert( this.SlotCount == 1);
        }

        /// <summary>
        /// Error path: Action is not assigned and stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlActionPrivileges
        (
            ref LocationInfo locationInfo,
            bool isError
        ) : base( ref locationInfo, isError)
        {
            System.Diagnostics.Debug.Assert( this.SlotCount == 1);
        }

        [ExcludeFromCodeCoverage()]
        protected internal SqlActionPrivileges( Sequence<PlainAtom> text) : base( text) { }
        [ExcludeFromCodeCoverage()]
        protected internal SqlActionPrivileges( ref LocationInfo locationInfo) : base( ref locationInfo, true) { }
        [ExcludeFromCodeCoverage()]
        protected SqlActionPrivileges( PlainAtom node) : base( node) { System.Diagnostics.Debug.Assert( this.SlotCount == 1);}

        #endregion

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return AstTypes.ActionPrivileges; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot( int index, ref Slot slot)
        {
            switch (index)
            {
                // The whole sequence fills slot 0, so the node reports a single slot however many
                // actions it holds.
                case 0: return Action.Fill( ref slot);
                default: throw new ArgumentException( "Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage()]
        public static Factory<SqlActionPrivileges, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage()]
        public SqlActionPrivileges Copy
        (
            Sequence<ISqlAction, SqlComma> action = default(Sequence<ISqlAction, SqlComma>),
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null argument keeps the current sequence, so Copy() with no arguments produces an
            // equivalent new node; this method cannot set the sequence to null.
            SqlActionPrivileges node = SqlEmit.Instance.CreateActionPrivileges(action ?? Action);
            TrackCopy( node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace( ReplacerContext ctx)
        {
			// Rebuilds the node from the sequence as transformed by the replacer context.
			return SqlEmit.Instance.CreateActionPrivileges(
            ctx.Apply<ISqlAction, SqlComma>( Action)
);
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlActionPrivileges, Builder>
        {
            protected override SqlActionPrivileges CreateErrorNode( ref LocationInfo location)
            {
                return new SqlActionPrivileges( ref location);
            }

            protected override SqlActionPrivileges CreateErrorNode( Sequence<PlainAtom> text)
            {
                return new SqlActionPrivileges( text);
            }

            public override Builder CreateBuilder( SqlActionPrivileges node)
            {
                return new Builder( node);
            }
        }

        [ExcludeFromCodeCoverage()]
        [Export( typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlActionPrivileges>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren( SqlActionPrivileges node, SerializerContext ctx)
            {
                // The only child written; CreateObject reads it back with Sequence.Read from the
                // same position.
                node.Action.Serialize( ctx);
            }

            protected override SqlActionPrivileges CreateObject( SerializerContext ctx)
            {
                return new SqlActionPrivileges( Sequence<ISqlAction, SqlComma>.Read( ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlActionPrivileges>
        { 
            /// <summary>
            /// Starts as the origin's sequence and is replaced by the Action setter.
            /// </summary>
            Sequence<ISqlAction, SqlComma> action;
            /// <summary>
            /// Created on demand from action; while non-null, BuildImpl uses its result instead of
            /// action.
            /// </summary>
            SequenceBuilder<ISqlAction, SqlComma> actionBuilder;


            public Builder( SqlActionPrivileges origin = null) : base( origin)
            {
                if (origin != null)
                {
                    action = origin.Action;
                }
            }

            public override int TypeId { get { return AstTypes.ActionPrivileges; } }

            /// <summary>
            /// The first access wraps the current action sequence, and later edits go to this
            /// builder rather than to the action field.
            /// </summary>
            public SequenceBuilder<ISqlAction, SqlComma> ActionBuilder => actionBuilder ?? (actionBuilder = CreateSequenceBuilder( action));
            
            public  Sequence<ISqlAction, SqlComma> Action
            {
                get { return action; }
                set
                {
                    action = value;

                    SetModified();
                    // Dropping the builder makes the newly assigned sequence the one BuildImpl
                    // uses; otherwise a builder made from the old sequence would override it.
                    actionBuilder = null;
                }
            }

            protected override SqlActionPrivileges BuildImpl()
            {
                if (Origin != null)
                {
                    // If ActionBuilder was accessed, its Build result replaces the origin's
                    // sequence; if it never was, action is passed, and that is still the origin's
                    // sequence unless Action was reassigned.
                    return Origin.Copy(actionBuilder?.Build() ?? action, CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.ActionPrivileges(actionBuilder?.Build() ?? action);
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
