/*
 * Represents an exclusive lock-mode clause as a syntax-tree node with one keyword child, and it
 * can be used wherever an IOraLockModeClause is expected. The internal constructors reject a null
 * keyword before the protected storing constructors assign the field. The serializer and the error
 * paths call the storing and error constructors directly. GetSlot, SlotCount, Replace and the
 * serializer all work with the single child at index 0. The nested Builder has no editable
 * members, so it can only copy an origin node or ask OraEmit for a new one.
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
    /// <summary>
    /// Exclusive is readonly, so any change produces a new node through Copy or Replace.
    /// </summary>
    public class OraLockExclusiveClause : OraCompound, IOraLockModeClause
    {
        public readonly OraKeyword Exclusive;
        public const string NodeName = "LockExclusiveClause";
        
        #region Constructors.

        /// <summary>
        /// MemberValidation returns true or throws, so the conditional always yields exclusive, and
        /// the check runs inside the constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLockExclusiveClause(OraKeyword exclusive):
            this(MemberValidation(exclusive) ? exclusive : default, 0)
        { }

        /// <summary>
        /// Throws an ArgumentNullException naming Exclusive when the keyword is null; otherwise it
        /// returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword exclusive)
        {
            string member = exclusive == default(OraKeyword) ? "Exclusive" : default;
            if (member != default)
            {
                throw new ArgumentNullException(member, $"{nameof(OraLockExclusiveClause)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the keyword without checking it. The int argument only separates this overload
        /// from the validating one with the same keyword parameter. The serializer relies on this
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLockExclusiveClause(OraKeyword exclusive, int __filler):
            base(0)
        { 
            Exclusive = exclusive;
        }

        /// <summary>
        /// Validated constructor that also records the source location and passes isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLockExclusiveClause(OraKeyword exclusive, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(exclusive) ? exclusive : default)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLockExclusiveClause(ref LocationInfo locationInfo, OraKeyword exclusive):
            base(ref locationInfo, false)
        { 
            Exclusive = exclusive;
        }

        /// <summary>
        /// Leaves Exclusive null, and the caller chooses whether the node counts as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLockExclusiveClause(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text atoms, with no keyword set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLockExclusiveClause(Sequence<PlainAtom> text):
            base(text)
        { }

        /// <summary>
        /// Error node at a location, used by NodeFactory. It passes isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLockExclusiveClause(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
        { }

        /// <summary>
        /// Wraps a single plain atom through the base constructor and sets no keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLockExclusiveClause(PlainAtom node):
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
            get { return OraConstants.LockExclusiveClause; }
        }

        /// <summary>
        /// Only index 0 is valid and it maps to Exclusive. Any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) { return slot.Fill(Exclusive); }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the single index GetSlot accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        
        /// <summary>
        /// Holds the factory after the first read of Factory creates it.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraLockExclusiveClause, OraLockExclusiveClause.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Creates a new node with the same keyword, then records the copy through the optional
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraLockExclusiveClause Copy(ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var emited = OraEmit.Instance.CreateLockExclusiveClause(Exclusive);
            TrackCopy(emited, trackerTokenSource);
            return emited;
        }

        /// <summary>
        /// Applies the replacer to the keyword and wraps the result in a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLockExclusiveClause(
                ctx.Apply(Exclusive)
            );
        }

        /// <summary>
        /// Both error nodes this factory creates have no keyword. CreateBuilder seeds the builder
        /// with the given node as its origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<OraLockExclusiveClause, OraLockExclusiveClause.Builder>
        {
            protected override OraLockExclusiveClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraLockExclusiveClause(ref location);
            }

            protected override OraLockExclusiveClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLockExclusiveClause(text);
            }

            public override OraLockExclusiveClause.Builder CreateBuilder(OraLockExclusiveClause node)
            {
                return new OraLockExclusiveClause.Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export lets a container find this class as an ISerializerDelegate. Key marks
        /// data written by this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraLockExclusiveClause>
        {
            const long uniqueKey = 639276723780197235;
            #region ISerializerDelegate implementation.
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the one child, and CreateObject reads it back from the same position.
            /// </summary>
            protected override void WriteChildren(OraLockExclusiveClause node, SerializerContext ctx)
            {
                ctx.Write(node.Exclusive);
            }

            /// <summary>
            /// Uses the unchecked constructor, so a null keyword read from data is not rejected
            /// here.
            /// </summary>
            protected override OraLockExclusiveClause CreateObject(SerializerContext ctx)
            {
                return new OraLockExclusiveClause((OraKeyword)ctx.Read(), 0);
            }
            #endregion
        }

        #endregion

        #region Builder implementation.
        /// <summary>
        ///     Provides a way to create or modify instances of type <see cref="OraLockExclusiveClause"></see>.
        /// </summary>
        /// <seealso cref="OraLockExclusiveClause"/>
        /// <seealso cref="Builder"/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLockExclusiveClause>
        {
            #region Constructor

            /// <summary>
            /// Has no fields to fill from the origin. The base receives the origin, and BuildImpl
            /// reads it back as Origin.
            /// </summary>
            public Builder(OraLockExclusiveClause origin = default): base(origin)
            {
            }

            #endregion

            #region Public read-write properties. (Supports GWT)

            public override int TypeId
            {
                get { return OraConstants.LockExclusiveClause; }
            }

            #endregion

            /// <summary>
            /// An origin is copied without changes. Otherwise OraEmit creates the clause from the
            /// collected comments alone. Any ArgumentNullException from that call is rethrown as
            /// the framework's missing-member exception.
            /// </summary>
            protected override OraLockExclusiveClause BuildImpl()
            {
                if (Origin != default)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.LockExclusiveClause(Comments);
                                        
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
