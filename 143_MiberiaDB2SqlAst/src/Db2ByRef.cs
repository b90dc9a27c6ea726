/*
 * Models a two-keyword syntax-tree node, a BY keyword followed by a REF keyword, that can also
 * stand as an error node built from a location or raw text. The internal constructors reject null
 * keywords, and the protected ones store what they receive. Slots, Copy, Replace and serialization
 * all use the By-then-Ref order. The nested Builder has no members: it copies its origin, or
 * creates a node through Db2Emit from its comments alone.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Represents a Db2ByRef node of a Abstract Syntax Tree (AST).
    /// </summary>
    public class Db2ByRef : Db2Compound
    {
        /// <summary>
        /// The by node.
        /// </summary>
        public readonly SqlKeyword By;

        /// <summary>
        /// The ref node.
        /// </summary>
        public readonly SqlKeyword Ref;

        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "ByRef";

        /// <summary>
        /// Validation runs in the argument list, ahead of the chained constructor. It returns true
        /// or throws, so by is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ByRef(SqlKeyword by, SqlKeyword @ref) : this(MemberValidation(by, @ref) ? by : null, @ref, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword by, SqlKeyword @ref)
        {
            // The first null is named: with both keywords null, the message names "By".
            string message = by == null ? "By" : @ref == null ? "Ref" : null;
            if (message != null) throw new System.ArgumentNullException(message, "Db2ByRef must not contain null members.");
            return true;
        }

        /// <summary>
        /// The ignored int sets apart a non-validating overload, which the serializer calls with
        /// values it has just read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ByRef(SqlKeyword by, SqlKeyword @ref, int __filler) : base(0)
        {
            this.By = by;
            this.Ref = @ref;
        }

        [ExcludeFromCodeCoverage]
        internal Db2ByRef(SqlKeyword by, SqlKeyword @ref, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(by, @ref) ? by : null, @ref)
        {
        }

        /// <summary>
        /// A node with real children is built with the error flag false. The location-only and text
        /// constructors produce error nodes with both keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ByRef(ref LocationInfo locationInfo, SqlKeyword by, SqlKeyword @ref) : base(ref locationInfo, false)
        {
            this.By = by;
            this.Ref = @ref;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ByRef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2ByRef(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2ByRef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2ByRef(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ByRef;

        /// <summary>
        /// Index 0 is By and 1 is Ref, and anything else throws. This switch and SlotCount must
        /// change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.By),
            1 => slot.Fill(this.Ref),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Supplies error nodes for a location or text, and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ByRef, Db2ByRef.Builder>
        {
            protected override Db2ByRef CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ByRef(ref location);
            }

            protected override Db2ByRef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ByRef(text);
            }

            public override Db2ByRef.Builder CreateBuilder(Db2ByRef node)
            {
                return new Db2ByRef.Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Built on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ByRef, Db2ByRef.Builder> Factory => 
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// With no child overrides, a copy always repeats this node's By and Ref keywords, tracked
        /// through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ByRef Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2ByRef copy;
            copy = Db2Emit.Instance.CreateByRef(this.By, this.Ref);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword goes through the replacer context in slot order before the node is
            // rebuilt.
            return Db2Emit.Instance.CreateByRef(ctx.Apply(this.By), ctx.Apply(this.Ref));
        }

        private const long uniqueKey = 639276723740313382L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ByRef>
        {
            public override long Key => Db2ByRef.uniqueKey;
            /// <summary>
            /// By is written before Ref, and CreateObject reads them back in that order.
            /// </summary>
            protected override void WriteChildren(Db2ByRef node, SerializerContext ctx)
            {
                ctx.Write(node.By);
                ctx.Write(node.Ref);
            }

            protected override Db2ByRef CreateObject(SerializerContext ctx)
            {
                return new Db2ByRef((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ByRef>
        {

            public Builder(Db2ByRef origin = null) : base(origin)
            {
            }

            public override int TypeId => Db2Constants.ByRef;

            /// <summary>
            /// An origin is copied with tracking. Otherwise Db2Emit creates the node from the
            /// builder's comments, and a null-argument failure is rethrown as a missing-member
            /// exception.
            /// </summary>
            protected override Db2ByRef BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.ByRef(this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
