/*
 * Represents a parenthesised call argument list as a syntax node whose three child fields are
 * readonly: an opening punctuator, a comma-separated argument sequence and a closing punctuator.
 * Internal constructors reject null members before protected constructors store them. Error
 * constructors build placeholder nodes from a location or raw text. The children are exposed to
 * tree walkers as slots 0 to 2, written and read back in that same order by the nested serializer,
 * and rebuilt through PyEmit by Copy, Replace and the nested Builder.
 */
namespace Miberia.Python.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    public class PyArgumentList : PyTrailerExpr
    {
        public readonly PyPunctuator Lpar;
        
        /// <summary>
        /// Holds each PyArgument together with its PyComma separators in one Sequence; the
        /// validating constructors reject null here.
        /// </summary>
        public readonly Sequence<PyArgument, PyComma> Arguments;
        
        public readonly PyPunctuator Rpar;
        
        public const string NodeName = "ArgumentList";
        
        /// <summary>
        /// Created on the first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 637775169425378250L;
        
        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so a null member throws
        /// before any field is stored; on success lpar is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyArgumentList(PyPunctuator lpar, Sequence<PyArgument, PyComma> arguments, PyPunctuator rpar)
            : this(MemberValidation(lpar, arguments, rpar) ? lpar : null, arguments, rpar, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(PyPunctuator lpar, Sequence<PyArgument, PyComma> arguments, PyPunctuator rpar)
        {
            // Checks Lpar, Arguments and Rpar in that order and names only the first null one:
            // with lpar set and both arguments and rpar null, the exception names Arguments.
            string name = lpar is null ? "Lpar" : (arguments is null ? "Arguments" : (rpar is null ? "Rpar" : null));
            if ((name != null))
            {
                throw new System.ArgumentNullException(name, "PyArgumentList must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only gives this unchecked constructor a signature distinct from
        /// the internal three-argument one. The serializer calls it directly, so no null check runs
        /// on that path.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyArgumentList(PyPunctuator lpar, Sequence<PyArgument, PyComma> arguments, PyPunctuator rpar, int __filler) : 
                base(0)
        {
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Applies the same null check as the three-argument constructor, then stores the members
        /// along with the supplied location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyArgumentList(
                PyPunctuator lpar, 
                Sequence<PyArgument, PyComma> arguments, 
                PyPunctuator rpar, 
                ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(lpar, arguments, rpar) ? lpar : null, arguments, rpar)
        {
        }
        
        /// <summary>
        /// Passes false for the base isError flag, marking a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyArgumentList(
                ref LocationInfo locationInfo, 
                PyPunctuator lpar, 
                Sequence<PyArgument, PyComma> arguments, 
                PyPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyArgumentList(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text atoms; none of the three members is assigned, so all stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyArgumentList(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error-node constructor: passes true as isError and leaves all members null; NodeFactory
        /// uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyArgumentList(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PyArgumentList(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return PyConstants.ArgumentList;
            }
        }
        
        /// <summary>
        /// Maps slot indexes to children in source order: 0 is Lpar, 1 the whole Arguments
        /// sequence, 2 Rpar. SlotCount must stay 3 to match.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    // The sequence fills the slot itself rather than going through slot.Fill.
                    return this.Arguments.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rpar);
                default:
                    // Any index outside 0 to 2 is rejected.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<PyArgumentList, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }
        
        /// <summary>
        /// Only the argument sequence can be swapped; Lpar and Rpar are reused from this node.
        /// Passing null keeps the current Arguments, so a copy cannot clear them.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public PyArgumentList Copy(
                Sequence<PyArgument, PyComma> arguments = null, 
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyArgumentList newNode = PyEmit.Instance.CreateArgumentList(this.Lpar, (arguments ?? this.Arguments), this.Rpar);
            // Runs after the new node exists, because TrackCopy is given that node.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Rebuilds the node from each child as mapped by the context, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateArgumentList(
                    ctx.Apply<PyPunctuator>(this.Lpar), 
                    ctx.Apply<PyArgument, PyComma>(this.Arguments), 
                    ctx.Apply<PyPunctuator>(this.Rpar));
        }
        
        /// <summary>
        /// Supplies error nodes and builders behind the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<PyArgumentList, Builder>
        {
            protected override PyArgumentList CreateErrorNode(ref LocationInfo location)
            {
                return new PyArgumentList(ref location);
            }
            
            protected override PyArgumentList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyArgumentList(text);
            }
            
            public override Builder CreateBuilder(PyArgumentList node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can discover it without explicit
        /// registration.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyArgumentList>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(PyArgumentList node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Arguments.Serialize<PyArgument, PyComma>(ctx);
                ctx.Write(node.Rpar);
            }
            
            protected override PyArgumentList CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads happen as Lpar, Arguments,
                // Rpar, matching WriteChildren. The filler overload skips MemberValidation.
                PyArgumentList n0 = new PyArgumentList(((PyPunctuator)(ctx.Read())), Sequence<PyArgument, PyComma>.Read(ctx), ((PyPunctuator)(ctx.Read())), 0);
                return n0;
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyArgumentList>
        {
            /// <summary>
            /// The starting sequence, taken from the origin node when one is given.
            /// </summary>
            private Sequence<PyArgument, PyComma> arguments;
            
            /// <summary>
            /// Created lazily by ArgumentsBuilder. When present, its Build result takes precedence
            /// over arguments in BuildImpl.
            /// </summary>
            private SequenceBuilder<PyArgument, PyComma> argumentsBuilder;
            
            public Builder(PyArgumentList origin = null) : 
                    base(origin)
            {
                if ((origin is not null))
                {
                    this.arguments = origin.Arguments;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.ArgumentList;
                }
            }
            
            public SequenceBuilder<PyArgument, PyComma> ArgumentsBuilder
            {
                get
                {
                    return this.argumentsBuilder ??= this.CreateSequenceBuilder<PyArgument, PyComma>(this.arguments);
                }
            }
            
            public Sequence<PyArgument, PyComma> Arguments
            {
                get
                {
                    return this.arguments;
                }
                set
                {
                    this.arguments = value;
                    this.SetModified();
                    // Dropping the builder is what lets the assigned value win in BuildImpl.
                    // Otherwise the older builder's output would still be used, and edits pending
                    // in it are discarded.
                    this.argumentsBuilder = null;
                }
            }
            
            /// <summary>
            /// With an origin, builds by copying it, so Lpar and Rpar come from the origin and a
            /// null sequence falls back to the origin's Arguments. Without an origin,
            /// PyEmit.ArgumentList receives only the sequence and the builder's comments.
            /// </summary>
            protected override PyArgumentList BuildImpl()
            {
                if ((this.Origin is not null))
                {
                    return this.Origin.Copy((this.argumentsBuilder?.Build() ?? this.arguments), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.ArgumentList((this.argumentsBuilder?.Build() ?? this.arguments), this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        // A null member reported by PyEmit is turned into the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
