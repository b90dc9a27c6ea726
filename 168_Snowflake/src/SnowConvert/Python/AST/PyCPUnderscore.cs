/*
 * Represents a closed pattern node holding one punctuator child. It has the same validation, slot,
 * serialization, copy and rewrite plumbing as the other pattern nodes. Its name comes from the
 * punctuator's kind rather than from stored text. The Builder exposes no members: it either copies
 * its origin or asks PyEmit for a new node carrying only the builder's comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyCPUnderscore : PyClosedPattern
    {
        /// <summary>
        /// The punctuator token; its Kind drives GetName.
        /// </summary>
        public readonly PyPunctuator Underscore;

        public const string NodeName = "CPUnderscore";

        /// <summary>
        /// Maps the punctuator's Kind to its text through EnumValues, so no per-node string is
        /// kept.
        /// </summary>
        override public string GetName()
        {
            return EnumValues.GetText(this.Underscore.Kind);

        }

        /// <summary>
        /// MemberValidation throws on null or returns true, so the conditional always passes the
        /// argument through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyCPUnderscore(PyPunctuator underscore)
            : this(MemberValidation(underscore) ? underscore : null, 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(PyPunctuator underscore)
        {
            string paramName =
                underscore == null ? "Underscore" :
                null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "PyCPUnderscore must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the punctuator unchecked. The int parameter only separates this overload from the
        /// validating internal one; the serializer uses this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCPUnderscore(PyPunctuator underscore, int __filler)
            : base(0)
        {
            this.Underscore = underscore;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyCPUnderscore(PyPunctuator underscore, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(underscore) ? underscore : null)
        {
        }

        /// <summary>
        /// Stores the punctuator with its location and a false error flag; the internal caller has
        /// already run validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCPUnderscore(ref LocationInfo locationInfo, PyPunctuator underscore)
            : base(ref locationInfo, false)
        {
            this.Underscore = underscore;
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCPUnderscore(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyCPUnderscore(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by Factory392; Underscore stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyCPUnderscore(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCPUnderscore(PlainAtom node)
            : base(node)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.CPUnderscore; }
        }

        /// <summary>
        /// Slot 0 is the punctuator. Any other index throws ArgumentException, consistent with a
        /// SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Underscore);
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Built on the first access of Factory and reused after that.
        /// </summary>
        private static Factory392 factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyCPUnderscore, PyCPUnderscore.Builder> Factory
        {
            get { return factory ?? (factory = new Factory392()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory392 : Factory<PyCPUnderscore, PyCPUnderscore.Builder>
        {
            protected override PyCPUnderscore CreateErrorNode(ref LocationInfo location)
            {
                return new PyCPUnderscore(ref location);
            }
            protected override PyCPUnderscore CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyCPUnderscore(text);
            }
            public override PyCPUnderscore.Builder CreateBuilder(PyCPUnderscore node)
            {
                return new PyCPUnderscore.Builder(node);
            }
        }

        /// <summary>
        /// Serializer.Key returns this constant to tag data for this node type.
        /// </summary>
        const long uniqueKey = 638309936253258740L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyCPUnderscore>
        {
            public override long Key
            {
                get { return PyCPUnderscore.uniqueKey; }
            }

            protected override void WriteChildren(PyCPUnderscore node, SerializerContext ctx)
            {
                ctx.Write(node.Underscore);
            }

            /// <summary>
            /// Reads back the one child that WriteChildren wrote and stores it through the
            /// unchecked constructor.
            /// </summary>
            protected override PyCPUnderscore CreateObject(SerializerContext ctx)
            {
                return new PyCPUnderscore((PyPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Passes the same Underscore reference to PyEmit instead of copying it, then records the
        /// copy link with TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyCPUnderscore Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateCPUnderscore(Underscore);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes the punctuator through the replacer context so it can be substituted.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateCPUnderscore(ctx.Apply(this.Underscore));
        }
        /// <summary>
        /// Has no settable members, so the punctuator is never supplied through the builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyCPUnderscore>
        {
             

            public Builder(PyCPUnderscore origin = null)
                : base(origin)
            {
               
            }

            override public int TypeId
            {
                get { return PyConstants.CPUnderscore; }
            }

            

            /// <summary>
            /// With an origin, the result is a copy of it tracked by CopyTrackerToken, so the
            /// origin's punctuator is kept. Without one, PyEmit creates the node from the builder's
            /// comments alone. An ArgumentNullException there is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override PyCPUnderscore BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.CPUnderscore(this.Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
