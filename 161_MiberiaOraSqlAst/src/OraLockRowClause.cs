/*
 * Represents a row lock-mode clause as a syntax-tree node with two children, a row keyword and a
 * lock-mode keyword, and it can be used wherever an IOraLockModeClause is expected. The internal
 * constructors check both children before the protected storing constructors assign them. The
 * serializer and the error paths call the storing and error constructors directly. Slots, Replace
 * and the serializer all use the same order: row, then lock mode. The nested Builder edits only
 * the lock-mode keyword. When copying, it treats the default value as "keep the origin's keyword",
 * so it cannot clear that child on an existing node.
 */
using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraLockRowClause : OraCompound, IOraLockModeClause
    {
        public readonly SqlKeyword Row;
        public readonly OraLockModeKeyword LockModeKeyword;
        public const string NodeName = "LockRowClause";
        
        #region Constructors.

        /// <summary>
        /// MemberValidation returns true or throws, so the conditional always passes row on. The
        /// check runs inside the initializer, before any field is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLockRowClause(SqlKeyword row, OraLockModeKeyword lockModeKeyword):
            this(MemberValidation(row, lockModeKeyword) ? row : default, lockModeKeyword, 0)
        { }

        /// <summary>
        /// Row is checked first, so when both children are missing the exception names Row.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword row, OraLockModeKeyword lockModeKeyword)
        {
            string member = row == default(SqlKeyword) ? "Row" : lockModeKeyword == default(OraLockModeKeyword) ? "LockModeKeyword" : default;
            if (member != default)
            {
                throw new ArgumentNullException(member, $"{nameof(OraLockRowClause)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked storing constructor. The int argument only keeps its signature apart from the
        /// validating constructor with the same two node parameters. The serializer uses this
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLockRowClause(SqlKeyword row, OraLockModeKeyword lockModeKeyword, int __filler):
            base(0)
        { 
            Row = row;
            LockModeKeyword = lockModeKeyword;
        }

        /// <summary>
        /// Validated constructor that also records the source location and passes isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLockRowClause(SqlKeyword row, OraLockModeKeyword lockModeKeyword, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(row, lockModeKeyword) ? row : default, lockModeKeyword)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLockRowClause(ref LocationInfo locationInfo, SqlKeyword row, OraLockModeKeyword lockModeKeyword):
            base(ref locationInfo, false)
        { 
            Row = row;
            LockModeKeyword = lockModeKeyword;
        }

        /// <summary>
        /// Leaves both children unset, and the caller decides the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLockRowClause(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text atoms, with no children set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLockRowClause(Sequence<PlainAtom> text):
            base(text)
        { }

        /// <summary>
        /// Error node at a location, used by NodeFactory. It passes isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLockRowClause(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
        { }

        /// <summary>
        /// Wraps a single plain atom through the base constructor and sets no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLockRowClause(PlainAtom node):
            base(node)
        { }

        #endregion

        #region ICompound interface.

        /// <summary>
        /// Type code for this node kind; Builder.TypeId returns the same constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.LockRowClause; }
        }

        /// <summary>
        /// Index 0 maps to Row and index 1 to LockModeKeyword. Any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) { return slot.Fill(Row); }
            if(index == 1) { return slot.Fill(LockModeKeyword); }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of indices GetSlot accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        
        /// <summary>
        /// Holds the factory after the first read of Factory creates it.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraLockRowClause, OraLockRowClause.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// A default lockModeKeyword means "keep the current one", and Row is always carried over.
        /// For example, Copy() keeps both children, while Copy(k) with a non-default k replaces
        /// only the lock mode.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraLockRowClause Copy(OraLockModeKeyword lockModeKeyword = default, ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var emited = OraEmit.Instance.CreateLockRowClause(Row, lockModeKeyword == default ? LockModeKeyword : lockModeKeyword);
            TrackCopy(emited, trackerTokenSource);
            return emited;
        }

        /// <summary>
        /// Applies the replacer to Row and then to LockModeKeyword, and builds a new node from the
        /// results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLockRowClause(
                ctx.Apply(Row), 
                ctx.Apply(LockModeKeyword)
            );
        }

        /// <summary>
        /// Both error nodes this factory creates have no children. CreateBuilder seeds the builder
        /// with the given node as its origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<OraLockRowClause, OraLockRowClause.Builder>
        {
            protected override OraLockRowClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraLockRowClause(ref location);
            }

            protected override OraLockRowClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLockRowClause(text);
            }

            public override OraLockRowClause.Builder CreateBuilder(OraLockRowClause node)
            {
                return new OraLockRowClause.Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export lets a container find this class as an ISerializerDelegate. Key marks
        /// data written by this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraLockRowClause>
        {
            const long uniqueKey = 639276723780199658;
            #region ISerializerDelegate implementation.
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject: Row, then
            /// LockModeKeyword.
            /// </summary>
            protected override void WriteChildren(OraLockRowClause node, SerializerContext ctx)
            {
                ctx.Write(node.Row);
                ctx.Write(node.LockModeKeyword);
            }

            /// <summary>
            /// Goes through the unchecked constructor, so data that is read back is not passed
            /// through MemberValidation.
            /// </summary>
            protected override OraLockRowClause CreateObject(SerializerContext ctx)
            {
                return new OraLockRowClause((SqlKeyword)ctx.Read(), (OraLockModeKeyword)ctx.Read(), 0);
            }
            #endregion
        }

        #endregion

        #region Builder implementation.
        /// <summary>
        ///     Provides a way to create or modify instances of type <see cref="OraLockRowClause"></see>.
        /// </summary>
        /// <seealso cref="OraLockRowClause"/>
        /// <seealso cref="Builder"/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLockRowClause>
        {
            #region Members

            /// <summary>
            /// A plain field rather than a Member slot, so this builder offers no nested builder or
            /// slot proxy for it.
            /// </summary>
            OraLockModeKeyword lockModeKeyword;


            #endregion

            #region Constructor

            /// <summary>
            /// Starts from the origin's lock mode, so a build with no edits keeps it.
            /// </summary>
            public Builder(OraLockRowClause origin = default): base(origin)
            {
                if(origin != default)
                {
                    lockModeKeyword = origin.LockModeKeyword;
                }
            }

            #endregion

            #region Public read-write properties. (Supports GWT)

            public override int TypeId
            {
                get { return OraConstants.LockRowClause; }
            }

            /// <summary>
            /// Without an origin, a default value is rejected. With an origin, a default value is
            /// accepted and means "keep the origin's keyword". For example, if the origin holds
            /// keyword X and the setter receives default, BuildImpl calls Origin.Copy(default), and
            /// the new node still has X. SetModified runs after each accepted assignment.
            /// </summary>
            public OraLockModeKeyword LockModeKeyword 
            { 
                get { return lockModeKeyword; } 
                set 
                {
                    if(Origin == default && value == default)
                    {
                        throw new ArgumentNullException(nameof(value), "LockModeKeyword value can't be null.");
                    }
                    lockModeKeyword = value;
                    SetModified();
                }
            }

            #endregion

            /// <summary>
            /// With an origin, the builder copies it using the current lock mode. Otherwise OraEmit
            /// creates the clause from the lock mode and the comments, and Row is never passed from
            /// the builder. Any ArgumentNullException from that call is rethrown as the framework's
            /// missing-member exception.
            /// </summary>
            protected override OraLockRowClause BuildImpl()
            {
                if (Origin != default)
                {
                    return Origin.Copy(lockModeKeyword, CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.LockRowClause(lockModeKeyword, Comments);
                                        
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
       }
        #endregion
    }
}
