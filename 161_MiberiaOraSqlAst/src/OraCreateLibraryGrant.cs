/*
 * Models a grant node made of a create keyword, an optional any keyword and a library keyword,
 * each held as a read-only child. The internal constructors reject a null create or library. The
 * protected constructors store what they are given, and the serializer and the error factory rely
 * on them. Tree walkers read the children through GetSlot, while Copy and Replace build new nodes
 * through OraEmit. The Builder carries only an any flag and either copies an origin node or asks
 * the emitter for a fresh one.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using CoreAnsiSql = global::Miberia.AnsiSql.AST;
using System;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    #region CreateLibraryGrant Node
    public class OraCreateLibraryGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// The check runs inside the chained-constructor argument because C# allows no statements
        /// before this(...). It either throws or returns true, so create is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage] internal OraCreateLibraryGrant(CoreAnsiSql.SqlKeyword create, Option<CoreAnsiSql.SqlKeyword> any, OraKeyword library) : this(
            MemberValidation(create, library)? create : null, any, library, 0) { }
        
        [ExcludeFromCodeCoverage] static bool MemberValidation(CoreAnsiSql.SqlKeyword create, OraKeyword library)
        {
            // Members are checked in order, so when create and library are both null the exception
            // names "Create" only.
            var errorMember = create is null? "Create" : library is null ? "Library" : null;
            if (errorMember != null)
                throw new ArgumentNullException(errorMember, "OraCreateLibraryGrant must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int only gives this overload a distinct signature. It skips validation, which
        /// lets the serializer rebuild a node from stored children exactly as read.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraCreateLibraryGrant(CoreAnsiSql.SqlKeyword create, Option<CoreAnsiSql.SqlKeyword> any, OraKeyword library, int __filler) : base(0)
        {
            Create = create;
            Any = any;
            Library = library;
        }
        
        [ExcludeFromCodeCoverage] internal OraCreateLibraryGrant(CoreAnsiSql.SqlKeyword create, Option<CoreAnsiSql.SqlKeyword> any, OraKeyword library, ref LocationInfo locationInfo) : this(ref locationInfo, 
            MemberValidation(create, library) ? create : null, any, library) { }
        
        [ExcludeFromCodeCoverage] protected OraCreateLibraryGrant(ref LocationInfo locationInfo, CoreAnsiSql.SqlKeyword create, Option<CoreAnsiSql.SqlKeyword> any, OraKeyword library) : base(ref locationInfo, false)
        {
            Create = create;
            Any = any;
            Library = library;
        }
        
        [ExcludeFromCodeCoverage] protected OraCreateLibraryGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage] protected internal OraCreateLibraryGrant(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>
        /// Builds an error node at a source location by passing true as isError and setting no
        /// children. NodeFactory uses this overload and the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal OraCreateLibraryGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)  { }
        
        [ExcludeFromCodeCoverage] protected OraCreateLibraryGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage] protected override int AstType => OraConstants.CreateLibraryGrant;
        
        /// <summary>
        /// Index 0 is create, 1 is any and 2 is library, which matches SlotCount of 3. Any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                // Any may be empty, so the option fills the slot itself instead of handing over a
                // keyword.
                case 1: return Any.Fill(ref slot);
                case 2: return slot.Fill(Library);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage] protected override int SlotCount => 3;

        // Factory singleton instance.
        static NodeFactory factory;

        // Factory singleton accessor.
        [ExcludeFromCodeCoverage] public static Factory<OraCreateLibraryGrant, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// A null any keeps the current ANY child, true inserts Keyword.Any and false drops it. For
        /// example, Copy(any: false) on a node that has ANY yields a node without it.
        /// </summary>
        [ExcludeFromCodeCoverage] public OraCreateLibraryGrant Copy(bool? any = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateCreateLibraryGrant(Create, any != null? any.Value? (Option<CoreAnsiSql.SqlKeyword>)(CoreAnsiSql.SqlKeyword)CoreAnsiSql.Keyword.Any : Option.Empty : Any, Library);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Each child goes through ctx.Apply in slot order, and the same emitter method used by
        /// Copy builds the result, so a new node is always returned.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => OraEmit.Instance.CreateCreateLibraryGrant(ctx.Apply<CoreAnsiSql.SqlKeyword>(Create), ctx.Apply<CoreAnsiSql.SqlKeyword>(Any), ctx.Apply<OraKeyword>(Library));
        
        [ExcludeFromCodeCoverage] class NodeFactory : Factory<OraCreateLibraryGrant, Builder>
        {
            protected override OraCreateLibraryGrant CreateErrorNode ( ref LocationInfo location ) => new OraCreateLibraryGrant ( ref location );
            protected override OraCreateLibraryGrant CreateErrorNode ( Sequence <PlainAtom> text ) => new OraCreateLibraryGrant ( text );
            public override Builder CreateBuilder(OraCreateLibraryGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized records.
        /// </summary>
        const long uniqueKey = 639276723779247695L;
        
        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate so a
        /// composition container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage] [Export ( typeof( ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateLibraryGrant>
        {
            public override long Key => OraCreateLibraryGrant.uniqueKey;
            /// <summary>
            /// Children are written as create, any, library, and CreateObject reads them back in
            /// that order, so both must change together.
            /// </summary>
            protected override void WriteChildren(OraCreateLibraryGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write(node.Library);
            }
            /// <summary>
            /// Goes through the filler constructor, so a deserialized node skips the null checks.
            /// </summary>
            protected override OraCreateLibraryGrant CreateObject(SerializerContext ctx) => new OraCreateLibraryGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (OraKeyword)ctx.Read(), 0);
        }
        
        public readonly CoreAnsiSql.SqlKeyword Create;
        public readonly Option<CoreAnsiSql.SqlKeyword> Any;
        public readonly OraKeyword Library;
        public const string NodeName = "CreateLibraryGrant";
                    
        [ExcludeFromCodeCoverage] public class Builder : CompoundBuilder<OraCreateLibraryGrant>
        {
            public Builder(OraCreateLibraryGrant origin = null) : base(origin)
            {
                if(origin!=null)
                {
                    if ( origin.Any.HasValue)
                    {
                        // _any is set only when the origin has ANY. Otherwise it stays null, which
                        // Copy treats as keep-as-is, and that leaves ANY empty again.
                        _any = origin.Any.HasValue;
                    }
                }
            }
            
            public override int TypeId => OraConstants.CreateLibraryGrant;
            
            bool? _any;
            public bool? Any { get { return _any; } set { _any = value; SetModified(); } }

            protected override OraCreateLibraryGrant BuildImpl()
            {
                if(Origin!=null)
                {
                    // With an origin, the flag overrides only ANY, and create and library come
                    // from the origin.
                    return Origin.Copy(any: Any, trackerTokenSource: CopyTrackerToken);
                }
                
                try
                {
                    return OraEmit.Instance.CreateLibraryGrant(any: Any, comments: Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // An ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
    #endregion CreateLibraryGrant Node
}
