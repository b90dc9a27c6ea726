/*
 * Represents an exception-condition node in the BQ SQL syntax tree. It has one keyword child,
 * Error, and reports its condition type as the fixed string "ERROR". Internal constructors check
 * that Error is non-null, then delegate to protected constructors that store it. The error-node
 * constructors leave Error null and are reached through the private NodeFactory. GetSlot, Copy,
 * Replace and the nested Serializer all work on the single child at index 0. The Builder either
 * copies an origin node or asks BQEmit to create a new one from its comments.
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
    public class BQExceptionCondition : SqlExceptionCondition
    {
        public readonly SqlKeyword Error;
        /// <summary>
        /// Ignores Error and always returns "ERROR", so every instance reports the same condition
        /// type.
        /// </summary>
        public override string GetConditionType() => "ERROR";
        public const string NodeName = "ExceptionCondition";

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer argument, so a null error
        /// throws before the base constructor runs. When it returns true, the ternary passes error
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQExceptionCondition(SqlKeyword error)
            : this(MemberValidation(error) ? error : null, __filler: 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming "Error" when the keyword is null. It never returns
        /// false; the true result only lets the call sit inside a constructor-initializer
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword error)
        {
            string paramName =
                error == null ? "Error" :
                null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, nameof(BQExceptionCondition) + " must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated overload; the unused __filler parameter only sets its signature apart from
        /// the internal one. The Serializer calls it directly, so deserialized nodes skip the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQExceptionCondition(SqlKeyword error, int __filler)
            : base(0)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
            Error = error;
        }

        [ExcludeFromCodeCoverage]
        internal BQExceptionCondition(SqlKeyword error, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(error) ? error : null)
        {
        }

        /// <summary>
        /// Location-aware counterpart of the overload above; it records the location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQExceptionCondition(ref LocationInfo locationInfo, SqlKeyword error)
            : base(ref locationInfo, isError: false)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
            Error = error;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; Error stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQExceptionCondition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal BQExceptionCondition(Sequence<PlainAtom> text)
            : base(text)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory: passes isError: true and leaves Error null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQExceptionCondition(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            // eat Init Token, ensures static constructor is called.
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQExceptionCondition(PlainAtom node)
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
                return BQConstants.ExceptionCondition;
            }
        }

        /// <summary>
        /// Exposes the single child by index. Only 0 is valid, in line with SlotCount of 1, and any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(Error),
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
        /// Builds error nodes from a location or from raw text, and builders seeded from an
        /// existing node. Other code reaches it only through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQExceptionCondition, Builder>
        {
            protected override BQExceptionCondition CreateErrorNode(ref LocationInfo location)
            {
                return new BQExceptionCondition(ref location);
            }
            protected override BQExceptionCondition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQExceptionCondition(text);
            }
            public override Builder CreateBuilder(BQExceptionCondition node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<BQExceptionCondition, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field, so later reads return
                // the same instance.
                return factory ?? (factory = new NodeFactory());
            }
        }


        /// <summary>
        /// Rebuilds the node through BQEmit from the same Error keyword instead of cloning fields.
        /// It then records the copy relation with TrackCopy, using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQExceptionCondition Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retNode = BQEmit.Instance.CreateExceptionCondition(Error);
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }

        /// <summary>
        /// Passes Error through the replacer context and builds a new node from the result, so this
        /// node stays unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return 
                BQEmit.Instance.CreateExceptionCondition(
                    ctx.Apply(Error)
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
        /// Runs once before the first instance is created. It copies BQLanguageServices.InitToken,
        /// so that type's static member is read before any node of this type exists.
        /// </summary>
        static BQExceptionCondition()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : SqlExceptionCondition.CompoundSerializer<BQExceptionCondition>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes only Error. CreateObject reads exactly one value back and casts it to
            /// SqlKeyword, so the write and read sides must stay in step.
            /// </summary>
            protected override void WriteChildren(BQExceptionCondition node, SerializerContext ctx)
            {
                ctx.Write(node.Error);
            }

            protected override BQExceptionCondition CreateObject(SerializerContext ctx)
            {
                return new BQExceptionCondition((SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Constant returned as this serializer's Key, which tells it apart from the other exported
        /// serializers.
        /// </summary>
        private const long uniqueKey = 639276723729980842L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQExceptionCondition>
        {

            public Builder(BQExceptionCondition origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return BQConstants.ExceptionCondition;
                }
            }

            /// <summary>
            /// With an origin, building returns a tracked copy of that origin. Otherwise only the
            /// collected Comments go to BQEmit. Any ArgumentNullException is rethrown as the
            /// exception GetMissingMemberException builds.
            /// </summary>
            protected override BQExceptionCondition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return BQEmit.Instance.ExceptionCondition(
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
        /// Assigned only in the static constructor; instance constructors read it into a discard.
        /// </summary>
        private static readonly Nil InitToken;
    }
}
