using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Node holding comma-separated expressions as one child slot; can also report their argument
    /// names.
    /// </summary>
    public class SclExprs : SclCompound
    {
        /// <summary>
        /// Identifies node of type SclExprs, returned by method <see cref="Ast.Exprs"/>
        /// </summary>
        public const string NodeName = "Exprs";
        /// <summary>
        /// Represents the member of type Sequence{SclExpr, SclComma}, named Exprs
        /// </summary>
        public readonly Sequence<SclExpr, SclComma> Exprs;
        /// <summary>
        /// Returns one entry per expression in order, or null when none of them has a non-empty id.
        /// For ids (null, "b", "") it returns all three entries; for ("", null) it returns null.
        /// </summary>
        public string[] GetArgumentNames()
        {
            var names = Exprs.Select(e => e.GetId()).ToArray();
            // An empty Exprs also yields null, because All is true on no elements.
            return names.All(e => string.IsNullOrEmpty(e)) ? default(string[]) : names;
        }
        /// <summary>
        /// Validates first so a null Exprs throws instead of creating a node without its member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclExprs(Sequence<SclExpr, SclComma> exprs)
            : this(MemberValidation(exprs) ? exprs : default, 0) { }

        /// <summary>
        /// Returns true only to fit in a constructor initializer; null throws ArgumentNullException
        /// naming Exprs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SclExpr, SclComma> exprs)
        {
            var nullMemberName = exprs == null ? "Exprs" : null;
            if (nullMemberName != null) throw new ArgumentNullException(nullMemberName,
                        $"SclExprs must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unvalidated constructor used by the serializer; the int only distinguishes the overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclExprs(Sequence<SclExpr, SclComma> exprs, int __filler)
            : base(0)
        {
            this.Exprs =  exprs;
        }

        [ExcludeFromCodeCoverage]
        internal SclExprs(Sequence<SclExpr, SclComma> exprs, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(exprs) ? exprs : default) { }
        /// <summary>
        /// Keeps the source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclExprs(ref LocationInfo locationInfo, Sequence<SclExpr, SclComma> exprs)
            : base(ref locationInfo, false)
        {
            this.Exprs =  exprs;
        }
        [ExcludeFromCodeCoverage]
        protected SclExprs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}
        [ExcludeFromCodeCoverage]
        protected internal SclExprs(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node with a location only; Exprs is null, so GetArgumentNames and GetSlot would
        /// fail on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclExprs(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclExprs(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Exprs; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only slot; any other index throws.
            if (index == 0) return Exprs.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        [ExcludeFromCodeCoverage]
        private class Factory161 : Factory<SclExprs, Builder>
        {
            protected override SclExprs CreateErrorNode(ref LocationInfo location) { return new SclExprs(ref location); }
            protected override SclExprs CreateErrorNode(Sequence<PlainAtom> text) { return new SclExprs(text); }
            public override Builder CreateBuilder(SclExprs node) { return new Builder(node); }
        }
        /// <summary>
        /// Provides a factory that creates nodes of type <see cref="SclExprs"/> through its <see cref="Builder"/> <br/>
        /// <br/> 
        /// Node is defined in Sources.Exprs.node as: <br/>
        /// public node Exprs: SclCompound { <br/>
        ///   SclExpr, SclComma[&gt;1] Exprs; <br/>
        /// } <br/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclExprs, Builder> Factory
        {
            get
            {
                // Lazily created without locking; racing callers may each create one, which is
                // harmless.
                return factory ?? (factory = new Factory161());
            }
        }

        private static Factory161 factory;
        /// <summary>
        /// Type key in serialized data; must not change or collide with other node keys.
        /// </summary>
        private const long uniqueKey = 637641929379446994L;
        /// <summary>
        /// Creates a new node with the provided value for all members. 
        /// <br/>
        /// Before any modification to the values of this node, its children where copied over under new nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclExprs Copy(Sequence<SclExpr, SclComma> exprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null keeps the current expressions; there is no way to clear them through Copy.
            var ret = SclEmit.Instance.CreateExprs(exprs ?? Exprs);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Emits a new node from the replaced sequence; location is not carried.
            return SclEmit.Instance.CreateExprs(ctx.Apply(Exprs));
        }
        /// <summary>
        /// This class is the serializer for the node <see cref="SclExprs"/>. <br/>
        /// Node is defined in Sources.Exprs.node as: <br/>
        /// public node Exprs: SclCompound { <br/>
        ///   SclExpr, SclComma[&gt;1] Exprs; <br/>
        /// } <br/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclExprs>
        {
            /// <summary>
            /// Serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Serializer.
            /// </summary>
            protected override void WriteChildren(SclExprs node, SerializerContext ctx)
            {
                node.Exprs.Serialize(ctx);
            }
            /// <summary>
            /// Serializer.
            /// </summary>
            protected override SclExprs CreateObject(SerializerContext ctx)
            {
                // Reads back the single sequence WriteChildren wrote.
                return new SclExprs(Sequence<SclExpr, SclComma>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Provides means for creating new <see cref="SclExprs"/>. <br/>
        /// Refer to <see cref="CompoundBuilder{TNode}"/> to gain an understanding on how to create <see cref="Builder"/>s <br/> 
        /// Node is defined in Sources.Exprs.node as: <br/>
        /// public node Exprs: SclCompound { <br/>
        ///   SclExpr, SclComma[&gt;1] Exprs; <br/>
        /// } <br/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclExprs>
        {
            public Builder(SclExprs origin = default(SclExprs)) : base(origin)
            {
                if (origin != null)
                {
                    // Copies the reference; later edits go through ExprsBuilder or the setter.
                    exprs = origin.Exprs;
                }
            }

            public override int TypeId { get { return SclConstants.Exprs; } }
            private SequenceBuilder<SclExpr, SclComma> exprsBuilder;
            public SequenceBuilder<SclExpr, SclComma> ExprsBuilder { get { return exprsBuilder ?? (exprsBuilder = CreateSequenceBuilder(exprs)); } }
            private Sequence<SclExpr, SclComma> exprs;
            /// <summary>
            /// Assigning discards the pending sequence builder so the new value is used at build
            /// time.
            /// </summary>
            public Sequence<SclExpr, SclComma> Exprs { get { return exprs; } set { exprs = value; SetModified(); exprsBuilder = null; } }
            protected override SclExprs BuildImpl()
            {
                // Building from an existing node goes through Copy to keep copy tracking.
                if (Origin != null)
                {
                    return Origin.Copy(exprsBuilder?.Build() ?? exprs, CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.Exprs(exprsBuilder?.Build() ?? exprs);
                }
                catch (ArgumentNullException ex)
                {
                    // Reports a null Exprs as a missing builder member.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
