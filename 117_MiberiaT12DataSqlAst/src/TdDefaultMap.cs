/*
 * Represents a parsed default-map option as an immutable syntax node made of four required tokens
 * (Default, Map, Equal, Name) and an optional override-on-error clause. Public callers create and
 * change nodes only through the nested Builder, or through Copy and Replace, all of which go
 * through TdEmit.Instance. The internal constructors check that no required member is null and
 * then chain to protected constructors that only assign the fields. The serializer rebuilds nodes
 * with the unchecked constructor. GetSlot, SlotCount, WriteChildren and CreateObject must all list
 * the children in the same order.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdDefaultMap : TdOption
    {
        public readonly SqlKeyword Default;

        public readonly SqlKeyword Map;

        public readonly SqlOperator Equal;

        public readonly SqlExpr Name;

        /// <summary>
        /// This is the only member that may be absent: MemberValidation never checks it, and the
        /// Builder lets it be set to null.
        /// </summary>
        public readonly Option<TdOverrideOnError> OverrideOnError;

        public const string NodeName = "DefaultMap";

        /// <summary>
        /// Filled on the first read of Factory and reused for every later read.
        /// </summary>
        private static NodeFactory factory;

        private const long uniqueKey = 639276723624184173L;

        /// <summary>
        /// The check runs inside the constructor initializer because no statement can run before
        /// chaining. If it throws, no fields are assigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal TdDefaultMap(SqlKeyword @default, SqlKeyword map, SqlOperator equal, SqlExpr name, Option<TdOverrideOnError> overrideOnError)
            : this(MemberValidation(@default, map, equal, name) ? @default : null, map, equal, name, overrideOnError, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(SqlKeyword @default, SqlKeyword map, SqlOperator equal, SqlExpr name)
        {
            // Only the first null in declaration order is reported. For example, if both map and
            // name are null, the exception names "Map".
            string missing = @default == null ? "Default" : map == null ? "Map" : equal == null ? "Equal" : name == null ? "Name" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdDefaultMap must not contain null members.");
            }
            // Returning true makes the caller's ternary pass @default through unchanged, so the
            // null branch is never taken.
            return true;
        }

        /// <summary>
        /// Assigns the fields without any null check. The int parameter only tells this overload
        /// apart from the validating one. CreateObject uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected TdDefaultMap(SqlKeyword @default, SqlKeyword map, SqlOperator equal, SqlExpr name, Option<TdOverrideOnError> overrideOnError, int __filler) : base(0)
        {
            Default = @default;
            Map = map;
            Equal = equal;
            Name = name;
            OverrideOnError = overrideOnError;
        }

        /// <summary>
        /// Same check as the constructor above, but also records the source location for the node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal TdDefaultMap(SqlKeyword @default, SqlKeyword map, SqlOperator equal, SqlExpr name, Option<TdOverrideOnError> overrideOnError, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@default, map, equal, name) ? @default : null, map, equal, name, overrideOnError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected TdDefaultMap(ref LocationInfo locationInfo, SqlKeyword @default, SqlKeyword map, SqlOperator equal, SqlExpr name, Option<TdOverrideOnError> overrideOnError) : base(ref locationInfo, false)
        {
            Default = @default;
            Map = map;
            Equal = equal;
            Name = name;
            OverrideOnError = overrideOnError;
        }

        /// <summary>
        /// Creates a node with a location and an explicit error flag, and leaves every member field
        /// unset.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected TdDefaultMap(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from raw text. None of the member fields are assigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal TdDefaultMap(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error by passing true, and leaves all members null. NodeFactory
        /// uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal TdDefaultMap(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected TdDefaultMap(PlainAtom node) : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get
            {
                return TdConstants.DefaultMap;
            }
        }

        /// <summary>
        /// Index order 0 to 4 is Default, Map, Equal, Name, OverrideOnError. It must stay in step
        /// with SlotCount and with the serializer's write order. Any other index throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Default);
                case 1:
                    return slot.Fill(Map);
                case 2:
                    return slot.Fill(Equal);
                case 3:
                    return slot.Fill(Name);
                case 4:
                    // The Option fills the slot itself, so an absent clause still takes slot 4.
                    return OverrideOnError.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<TdDefaultMap, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The three keyword tokens always come from this node. A null name keeps the current Name.
        /// A null overrideOnError keeps the current option, while an explicitly passed empty Option
        /// clears it, because the nullable wrapper then has a value.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public TdDefaultMap Copy(SqlExpr name = null, Option<TdOverrideOnError>? overrideOnError = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdDefaultMap copy = TdEmit.Instance.CreateDefaultMap(Default, Map, Equal, name ?? Name, overrideOnError.HasValue ? overrideOnError.Value : OverrideOnError);
            // Links the new node to this one through the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the context over each child and rebuilds the node from the results, including
            // the optional clause.
            return TdEmit.Instance.CreateDefaultMap(ctx.Apply<SqlKeyword>(Default), ctx.Apply<SqlKeyword>(Map), ctx.Apply<SqlOperator>(Equal), ctx.Apply<SqlExpr>(Name), ctx.Apply<TdOverrideOnError>(OverrideOnError));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Factory<TdDefaultMap, Builder>
        {
            protected override TdDefaultMap CreateErrorNode(ref LocationInfo location)
            {
                return new TdDefaultMap(ref location);
            }

            protected override TdDefaultMap CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDefaultMap(text);
            }

            public override Builder CreateBuilder(TdDefaultMap node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDefaultMap>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdDefaultMap node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write<SqlKeyword>(node.Default);
                ctx.Write<SqlKeyword>(node.Map);
                ctx.Write<SqlOperator>(node.Equal);
                ctx.Write<SqlExpr>(node.Name);
                node.OverrideOnError.Serialize(ctx);
            }

            protected override TdDefaultMap CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so each ctx.Read() takes the next child in
                // the order WriteChildren wrote it. The unchecked constructor is used, so a null
                // read is not rejected here.
                return new TdDefaultMap((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), Option<TdOverrideOnError>.Read(ctx), 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<TdDefaultMap>
        {
            /// <summary>
            /// Only Name and OverrideOnError are editable. When editing, the keyword tokens come
            /// from origin. When building from scratch, they are not supplied here. The origin
            /// values are assigned to Value directly rather than through the property setters.
            /// </summary>
            public Builder(TdDefaultMap origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if (origin.OverrideOnError.HasValue) this.overrideOnError.Value = origin.OverrideOnError.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.DefaultMap;
                }
            }

            Member<SqlExpr> name;

            /// <summary>
            /// Rejects null before storing, because Name is required on the node.
            /// </summary>
            public SqlExpr Name { get => this.name.Value; set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(
                   this, candidate => ref candidate.name
                );
            }

            Member<TdOverrideOnError> overrideOnError;

            /// <summary>
            /// Accepts null, which leaves the optional clause absent.
            /// </summary>
            public TdOverrideOnError OverrideOnError { get => this.overrideOnError.Value; set => this.overrideOnError.SetValue(value, this); }

            public TBuilder GetOverrideOnErrorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : TdOverrideOnError where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.overrideOnError);
            }

            public void SetOverrideOnErrorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOverrideOnError
            {
                this.overrideOnError.SetBuilder(builder, this);
            }

            public MemberProxy<TdOverrideOnError> GetOverrideOnErrorSlot()
            {
                return BaseBuilder.CreateMemberProxy(
                   this, candidate => ref candidate.overrideOnError
                );
            }

            protected override TdDefaultMap BuildImpl()
            {
                // When editing an existing node, the build goes through Copy. Unset members fall
                // back to the origin's values there, for Name through its null-coalescing.
                if (Origin != null) return Origin.Copy(this.name.GetValue(), this.overrideOnError.GetValue(), CopyTrackerToken);
                try
                {
                    // Only the editable members and any comments are passed in. A null required
                    // member surfaces as ArgumentNullException.
                    return TdEmit.Instance.DefaultMap(this.name.GetValue(), this.overrideOnError.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the null-argument failure into the base builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}
