/*
 * Models a DTSX name as a syntax-tree node with one child, a literal value, and exposes it through
 * ISqlName as the full text, its backslash-separated segments, or only the last segment for
 * comparison. Nodes come from the validating constructors, from the Builder, from Copy and Replace
 * (both of which go through DtsxEmit), or from the Serializer when a tree is read back. Tree
 * walkers reach the literal through SlotCount and GetSlot. The lazily created factory supplies
 * error nodes, built from location info or from raw text, and builders for editing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxName : DtsxCompound, ISqlName
    {
        public readonly DtsxLiteralValue Name;
        public const string NodeName = "Name";

        /// <summary>
        /// Comparer yields only the final segment, so a name of Package\Data Flow compares as "Data
        /// Flow"; every other format returns the whole literal text unchanged.
        /// </summary>
        public string GetName(NameFormat format) =>
            format switch
            {
                NameFormat.Comparer => Names.Last(),
                _ => Name.AsString()
            };

        /// <summary>
        /// Splits on every backslash with no trimming, so a name without one yields a single
        /// segment and a trailing backslash yields an empty last segment.
        /// </summary>
        public IEnumerable<string> Names => Name.AsString().Split('\\');

        /// <summary>
        /// Emits the raw literal text as escaped XML character content, with no element of its own
        /// around it.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer) => writer.WriteString(Name.AsString());

        /// <summary>
        /// Validates first, then forwards to the constructor that takes a placeholder int. The null
        /// branch of the conditional is never reached, because MemberValidation either returns true
        /// or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxName(DtsxLiteralValue name)
                : this(MemberValidation(name) ? name : null, default(int)) 
        { 
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteralValue name)
        {
            // The exception reports the node name "Name" as its parameter name, not the C#
            // parameter name.
            string msg = (name == null ? DtsxName.NodeName : null);
            if ((msg != null)) {
                throw new ArgumentNullException(msg, "DtsxName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no null check of its own, so callers can set Name directly. The int only
        /// distinguishes this overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxName(DtsxLiteralValue name, int __filler) : 
                base(0)
        {
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal DtsxName(DtsxLiteralValue name, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxName(ref LocationInfo locationInfo, DtsxLiteralValue name) : 
                base(ref locationInfo, false)
        {
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxName(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DtsxName(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error at the given location and leaves Name null. The factory uses
        /// this overload for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxName(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxName(PlainAtom node) : 
                base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
                return DtsxConstants.Name;
            } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, matching a SlotCount of 1, and any other index throws.
            if (index == 0) {
                return slot.Fill(this.Name);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get {
                return 1;
            } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxName, Builder>
        {
            protected override DtsxName CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxName(ref location);
            }

            protected override DtsxName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxName(text);
            }

            public override Builder CreateBuilder(DtsxName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Null until the Factory property is first read. After that, the same instance is reused.
        /// </summary>
        private static DtsxName.NodeFactory factory = default(DtsxName.NodeFactory);
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxName, Builder> Factory {
            get {
                return ((factory != null) ? factory : (factory = new NodeFactory()));
            }
        }

        /// <summary>
        /// Returned as the serializer Key so that written DtsxName nodes can be matched back to
        /// this type when read.
        /// </summary>
        private const long uniqueKey = 639276723910180487;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxName>
        {
            public override long Key {
                get {
                    return DtsxName.uniqueKey;
                }
            }

            protected override void WriteChildren(DtsxName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }

            protected override DtsxName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the single child in the same order WriteChildren wrote it. The node is
                // then built through the non-validating constructor, so a null child is not
                // rejected here.
                DtsxLiteralValue p0 = ((DtsxLiteralValue)(ctx.Read()));
                return new DtsxName(p0, default);
            }
        }

        [ExcludeFromCodeCoverage]
        public DtsxName Copy(DtsxLiteralValue name = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument means the current Name is kept, so Copy() with no arguments
            // duplicates the node. The copy is then registered with the tracker token source.
            DtsxName result = DtsxEmit.Instance.CreateName(name == null ? this.Name : name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node around whatever the replacer context returns for the single child.
            return DtsxEmit.Instance.CreateName(ctx.Apply(this.Name));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxName>
        {
            private DtsxLiteralValue name;

            public Builder(DtsxName origin = default) : 
                    base(origin)
            {
                if (origin != null) {
                    this.name = origin.Name;
                }
            }

            public override int TypeId { get {
                    return DtsxConstants.Name;
                } }

            public DtsxLiteralValue Name { get {
                    return this.name;
                } set {
                    // Null is rejected only for a fresh builder. With an origin, a null Name falls
                    // back to the origin's Name when Copy runs.
                    if ((this.Origin == null && value == null)) {
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    }
                    this.name = value;
                    base.SetModified();
                } }

            protected override DtsxName BuildImpl()
            {
                // Edits of an existing node go through Copy, so the result is tracked against the
                // origin with the builder's token.
                if ((this.Origin != null)) {
                    return this.Origin.Copy(name, CopyTrackerToken);
                }
                // An ArgumentNullException raised while emitting a fresh node is rethrown as the
                // missing-member exception.
                try {
                    return DtsxEmit.Instance.Name(name);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
