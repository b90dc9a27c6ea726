/*
 * Represents the origin side of a mapping rule as a syntax tree node that wraps one full name,
 * exposed as a single slot. Valid nodes come from constructors that reject a null name. Error
 * nodes come from the factory's error constructors and leave the name null. Copy and Replace
 * rebuild the node through SMapEmit.Instance, and Copy forwards its arguments to the inner name's
 * own Copy. The nested Builder holds the name either as a value or as a nested builder and always
 * produces a new node in BuildImpl.
 */
#pragma warning disable

using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    public class SMapOriginName : SMapCompound
    {
        /// <summary>
        /// The wrapped name: not null on nodes from the validating constructors, null on error
        /// nodes.
        /// </summary>
        public readonly SMapFullName Name;

        /// <summary>
        /// Delegates to the wrapped name, so this node adds nothing of its own to the result.
        /// </summary>
        public string GetName()
        {
            return Name.GetName();
        }

        public const string NodeName = "OriginName";

        /// <summary>
        /// Validates first, then stores the name through the filler overload; a null name throws
        /// ArgumentNullException naming Name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SMapOriginName(SMapFullName name)
            : this((MemberValidation(name) ? name : null), 0)
        {
        }

        /// <summary>
        /// Returns true only so it fits in the constructor chain; the exception's parameter name is
        /// the member name Name, not the argument name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SMapFullName name)
        {
            String memberNull = (name == null) ? "Name" : null;
            if (memberNull != null) {
                throw new System.ArgumentNullException(memberNull, "SMapOriginName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only tells this overload apart; it stores the name without a null check and is
        /// the one the serializer calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapOriginName(SMapFullName name, int __filler)
            : base(0)
        {
            this.Name = name;
        }
        /// <summary>
        /// Same validation, then forwards to the overload that passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SMapOriginName(SMapFullName name, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(name) ? name : null))
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapOriginName(ref Zenletia.Common.AST.LocationInfo locationInfo, SMapFullName name)
            : base(ref locationInfo, false)
        {
            this.Name = name;
        }

        /// <summary>
        /// Leaves Name unassigned and passes isError through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapOriginName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw unparsed text, used by the factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SMapOriginName(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location, flagged as an error to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SMapOriginName(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapOriginName(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Same id as Builder.TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SMapConstants.OriginName;
            }
        }

        /// <summary>
        /// Slot 0 holds the name; any other index throws, in step with SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Name);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Maps both error kinds to the error constructors and makes a builder from an existing
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory2 : Zenletia.Common.AST.Factory<SMapOriginName, Builder>
        {
            protected override SMapOriginName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SMapOriginName(ref location);
            }

            protected override SMapOriginName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SMapOriginName(text);
            }

            public override Builder CreateBuilder(SMapOriginName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static Factory2 factory;

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638273526689531540L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SMapOriginName, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory2());
            }
        }

        /// <summary>
        /// Writes the single child and reads it back with a cast to SMapFullName, so any other node
        /// kind in that position fails with InvalidCastException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SMapOriginName>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SMapOriginName node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }

            protected override SMapOriginName CreateObject(SerializerContext ctx)
            {
                return new SMapOriginName((SMapFullName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The parameters belong to SMapFullName.Copy, not to this node: name and suffixes go
        /// straight to Name.Copy, which builds the new inner name. The same token source is used
        /// for that inner copy and for this node's TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SMapOriginName Copy(SMapName name = null, Zenletia.Common.AST.Sequence<SMapNameSuffix> suffixes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SMapOriginName result = SMapEmit.Instance.CreateOriginName(Name.Copy(name, suffixes, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds from the replacer's result for the name, without calling TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SMapEmit.Instance.CreateOriginName(ctx.Apply(Name));
        }

        /// <summary>
        /// Unlike the other builders in this document, BuildImpl here does not use the origin; the
        /// origin only provides the starting name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SMapOriginName>
        {
            /// <summary>
            /// Holds the name either as a node value or as a nested builder set through
            /// SetNameBuilder or GetNameBuilder.
            /// </summary>
            Member<SMapFullName> name;

            public Builder(SMapOriginName origin = null)
                : base(origin)
            {
                if (origin != null) {
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SMapConstants.OriginName;
                }
            }

            public SMapFullName Name
            {
                get
                {
                    return name.Value;
                }
                // Rejects null with ArgumentNullException; otherwise SetValue receives this
                // builder together with the value.
                set
                {
                    name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the name, made by the given factory; the member is
            /// passed by ref so GetBuilder can read and update this builder's own field.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SMapFullName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref name);
            }

            /// <summary>
            /// Uses SMapFullName.Factory, so the result is typed as SMapFullName.Builder.
            /// </summary>
            public SMapFullName.Builder GetNameBuilder()
            {
                return GetNameBuilder(SMapFullName.Factory);
            }

            /// <summary>
            /// Attaches an outside builder to the name member in place of a plain value.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SMapFullName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes this
            /// builder's own name member.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SMapFullName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SMapFullName>(this, static builder => ref builder.name);
            }

            /// <summary>
            /// Always creates a new node through SMapEmit.Instance.OriginName, even when the
            /// builder has an origin, so there is no TrackCopy step; an ArgumentNullException is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override SMapOriginName BuildImpl()
            {
                try {
                    return SMapEmit.Instance.OriginName(name.GetValue());
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
