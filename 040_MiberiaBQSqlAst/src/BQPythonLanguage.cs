/*
 * Represents a language-name node in the BQ SQL syntax tree whose single child is the Python
 * keyword. Internal constructors reject a null keyword, then delegate to protected constructors
 * that store it. The error-node constructors, reached through the private NodeFactory, leave the
 * keyword null. GetSlot, Copy, Replace and the nested Serializer each work on that one child at
 * index 0, and the Builder either copies an origin node or asks BQEmit for a new node built from
 * its comments.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast
{
    public class BQPythonLanguage : SqlLanguageName
    {
        public readonly BQKeyword Python;
        public const string NodeName = "PythonLanguage";

        /// <summary>
        /// The validation call sits in the constructor-initializer argument, so a null keyword
        /// throws before the base constructor runs. On success the keyword passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPythonLanguage(BQKeyword python)
            : this(MemberValidation(python) ? python : null, __filler: 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming "Python" when the keyword is null; otherwise it
        /// returns true, so it never yields false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(BQKeyword python)
        {
            string paramName =
                python == null ? "Python" :
                null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, nameof(BQPythonLanguage) + " must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler argument only sets this unvalidated overload apart from the internal one
        /// with the same keyword parameter. The Serializer creates nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPythonLanguage(BQKeyword python, int __filler)
            : base(0)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
            Python = python;
        }

        [ExcludeFromCodeCoverage]
        internal BQPythonLanguage(BQKeyword python, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(python) ? python : null)
        {
        }

        /// <summary>
        /// Stores the keyword along with its location, and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPythonLanguage(ref LocationInfo locationInfo, BQKeyword python)
            : base(ref locationInfo, isError: false)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
            Python = python;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; Python stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPythonLanguage(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal BQPythonLanguage(Sequence<PlainAtom> text)
            : base(text)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory: marks the node as an error and leaves Python
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPythonLanguage(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQPythonLanguage(PlainAtom node)
            : base(node)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.PythonLanguage;
            }
        }

        /// <summary>
        /// There is only one child: index 0 returns the keyword's fill result, and any other index
        /// throws, matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(Python),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Supplies error nodes and builders. Other code reaches it only through the Factory
        /// property, which is typed as the base Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQPythonLanguage, Builder>
        {
            protected override BQPythonLanguage CreateErrorNode(ref LocationInfo location)
            {
                return new BQPythonLanguage(ref location);
            }
            protected override BQPythonLanguage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQPythonLanguage(text);
            }
            public override Builder CreateBuilder(BQPythonLanguage node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<BQPythonLanguage, Builder> Factory
        {
            get
            {
                // Created on first access and cached, so later reads return the same instance.
                return factory ?? (factory = new NodeFactory());
            }
        }


        /// <summary>
        /// Produces a new node through BQEmit from the same keyword instead of cloning, then links
        /// it to this node with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQPythonLanguage Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retNode = BQEmit.Instance.CreatePythonLanguage(Python);
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }

        /// <summary>
        /// Passes the keyword through the replacer context and builds a new node, leaving this one
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return 
                BQEmit.Instance.CreatePythonLanguage(
                    ctx.Apply(Python)
                    );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return BQLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Runs once before the first instance is created, copying BQLanguageServices.InitToken so
        /// that type's static member is read first.
        /// </summary>
        static BQPythonLanguage()
        {
            InitToken = BQLanguageServices.InitToken;
        }
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : SqlLanguageName.CompoundSerializer<BQPythonLanguage>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the single keyword. CreateObject reads one value back and casts it to
            /// BQKeyword, so both sides must stay in step.
            /// </summary>
            protected override void WriteChildren(BQPythonLanguage node, SerializerContext ctx)
            {
                ctx.Write(node.Python);
            }

            protected override BQPythonLanguage CreateObject(SerializerContext ctx)
            {
                return new BQPythonLanguage((BQKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Constant returned as this serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723729985933L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQPythonLanguage>
        {

            public Builder(BQPythonLanguage origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return BQConstants.PythonLanguage;
                }
            }

            /// <summary>
            /// A builder with an origin returns a tracked copy of it. Otherwise BQEmit builds the
            /// node from Comments alone, and any ArgumentNullException becomes the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override BQPythonLanguage BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return BQEmit.Instance.PythonLanguage(
                        Comments
                    );
                }
                catch (System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }

        }
        /// <summary>
        /// Assigned only in the static constructor; each instance constructor reads it into a
        /// discard.
        /// </summary>
        private static readonly Nil InitToken;
    }
}
