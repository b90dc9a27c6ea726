/*
 * Models a grant node with four children: a create keyword, an optional any keyword, then
 * materialized and view keywords, all held read-only. The internal constructors require create,
 * materialized and view to be non-null and allow any to be empty. The protected constructors store
 * values without checks and back deserialization and error nodes. GetSlot exposes the children by
 * position, Copy and Replace rebuild through OraEmit, and the nested Serializer writes and reads
 * them in one matching order. The Builder tracks only whether ANY is present and either copies an
 * origin with that flag or has the emitter create a new node.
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
    #region CreateMaterializedViewGrant Node
    public class OraCreateMaterializedViewGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// The null check has to sit inside the chained call because C# runs nothing before
        /// this(...). Its true result just selects create, so the value passes through untouched.
        /// </summary>
        [ExcludeFromCodeCoverage] internal OraCreateMaterializedViewGrant(CoreAnsiSql.SqlKeyword create, Option<CoreAnsiSql.SqlKeyword> any, CoreAnsiSql.SqlKeyword materialized, CoreAnsiSql.SqlKeyword view) : this(
            MemberValidation(create, materialized, view)? create : null, any, materialized, view, 0) { }
        
        [ExcludeFromCodeCoverage] static bool MemberValidation(CoreAnsiSql.SqlKeyword create, CoreAnsiSql.SqlKeyword materialized, CoreAnsiSql.SqlKeyword view)
        {
            // The checks run create, then materialized, then view, and the first null wins. With
            // materialized and view both null, the exception names "Materialized". Any is never
            // checked here.
            var errorMember = create is null? "Create" : materialized is null ? "Materialized" : view is null ? "View" : null;
            if (errorMember != null)
                throw new ArgumentNullException(errorMember, "OraCreateMaterializedViewGrant must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The trailing int only makes this overload distinct from the validating one. The fields
        /// are assigned unchecked, which CreateObject depends on.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraCreateMaterializedViewGrant(CoreAnsiSql.SqlKeyword create, Option<CoreAnsiSql.SqlKeyword> any, CoreAnsiSql.SqlKeyword materialized, CoreAnsiSql.SqlKeyword view, int __filler) : base(0)
        {
            Create = create;
            Any = any;
            Materialized = materialized;
            View = view;
        }
        
        [ExcludeFromCodeCoverage] internal OraCreateMaterializedViewGrant(CoreAnsiSql.SqlKeyword create, Option<CoreAnsiSql.SqlKeyword> any, CoreAnsiSql.SqlKeyword materialized, CoreAnsiSql.SqlKeyword view, ref LocationInfo locationInfo) : this(ref locationInfo, 
            MemberValidation(create, materialized, view) ? create : null, any, materialized, view) { }
        
        /// <summary>
        /// False marks a regular node at the given location, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraCreateMaterializedViewGrant(ref LocationInfo locationInfo, CoreAnsiSql.SqlKeyword create, Option<CoreAnsiSql.SqlKeyword> any, CoreAnsiSql.SqlKeyword materialized, CoreAnsiSql.SqlKeyword view) : base(ref locationInfo, false)
        {
            Create = create;
            Any = any;
            Materialized = materialized;
            View = view;
        }
        
        [ExcludeFromCodeCoverage] protected OraCreateMaterializedViewGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage] protected internal OraCreateMaterializedViewGrant(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>
        /// Creates an error node at a location, with isError set to true and no children assigned.
        /// NodeFactory calls this overload or the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal OraCreateMaterializedViewGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)  { }
        
        [ExcludeFromCodeCoverage] protected OraCreateMaterializedViewGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage] protected override int AstType => OraConstants.CreateMaterializedViewGrant;
        
        /// <summary>
        /// The positions are create at 0, any at 1, materialized at 2 and view at 3, which agrees
        /// with SlotCount of 4. Anything else throws.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                // Any may hold no keyword, so the option fills the slot itself.
                case 1: return Any.Fill(ref slot);
                case 2: return slot.Fill(Materialized);
                case 3: return slot.Fill(View);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage] protected override int SlotCount => 4;

        // Factory singleton instance.
        static NodeFactory factory;

        // Factory singleton accessor.
        [ExcludeFromCodeCoverage] public static Factory<OraCreateMaterializedViewGrant, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// When any is null the current ANY child is kept. True builds one from Keyword.Any and
        /// false leaves it empty, so Copy(any: true) on a node without ANY adds it. The other three
        /// children always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage] public OraCreateMaterializedViewGrant Copy(bool? any = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateCreateMaterializedViewGrant(Create, any != null? any.Value? (Option<CoreAnsiSql.SqlKeyword>)(CoreAnsiSql.SqlKeyword)CoreAnsiSql.Keyword.Any : Option.Empty : Any, Materialized, View);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// All four children, the optional one included, pass through ctx.Apply in slot order
        /// before the emitter builds a new node.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => OraEmit.Instance.CreateCreateMaterializedViewGrant(ctx.Apply<CoreAnsiSql.SqlKeyword>(Create), ctx.Apply<CoreAnsiSql.SqlKeyword>(Any), ctx.Apply<CoreAnsiSql.SqlKeyword>(Materialized), ctx.Apply<CoreAnsiSql.SqlKeyword>(View));
        
        [ExcludeFromCodeCoverage] class NodeFactory : Factory<OraCreateMaterializedViewGrant, Builder>
        {
            protected override OraCreateMaterializedViewGrant CreateErrorNode ( ref LocationInfo location ) => new OraCreateMaterializedViewGrant ( ref location );
            protected override OraCreateMaterializedViewGrant CreateErrorNode ( Sequence <PlainAtom> text ) => new OraCreateMaterializedViewGrant ( text );
            public override Builder CreateBuilder(OraCreateMaterializedViewGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized records.
        /// </summary>
        const long uniqueKey = 639276723779253724L;
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can pick up
        /// this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage] [Export ( typeof( ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateMaterializedViewGrant>
        {
            public override long Key => OraCreateMaterializedViewGrant.uniqueKey;
            /// <summary>
            /// The order is create, any, materialized, view. The optional child serializes itself,
            /// and CreateObject reads back in the same order.
            /// </summary>
            protected override void WriteChildren(OraCreateMaterializedViewGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write(node.Materialized);
                ctx.Write(node.View);
            }
            /// <summary>
            /// The filler constructor is used here, so nodes read from a stream bypass
            /// MemberValidation.
            /// </summary>
            protected override OraCreateMaterializedViewGrant CreateObject(SerializerContext ctx) => new OraCreateMaterializedViewGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
        }
        
        public readonly CoreAnsiSql.SqlKeyword Create;
        public readonly Option<CoreAnsiSql.SqlKeyword> Any;
        public readonly CoreAnsiSql.SqlKeyword Materialized;
        public readonly CoreAnsiSql.SqlKeyword View;
        public const string NodeName = "CreateMaterializedViewGrant";
                    
        [ExcludeFromCodeCoverage] public class Builder : CompoundBuilder<OraCreateMaterializedViewGrant>
        {
            public Builder(OraCreateMaterializedViewGrant origin = null) : base(origin)
            {
                if(origin!=null)
                {
                    if ( origin.Any.HasValue)
                    {
                        // The flag is set only when the origin has ANY, so it is true or stays
                        // null and never false at this point. Null later tells Copy to keep the
                        // origin's empty ANY.
                        _any = origin.Any.HasValue;
                    }
                }
            }
            
            public override int TypeId => OraConstants.CreateMaterializedViewGrant;
            
            bool? _any;
            /// <summary>
            /// Any assignment, null included, calls SetModified.
            /// </summary>
            public bool? Any { get { return _any; } set { _any = value; SetModified(); } }

            protected override OraCreateMaterializedViewGrant BuildImpl()
            {
                if(Origin!=null)
                {
                    // With an origin, only ANY can differ from it. Create, materialized and view
                    // are taken from the origin.
                    return Origin.Copy(any: Any, trackerTokenSource: CopyTrackerToken);
                }
                
                try
                {
                    // Without an origin, only the ANY flag and comments reach the emitter.
                    return OraEmit.Instance.CreateMaterializedViewGrant(any: Any, comments: Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // A missing-member failure reported as ArgumentNullException is converted by
                    // GetMissingMemberException and rethrown.
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
    #endregion CreateMaterializedViewGrant Node
}
