using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
// TRANSLATE SQL GRANT
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class OraTranslateSqlGrant : OraCompound, ISqlGrant
    {
        [ExcludeFromCodeCoverage]
        internal OraTranslateSqlGrant(SqlKeyword translate, Option<SqlKeyword> any, SqlKeyword sql) : this(MemberValidation(translate,  sql) ? translate : null, any, sql, 0) {}
        [ExcludeFromCodeCoverage]

        private static bool MemberValidation(SqlKeyword translate, SqlKeyword sql)
        {
            // The checks run in declaration order, so with both keywords null the exception names
            // only "Translate".
            string argumentName = translate == null ? "Translate" : (sql == null ? "Sql" : null);
            
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "OraTranslateSqlGrant must not contain null members.");
            }
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraTranslateSqlGrant(SqlKeyword translate, Option<SqlKeyword> any, SqlKeyword sql, int __filler) : base(0)
        {
            this.Translate = translate;
            this.Any = any;
            this.Sql = sql;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraTranslateSqlGrant(SqlKeyword translate, Option<SqlKeyword> any, SqlKeyword sql, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(translate,  sql) ? translate : null, any, sql) {}
        [ExcludeFromCodeCoverage]

        protected OraTranslateSqlGrant(ref LocationInfo locationInfo, SqlKeyword translate, Option<SqlKeyword> any, SqlKeyword sql) : base(ref locationInfo, false)
        {
            this.Translate = translate;
            this.Any = any;
            this.Sql = sql;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraTranslateSqlGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]

        protected internal OraTranslateSqlGrant(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        

        protected internal OraTranslateSqlGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]

        protected OraTranslateSqlGrant(PlainAtom node) : base(node) {}
        [ExcludeFromCodeCoverage]

        protected override int AstType { get { return OraConstants.TranslateSqlGrant; } }
        [ExcludeFromCodeCoverage]

        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0..2 must match the order WriteChildren writes and CreateObject reads,
            // and SlotCount must stay 3.
            switch (index)
            {
                case 0: return slot.Fill(Translate);
                // Slot 1 is optional and fills through the Option, so it can be empty while slots
                // 0 and 2 always hold a keyword on validated nodes.
                case 1: return this.Any.Fill(ref slot);
                case 2: return slot.Fill(Sql);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        public readonly SqlKeyword Translate;
        public readonly Option<SqlKeyword> Any;
        public readonly SqlKeyword Sql;

        public const string NodeName = "TranslateSqlGrant";
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTranslateSqlGrant, Builder>
        {
            protected override OraTranslateSqlGrant CreateErrorNode(ref LocationInfo location) { return new OraTranslateSqlGrant(ref location); }
            protected override OraTranslateSqlGrant CreateErrorNode(Sequence<PlainAtom> text) { return new OraTranslateSqlGrant(text); }
            public override Builder CreateBuilder(OraTranslateSqlGrant node) { return new Builder(node); }
        }
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraTranslateSqlGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

#pragma warning disable CA1707

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTranslateSqlGrant>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraTranslateSqlGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Translate);
                // The optional ANY is written in the middle, and CreateObject reads it back in
                // that position; changing the order breaks stored data.
                node.Any.Serialize(ctx);
                ctx.Write(node.Sql);
            }
            /// <summary>
            /// Argument evaluation in C# runs left to right, so the three reads match the three
            /// writes above. This uses the unvalidated constructor.
            /// </summary>
            protected override OraTranslateSqlGrant CreateObject(SerializerContext ctx) { return new OraTranslateSqlGrant((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
        }
        }

#pragma warning restore
        /// <summary>
        /// The serializer identifies this node type by this key; changing it breaks reading data
        /// written earlier, and it has to differ from the keys of the other node types.
        /// </summary>
        const long uniqueKey = 639276723779672682L;
    
        [ExcludeFromCodeCoverage]
        public OraTranslateSqlGrant Copy(bool? any = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retVal = OraEmit.Instance.CreateTranslateSqlGrant(Translate,
                any.HasValue ? any.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Any : Option.Empty : Any,
                Sql)
            ;
            TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through the replacer, including the empty Option, and the result
            // comes from OraEmit, so a replacement that yields a null keyword fails the same way
            // as direct construction.
            return OraEmit.Instance.CreateTranslateSqlGrant(
                ctx.Apply(Translate),
                ctx.Apply(Any),
                ctx.Apply(Sql)
            );
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTranslateSqlGrant>
        {
            public Builder(OraTranslateSqlGrant origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Any.HasValue)
                    {
                        // Only a present ANY sets the flag, so a builder made from a node without
                        // ANY leaves Any null rather than false; Copy then keeps the origin's Any
                        // unchanged instead of clearing it.
                        any = origin.Any.HasValue;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.TranslateSqlGrant; } }
            
            private bool? any;
            public bool? Any { get { return any; } set { any = value;  SetModified(); } }

            protected override OraTranslateSqlGrant BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the build is a copy that changes only the Any flag; the
                    // keywords Translate and Sql come from the origin.
                    return Origin.Copy( any, CopyTrackerToken);
                }
                
                try
                {
                    // Without an origin, the keywords are supplied by OraEmit and only the ANY
                    // choice and the comments come from the builder.
                    return OraEmit.Instance.TranslateSqlGrant(
                        any,
                        Comments
                    );
                } 
                catch (ArgumentNullException ex)
                {
                    // A null required member reaches here as an ArgumentNullException, which
                    // becomes the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }   
    }

// UNDER ANY TYPE GRANT
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class OraUnderAnyTypeGrant : OraCompound, ISqlGrant
    {
        [ExcludeFromCodeCoverage]
        internal OraUnderAnyTypeGrant(SqlKeyword under, SqlKeyword any, SqlKeyword type) : this(MemberValidation(under,  any, type) ? under : null, any, type, 0) {}
        [ExcludeFromCodeCoverage]

        private static bool MemberValidation(SqlKeyword under, SqlKeyword any, SqlKeyword type)
        {
            // All three keywords are required; the first null in the order Under, Any, Type is the
            // one the exception names.
            string argumentName = under == null ? "Under" : (any == null ? "Any" : (type == null ? "Type" : null));
            
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "OraUnderAnyTypeGrant must not contain null members.");
            }
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraUnderAnyTypeGrant(SqlKeyword under, SqlKeyword any, SqlKeyword type, int __filler) : base(0)
        {
            this.Under = under;
            this.Any = any;
            this.Type = type;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraUnderAnyTypeGrant(SqlKeyword under, SqlKeyword any, SqlKeyword type, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(under,  any, type) ? under : null, any, type) {}
        [ExcludeFromCodeCoverage]

        protected OraUnderAnyTypeGrant(ref LocationInfo locationInfo, SqlKeyword under, SqlKeyword any, SqlKeyword type) : base(ref locationInfo, false)
        {
            this.Under = under;
            this.Any = any;
            this.Type = type;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraUnderAnyTypeGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]

        protected internal OraUnderAnyTypeGrant(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        

        protected internal OraUnderAnyTypeGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]

        protected OraUnderAnyTypeGrant(PlainAtom node) : base(node) {}
        [ExcludeFromCodeCoverage]

        protected override int AstType { get { return OraConstants.UnderAnyTypeGrant; } }
        [ExcludeFromCodeCoverage]

        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Under);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Type);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        public readonly SqlKeyword Under;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Type;

        public const string NodeName = "UnderAnyTypeGrant";
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraUnderAnyTypeGrant, Builder>
        {
            protected override OraUnderAnyTypeGrant CreateErrorNode(ref LocationInfo location) { return new OraUnderAnyTypeGrant(ref location); }
            protected override OraUnderAnyTypeGrant CreateErrorNode(Sequence<PlainAtom> text) { return new OraUnderAnyTypeGrant(text); }
            public override Builder CreateBuilder(OraUnderAnyTypeGrant node) { return new Builder(node); }
        }
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraUnderAnyTypeGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

