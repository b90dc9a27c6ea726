/*
 * Defines a syntax-tree node whose only child is a PyName, as the name form of PySingleTarget.
 * Checked internal constructors reject a null name. Protected constructors store it without a
 * check or build error nodes. Copy and Replace build new nodes through PyEmit.Instance. The
 * Builder here keeps a plain field instead of a member wrapper and, when it has an origin,
 * finishes by copying that origin.
 */
using System;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;


#nullable disable

namespace Miberia.Python.AST
{
    public class PySingleTargetName : PySingleTarget
    {
        /// <summary>
        /// With new, this hides PySingleTarget's NodeName when read through this type.
        /// </summary>
        public new const string  NodeName = "SingleTargetName";
        /// <summary>
        /// Null until the Factory property first creates it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Used as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 637819886121156680;
        /// <summary>
        /// Set only by constructors that take a name; error nodes leave it null.
        /// </summary>
        public readonly PyName Name;
        
        /// <summary>
        /// Validation in the initializer throws on null before the base constructor runs; otherwise
        /// the ternary always passes the name on.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleTargetName(PyName name)
            : this(MemberValidation(name) ? name : null, 0)
        { }
        /// <summary>
        /// Returns true or throws; bool lets it be used in a constructor initializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyName name)
        {
            var paramName =
                name is null
                    ? "Name"
                    : null;
            if (paramName is not null) throw new ArgumentNullException(paramName, "PySingleTargetName must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int only separates this unchecked overload; the Serializer calls it directly.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetName(PyName name, int __filler) : base(0){
            Name = name;
        }
        
        /// <summary>
        /// Checked first, then chained to the located overload with isError false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySingleTargetName(PyName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null)
        { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetName(ref LocationInfo locationInfo, PyName name) : base(ref locationInfo, false){
            Name = name;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleTargetName(Sequence<PlainAtom> text) : base(text) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySingleTargetName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTargetName(PlainAtom node) : base(node){}
        /// <summary>
        /// Agrees with GetSlot, which serves only index 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.SingleTargetName;
        
        /// <summary>
        /// Index 0 returns slot.Fill's result for Name; any other index throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Name);
            else
                throw new ArgumentException("Index out of bounds");
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PySingleTargetName, Builder> Factory => factory ??= new NodeFactory();
        /// <summary>
        /// A null argument keeps the current Name, so Copy() with no arguments gives a new node
        /// with the same name, and Copy(n) gives a new node with name n. The new node is then
        /// recorded with TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PySingleTargetName Copy(PyName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateSingleTargetName(name ?? Name);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Builds a new node from ctx applied to Name.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateSingleTargetName(ctx.Apply(Name));

        /// <summary>
        /// Error nodes have no Name; CreateBuilder seeds a Builder from the node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySingleTargetName, Builder>
        {
            protected override PySingleTargetName CreateErrorNode(ref LocationInfo location) => new PySingleTargetName(ref location);
            protected override PySingleTargetName CreateErrorNode(Sequence<PlainAtom> text) => new PySingleTargetName(text);

            public override Builder CreateBuilder(PySingleTargetName node) => new Builder(node);
        }
        
       /// <summary>
       /// MEF exports it as an ISerializerDelegate. Exactly one child is written and one is read,
       /// in the same order.
       /// </summary>
       [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
       [Export(typeof(ISerializerDelegate))]
       internal class Serializer : CompoundSerializer<PySingleTargetName>
       {
           public override long Key => uniqueKey;
           protected override void WriteChildren(PySingleTargetName node, SerializerContext ctx) {
               ctx.Write((PyName)node.Name);
           }
           protected override PySingleTargetName CreateObject(SerializerContext ctx) {
               // Uses the unchecked filler constructor, so a null read back is kept as it is; an
               // object of another type fails the cast.
               var node = new PySingleTargetName((PyName)ctx.Read(), __filler: 0);
               return node;
           }
       }
        
        /// <summary>
        /// Stores the name in a plain field. Origin decides both what null is allowed to mean and
        /// how the node is built.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PySingleTargetName>
        {
             /// <summary>
             /// With an origin, the field starts with origin.Name.
             /// </summary>
             public Builder(PySingleTargetName origin = null) : base(origin) {
                if (origin is not null)
                {
                    name = origin.Name;
                }
            }
            public override int TypeId => PyConstants.SingleTargetName;

            public PyName Name 
            {
                get => name;
                set {
                    // Null is refused only when there is no origin. With an origin, null means
                    // keep the origin's name, because BuildImpl passes it to Copy, which falls
                    // back to Name.
                    if (Origin is null && value is null) throw new System.ArgumentNullException(nameof(value), "Name value can't be null.");
                    name = value;
                    // Each assignment marks the builder as modified, even when the value is the
                    // same.
                    SetModified();
                }
            }
            
            // Member-fields
            private PyName name;

            /// <summary>
            /// With an origin, building always returns a new copy, even if nothing was changed. For
            /// example, a builder over a node named x, with Name set to null, copies to a node
            /// named x.
            /// </summary>
            protected override PySingleTargetName BuildImpl()
            {
                if (Origin is not null) return Origin.Copy(name, CopyTrackerToken);
                // Without an origin, a Name that was never set reaches PyEmit as null. Any
                // ArgumentNullException thrown there becomes GetMissingMemberException's error.
                try 
                {
                    return PyEmit.Instance.SingleTargetName((PyName)name);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
