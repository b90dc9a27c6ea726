/*
 * Defines three immutable syntax-tree node types for simple type references: a type with a `#`
 * member, a path followed by `.type`, and a lone stable identifier. Each node keeps its children
 * in readonly fields and exposes them the same way: by slot index through GetSlot, to the
 * serializer in a fixed write/read order, and to a nested Builder. The Builder either edits a copy
 * of an existing node or assembles a new one through the SclEmit emitter. Validating constructors
 * throw ArgumentNullException before any field is set. Error constructors let each Factory make
 * placeholder nodes for text that failed to parse.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Node with three children in source order: a simple type, the `#` punctuator and an
    /// identifier.
    /// </summary>
    public class SclSimpleTypeId : SclSimpleType
    {
        new public const string NodeName = @"SimpleTypeId";
        /// <summary>
        /// Created on first read of the static Factory property and then reused for every later
        /// call.
        /// </summary>
        private static Factory223 factory;
                /// <summary>
                /// Key that ties serialized records to this node type; Serializer.Key returns it.
                /// </summary>
                const long uniqueKey = 637641173609868662L;

        public readonly SclSimpleType SympleType;
        public readonly SclPunctuator Numsign;
        public readonly SclIdent Id;
        /// <summary>
        /// Builds the name recursively from the inner type's name. For example, an inner type named
        /// "Outer" and an identifier with text "Inner" give "Outer#Inner".
        /// </summary>
        public override string GetName() { return SympleType.GetName() + "#" + Id.Text;}


        /// <summary>
        /// A constructor initializer cannot run statements, so the null check is folded into the
        /// first argument. MemberValidation either returns true, which passes sympleType through
        /// unchanged, or throws before the protected constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypeId(SclSimpleType sympleType, SclPunctuator numsign, SclIdent id)
            : this(MemberValidation(sympleType, numsign, id) ? sympleType : default, numsign, id, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclSimpleType sympleType, SclPunctuator numsign, SclIdent id)
        {
            // Checks the members in declaration order and reports only the first null. If both
            // numsign and id are null, the exception names "Numsign".
            var argName = sympleType is null ? "SympleType" : numsign is null ? "Numsign" : id is null ? "Id" : null;
            if (argName != null) throw new ArgumentNullException(argName, "SclSimpleTypeId must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without validation. The int argument only selects this overload,
        /// which lets the validating constructor and Serializer.CreateObject share it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeId(SclSimpleType sympleType, SclPunctuator numsign, SclIdent id, int __filler)
            : base(0)
        {
            SympleType = sympleType;
            Numsign = numsign;
            Id = id;
        }

        /// <summary>
        /// Same validation as the constructor above, but it also passes the source location to the
        /// base as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypeId(SclSimpleType sympleType, SclPunctuator numsign, SclIdent id, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sympleType, numsign, id) ? sympleType : default, numsign, id)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeId(ref LocationInfo locationInfo, SclSimpleType sympleType, SclPunctuator numsign, SclIdent id)
            : base(ref locationInfo, false)
        {
            SympleType = sympleType;
            Numsign = numsign;
            Id = id;
        }

        /// <summary>
        /// Forwards a caller-chosen error flag with the location and leaves all three children
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeId(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Builds an error node from raw text; Factory223.CreateErrorNode(Sequence) uses it, and
        /// the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypeId(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Builds an error node for a location; Factory223.CreateErrorNode(ref LocationInfo) uses
        /// it, and the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypeId(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeId(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SimpleTypeId;

        /// <summary>
        /// Slot indexes follow the field order 0 = SympleType, 1 = Numsign, 2 = Id. Any other index
        /// throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(SympleType);
                case 1: return slot.Fill(Numsign);
                case 2: return slot.Fill(Id);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;


        /// <summary>
        /// Returns the shared factory, which makes error nodes and Builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclSimpleTypeId, Builder> Factory => factory ?? (factory = new Factory223());

        /// <summary>
        /// A null argument keeps the current child, so Copy cannot clear a child. Numsign has no
        /// parameter and is always taken from this node. TrackCopy links the new node to this one
        /// through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimpleTypeId Copy(SclSimpleType sympleType = null, SclIdent id = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = SclEmit.Instance.CreateSimpleTypeId(sympleType ?? SympleType, Numsign, id ?? Id);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, this passes every child, including the punctuator, through the replacer
        /// context and rebuilds the node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateSimpleTypeId
                (
                    ctx.Apply(SympleType),
                    ctx.Apply(Numsign),
                    ctx.Apply(Id)
                );
        }

        /// <summary>
        /// Supplies the error-node and builder hooks for the generic Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory223 : Factory<SclSimpleTypeId, Builder>
        {
            protected override SclSimpleTypeId CreateErrorNode(ref LocationInfo location)
            {
                return new SclSimpleTypeId(ref location);
            }
            protected override SclSimpleTypeId CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSimpleTypeId(text);
            }
            public override Builder CreateBuilder(SclSimpleTypeId node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition, so
        /// composition can find it. The serializer picks it by Key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SclSimpleTypeId>
        {
            #region ISerializerDelegate

            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject. Swapping two writes would
            /// cast the wrong child on read and fail.
            /// </summary>
            protected override void WriteChildren(SclSimpleTypeId node, SerializerContext ctx)
            {
                ctx.Write(node.SympleType);
                ctx.Write(node.Numsign);
                ctx.Write(node.Id);
            }

            protected override SclSimpleTypeId CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so the reads run in the order the
                // children were written. This uses the non-validating constructor.
                return new SclSimpleTypeId((SclSimpleType)ctx.Read(), (SclPunctuator)ctx.Read(), (SclIdent)ctx.Read(), 0);
            }
            #endregion
        }

        /// <summary>
        /// Mutable editor for this node. Only SympleType and Id can be set; the punctuator comes
        /// from the origin or the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSimpleTypeId>
        {
            BaseBuilder.Member<SclSimpleType> sympleType;
            SclIdent id;
            /// <summary>
            /// With an origin, the builder starts from that node's children so that unchanged
            /// members carry over into the copy.
            /// </summary>
            public Builder(SclSimpleTypeId origin = null) : base(origin)
            {
                if (origin != null)
                {
                    sympleType.Value = origin.SympleType;
                    id = origin.Id;
                }
            }
            public override int TypeId { get { return SclConstants.SimpleTypeId; } }
            /// <summary>
            /// Assigning null throws at once, whether or not the builder has an origin.
            /// </summary>
            public SclSimpleType SympleType { get => sympleType.Value; set => sympleType.SetValue(value ?? throw new ArgumentNullException("value", "SympleType value can't be null."), this); }
            /// <summary>
            /// Returns a nested builder for the inner type. Its result is used for SympleType when
            /// this builder is built.
            /// </summary>
            public TBuilder GetSympleTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclSimpleType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclSimpleType, TNode, TBuilder>(factory, ref sympleType); }
            public void SetSympleTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclSimpleType
            { sympleType.SetBuilder(builder, this); }
            /// <summary>
            /// Exposes the sympleType member storage by reference, so a proxy can read or replace
            /// it in place.
            /// </summary>
            public MemberProxy<SclSimpleType> GetSympleTypeSlot() => BaseBuilder.CreateMemberProxy(this, b => ref b.sympleType);
            /// <summary>
            /// Null is rejected only when there is no origin. With an origin, a null id reaches
            /// Copy, where `id ?? Id` keeps the origin's identifier.
            /// </summary>
            public SclIdent Id { get => id; set { if (Origin is null && value is null) { throw new ArgumentNullException("value", "Id value can't be null."); } id = value; SetModified(); } }

            /// <summary>
            /// With an origin, Build makes an edited copy that keeps the original punctuator.
            /// Without one, the emitter creates a new node from the members and the builder's
            /// comments.
            /// </summary>
            protected override SclSimpleTypeId BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(sympleType.GetValue(), id, CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.SimpleTypeId(sympleType.GetValue(), id, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null member reported by the emitter into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }


    /// <summary>
    /// Node for a path followed by a dot and the `type` keyword, with three children in that order.
    /// </summary>
    public class SclSimpleTypePathType : SclSimpleType
    {
        new public const string NodeName = @"SimpleTypePathType";
        /// <summary>
        /// Lazily created and cached like the factory of the previous node.
        /// </summary>
        private static Factory224 factory;
                const long uniqueKey = 637641173609878653L;

        public readonly SclPath Path;
        public readonly SclPunctuator Dot;
        public readonly SclKeyword Type;
        /// <summary>
        /// Appends a fixed ".type" to the path's name and does not use the Dot or Type tokens. For
        /// example, the path name "a.b" gives "a.b.type".
        /// </summary>
        public override string GetName() { return Path.GetName() + ".type";}


        /// <summary>
        /// Validates all three members before delegating to the field-assigning constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypePathType(SclPath path, SclPunctuator dot, SclKeyword type)
            : this(MemberValidation(path, dot, type) ? path : default, dot, type, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPath path, SclPunctuator dot, SclKeyword type)
        {
            // Reports the first null in the order Path, Dot, Type.
            var argName = path is null ? "Path" : dot is null ? "Dot" : type is null ? "Type" : null;
            if (argName != null) throw new ArgumentNullException(argName, "SclSimpleTypePathType must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating overload, shared with Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypePathType(SclPath path, SclPunctuator dot, SclKeyword type, int __filler)
            : base(0)
        {
            Path = path;
            Dot = dot;
            Type = type;
        }

        /// <summary>
        /// Location-aware variant that runs the same validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypePathType(SclPath path, SclPunctuator dot, SclKeyword type, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(path, dot, type) ? path : default, dot, type)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypePathType(ref LocationInfo locationInfo, SclPath path, SclPunctuator dot, SclKeyword type)
            : base(ref locationInfo, false)
        {
            Path = path;
            Dot = dot;
            Type = type;
        }

        [ExcludeFromCodeCoverage]
        protected SclSimpleTypePathType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypePathType(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Creates the location-based error node that Factory224 returns; all children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypePathType(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypePathType(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SimpleTypePathType;

        /// <summary>
        /// Slots are 0 = Path, 1 = Dot, 2 = Type, matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Path);
                case 1: return slot.Fill(Dot);
                case 2: return slot.Fill(Type);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;


        [ExcludeFromCodeCoverage]
        public static Factory<SclSimpleTypePathType, Builder> Factory => factory ?? (factory = new Factory224());

        /// <summary>
        /// Only the path can be replaced. Dot and Type are always carried over from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimpleTypePathType Copy(SclPath path = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = SclEmit.Instance.CreateSimpleTypePathType(path ?? Path, Dot, Type);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes all three children, keyword and punctuator included, through the replacer
        /// context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateSimpleTypePathType
                (
                    ctx.Apply(Path),
                    ctx.Apply(Dot),
                    ctx.Apply(Type)
                );
        }

        [ExcludeFromCodeCoverage]
        private class Factory224 : Factory<SclSimpleTypePathType, Builder>
        {
            protected override SclSimpleTypePathType CreateErrorNode(ref LocationInfo location)
            {
                return new SclSimpleTypePathType(ref location);
            }
            protected override SclSimpleTypePathType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSimpleTypePathType(text);
            }
            public override Builder CreateBuilder(SclSimpleTypePathType node)
            {
                return new Builder(node);
            }
        }
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SclSimpleTypePathType>
        {
            #region ISerializerDelegate

            public override long Key => uniqueKey;

            /// <summary>
            /// Writes in slot order; CreateObject reads them back in the same order.
            /// </summary>
            protected override void WriteChildren(SclSimpleTypePathType node, SerializerContext ctx)
            {
                ctx.Write(node.Path);
                ctx.Write(node.Dot);
                ctx.Write(node.Type);
            }

            protected override SclSimpleTypePathType CreateObject(SerializerContext ctx)
            {
                // Reads Path, Dot and Type in the order they were written and skips validation.
                return new SclSimpleTypePathType((SclPath)ctx.Read(), (SclPunctuator)ctx.Read(), (SclKeyword)ctx.Read(), 0);
            }
            #endregion
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSimpleTypePathType>
        {
            /// <summary>
            /// Holds either a path value or a nested path builder.
            /// </summary>
            BaseBuilder.Member<SclPath> path;
            public Builder(SclSimpleTypePathType origin = null) : base(origin)
            {
                if (origin != null)
                {
                    path.Value = origin.Path;
                }
            }
            public override int TypeId { get { return SclConstants.SimpleTypePathType; } }
            /// <summary>
            /// Rejects null, with or without an origin.
            /// </summary>
            public SclPath Path { get => path.Value; set => path.SetValue(value ?? throw new ArgumentNullException("value", "Path value can't be null."), this); }
            public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclPath
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclPath, TNode, TBuilder>(factory, ref path); }
            /// <summary>
            /// Shortcut that uses the default path factory.
            /// </summary>
            public SclPath.Builder GetPathBuilder() => GetPathBuilder(SclPath.Factory);
            public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclPath
            { path.SetBuilder(builder, this); }
            public MemberProxy<SclPath> GetPathSlot() => BaseBuilder.CreateMemberProxy(this, b => ref b.path);

            /// <summary>
            /// A nested path builder, if one was set, is built and takes precedence over the stored
            /// path value. If the stored value is null too, Copy keeps the origin's path.
            /// </summary>
            protected override SclSimpleTypePathType BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(path.Builder?.Build() ?? path.Value, CopyTrackerToken);
                try
                {
                    // Without an origin, the emitter supplies the dot and keyword tokens, since
                    // only the path and comments are passed.
                    return SclEmit.Instance.SimpleTypePathType(path.Builder?.Build() ?? path.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }


    /// <summary>
    /// Node with a single child, a stable identifier.
    /// </summary>
    public class SclSimpleTypeStableId : SclSimpleType
    {
        new public const string NodeName = @"SimpleTypeStableId";
        private static Factory225 factory;
                /// <summary>
                /// Serialization key for this node type, returned by Serializer.Key.
                /// </summary>
                const long uniqueKey = 637641173609888658L;

        public readonly SclStableId StableId;
        /// <summary>
        /// The name is the stable identifier's own name, with nothing added.
        /// </summary>
        public override string GetName() { return StableId.GetName();}


        /// <summary>
        /// Validates the only member, then delegates to the non-validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypeStableId(SclStableId stableId)
            : this(MemberValidation(stableId) ? stableId : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclStableId stableId)
        {
            // With a single member, the only name this can report is "StableId".
            var argName = stableId is null ? "StableId" : null;
            if (argName != null) throw new ArgumentNullException(argName, "SclSimpleTypeStableId must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeStableId(SclStableId stableId, int __filler)
            : base(0)
        {
            StableId = stableId;
        }

        /// <summary>
        /// Location-aware variant with the same null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimpleTypeStableId(SclStableId stableId, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stableId) ? stableId : default)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeStableId(ref LocationInfo locationInfo, SclStableId stableId)
            : base(ref locationInfo, false)
        {
            StableId = stableId;
        }

        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeStableId(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypeStableId(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node for a location, used by Factory225; StableId stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimpleTypeStableId(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage]
        protected SclSimpleTypeStableId(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SimpleTypeStableId;

        /// <summary>
        /// Only index 0 is valid; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(StableId);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;


        [ExcludeFromCodeCoverage]
        public static Factory<SclSimpleTypeStableId, Builder> Factory => factory ?? (factory = new Factory225());

        /// <summary>
        /// A null argument keeps the current identifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimpleTypeStableId Copy(SclStableId stableId = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = SclEmit.Instance.CreateSimpleTypeStableId(stableId ?? StableId);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to the single child and emits a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateSimpleTypeStableId
                (
                    ctx.Apply(StableId)
                );
        }

        [ExcludeFromCodeCoverage]
        private class Factory225 : Factory<SclSimpleTypeStableId, Builder>
        {
            protected override SclSimpleTypeStableId CreateErrorNode(ref LocationInfo location)
            {
                return new SclSimpleTypeStableId(ref location);
            }
            protected override SclSimpleTypeStableId CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSimpleTypeStableId(text);
            }
            public override Builder CreateBuilder(SclSimpleTypeStableId node)
            {
                return new Builder(node);
            }
        }
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SclSimpleTypeStableId>
        {
            #region ISerializerDelegate

            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the only child; CreateObject reads it back.
            /// </summary>
            protected override void WriteChildren(SclSimpleTypeStableId node, SerializerContext ctx)
            {
                ctx.Write(node.StableId);
            }

            protected override SclSimpleTypeStableId CreateObject(SerializerContext ctx)
            {
                // Restores the node without validation through the int overload.
                return new SclSimpleTypeStableId((SclStableId)ctx.Read(), 0);
            }
            #endregion
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSimpleTypeStableId>
        {
            /// <summary>
            /// Holds either a stable-identifier value or a nested builder for one.
            /// </summary>
            BaseBuilder.Member<SclStableId> stableId;
            public Builder(SclSimpleTypeStableId origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin so that an unedited Build reproduces it.
                    stableId.Value = origin.StableId;
                }
            }
            public override int TypeId { get { return SclConstants.SimpleTypeStableId; } }
            /// <summary>
            /// Assigning null throws regardless of origin.
            /// </summary>
            public SclStableId StableId { get => stableId.Value; set => stableId.SetValue(value ?? throw new ArgumentNullException("value", "StableId value can't be null."), this); }
            public TBuilder GetStableIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclStableId
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclStableId, TNode, TBuilder>(factory, ref stableId); }
            /// <summary>
            /// Uses the default factory of SclStableId to make the nested builder.
            /// </summary>
            public SclStableId.Builder GetStableIdBuilder() => GetStableIdBuilder(SclStableId.Factory);
            public void SetStableIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclStableId
            { stableId.SetBuilder(builder, this); }
            public MemberProxy<SclStableId> GetStableIdSlot() => BaseBuilder.CreateMemberProxy(this, b => ref b.stableId);

            /// <summary>
            /// A nested builder's result wins over the stored value. With an origin, a null result
            /// still falls back to the origin's identifier inside Copy.
            /// </summary>
            protected override SclSimpleTypeStableId BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(stableId.Builder?.Build() ?? stableId.Value, CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.SimpleTypeStableId(stableId.Builder?.Build() ?? stableId.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Rewraps a null-member failure from the emitter as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
