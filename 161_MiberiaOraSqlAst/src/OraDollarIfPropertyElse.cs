/*
 * Models the else branch of the conditional property clause as a two-child tree node: the
 * DollarElse keyword and a sequence of property clauses. The internal constructors null-check both
 * children before delegating to protected constructors that only assign fields, while the other
 * constructors create error nodes with no children. GetSlot, Serializer.WriteChildren and
 * Serializer.CreateObject share the same child order. Copy and Replace rebuild through
 * OraEmit.Instance, and the nested Builder edits only the property sequence.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraDollarIfPropertyElse : OraCompound
    {
        public readonly OraKeyword DollarElse;
        public readonly Zenletia.Common.AST.Sequence<IOraPropertyClause> Properties;
        public const string NodeName = "DollarIfPropertyElse";
        /// <summary>
        /// Cached factory instance, filled on the first read of Factory.
        /// </summary>
        private static OraDollarIfPropertyElse.NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type to the serialization
        /// framework.
        /// </summary>
        private const long uniqueKey = 639276723778435743;

        /// <summary>
        /// MemberValidation throws or returns true, so dollarElse passes through unchanged; the
        /// trailing 0 picks the non-validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDollarIfPropertyElse(OraKeyword dollarElse, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties)
          : this(OraDollarIfPropertyElse.MemberValidation(dollarElse, properties) ? dollarElse : null, properties, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword dollarElse, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties)
        {
            // Only the first null is reported, checked in member order: a null dollarElse is named
            // even if properties is also null.
            string paramName = dollarElse == null ? "DollarElse" : (properties == null ? "Properties" : null);
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraDollarIfPropertyElse must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without checks; Serializer.CreateObject calls it directly, so deserialized nodes
        /// skip validation. __filler only makes the signature distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDollarIfPropertyElse(OraKeyword dollarElse, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties, int __filler)
          : base(0)
        {
            this.DollarElse = dollarElse;
            this.Properties = properties;
        }

        /// <summary>
        /// Validates like the location-free constructor and also records the node's source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDollarIfPropertyElse(OraKeyword dollarElse, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties, ref LocationInfo locationInfo)
          : this(ref locationInfo, OraDollarIfPropertyElse.MemberValidation(dollarElse, properties) ? dollarElse : null, properties)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDollarIfPropertyElse(ref LocationInfo locationInfo, OraKeyword dollarElse, Zenletia.Common.AST.Sequence<IOraPropertyClause> properties)
          : base(ref locationInfo, false)
        {
            this.DollarElse = dollarElse;
            this.Properties = properties;
        }

        /// <summary>
        /// Children stay unset; isError is forwarded to the base to mark the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDollarIfPropertyElse(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text atoms with both child fields left at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDollarIfPropertyElse(Zenletia.Common.AST.Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; passes isError = true, so no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDollarIfPropertyElse(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDollarIfPropertyElse(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.DollarIfPropertyElse;
            }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the property sequence, which fills the slot itself; any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Zenletia.Common.AST.Atom)this.DollarElse);
                case 1:
                    return this.Properties.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraDollarIfPropertyElse, OraDollarIfPropertyElse.Builder> Factory
        {
            get
            {
                if (OraDollarIfPropertyElse.factory == null)
                    OraDollarIfPropertyElse.factory = new OraDollarIfPropertyElse.NodeFactory();
                return OraDollarIfPropertyElse.factory;
            }
        }

        /// <summary>
        /// DollarElse is always reused from this node; a null properties argument keeps the current
        /// sequence. TrackCopy links the copy to this node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDollarIfPropertyElse Copy(Zenletia.Common.AST.Sequence<IOraPropertyClause> properties = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraDollarIfPropertyElse node = OraEmit.Instance.CreateDollarIfPropertyElse(this.DollarElse, properties ?? this.Properties);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to both children, so the keyword can be swapped as
            // well, unlike in Copy.
            return OraEmit.Instance.CreateDollarIfPropertyElse(ctx.Apply<OraKeyword>(this.DollarElse), ctx.Apply<IOraPropertyClause>(this.Properties));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDollarIfPropertyElse, OraDollarIfPropertyElse.Builder>
        {
            protected override OraDollarIfPropertyElse CreateErrorNode(ref LocationInfo location)
            {
                return new OraDollarIfPropertyElse(ref location);
            }

            protected override OraDollarIfPropertyElse CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new OraDollarIfPropertyElse(text);
            }

            public override OraDollarIfPropertyElse.Builder CreateBuilder(OraDollarIfPropertyElse node)
            {
                return new OraDollarIfPropertyElse.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof (ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraDollarIfPropertyElse>
        {
            public override long Key
            {
                get
                {
                    return OraDollarIfPropertyElse.uniqueKey;
                }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraDollarIfPropertyElse node, SerializerContext ctx)
            {
                ctx.Write(node.DollarElse);
                node.Properties.Serialize(ctx);
            }

            protected override OraDollarIfPropertyElse CreateObject(SerializerContext ctx)
            {
                // Reads the keyword and then the sequence; passing 0 bypasses MemberValidation.
                return new OraDollarIfPropertyElse((OraKeyword) ctx.Read(), Zenletia.Common.AST.Sequence<IOraPropertyClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraDollarIfPropertyElse>
        {
            /// <summary>
            /// Seeded from the origin in the constructor; BuildImpl uses it only when no sequence
            /// builder exists.
            /// </summary>
            private Zenletia.Common.AST.Sequence<IOraPropertyClause> properties;
            private SequenceBuilder<IOraPropertyClause> propertiesBuilder;

            /// <summary>
            /// The keyword is not stored here; with an origin it returns through Origin.Copy, and
            /// without one the emit call in BuildImpl receives no keyword.
            /// </summary>
            public Builder(OraDollarIfPropertyElse origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                this.properties = origin.Properties;
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.DollarIfPropertyElse;
                }
            }

            public SequenceBuilder<IOraPropertyClause> PropertiesBuilder
            {
                get
                {
                    // The first access creates a sequence builder from the current properties;
                    // later accesses return the same instance.
                    return this.propertiesBuilder ?? (this.propertiesBuilder = this.CreateSequenceBuilder<IOraPropertyClause>(this.properties));
                }
            }

            public Zenletia.Common.AST.Sequence<IOraPropertyClause> Properties
            {
                get
                {
                    return this.properties;
                }
                set
                {
                    // A new sequence drops any pending sequence builder, so BuildImpl uses this
                    // value.
                    this.properties = value;
                    this.SetModified();
                    this.propertiesBuilder = null;
                }
            }

            /// <summary>
            /// A pending sequence builder wins over the stored sequence. With an origin, Copy keeps
            /// its DollarElse keyword, and a null sequence leaves the origin's Properties in place.
            /// </summary>
            protected override OraDollarIfPropertyElse BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.propertiesBuilder?.Build() ?? this.properties, this.CopyTrackerToken);
                // Without an origin, a null argument from the emit call surfaces as the builder's
                // missing-member exception.
                try
                {
                    return OraEmit.Instance.DollarIfPropertyElse(this.propertiesBuilder?.Build() ?? this.properties, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
