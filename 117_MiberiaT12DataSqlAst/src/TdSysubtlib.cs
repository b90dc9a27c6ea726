/*
 * Represents a qualifier made of a keyword followed by a dot operator, both required, as an
 * immutable syntax tree node. TdSTGeometry holds it as an optional prefix and reads its keyword
 * kind and dot text when composing its name. Validating constructors check both members before
 * forwarding to protected constructors that assign them, while the serializer's CreateObject goes
 * straight to the filler constructor. GetSlot, WriteChildren, CreateObject and Replace all treat
 * the keyword as child 0 and the dot as child 1. The builder has no settable members, so it either
 * copies an origin or asks TdEmit for a node.
 */
using System;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{    
    // #start_generated : <Sysubtlib>
    /// <summary> Class definition for Sysubtlib nodes. </summary>
    public partial class TdSysubtlib : SqlCompound, IT12DataAst
    {
        #region Members
        /// <summary>
        /// Required keyword; its Kind text forms the first part of a qualified name.
        /// </summary>
        public readonly TdKeyword Sysudtlib;
        /// <summary>
        /// Required dot operator; its Text is placed between the qualifier keyword and the type
        /// keyword.
        /// </summary>
        public readonly SqlOperator Dot;
        public const string NodeName = "Sysubtlib";
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        #endregion

        static TdSysubtlib()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        #region constructors
        /// <summary> Creates a child element of the TdSysubtlib syntax node. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [ExcludeFromCodeCoverage]
        internal TdSysubtlib(TdKeyword sysudtlib, SqlOperator dot) : this(MemberValidation(sysudtlib, dot) ? sysudtlib : null, dot, default(int))  { }
        /// <summary>
        /// Checks the keyword before the dot, so when both are null the exception names Sysudtlib.
        /// Returning true lets it sit inside constructor-chain ternaries, so it runs before the
        /// forwarded call.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword sysudtlib, SqlOperator dot)
        {
            // The nested conditional yields the name of the first null member, or null when both
            // are set.
            var memberName = sysudtlib is null ? "Sysudtlib" : dot is null ? "Dot" :  null ;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdSysubtlib must not contain null members.");
            }
            return true;
        }
        /// <summary> Creates a child element of the TdSysubtlib syntax node. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected TdSysubtlib(TdKeyword sysudtlib, SqlOperator dot, int __filler)
        : base(0)
        {
            // Discarding a read of InitToken makes the constructor touch the static field without
            // storing it.
            _ = InitToken;
            Sysudtlib = sysudtlib;
            Dot = dot;
        }
        /// <summary> Creates a child element of the TdSysubtlib syntax node. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal TdSysubtlib(TdKeyword sysudtlib, SqlOperator dot, ref LocationInfo locationInfo) : this(ref locationInfo,MemberValidation(sysudtlib, dot) ? sysudtlib : null, dot)  { }
        /// <summary>
        /// Target of the location-aware validating constructor; assigns both members, with the
        /// given location and a non-error flag.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected TdSysubtlib(ref LocationInfo locationInfo, TdKeyword sysudtlib, SqlOperator dot)
        : base(ref locationInfo, false)
        {
            _ = InitToken;
            Sysudtlib = sysudtlib;
            Dot = dot;
        }
        /// <summary> Creates an unclosed TdSysubtlib node .</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected TdSysubtlib(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Assigns neither member, leaving both null on unclosed or error nodes.
            _ = InitToken;
        }
        /// <summary> Creates an error TdSysubtlib node .</summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSysubtlib(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary> Creates an error TdSysubtlib node. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected internal TdSysubtlib(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary> Creates a new TdSysubtlib node.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected TdSysubtlib(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        #endregion
        #region properties
        /// <summary> Gets the node type. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.Sysubtlib; } }
        /// <summary> Gets a slot in the node, may return null if the slot is empty. const ref Slot slot </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the dot, matching the SlotCount of 2; any other
            // index throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(Sysudtlib);
                case 1:
                    return slot.Fill(Dot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary> Gets the number of children in this node. </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        /// <summary> Gets the language services of this node. </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        #endregion
        #region factory
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized form; TdSTGeometry uses a
        /// different constant.
        /// </summary>
        private const long uniqueKey = 639276723624391442L;
        /// <summary> Gets the factory associated with this class. </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdSysubtlib, Builder> Factory { get {return factory ?? (factory = new NodeFactory());} }

        /// <summary> Node factory for TdSysubtlib  </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSysubtlib, Builder>
        {
            protected override TdSysubtlib CreateErrorNode(ref LocationInfo location) { return new TdSysubtlib(ref location); }
            protected override TdSysubtlib CreateErrorNode(Sequence<PlainAtom> text) { return new TdSysubtlib(text); }
            public override Builder CreateBuilder(TdSysubtlib node) { return new Builder(node); }
        }
        #endregion
        #region copy
        /// <summary> Returns a copy of the Sysubtlib node syntax node. </summary>
        [ExcludeFromCodeCoverage]
        public TdSysubtlib Copy(ICopyTrackerTokenSource trackerTokenSource=null)
        {
            // The copy reuses both existing children; there are no parameters to override them.
            var result = TdEmit.Instance.CreateSysubtlib(sysudtlib: this.Sysudtlib, dot: this.Dot);
            TrackCopy(result, trackerTokenSource: trackerTokenSource);

            return result;
        }
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the keyword and dot through the replacer context and rebuilds the node from
            // the results.
            return TdEmit.Instance.CreateSysubtlib(
                sysudtlib: ctx.Apply(this.Sysudtlib),
                dot: ctx.Apply(this.Dot));
        }
        #endregion
        #region serialization
        [Export(typeof(ISerializerDelegate))][SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdSysubtlib>
        {
            public override long Key { get { return TdSysubtlib.uniqueKey; } }
            protected override void WriteChildren(TdSysubtlib node, SerializerContext ctx)
            {
                // The write order, keyword then dot, must match the read order in CreateObject.
                ctx.Write(node.Sysudtlib);
                ctx.Write(node.Dot);

            }
            protected override TdSysubtlib CreateObject(SerializerContext ctx)
            {
                // Reads keyword then dot and uses the filler constructor, so neither value is
                // null-checked on the way back in.
                return new TdSysubtlib((TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), default(int));
            }
        }
        #endregion
        #region builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSysubtlib>
        {
            /// <summary>
            /// Only the origin is passed to the base; with no member fields, nothing is copied from
            /// it here.
            /// </summary>
            public Builder(TdSysubtlib origin = null)
                : base(origin)
            {
            }
            #region node identity
            public override int TypeId { get { return TdConstants.Sysubtlib; } }
            #endregion

            protected override TdSysubtlib BuildImpl()
            {
                // With an origin, the result is a plain Copy carrying the builder's copy tracker
                // token.
                if (Origin != null) { return Origin.Copy(trackerTokenSource:CopyTrackerToken);}
                try
                {
                    // Without an origin, only the collected comments are passed to TdEmit.
                    return TdEmit.Instance.Sysubtlib(comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from creation is rethrown in the builder's
                    // missing-member form.
                    throw GetMissingMemberException(e); 
                }
            }
} 
#endregion
    }
    // #end_generated
}
