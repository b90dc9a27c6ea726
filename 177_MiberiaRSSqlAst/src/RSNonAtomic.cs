/*
 * Defines an immutable syntax-tree node for a routine characteristic that holds one required
 * RSKeyword, along with its factory, serializer and builder. The static constructor copies
 * RSLanguageServices.InitToken into a static field, and every constructor reads that field. The
 * validating internal constructors throw ArgumentNullException for a null keyword, while the
 * filler overload used by deserialization stores the keyword without the check. The keyword is
 * both the only slot and the only serialized child.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

using static Miberia.RS.Sql.Ast.RSConstants;

namespace Miberia.RS.Sql.Ast
{
    public class RSNonAtomic : SqlCompound, ISqlRoutineCharacteristic
    {
        public readonly RSKeyword Nonatomic;

        public const string NodeName = "NonAtomic"; // do not change, may be referenced by user code.

        static readonly Nil InitToken;

        /// <summary>
        /// Runs once for the type, before the first RSNonAtomic is created or any of its static
        /// members is used, so the token is read from RSLanguageServices at that point.
        /// </summary>
        static RSNonAtomic()
        {
            InitToken = RSLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        internal RSNonAtomic(RSKeyword nonatomic) : this(MemberValidation(nonatomic) ? nonatomic : null, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(RSKeyword nonatomic)
        {
            {
                string argName = nonatomic == null ? "Nonatomic" : null;
                if (argName != null) throw new ArgumentNullException(argName, "RSNonAtomic must not contain null members.");
            }
            
            return true;
        }
        
        
        [ExcludeFromCodeCoverage]
        protected RSNonAtomic(RSKeyword nonatomic, int __filler) : base(0)
        { _ = InitToken; this.Nonatomic = nonatomic;

        }
        [ExcludeFromCodeCoverage]
        internal RSNonAtomic(RSKeyword nonatomic, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nonatomic) ? nonatomic : null) { }
        [ExcludeFromCodeCoverage]
        protected RSNonAtomic(ref LocationInfo locationInfo, RSKeyword nonatomic) : base(ref locationInfo, false)
        { _ = InitToken; this.Nonatomic = nonatomic;

        }
        [ExcludeFromCodeCoverage]
        protected RSNonAtomic(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal RSNonAtomic(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal RSNonAtomic(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected RSNonAtomic(PlainAtom node) : base(node) { _ = InitToken; }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.NonAtomic; } }
        
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Nonatomic);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        
        static NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static Factory<RSNonAtomic, Builder> Factory
        {
            // Created lazily on first access and then cached in the static field.
            get { return factory != null ? factory : factory = new NodeFactory(); }
        }
        
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<RSNonAtomic, Builder>
        {
            protected override RSNonAtomic CreateErrorNode(ref LocationInfo location)
            {
                return new RSNonAtomic(ref location);
            }

            protected override RSNonAtomic CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSNonAtomic(text);
            }

            public override Builder CreateBuilder(RSNonAtomic node)
            {
                return new Builder(node);
            }
        }
        
        
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        const long uniqueKey = 639276723832991758L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSNonAtomic>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSNonAtomic node, SerializerContext ctx)
            {
                // Writes the keyword as the only child; CreateObject reads exactly one value back.
                ctx.Write(node.Nonatomic);
            }

            protected override RSNonAtomic CreateObject(SerializerContext ctx)
            {
                return new RSNonAtomic((RSKeyword)ctx.Read(), 0);
            }

        }
        
        
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSNonAtomic>
        {
            /// <summary>
            /// Nothing is copied from origin here, unlike RSNameAndParameters' builder, because
            /// this builder exposes no editable members.
            /// </summary>
            public Builder(RSNonAtomic origin = null) : base(origin)
            {
            }
            public override int TypeId { get { return RSConstants.NonAtomic; } }
            
            
            protected override RSNonAtomic BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                // Without an origin, only the builder's Comments are passed to RSEmit.NonAtomic;
                // the builder supplies no keyword.
                try { return RSEmit.Instance.NonAtomic(Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

        }
        
        
        
        [ExcludeFromCodeCoverage]
        public RSNonAtomic Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the existing keyword to RSEmit and records the copy through TrackCopy with
            // the optional token source.
            RSNonAtomic newNode = RSEmit.Instance.CreateNonAtomic(this.Nonatomic);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        
        
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the keyword after passing it through the replacer context.
            return RSEmit.Instance.CreateNonAtomic(ctx.Apply(this.Nonatomic));
        }
        
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }
    }
}
