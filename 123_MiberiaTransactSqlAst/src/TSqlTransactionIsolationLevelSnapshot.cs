/*
 * Models the SNAPSHOT isolation level as a tree node with a single keyword child, Snapshot. The
 * internal constructors check that the keyword is not null and then chain to protected
 * constructors that only store it; error nodes built from a location or raw text leave it null.
 * Tree walkers reach the child through GetSlot and SlotCount, while Copy, Replace and Builder make
 * new nodes through TSqlEmit.Instance. The nested Serializer writes and reads the one child, and
 * NodeFactory supplies error nodes and builders for the shared Factory.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;

    public class TSqlTransactionIsolationLevelSnapshot : global::Miberia.AnsiSql.AST.SqlIsolationLevel, ITSqlAst
    {
        /// <summary>
        /// The only child; it stays null in nodes made by the location-only, text and PlainAtom
        /// constructors, which never assign it.
        /// </summary>
        public readonly global::Miberia.Transact.Sql.Ast.TSqlKeyword Snapshot; 
        
        public const string NodeName = "TransactionIsolationLevelSnapshot";
        
        /// <summary>
        /// Static copy of TSqlLanguageServices.InitToken; every constructor reads it, so the type's
        /// static initialization, including that read, has run before an instance is in use.
        /// </summary>
        static readonly global::Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;
        
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null keyword throws
        /// ArgumentNullException before any base constructor executes; otherwise it returns true
        /// and the keyword passes on unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal TSqlTransactionIsolationLevelSnapshot(global::Miberia.Transact.Sql.Ast.TSqlKeyword snapshot) : 
                this(MemberValidation(snapshot) ? snapshot : default, 0)
        {
        }
        

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        static bool MemberValidation(global::Miberia.Transact.Sql.Ast.TSqlKeyword snapshot)
        {
            var missingNode = 
                snapshot is null ? "Snapshot" :
                default(string);
            if(missingNode is not null)
            {
                throw new System.ArgumentNullException(
                 missingNode, 
                 "TSqlTransactionIsolationLevelSnapshot must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Storing constructor with no checks; the extra int only keeps its signature apart from
        /// the internal validating one, and Serializer.CreateObject calls it directly.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected  TSqlTransactionIsolationLevelSnapshot(global::Miberia.Transact.Sql.Ast.TSqlKeyword snapshot, int __filler) : 
                base(0)
        {
            // Making the structure:
            _ = InitToken;
            this.Snapshot = snapshot;
        }

        
        /// <summary>
        /// Same validation as the first constructor, but the node also records the source location
        /// passed by reference.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal TSqlTransactionIsolationLevelSnapshot(global::Miberia.Transact.Sql.Ast.TSqlKeyword snapshot, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(snapshot) ? snapshot : default)
        {
        }
        
        /// <summary>
        /// Passes isError false to the base, so the result is a well-formed node that carries a
        /// location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected  TSqlTransactionIsolationLevelSnapshot(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.Transact.Sql.Ast.TSqlKeyword snapshot) : base(
                    ref locationInfo, false)
        {
            // Making the structure:
            _ = InitToken;
            this.Snapshot = snapshot;
        }
        
        /// <summary>
        /// Lets a derived type choose the error flag itself; the keyword is left null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected  TSqlTransactionIsolationLevelSnapshot(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            // Making the structure:
            _ = InitToken;
        }
        
        /// <summary>
        /// Error node built from raw text atoms, made by NodeFactory.CreateErrorNode(text);
        /// Snapshot stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal TSqlTransactionIsolationLevelSnapshot(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            // Making the structure:
            _ = InitToken;
        }
        
        /// <summary>
        /// Error node for a location alone: the base receives isError true, and
        /// NodeFactory.CreateErrorNode(location) calls this.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal TSqlTransactionIsolationLevelSnapshot(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            // Making the structure:
            _ = InitToken;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected  TSqlTransactionIsolationLevelSnapshot(global::Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            // Making the structure:
            _ = InitToken;
        }
        
        /// <summary>
        /// Numeric kind id; Builder.TypeId returns the same constant.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.TransactionIsolationLevelSnapshot;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch(index)
            {
            case 0:
                return slot.Fill(this.Snapshot);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Equals the number of positions GetSlot handles, here 1.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        /// <summary>
        /// Cached factory, created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory? factory;
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static global::Zenletia.Common.AST.Factory<TSqlTransactionIsolationLevelSnapshot, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public TSqlTransactionIsolationLevelSnapshot Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copyNode = 
                TSqlEmit.Instance.CreateTransactionIsolationLevelSnapshot(this.Snapshot);
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateTransactionIsolationLevelSnapshot(
                ctx.Apply<global::Miberia.Transact.Sql.Ast.TSqlKeyword>(this.Snapshot));
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public override global::Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        class NodeFactory : Factory<TSqlTransactionIsolationLevelSnapshot, Builder>
        {
            
            protected override TSqlTransactionIsolationLevelSnapshot CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlTransactionIsolationLevelSnapshot(ref location);
            }

            protected override TSqlTransactionIsolationLevelSnapshot CreateErrorNode(Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlTransactionIsolationLevelSnapshot(text);
            }

            public override Builder CreateBuilder(TSqlTransactionIsolationLevelSnapshot node)
            {
                return new Builder(node);
            }
            
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TSqlTransactionIsolationLevelSnapshot>
        {
            const long uniqueKey = 639276723842610297L;
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlTransactionIsolationLevelSnapshot node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Snapshot);
            }

            protected override TSqlTransactionIsolationLevelSnapshot CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Calls the storing constructor directly, so MemberValidation is not run on the
                // keyword read from the stream.
                return new TSqlTransactionIsolationLevelSnapshot((global::Miberia.Transact.Sql.Ast.TSqlKeyword)ctx.Read(), 0);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : CompoundBuilder<TSqlTransactionIsolationLevelSnapshot>
        {
            public Builder(TSqlTransactionIsolationLevelSnapshot? origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.TransactionIsolationLevelSnapshot;
                }
            }
            
            protected override TSqlTransactionIsolationLevelSnapshot BuildImpl()
            {
                // When an origin exists, the result is a copy of it that carries the builder's
                // copy tracker token.
                if(this.Origin is not null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is made from the builder's comments alone; an
                    // ArgumentNullException from that call is rethrown as the builder's
                    // missing-member exception.
                    return TSqlEmit.Instance.TransactionIsolationLevelSnapshot(this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
