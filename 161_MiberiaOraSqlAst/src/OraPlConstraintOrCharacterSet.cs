/*
 * Defines an immutable syntax-tree node whose single child is a choice between a PL constraint and
 * an ANSI SQL character set. Nodes come from the validating constructors, from the error
 * constructors used by the factory, from the serializer, or from a Builder. The Builder edits an
 * existing node through Copy or creates a new one through OraEmit. Generic tree walkers see the
 * child as slot 0. Replace and Copy never mutate a node; both create a new one through
 * OraEmit.Instance.
 */
#pragma warning disable format
using System;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
#pragma warning restore format
namespace Miberia.Ora.Sql.Ast
{
    public class OraPlConstraintOrCharacterSet : OraCompound
    {
        /// <summary>
        /// The only child. MemberValidation and the Builder setter check its Value against null,
        /// but the filler constructor and the serializer store it unchecked.
        /// </summary>
        public readonly Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> ContraintOrCharacterSet;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSet)
        {
            // Yields the member name only when the choice holds no value, so the exception can
            // name the offending member; otherwise null lets validation pass.
            string memberName = contraintOrCharacterSet.Value == null ? "ContraintOrCharacterSet" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraPlConstraintOrCharacterSet must not contain null members.");
            }

            // Reached only when the value is present, because a missing value throws above.
            return true;
        }

        /// <summary>
        /// Validates first, then forwards to the filler constructor, which stores the choice
        /// without a location. The conditional only serves to run MemberValidation inside the
        /// constructor initializer: failure throws, so the default branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlConstraintOrCharacterSet(Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSet) : this(MemberValidation(contraintOrCharacterSet) ? contraintOrCharacterSet : default, 0) { }

        /// <summary>
        /// Same validation, then forwards to the located constructor with isError false. The
        /// argument order is swapped so that the two overloads have different signatures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlConstraintOrCharacterSet(Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSet, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(contraintOrCharacterSet) ? contraintOrCharacterSet : default) { }

        /// <summary>
        /// The int parameter only separates this unvalidated overload from the internal one; the
        /// serializer uses it to rebuild nodes without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlConstraintOrCharacterSet(Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSet, int __filler)
            : base(0)
        {
            this.ContraintOrCharacterSet = contraintOrCharacterSet;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlConstraintOrCharacterSet(ref LocationInfo locationInfo, Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSet)
            : base(ref locationInfo, false)
        {
            this.ContraintOrCharacterSet = contraintOrCharacterSet;
        }

        /// <summary>
        /// Leaves the choice at its default value, for error nodes built from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlConstraintOrCharacterSet(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Text-only node built from a sequence of atoms; the choice stays at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlConstraintOrCharacterSet(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by the factory for error nodes; it always passes isError true and leaves the choice
        /// at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlConstraintOrCharacterSet(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlConstraintOrCharacterSet(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => global::Miberia.Ora.Sql.Ast.OraConstants.PlConstraintOrCharacterSet;

        public const string NodeName = "PlConstraintOrCharacterSet";

        /// <summary>
        /// Generic tree walkers read children by index. This node has exactly one slot, filled by
        /// the choice itself, so any index other than 0 (negative ones included) throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return this.ContraintOrCharacterSet.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlConstraintOrCharacterSet, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public new OraPlConstraintOrCharacterSet Copy(Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSet = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A choice whose Kind is 0 counts as not given, so Copy() with no argument reproduces
            // the current choice. The result is always a new node from OraEmit, never this
            // instance.
            OraPlConstraintOrCharacterSet source = OraEmit.Instance.CreatePlConstraintOrCharacterSet((contraintOrCharacterSet.Kind == 0 ? this.ContraintOrCharacterSet : contraintOrCharacterSet));
            // Registers the new node with the base class's copy tracking, passing along the
            // optional token source.
            base.TrackCopy(source, trackerTokenSource);
            return source;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply rewrites the choice's content according to the replacer context, and a
            // fresh node is created around the result.
            return OraEmit.Instance.CreatePlConstraintOrCharacterSet(ctx.Apply<OraPlConstraint, global::Miberia.AnsiSql.AST.SqlCharacterSet>(ContraintOrCharacterSet));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<OraPlConstraintOrCharacterSet, Builder>
        {
            /// <summary>
            /// Both factory overloads map to the error constructors, so factory-made error nodes
            /// carry no choice.
            /// </summary>
            protected override OraPlConstraintOrCharacterSet CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlConstraintOrCharacterSet(ref location);
            }

            protected override OraPlConstraintOrCharacterSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlConstraintOrCharacterSet(text);
            }

            public override Builder CreateBuilder(OraPlConstraintOrCharacterSet node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlConstraintOrCharacterSet>
        {
            /// <summary>
            /// Ties serialized data to this serializer; the same constant is read back when the
            /// data is loaded.
            /// </summary>
            public override long Key => OraPlConstraintOrCharacterSet.uniqueKey;

            protected override void WriteChildren(OraPlConstraintOrCharacterSet node, SerializerContext ctx)
            {
                // The choice writes itself. CreateObject must read it back with Choice.Read at the
                // same position.
                node.ContraintOrCharacterSet.Serialize(ctx);
            }

            protected override OraPlConstraintOrCharacterSet CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized choice is not validated and the
                // node gets no location.
                return new OraPlConstraintOrCharacterSet(global::Zenletia.Common.AST.Choice<global::Miberia.Ora.Sql.Ast.OraPlConstraint, global::Miberia.AnsiSql.AST.SqlCharacterSet>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723780342215;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlConstraintOrCharacterSet>
        {
            /// <summary>
            /// Holds the current choice. When contraintOrCharacterSetBuilder is non-null, BuildImpl
            /// uses that builder's result instead.
            /// </summary>
            private Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSet;
            private ChoiceBuilder<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSetBuilder;

            public Builder(OraPlConstraintOrCharacterSet origin = null) : base(origin)
            {
                if (origin != null)
                {
                    contraintOrCharacterSet = origin.ContraintOrCharacterSet;
                }
            }

            public override int TypeId => OraConstants.PlConstraintOrCharacterSet;

            /// <summary>
            /// Created lazily from the current choice; later edits go through this builder until
            /// the setter discards it.
            /// </summary>
            public ChoiceBuilder<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> ContraintOrCharacterSetBuilder => contraintOrCharacterSetBuilder ?? (contraintOrCharacterSetBuilder = base.CreateChoiceBuilder(contraintOrCharacterSet));

            public Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> ContraintOrCharacterSet
            {
                get
                {
                    return contraintOrCharacterSet;
                }

                set
                {
                    // A choice without a value is rejected only when building from scratch; when
                    // an origin exists, it is stored as given.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "ContraintOrCharacterSet value can't be null.");
                    }
                    contraintOrCharacterSet = value;
                    SetModified();
                    // Drops any pending nested builder, so BuildImpl uses the assigned value.
                    contraintOrCharacterSetBuilder = null;
                }
            }

            protected override OraPlConstraintOrCharacterSet BuildImpl()
            {
                // With an origin, the node is produced by Copy, so a choice whose Kind is 0 falls
                // back to the origin's own choice.
                if (Origin != null)
                {
                    OraPlConstraintOrCharacterSet origin = Origin;
                    Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSet;
                    if (contraintOrCharacterSetBuilder != null)
                    {
                        // Writes the built choice back into the field, so the getter reflects what
                        // was built.
                        contraintOrCharacterSet = this.contraintOrCharacterSet = contraintOrCharacterSetBuilder.Build();
                    }
                    else
                    {
                        contraintOrCharacterSet = this.contraintOrCharacterSet;
                    }

                    return origin.Copy(contraintOrCharacterSet, base.CopyTrackerToken);
                }
                try
                {
                    OraEmit instance = OraEmit.Instance;
                    Choice<OraPlConstraint, Miberia.AnsiSql.AST.SqlCharacterSet> contraintOrCharacterSet;
                    if (contraintOrCharacterSetBuilder != null)
                    {
                        contraintOrCharacterSet = this.contraintOrCharacterSet = contraintOrCharacterSetBuilder.Build();
                    }
                    else
                    {
                        contraintOrCharacterSet = this.contraintOrCharacterSet;
                    }

                    // Without an origin, OraEmit creates the node; a missing value surfaces as
                    // ArgumentNullException.
                    return instance.PlConstraintOrCharacterSet(contraintOrCharacterSet);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts the null-argument failure into the base builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
