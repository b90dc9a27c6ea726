/*
 * Represents the CREATE and DATABASE keyword pair as a syntax-tree node with Create and Database
 * children; it is the concrete form of TdCreateDatabaseKeywordAbstract. It follows the same layout
 * as TdCreateDatabase: internal constructors check both keywords for null and chain to protected
 * constructors that only assign fields. GetSlot exposes the two children in order, and a
 * MEF-exported serializer writes and reads them in that same order. Its Builder has no editable
 * members, so building from an origin yields a copy with the origin's keywords.
 */
using System;
using System.CodeDom;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;



using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCreateDatabaseKeyword
    : TdCreateDatabaseKeywordAbstract
    {
                public const string NodeName = "CreateDatabaseKeyword";
                /// <summary>
        /// Create:SqlKeyword
        /// </summary>
        public readonly SqlKeyword Create;
        /// <summary>
        /// Database:SqlKeyword
        /// </summary>
        public readonly SqlKeyword Database;
        /// <summary>
        /// Serializer key for this node type; it differs from the key used by TdCreateDatabase.
        /// </summary>
        private const long uniqueKey = 639276723623523786L;
        
        /// <summary>
        /// MemberValidation runs inside the ternary because a this(...) initializer cannot hold
        /// statements; it throws or returns true, so create always passes through. The trailing 0
        /// picks the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateDatabaseKeyword(
        SqlKeyword create, 
        SqlKeyword database)
        : this(
         MemberValidation(create, database)? create : null,
         database , 
        0)
        {
        }
        /// <summary>
        /// Reports the first null in order. A null create gives Create even when database is also
        /// null; otherwise a null database gives Database.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
        SqlKeyword create, 
        SqlKeyword database)
        {
            {
                var nullIfValid =                 (create is null) ? nameof(Create) : 
                (database is null) ? nameof(Database): null;
                if (nullIfValid != null) throw new ArgumentNullException(nullIfValid, $"{nameof(TdCreateDatabaseKeyword)} must not contain null members.");
            }
                            return true;
        }
        /// <summary>
        /// Only assigns fields. The __filler parameter separates this overload from the internal
        /// one with the same two keyword parameters, and the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatabaseKeyword(
        SqlKeyword create, 
        SqlKeyword database, int __filler)
        : base(0)
        {
                        Create = create; 
                        Database = database;
        }
                /// <summary>
        ///  Constructor for TdCreateDatabaseKeyword. It allows track Children
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCreateDatabaseKeyword(
        SqlKeyword create,
        SqlKeyword database, ref LocationInfo locationInfo
        ) :
        this(ref locationInfo,
        MemberValidation(create, database)? create : null, 
        database )
        {
        }
        /// <summary>
        ///  For internal use, because it does not validate the members
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatabaseKeyword(
        ref LocationInfo locationInfo,
        SqlKeyword create, 
        SqlKeyword database)
        : 
            base (ref locationInfo, false)
        {
                        // Same assignments, with the location passed to the base and isError
                        // false.
                        Create = create; 
                        Database = database;
        }
                /// <summary>
        ///  For internal use, because error nodes doesn't have children
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatabaseKeyword(ref LocationInfo locationInfo, bool isError)
        : 
            base (ref locationInfo, isError)
        {
        }
                /// <summary>
                /// Error node built from text; both keyword fields stay null.
                /// </summary>
                [ExcludeFromCodeCoverage]
        protected internal TdCreateDatabaseKeyword(
        Sequence<PlainAtom> text) :
            base(text)
        {
                }
                /// <summary>
        ///  For internal use, because it does not validate the members
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCreateDatabaseKeyword(ref LocationInfo locationInfo)
        : 
            base (ref locationInfo, true)
        {
        }
                /// <summary>
                /// Single-atom node; both keyword fields stay null.
                /// </summary>
                [ExcludeFromCodeCoverage]
        protected TdCreateDatabaseKeyword(PlainAtom node) :
            base(node)
        {
                    }
                    /// <summary>
                    /// Identifies this node kind by TdConstants.CreateDatabaseKeyword, which the
                    /// Builder also reports as TypeId.
                    /// </summary>
                    [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CreateDatabaseKeyword;
            [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Create and 1 is Database; any other index throws, in line with SlotCount
            // 2.
            switch(index)
            {
                                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Database);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Supplies error nodes from a location or from text, and builders seeded from an existing
        /// node; the static instance below is created on first access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCreateDatabaseKeyword, Builder>
        {
            protected override TdCreateDatabaseKeyword CreateErrorNode(ref LocationInfo location) => new TdCreateDatabaseKeyword(ref location);
            protected override TdCreateDatabaseKeyword CreateErrorNode(Sequence<PlainAtom> text) => new TdCreateDatabaseKeyword(text);            public override Builder CreateBuilder(TdCreateDatabaseKeyword node) => new Builder(node);
        }

            private static NodeFactory factory;
            [ExcludeFromCodeCoverage]
        public static Factory<TdCreateDatabaseKeyword, Builder> Factory { get => factory ??= new NodeFactory();}
            
        /// <summary>
        /// Exported as an ISerializerDelegate; Create is written before Database and read back in
        /// that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCreateDatabaseKeyword>
        {
                        public override long Key => uniqueKey;
            protected override void WriteChildren(TdCreateDatabaseKeyword node, SerializerContext ctx)
            {
                        ctx.Write(node.Create);
                ctx.Write(node.Database);
            }
            /// <summary>
            /// Rebuilds through the filler constructor, so MemberValidation is skipped.
            /// </summary>
            protected override TdCreateDatabaseKeyword CreateObject(SerializerContext ctx)
            {
                return new TdCreateDatabaseKeyword(
                (SqlKeyword) ctx.Read(),
                (SqlKeyword) ctx.Read(), 0
                );
            }
        }
            
        
        /// <summary>
        /// Copy takes no member parameters, so the result always holds this node's Create and
        /// Database. It is created through TdEmit and then handed to TrackCopy with the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCreateDatabaseKeyword Copy(
         
        ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateCreateDatabaseKeyword(
            this.Create
             , this.Database
             
             );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to both keywords and builds a fresh node from the
            // results.
            return TdEmit.Instance.CreateCreateDatabaseKeyword(
                ctx.Apply(this.Create), 
                ctx.Apply(this.Database));
        }
            /// <summary>
        /// Represents a builder of the TdCreateDatabaseKeyword node
        /// </summary>
                [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCreateDatabaseKeyword>
        {
            /// <summary>
            /// TypeId for TdCreateDatabaseKeyword
            /// </summary>
            public override int TypeId { get => TdConstants.CreateDatabaseKeyword; }
            
            
            /// <summary>
            /// Only the origin is kept; there are no member fields to seed.
            /// </summary>
            public Builder(TdCreateDatabaseKeyword origin = null) : base(origin)
            {
            }

            /// <summary>
            /// With an origin, the node is rebuilt by Copy with the builder's CopyTrackerToken.
            /// Without an origin, TdEmit is called with the Comments alone, and any
            /// ArgumentNullException becomes a missing-member error.
            /// </summary>
            protected override TdCreateDatabaseKeyword BuildImpl()
            {
                if (Origin != null)
                {
                    
                    return Origin.Copy(
                        
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.CreateDatabaseKeyword(
                        
                        Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