#pragma warning disable CA1707

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraUnderAnyTypeGrant>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraUnderAnyTypeGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Under);
                ctx.Write(node.Any);
                ctx.Write(node.Type);
            }
            /// <summary>
            /// The reads must stay in the same order as the writes in WriteChildren: Under, Any,
            /// Type.
            /// </summary>
            protected override OraUnderAnyTypeGrant CreateObject(SerializerContext ctx) { return new OraUnderAnyTypeGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
        }

#pragma warning restore
        /// <summary>
        /// Serializer key for this node type; it must stay stable and must differ from the other
        /// grant keys.
        /// </summary>
        const long uniqueKey = 639276723779674731L;
    
        [ExcludeFromCodeCoverage]
        public OraUnderAnyTypeGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Nothing in this node can be varied, so a copy reuses the same three keywords and
            // only records the copy through TrackCopy.
            var retVal = OraEmit.Instance.CreateUnderAnyTypeGrant(Under,
                Any,
                Type)
            ;
            TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateUnderAnyTypeGrant(
                ctx.Apply(Under),
                ctx.Apply(Any),
                ctx.Apply(Type)
            );
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraUnderAnyTypeGrant>
        {
            public Builder(OraUnderAnyTypeGrant origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.UnderAnyTypeGrant; } }
            
        

            protected override OraUnderAnyTypeGrant BuildImpl()
            {
                if (Origin != null)
                {
                    // This builder has no settable members, so building from an origin is always a
                    // plain copy.
                    return Origin.Copy( CopyTrackerToken);
                }
                
                try
                {
                    // The keywords are fixed and come from OraEmit, so only the comments are taken
                    // from the builder.
                    return OraEmit.Instance.UnderAnyTypeGrant(
                        Comments
                    );
                } 
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }   
    }

