/*
 * Represents a node that holds a sequence of decorator nodes as its single child. Construction
 * checks only that the sequence itself is not null, and error-node constructors leave it unset.
 * The node's name is the first decorator's name. Copy, Replace, the serializer and the nested
 * Builder all pass the whole sequence through as one unit. The Builder can either take a
 * replacement sequence or edit it through a sequence builder that it creates on demand.
 */
using System.Linq;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyDecorators: PyCompound
    {
        /// <summary>
        /// The sequence object must not be null, but validation does not check whether it is empty.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<PyDecorator> Decorator;
        new public const string NodeName = "Decorators";
        static PyDecorators.Factory419 factory;
        new const long uniqueKey = 638309936253288100L;
        /// <summary>
        /// An empty sequence gives null, and otherwise the first decorator's name is used. For
        /// example, with two decorators the name of the first one is returned.
        /// </summary>
        public override string GetName()
        {
            return Decorator.FirstOrDefault()?.GetName();
        }
        [method: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDecorators(Zenletia.Common.AST.Sequence<PyDecorator> decorator) : 
                this(MemberValidation(decorator)?decorator:null, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyDecorator> decorator)
        {
            string argName = 
                    decorator == null? "Decorator": 
                    null;
            if(argName != null)
            {
                throw new System.ArgumentNullException(argName, "PyDecorators must not contain null members.");
            }
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDecorators(Zenletia.Common.AST.Sequence<PyDecorator> decorator, int __filler) : 
                base(0)
        {
            this.Decorator = decorator;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDecorators(Zenletia.Common.AST.Sequence<PyDecorator> decorator, ref Zenletia.Common.AST.LocationInfo locationInfo): 
                this(ref locationInfo, MemberValidation(decorator)?decorator:null)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDecorators(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<PyDecorator> decorator) : 
                base(ref locationInfo, false)
        {
            this.Decorator = decorator;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDecorators(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDecorators(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDecorators(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDecorators(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.Decorators;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if(index == 0)
            {
                return Decorator.Fill(ref slot);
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
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyDecorators, PyDecorators.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory419());
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyDecorators Copy(Zenletia.Common.AST.Sequence<PyDecorator> decorator = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyDecorators pyDecorators1 = PyEmit.Instance.CreateDecorators(decorator ?? Decorator);
            TrackCopy(pyDecorators1, trackerTokenSource);
            return pyDecorators1;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateDecorators(ctx.Apply(Decorator));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory419: Zenletia.Common.AST.Factory<PyDecorators, PyDecorators.Builder>
        {
            protected override PyDecorators CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyDecorators(ref location);
            }
            protected override PyDecorators CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyDecorators(text);
            }
            public override PyDecorators.Builder CreateBuilder(Snowflake.SnowConvert.Python.AST.PyDecorators node)
            {
                return new PyDecorators.Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyDecorators>
        {
            public override long Key
            {
                get
                {
                    return PyDecorators.uniqueKey;
                }
            }
            protected override void WriteChildren(PyDecorators node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Decorator.Serialize(ctx);
            }
            protected override PyDecorators CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PyDecorators(Zenletia.Common.AST.Sequence<PyDecorator>.Read(ctx), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: Zenletia.Common.AST.CompoundBuilder<PyDecorators>
        {
            /// <summary>
            /// The current sequence, which is seeded from the origin or assigned through the
            /// Decorator property.
            /// </summary>
            Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Python.AST.PyDecorator> decorator;
            /// <summary>
            /// Created on the first read of DecoratorBuilder and discarded whenever Decorator is
            /// assigned.
            /// </summary>
            Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Python.AST.PyDecorator> decoratorBuilder;
            public Builder(PyDecorators origin = null): 
                    base(origin)
            {
                if(origin != null)
                {
                    decorator = origin.Decorator;
                }
            }
            public override int TypeId
            {
                get
                {
                    return PyConstants.Decorators;
                }
            }
            public Zenletia.Common.AST.SequenceBuilder<PyDecorator> DecoratorBuilder
            {
                get
                {
                    // Creates a sequence builder from the current sequence on first use and reuses
                    // it while Decorator is left unchanged.
                    return decoratorBuilder ?? (decoratorBuilder = CreateSequenceBuilder(decorator));
                }
            }
            public Zenletia.Common.AST.Sequence<PyDecorator> Decorator
            {
                get
                {
                    return decorator;
                }
                set
                {
                    decorator = value;
                    SetModified();
                    decoratorBuilder = null;
                }
            }
            protected override PyDecorators BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(decoratorBuilder?.Build() ?? decorator, base.CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.Decorators(decoratorBuilder?.Build() ?? decorator);
                }
                catch(System.ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
