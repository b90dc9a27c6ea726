/*
 * Represents an index attribute node with two children: a tablespace keyword and a choice between
 * a keyword and a name. Internal constructors validate both children inside their initializers,
 * while the serializer and error-node paths bypass that check. GetSlot exposes the keyword at
 * index 0 and delegates index 1 to the choice. Copy keeps the keyword and lets a caller replace
 * the choice, while Replace runs the replacer over both children and rebuilds the node through the
 * emitter. The builder keeps a working choice plus an optional, lazily created choice builder. At
 * build time the choice builder's result, when one exists, takes precedence over the stored value.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Derived class: OraIndexAttributeTablespace
    /// </summary>
    #nullable disable
    public class OraIndexAttributeTablespace : OraIndexAttribute
    { // Node
        /// <summary>
        /// Slot 0; the serializer writes it first.
        /// </summary>
        public readonly SqlKeyword Tablespace;
        /// <summary>
        /// Slot 1: a choice between a keyword and a name. Validation and the builder setter test
        /// its Value rather than the choice itself.
        /// </summary>
        public readonly Choice<SqlKeyword, SqlName> TablespaceNameOrDefault;

        public const string NodeName = "IndexAttributeTablespace";

        private static NodeFactory? factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778353943L;

        /// <summary>
        /// Runs MemberValidation on both children before chaining to the storing constructor; when
        /// validation returns, the conditional always passes tablespace through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeTablespace(
            SqlKeyword tablespace,
            Choice<SqlKeyword, SqlName> tablespaceNameOrDefault) : this(MemberValidation(tablespace, tablespaceNameOrDefault) ? tablespace : default!, tablespaceNameOrDefault, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword tablespace,
            Choice<SqlKeyword, SqlName> tablespaceNameOrDefault)
        {
            // Checks run in order, so only the first null member is reported. With both missing,
            // the exception names "Tablespace"; with only the choice's Value null, it names
            // "TablespaceNameOrDefault".
            string? empty
                = tablespace == null ? "Tablespace"
                : tablespaceNameOrDefault.Value == null ? "TablespaceNameOrDefault"
                : null;

            if (empty != null)
            {
                throw new ArgumentNullException(empty, $"{nameof(OraIndexAttributeTablespace)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked storing constructor used by the serializer. The int only keeps its signature
        /// apart from the internal two-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeTablespace(
            SqlKeyword tablespace,
            Choice<SqlKeyword, SqlName> tablespaceNameOrDefault,
            int __filler) : base(0)
        {
            Tablespace = tablespace;
            TablespaceNameOrDefault = tablespaceNameOrDefault;
        }

        /// <summary>
        /// Validating variant that also keeps the source location and passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeTablespace(
            SqlKeyword tablespace,
            Choice<SqlKeyword, SqlName> tablespaceNameOrDefault,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tablespace, tablespaceNameOrDefault) ? tablespace : default!, tablespaceNameOrDefault)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeTablespace(
            ref LocationInfo locationInfo,
            SqlKeyword tablespace,
            Choice<SqlKeyword, SqlName> tablespaceNameOrDefault) : base(ref locationInfo, false)
        {
            Tablespace = tablespace;
            TablespaceNameOrDefault = tablespaceNameOrDefault;
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeTablespace(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraIndexAttributeTablespace(
            Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor reached through NodeFactory: isError is true and both children
        /// stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIndexAttributeTablespace(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexAttributeTablespace(
            PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.IndexAttributeTablespace;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
                int index,
                ref Slot slot)
        {
            if (index == 0) return slot.Fill(Tablespace);
            // The choice fills index 1 itself, so the slot reflects whichever alternative it
            // holds. Indexes other than 0 and 1 throw.
            if (index == 1) return TablespaceNameOrDefault.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

// factory method regarding this node
        [ExcludeFromCodeCoverage]
        public static Factory<OraIndexAttributeTablespace, Builder> Factory
        {
            // Created lazily on first access and cached in the static field.
            get { return factory ??= new NodeFactory(); }
        }

        [ExcludeFromCodeCoverage]
        public OraIndexAttributeTablespace Copy(
            Choice<SqlKeyword, SqlName> tablespaceNameOrDefault = default,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A choice whose Kind is 0 counts as not supplied and keeps this node's choice; any
            // other choice replaces it. Tablespace is always carried over unchanged.
            var result = OraEmit.Instance
                .CreateIndexAttributeTablespace(
                    Tablespace,
                    tablespaceNameOrDefault.Kind == 0 ? this.TablespaceNameOrDefault : tablespaceNameOrDefault);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
        {
            // Applies the replacer to the keyword and, through the two-type overload, to the
            // choice, then emits a new node from both results.
            return OraEmit.Instance
                .CreateIndexAttributeTablespace(
                    ctx.Apply(Tablespace),
                    ctx.Apply<SqlKeyword, SqlName>(TablespaceNameOrDefault));
        }

// factory class
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIndexAttributeTablespace, Builder>
        {// create for NodeFactory
            protected override OraIndexAttributeTablespace CreateErrorNode(ref LocationInfo location)
            {
                return new OraIndexAttributeTablespace(ref location);
            }

            protected override OraIndexAttributeTablespace CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIndexAttributeTablespace(text);
            }

            public override Builder CreateBuilder(OraIndexAttributeTablespace node)
            {
                return new Builder(node);
            }
        }

// serializer for node
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraIndexAttributeTablespace>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                    OraIndexAttributeTablespace node,
                    SerializerContext ctx)
            {
                // Writes the keyword and then lets the choice serialize itself; CreateObject reads
                // them back in this same order.
                ctx.Write(node.Tablespace);
                node.TablespaceNameOrDefault.Serialize(ctx);
            }

            protected override OraIndexAttributeTablespace CreateObject(
                    SerializerContext ctx)
            {
                // Reads the keyword, then the choice, and uses the filler constructor, so neither
                // value is validated on this path.
                return new OraIndexAttributeTablespace((SqlKeyword)ctx.Read(), Choice<SqlKeyword, SqlName>.Read(ctx), 0);
            }
        }

// builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIndexAttributeTablespace>
        {
            /// <summary>
            /// Working choice, copied from the origin when one is given.
            /// </summary>
            private Choice<SqlKeyword, SqlName> tablespaceNameOrDefault;
            /// <summary>
            /// Created on first use of TablespaceNameOrDefaultBuilder and cleared whenever the
            /// choice is assigned directly.
            /// </summary>
            private ChoiceBuilder<SqlKeyword, SqlName>? tablespaceNameOrDefaultBuilder;

            public Builder(OraIndexAttributeTablespace? origin = null) : base(origin)
            {
                if (origin != null) {
                    tablespaceNameOrDefault = origin.TablespaceNameOrDefault;
                }
            }

            public override int TypeId => OraConstants.IndexAttributeTablespace;

            public ChoiceBuilder<SqlKeyword, SqlName> TablespaceNameOrDefaultBuilder
            {
                // The sub-builder is seeded from the current working choice. Edits made through it
                // only take effect when BuildImpl builds it.
                get { return tablespaceNameOrDefaultBuilder ??= CreateChoiceBuilder<SqlKeyword, SqlName>(tablespaceNameOrDefault); }
            }

            public Choice<SqlKeyword, SqlName> TablespaceNameOrDefault
            {
                get { return tablespaceNameOrDefault; }
                set {
                    // A choice with a null Value is refused only when there is no origin; with an
                    // origin it is accepted.
                    if (Origin == null && value.Value == null) {
                        throw new ArgumentNullException(nameof(value), "TablespaceNameOrDefault value can't be null.");
                    }

                    tablespaceNameOrDefault = value;
                    SetModified();
                    // Dropping the sub-builder stops a stale one from overriding the value just
                    // assigned when BuildImpl runs. The next access to
                    // TablespaceNameOrDefaultBuilder reseeds it from the new value.
                    tablespaceNameOrDefaultBuilder = null;
                }
            }

            protected override OraIndexAttributeTablespace BuildImpl()
            {
                if (Origin != null) {
                OraIndexAttributeTablespace origin = Origin;
                Choice<SqlKeyword, SqlName> useValue;

                // The sub-builder's result takes precedence over the stored choice and is also
                // written back to the field, so a later read of TablespaceNameOrDefault sees it.
                if (tablespaceNameOrDefaultBuilder != null) {
                useValue = tablespaceNameOrDefault = tablespaceNameOrDefaultBuilder.Build();
                }
                else {
                useValue = tablespaceNameOrDefault;}
                // Copy keeps the origin's Tablespace keyword, and a useValue with Kind 0 keeps the
                // origin's choice as well.
                return origin.Copy(
                        useValue,
                        CopyTrackerToken);
                }

                try
                {
                    Choice<SqlKeyword, SqlName> useValue1;

                    // Same precedence as the origin path: the sub-builder's result, if there is
                    // one, replaces the stored choice.
                    if (tablespaceNameOrDefaultBuilder != null) {
                    useValue1 = tablespaceNameOrDefault = tablespaceNameOrDefaultBuilder.Build();
                    }
                    else {
                    useValue1 = tablespaceNameOrDefault;}
                    // Only the choice and the comments are passed to the emitter. An
                    // ArgumentNullException from it is rethrown as the builder's missing-member
                    // exception.
                    return OraEmit.Instance
                        .IndexAttributeTablespace(
                            useValue1,
                            Comments);
                } catch (ArgumentNullException ane) {
                    throw GetMissingMemberException(ane);
                }
            }
        }

    }
}
