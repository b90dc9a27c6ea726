/*
 * Represents a private temporary table scope as an SqlTableScope with two keyword children,
 * Private and then Temporary. The validating constructors reject a null for either keyword, while
 * the filler constructor used by the Serializer and the error-node constructors used by
 * NodeFactory skip that check. GetSlot, Replace, WriteChildren and CreateObject all keep the
 * Private-then-Temporary order. The Builder exposes no members: it either copies its origin node
 * or asks OraEmit to build one from its comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Option;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraPrivateTableScope : SqlTableScope
    {
        /// <summary>
        /// Slot 0 and the first value serialized; it is null on error nodes.
        /// </summary>
        public readonly OraKeyword Private;

        /// <summary>
        /// Slot 1 and the second value serialized; it is null on error nodes.
        /// </summary>
        public readonly SqlKeyword Temporary;

        public const string NodeName = "PrivateTableScope";
        /// <summary>
        /// Serializer key for this node type; reading stored data needs the same value.
        /// </summary>
        private const long uniqueKey = 639276723778656291L;
        #region Initialization
        /// <summary>
        /// Each constructor reads this field, which forces this class's static initialization, and
        /// through it OraLanguageServices.InitToken, before the instance is used.
        /// </summary>
        static readonly global::Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        static NodeFactory factory;
        #region Construction

        /// <summary>
        /// Both keywords are checked in the constructor initializer, so a null throws before the
        /// base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPrivateTableScope(OraKeyword  @private, SqlKeyword  temporary)
            : this(MemberValidation(@private, temporary) ? @private : null, temporary, 0)
        {
            
        }

        /// <summary>
        /// Private is tested first, so when both keywords are null the exception names Private.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword  @private, SqlKeyword  temporary)
        {
            string errorNode = @private == null ? "Private" : temporary == null ? "Temporary" :null;
            
            if (errorNode != null)
            {
                throw new ArgumentNullException(errorNode, "OraPrivateTableScope must not contain null members.");
            }
            
            return true;
        }

        
        /// <summary>
        /// The int parameter only distinguishes this unvalidated overload; the Serializer calls it
        /// with the values it has just read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrivateTableScope(OraKeyword  @private, SqlKeyword  temporary, int __filler)
            : base(0)
        {
            var dummyForStaticInit = InitToken;
            Private = @private;
            Temporary = temporary;
        }

        /// <summary>
        /// Validates, then forwards to the location-aware constructor, which marks the node as not
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPrivateTableScope(OraKeyword  @private, SqlKeyword  temporary, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@private, temporary) ? @private : null, temporary)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPrivateTableScope(ref LocationInfo locationInfo, OraKeyword  @private, SqlKeyword  temporary)
            : base(ref locationInfo, false)
        {
            var dummyForStaticInit = InitToken;
            Private = @private;
            Temporary = temporary;
        }



        /// <summary>
        /// Passes the caller's isError flag to the base and sets neither keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPrivateTableScope(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var dummyForStaticInit = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPrivateTableScope(Sequence<PlainAtom> text)
            : base(text)
        {
            var dummyForStaticInit = InitToken;
        }

        /// <summary>
        /// Error node at a location: isError is true and neither keyword is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPrivateTableScope(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var dummyForStaticInit = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPrivateTableScope(PlainAtom node)
            : base(node)
        {
            var dummyForStaticInit = InitToken;
        }
        #endregion
        #endregion
        #region Tree properties
        /// <summary>
        /// Same tag as Builder.TypeId, so the builder and its product agree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PrivateTableScope;
            }
        }

        /// <summary>
        /// Index 0 gives Private, 1 gives Temporary and any other index throws, so SlotCount must
        /// stay 2 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        
                        return slot.Fill(Private);
                    }
                case 1:
                    {
                        
                        return slot.Fill(Temporary);
                    }
                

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
        #endregion

        /// <summary>
        /// Creates the NodeFactory on first read and reuses it afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPrivateTableScope,Builder> Factory
        {
            
            get
            {
                return factory ?? (factory = new NodeFactory());
            }

        }
        /// <summary>
        /// The existing Private and Temporary instances are passed unchanged to OraEmit, and the
        /// new node then goes to TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #region overload for Copy
        public OraPrivateTableScope Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
           var newOne = OraEmit.Instance.CreatePrivateTableScope(Private, Temporary);
           TrackCopy(newOne, trackerTokenSource);
           return newOne;

        }

        /// <summary>
        /// Builds a new node from each keyword as transformed by ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePrivateTableScope(ctx.Apply(Private), ctx.Apply(Temporary));
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        /// <summary>
        /// Error nodes come from the location and text constructors, so both keywords stay null on
        /// them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPrivateTableScope,Builder>
        {
            
            protected override OraPrivateTableScope CreateErrorNode(ref LocationInfo location)
            {
                return new OraPrivateTableScope(ref location);
            }

            protected override OraPrivateTableScope CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPrivateTableScope(text);
            }

            public override Builder CreateBuilder(OraPrivateTableScope node)
            {
                return new Builder(node);
            }
        }
    }
    partial class OraPrivateTableScope
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPrivateTableScope>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraPrivateTableScope node, SerializerContext ctx)
            {
                ctx.Write(node.Private);
                ctx.Write(node.Temporary);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read fills Private and the second
            /// fills Temporary, matching WriteChildren.
            /// </summary>
            protected override OraPrivateTableScope CreateObject(SerializerContext ctx)
            {
                
                return new OraPrivateTableScope((OraKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
            }
        }
        #region Builder Classes
        /// <summary>
        /// Has no properties for the two keywords; the base constructor only receives the origin
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPrivateTableScope>
        {
            public Builder(OraPrivateTableScope origin = null)
                : base(origin)
            {
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.PrivateTableScope;
                }
            }

            #region Properties
            #endregion

            #region Build
            /// <summary>
            /// With an origin, the result is a copy of that node made with the builder's tracker
            /// token. Without one, OraEmit builds a new node from Comments alone, and any
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override OraPrivateTableScope BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    
                    return OraEmit.Instance.PrivateTableScope(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion

        }
        #endregion
    }

}