// UNDER ANY VIEW GRANT
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class OraUnderAnyViewGrant : OraCompound, ISqlGrant
    {
        [ExcludeFromCodeCoverage]
        internal OraUnderAnyViewGrant(SqlKeyword under, SqlKeyword any, SqlKeyword view) : this(MemberValidation(under,  any, view) ? under : null, any, view, 0) {}
        [ExcludeFromCodeCoverage]

        private static bool MemberValidation(SqlKeyword under, SqlKeyword any, SqlKeyword view)
        {
            // All three keywords are required; the first null in the order Under, Any, View is the
            // one the exception names.
            string argumentName = under == null ? "Under" : (any == null ? "Any" : (view == null ? "View" : null));
            
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "OraUnderAnyViewGrant must not contain null members.");
            }
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraUnderAnyViewGrant(SqlKeyword under, SqlKeyword any, SqlKeyword view, int __filler) : base(0)
        {
            this.Under = under;
            this.Any = any;
            this.View = view;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraUnderAnyViewGrant(SqlKeyword under, SqlKeyword any, SqlKeyword view, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(under,  any, view) ? under : null, any, view) {}
        [ExcludeFromCodeCoverage]

        protected OraUnderAnyViewGrant(ref LocationInfo locationInfo, SqlKeyword under, SqlKeyword any, SqlKeyword view) : base(ref locationInfo, false)
        {
            this.Under = under;
            this.Any = any;
            this.View = view;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraUnderAnyViewGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]

        protected internal OraUnderAnyViewGrant(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        

        protected internal OraUnderAnyViewGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]

        protected OraUnderAnyViewGrant(PlainAtom node) : base(node) {}
        [ExcludeFromCodeCoverage]

        protected override int AstType { get { return OraConstants.UnderAnyViewGrant; } }
        [ExcludeFromCodeCoverage]

        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Under);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(View);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        public readonly SqlKeyword Under;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword View;

        public const string NodeName = "UnderAnyViewGrant";
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraUnderAnyViewGrant, Builder>
        {
            protected override OraUnderAnyViewGrant CreateErrorNode(ref LocationInfo location) { return new OraUnderAnyViewGrant(ref location); }
            protected override OraUnderAnyViewGrant CreateErrorNode(Sequence<PlainAtom> text) { return new OraUnderAnyViewGrant(text); }
            public override Builder CreateBuilder(OraUnderAnyViewGrant node) { return new Builder(node); }
        }
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraUnderAnyViewGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

#pragma warning disable CA1707

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraUnderAnyViewGrant>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraUnderAnyViewGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Under);
                ctx.Write(node.Any);
                ctx.Write(node.View);
            }
            /// <summary>
            /// The reads must stay in the same order as the writes in WriteChildren: Under, Any,
            /// View.
            /// </summary>
            protected override OraUnderAnyViewGrant CreateObject(SerializerContext ctx) { return new OraUnderAnyViewGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
        }

#pragma warning restore
        /// <summary>
        /// Serializer key for this node type; it must stay stable and must differ from the other
        /// grant keys.
        /// </summary>
        const long uniqueKey = 639276723779676570L;
    
        [ExcludeFromCodeCoverage]
        public OraUnderAnyViewGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A copy reuses the same three keywords, since this node has nothing optional to
            // change.
            var retVal = OraEmit.Instance.CreateUnderAnyViewGrant(Under,
                Any,
                View)
            ;
            TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateUnderAnyViewGrant(
                ctx.Apply(Under),
                ctx.Apply(Any),
                ctx.Apply(View)
            );
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraUnderAnyViewGrant>
        {
            public Builder(OraUnderAnyViewGrant origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.UnderAnyViewGrant; } }
            
        

            protected override OraUnderAnyViewGrant BuildImpl()
            {
                if (Origin != null)
                {
                    // This builder has no settable members, so building from an origin is always a
                    // plain copy.
                    return Origin.Copy( CopyTrackerToken);
                }
                
                try
                {
                    return OraEmit.Instance.UnderAnyViewGrant(
                        Comments
                    );
                } 
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }   
    }
}
