/*
 * Represents a column storage option in the syntax tree as a compound node with two children, a
 * storage keyword and a set-storage keyword, which traversal reads through two slots. The internal
 * constructors check both children for null before chaining to protected constructors that store
 * them, while the error, text and atom constructors build nodes without children. A lazily created
 * factory makes error nodes and builders. A builder either copies its origin with a new keyword
 * kind or emits a fresh node. The nested serializer writes the two children and reads them back in
 * the same order, and a static class adds lookups for options on an alter sequence statement.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using ComponentModel = System.ComponentModel;
using Composition = System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode;

using PgSql = Miberia.Pg.Sql.Ast;


/*
PgColumnStorageNode:
        ColumnStorage-> PgKeyword(Sql.Storage), PgSetStorageKeyword(*)
*/


namespace Miberia.Pg.Sql.Ast
{
    public class PgColumnStorage : SqlCompound, ISqlColumnDefinitionOption, IPgAst
    {
        /// <summary>
        /// Child in slot 0. It is left null by the error, text and atom constructors.
        /// </summary>
        public readonly PgKeyword Storage;
        /// <summary>
        /// Child in slot 1. Builders read and replace only its kind.
        /// </summary>
        public readonly PgSetStorageKeyword Keyword;

        /// <summary>
        /// MemberValidation runs while the chained call's arguments are evaluated, so a null child
        /// throws before any base constructor runs. It returns true or throws, so the conditional
        /// always passes storage on. The trailing 0 only selects the protected overload.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214", Justification = Comandment.VirtualMemberCallFromConstructor)]
        [ExcludeFromCodeCoverage]
        internal PgColumnStorage ( PgKeyword storage , PgSetStorageKeyword keyword ) : this ( MemberValidation ( storage , keyword ) ? storage : null , keyword , 0 )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation ( PgKeyword storage , PgSetStorageKeyword keyword )
        {
            // Storage is checked first, so when both children are null the exception names
            // "Storage".
            string diagnostics = storage == null ? "Storage" : ( keyword == null ? "Keyword" : null ) ;
            if ( diagnostics != null )
            {
                throw new ArgumentNullException ( diagnostics , "PgColumnStorage must not contain null members." ) ;
            }

            return true ;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214", Justification = Comandment.VirtualMemberCallFromConstructor)]
        [ExcludeFromCodeCoverage]
        protected PgColumnStorage ( PgKeyword storage , PgSetStorageKeyword keyword , int __filler ) : base ( 0 )
        {
            // Reading InitToken makes the static initializer that copies
            // PgLanguageServices.InitToken run before the node is set up. The value itself is
            // discarded.
            var _ = PgColumnStorage.InitToken ;
            this.Storage = storage;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Location-carrying counterpart of the validating constructor. It applies the same null
        /// checks before chaining to the protected location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgColumnStorage
        (
            PgKeyword storage,
            PgSetStorageKeyword keyword,
            ref LocationInfo locationInfo
        )
        : this
        (
            ref locationInfo, MemberValidation ( storage , keyword ) ? storage : null , keyword
        )
        {
        }

        /// <summary>
        /// Passes false as the error flag because both children are present.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214", Justification = Comandment.VirtualMemberCallFromConstructor)]
        [ExcludeFromCodeCoverage]
        protected PgColumnStorage
        (
            ref LocationInfo locationInfo,
            PgKeyword storage,
            PgSetStorageKeyword keyword
        )
        : base ( ref locationInfo, false )
        {
            var _ = PgColumnStorage.InitToken ;
            this.Storage = storage;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Lets a caller choose the error flag. Storage and Keyword stay null.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214", Justification=Comandment.VirtualMemberCallFromConstructor)]
        [ExcludeFromCodeCoverage]
        protected PgColumnStorage
        (
            ref LocationInfo locationInfo,
            bool isError
        )
        : base ( ref locationInfo, isError )
        {
            var _ = PgColumnStorage.InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to wrap unparsed text as an error node. No children are assigned.
        /// </summary>
        [SuppressMessage ( "Microsoft.Usage" , "CA2214" , Justification = Comandment.VirtualMemberCallFromConstructor )]
        [ExcludeFromCodeCoverage]
        protected internal PgColumnStorage ( Sequence < PlainAtom > text ) : base ( text )
        {
            var _ = PgColumnStorage.InitToken ;
        }

        /// <summary>
        /// Always marks the node as an error, passing true. NodeFactory uses it for error nodes at
        /// a location.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214", Justification = Comandment.VirtualMemberCallFromConstructor)]
        [ExcludeFromCodeCoverage]
        protected internal PgColumnStorage ( ref LocationInfo locationInfo )
            : base ( ref locationInfo , true )
        {
            var _ = PgColumnStorage.InitToken;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214", Justification = Comandment.VirtualMemberCallFromConstructor)]
        [ExcludeFromCodeCoverage]
        protected PgColumnStorage ( PlainAtom node ) : base ( node )
        {
            var _ = PgColumnStorage.InitToken ;
        }

        public const string NodeName = "ColumnStorage" ;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.ColumnStorage ; }
        }

        /// <summary>
        /// Index 0 yields Storage and index 1 yields Keyword, which matches SlotCount of 2 and the
        /// serializer's order. Any other index, including a negative one, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot ( int index , ref Slot slot )
        {
            if (index == 0)
              return slot.Fill((Atom)Storage);

            if (index == 1)
              return slot.Fill((Atom)this.Keyword);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory < PgColumnStorage, Builder >
        {
            [SuppressMessage ( "Microsoft.Usage" , "CA2214" , Justification = Comandment.VirtualMemberCallFromConstructor )]
            protected override PgColumnStorage CreateErrorNode ( ref LocationInfo location )
            {
                return new PgColumnStorage ( ref location ) ;
            }

            [SuppressMessage ( "Microsoft.Usage" , "CA2214" , Justification = Comandment.VirtualMemberCallFromConstructor )]
            protected override PgColumnStorage CreateErrorNode ( Sequence < PlainAtom > text )
            {
                return new PgColumnStorage ( text ) ;
            }

            [SuppressMessage ( "Microsoft.Usage" , "CA2214" , Justification = Comandment.VirtualMemberCallFromConstructor )]
            public override Builder CreateBuilder ( PgColumnStorage node )
            {
                return new Builder ( node ) ;
            }
        }

        /// <summary>
        /// Null until Factory is first read, then reused for all later reads.
        /// </summary>
        private static PgColumnStorage.NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static Factory < PgColumnStorage , Builder > Factory
        {
            get { return factory ?? ( factory = new PgColumnStorage.NodeFactory() ); }
        }

        /// <summary>
        /// With keyword null, the copy reuses this node's Keyword child. With a value, a new
        /// keyword node is emitted with default comments. Storage is always shared. For example,
        /// Copy() gives a node holding the same two children, and TrackCopy records it against the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgColumnStorage Copy(SetStorageKeyword? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PgEmit.Instance.CreateColumnStorage(this.Storage, keyword.HasValue ? PgEmit.Instance.SetStorageKeyword(keyword.Value, default(Comments)) : this.Keyword);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Rebuilds the node from the context's result for each child, so a replaced child yields a
        /// new node with the other child kept as ctx returns it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateColumnStorage(ctx.Apply(this.Storage), ctx.Apply(this.Keyword));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return PgLanguageServices.Instance; }
        }
        
        
        const long uniqueKey = 639276723732017690L;

        [ExcludeFromCodeCoverage]
        [Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgColumnStorage>
        {
            public override long Key
            {
                get { return PgColumnStorage.uniqueKey; }
            }

            /// <summary>
            /// The write order, Storage then Keyword, must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(PgColumnStorage node, SerializerContext ctx)
            {

                ctx.Write(node.Storage);
                ctx.Write(node.Keyword);
            }

            protected override PgColumnStorage CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated protected constructor, so null children read from the
                // stream are stored as they are rather than rejected.
                return new PgColumnStorage((PgKeyword)(object)ctx.Read(), (PgSetStorageKeyword)(object)ctx.Read(), 0);
            }
        }

        private static readonly Nil InitToken = PgLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder< PgColumnStorage >
        {
            /// <summary>
            /// Holds only the keyword kind. The storage child comes from Origin when copying and is
            /// not stored here.
            /// </summary>
            private SetStorageKeyword keyword;

            public Builder(PgColumnStorage origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The origin's keyword kind is cast to SetStorageKeyword so that building
                    // without changes reproduces the same kind.
                    this.keyword = (Miberia.Pg.Sql.Ast.SetStorageKeyword)origin.Keyword.Kind;
                }
            }

            public override int TypeId 
            {
                get { return PgConstants.ColumnStorage; }
            }

            public SetStorageKeyword Keyword
            {
                get { return this.keyword; }
                set 
                {
                    var _ = this.Origin;
                    this.keyword = value;
                    // Flags the builder as changed after the new kind is stored.
                    SetModified();
                }
            }

            protected override PgColumnStorage BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's Storage and takes
                // the current keyword kind.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.keyword, this.CopyTrackerToken);
                }
                
                // Without an origin, the node is emitted from the keyword kind and comments alone.
                // An ArgumentNullException from the emitter is rethrown as the builder's
                // missing-member exception.
                try
                {
                    return PgEmit.Instance.ColumnStorage(keyword, this.Comments);

                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Each method scans an alter sequence statement's options for the first one of a given node
    /// type.
    /// </summary>
    public static class PgCommonSequenceOptionsExtension
    {
        public static  PgAlterTableSetLogged SetLoggedClause(this SqlAlterSequenceStatement alterSequence)
        {
            // Returns the first matching option, or null when none matches. Any later duplicates
            // are ignored.
            return alterSequence.Options.FirstOrDefault(option => option is PgAlterTableSetLogged) as PgAlterTableSetLogged;
        }

        public static PgOwnerTo OwnerTo(this SqlAlterSequenceStatement alterSequence)
        {
            return alterSequence.Options.FirstOrDefault(option => option is PgOwnerTo) as PgOwnerTo;
        }

        public static PgOwnedByName OwnedByName(this SqlAlterSequenceStatement alterSequence)
        {
            return alterSequence.Options.FirstOrDefault(option => option is PgOwnedByName) as PgOwnedByName;
        }
    }
}
