/*
 * Represents a syntax-tree node whose only child is a sequence of decorator nodes. The internal
 * constructors first check that the sequence is not null, then pass it to protected constructors
 * that store it; the error constructors build childless nodes from a location or from raw text. A
 * lazily created NodeFactory supplies those error nodes and Builders. The Builder either copies
 * its origin with a new sequence or asks PyEmit to create a fresh node. The Serializer writes the
 * sequence and reads it back in the same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyDecorators : PyCompound
    {
        /// <summary>
        /// Sole child, reported as slot 0 by GetSlot; error constructors never assign it, so it
        /// stays null on error nodes.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<PyDecorator> Decorator;
        public const string NodeName = "Decorators";
        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type in serialized data through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 637831092004766724L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null sequence throws
        /// ArgumentNullException before any base constructor runs; the conditional only lets the
        /// call sit in an expression.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyDecorators(Zenletia.Common.AST.Sequence<PyDecorator> decorator) :
            this(MemberValidation(decorator) ? decorator : null, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<PyDecorator> decorator)
        {
            // m holds the parameter name to report when a member is null; with a single member,
            // only a null decorator sets it.
            string m = decorator == null ? "Decorator" : null;
            if (m != null) throw new System.ArgumentNullException(m, "PyDecorators must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a signature distinct from the internal one; it
        /// performs no validation and is shared by the validating constructor and the Serializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyDecorators(Zenletia.Common.AST.Sequence<PyDecorator> decorator, int __filler) : base(0)
        {
            this.Decorator = decorator;
        }

        /// <summary>
        /// Validates first, then reaches the protected overload whose parameters are in the
        /// opposite order.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyDecorators(Zenletia.Common.AST.Sequence<PyDecorator> decorator, ref Zenletia.Common.AST.LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(decorator) ? decorator : null)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyDecorators(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<PyDecorator> decorator) : base(ref locationInfo, false)
        {
            this.Decorator = decorator;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyDecorators(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text atoms.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyDecorators(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this to build an error node for a location; true marks it as an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyDecorators(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyDecorators(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return global::Miberia.Python.AST.PyConstants.Decorators; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Only index 0 is valid, matching SlotCount of 1, and the value returned by Fill is
            // passed straight back.
            if (index == 0) return Decorator.Fill(ref slot);
            else throw new System.ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.Python.AST.PyDecorators, global::Miberia.Python.AST.PyDecorators.Builder> Factory
        {
            get { return factory != null ? factory : (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null arguments keep the current sequence: Copy() gives a new node with the same
        /// Decorator, while Copy(s) swaps in s; TrackCopy then records the copy against this node
        /// using the optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public PyDecorators Copy(Zenletia.Common.AST.Sequence<PyDecorator> decorator = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PyEmit.Instance.CreateDecorators(decorator ?? this.Decorator);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to the child sequence and emits a new node from the result.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) => global::Miberia.Python.AST.PyEmit.Instance.CreateDecorators(ctx.Apply<PyDecorator>(this.Decorator));

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.Python.AST.PyDecorators, global::Miberia.Python.AST.PyDecorators.Builder>
        {
            protected override global::Miberia.Python.AST.PyDecorators CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new PyDecorators(ref location);
            }

            protected override global::Miberia.Python.AST.PyDecorators CreateErrorNode(global::Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Miberia.Python.AST.PyDecorators(text);
            }

            public override Miberia.Python.AST.PyDecorators.Builder CreateBuilder(global::Miberia.Python.AST.PyDecorators node)
            {
                return new PyDecorators.Builder(node);
            }
        } // NodeFactory

        /// <summary>
        /// Exported for composition as an ISerializerDelegate. WriteChildren and CreateObject must
        /// stay in step, because the sequence is the only child written and read.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Python.AST.PyDecorators>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Miberia.Python.AST.PyDecorators node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                global::Zenletia.Common.AST.SequenceExt.Serialize(node.Decorator, ctx);
            }

            protected override Miberia.Python.AST.PyDecorators CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                Miberia.Python.AST.PyDecorators node;
                // Goes through the unvalidated overload, so no null check is made on the sequence
                // that was read.
                node = new PyDecorators(Zenletia.Common.AST.Sequence<PyDecorator>.Read(ctx), 0);
                return node;
            }
        } // Serializer

        /// <summary>
        /// Keeps either a whole sequence or a SequenceBuilder for editing it; once the builder
        /// exists, its result takes precedence over the field.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.Python.AST.PyDecorators>
        {
            global::Zenletia.Common.AST.Sequence<PyDecorator> decorator;
            global::Zenletia.Common.AST.SequenceBuilder<PyDecorator> decoratorBuilder;

            public Builder(global::Miberia.Python.AST.PyDecorators origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.decorator = origin.Decorator;
                }
            }

            public override int TypeId
            {
                get { return global::Miberia.Python.AST.PyConstants.Decorators; }
            }

            public global::Zenletia.Common.AST.SequenceBuilder<PyDecorator> DecoratorBuilder
            {
                // Created on first access from the current sequence, so edits made through it
                // start from that value.
                get { return decoratorBuilder != null ? decoratorBuilder : (decoratorBuilder = base.CreateSequenceBuilder<PyDecorator>(this.decorator)); }
            }

            public global::Zenletia.Common.AST.Sequence<PyDecorator> Decorator
            {
                get { return this.decorator; }
                set
                {
                    // Marks the builder modified and drops any SequenceBuilder, so later edits
                    // start from the new sequence instead of stale items.
                    this.decorator = value;
                    base.SetModified();
                    this.decoratorBuilder = null;
                }
            }

            protected override Miberia.Python.AST.PyDecorators BuildImpl()
            {
                // With an origin, building copies it so the result is tracked against that origin.
                // The builder's result is used only if DecoratorBuilder was ever read; otherwise
                // the stored sequence is used.
                if (this.Origin != null) return this.Origin.Copy(this.decoratorBuilder?.Build() ?? this.decorator, base.CopyTrackerToken);
                else
                {
                    try
                    {
                        return global::Miberia.Python.AST.PyEmit.Instance.Decorators(this.decoratorBuilder?.Build() ?? this.decorator);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // An ArgumentNullException from creating the node, such as one caused by a
                        // sequence that was never set, is turned into the base class's
                        // missing-member exception.
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
        } // Builder
    } // PyDecorators
}
