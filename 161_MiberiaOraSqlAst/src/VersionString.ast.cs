/*
 * Defines a syntax node with one child, a Version slot holding an SQL expression, and the code to
 * create, copy, rewrite, serialize and build it step by step. The validating constructors run
 * MemberValidation and then chain to protected constructors that store the child. The error-node
 * constructors leave Version null and set the node's error flag. Version is readonly, so Copy and
 * Replace do not change a node; they make new ones through OraEmit.Instance. The nested Builder
 * keeps a pending Version, and BuildImpl either copies its origin node or creates a new node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>OraVersionString = SqlExpr</summary>
    public class OraVersionString : OraCompound, IOraVersionOption, ISqlCompound
    {
        /// <summary>
        /// This is the only child of the node. It stays null on error nodes built from a location
        /// or from raw text.
        /// </summary>
        public readonly AnsiSql.AST.SqlExpr Version;
        public const string NodeName = "VersionString";
        private static NodeFactory factory;
        /// <summary>
        /// This value is returned as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778582555L;

        /// <summary>
        /// MemberValidation throws before anything is stored, so a null version never reaches the
        /// protected constructor. The conditional lets the check run inside the this(...) chain,
        /// and it is always true when reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraVersionString(AnsiSql.AST.SqlExpr version) : this(MemberValidation(version) ? version : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(AnsiSql.AST.SqlExpr version)
        {
            // There is only one member, so the exception names "Version" whenever it is null.
            string missing = version is null ? "Version" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraVersionString must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only makes this signature differ from the validating one. This
        /// constructor stores version without checking it, and Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraVersionString(AnsiSql.AST.SqlExpr version, int __filler) : base(0)
        {
            Version = version;
        }

        /// <summary>
        /// This runs the same validation as the first constructor, but keeps the source location
        /// and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraVersionString(AnsiSql.AST.SqlExpr version, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(version) ? version : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraVersionString(ref LocationInfo locationInfo, AnsiSql.AST.SqlExpr version) : base(ref locationInfo, false)
        {
            Version = version;
        }

        /// <summary>
        /// This constructor and the ones below leave Version unset, so any code that reads Version
        /// must allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraVersionString(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraVersionString(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraVersionString(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraVersionString(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.VersionString;

        /// <summary>
        /// Slot 0 is the only valid index, matching SlotCount of 1. Version is passed in as a
        /// compound child, and any other index, such as 1, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Version);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<OraVersionString, OraVersionString.Builder> Factory
                                                                => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passing null for version keeps the current Version. Copy() with no arguments rebuilds
        /// the same child, and Copy(expr) swaps in expr. TrackCopy receives the new node and the
        /// optional token source before the node is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraVersionString Copy(AnsiSql.AST.SqlExpr version = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraVersionString copy = OraEmit.Instance.CreateVersionString(version ?? Version);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The node is rebuilt from whatever ctx.Apply returns for the child, so a replacement
            // inside Version produces a new parent and leaves this one unchanged.
            return OraEmit.Instance.CreateVersionString(ctx.Apply<AnsiSql.AST.SqlExpr>(Version));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraVersionString, OraVersionString.Builder>
        {
            protected override OraVersionString CreateErrorNode(ref LocationInfo location)
            {
                return new OraVersionString(ref location);
            }

            protected override OraVersionString CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraVersionString(text);
            }

            public override OraVersionString.Builder CreateBuilder(OraVersionString node)
            {
                return new OraVersionString.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraVersionString>
        {
            public override long Key => OraVersionString.uniqueKey;

            protected override void WriteChildren(OraVersionString node, SerializerContext ctx)
            {
                // This writes the single child, and CreateObject reads it back with one ctx.Read
                // call.
                ctx.Write<AnsiSql.AST.SqlExpr>(node.Version);
            }

            protected override OraVersionString CreateObject(SerializerContext ctx)
            {
                // This calls the non-validating constructor, so MemberValidation does not run here
                // and the node carries no location information.
                return new OraVersionString((AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraVersionString>
        {
            /// <summary>
            /// This holds the pending Version, either as a value or as a nested builder, through
            /// the BaseBuilder.Member helpers used below.
            /// </summary>
            private BaseBuilder.Member<AnsiSql.AST.SqlExpr> version;

            /// <summary>
            /// When an origin is given, the pending Version is seeded from it, so a builder left
            /// unchanged rebuilds the same child.
            /// </summary>
            public Builder(OraVersionString origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    version.Value = origin.Version;
                }
            }

            public override int TypeId => OraConstants.VersionString;

            public AnsiSql.AST.SqlExpr Version
            {
                get => version.Value;
                // Null is rejected here even when an origin exists. To keep the origin's value,
                // leave this property unset.
                set => version.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Version value can't be null."), this);
            }

            public TBuilder GetVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so the shared GetBuilder helper can update
                // this builder's own field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref version);
            }

            public void SetVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlExpr
            {
                version.SetBuilder((IAstBuilder<AnsiSql.AST.SqlExpr>)builder, this);
            }

            public MemberProxy<AnsiSql.AST.SqlExpr> GetVersionSlot()
            {
                // The proxy reaches the member through a lambda that returns a ref, so writes
                // through the proxy go into this builder's field and not into a copy.
                return BaseBuilder.CreateMemberProxy<OraVersionString.Builder, AnsiSql.AST.SqlExpr>(this, builder => ref builder.version);
            }

            protected override OraVersionString BuildImpl()
            {
                // With an origin, the build goes through Copy, and a null from version.GetValue()
                // falls back to the origin's Version.
                if (Origin is not null)
                {
                    return Origin.Copy(version.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter creates the node. An ArgumentNullException
                    // for a missing Version is rethrown as the builder's missing-member exception.
                    return OraEmit.Instance.VersionString(version.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
